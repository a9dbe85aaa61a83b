/*
 * Holds the player's profile in static fields and persists it through PlayerPrefs. Awake copies
 * the inspector settings to statics and detects platform and language. It then starts a fresh
 * profile or loads the saved one, applying an admin override last. Update recomputes the challenge
 * tier each frame, and about every 31 frames it checks Coins and InfinityRecord against their
 * stored checksum strings before writing the whole profile back. The coin and shop scripts call
 * SafeInt after changing Coins so that this check matches.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Text;
using SimpleJSON;

public class _main : MonoBehaviour {
	public string ScoresAPI;
	public string ScoresAPIToken;
	public string RateUsAndroid;
	public string RateUsiOS;
	public string SoundtrackURL;

	public bool NoSave;
	public bool Admin;

	/// <summary>
	/// Tier from 1 to 5, derived from PlayedLeveling in Update.
	/// </summary>
	public static int ChallengeLevel;

	public static int Coins;

	public static int PlayedLeveling;

	public static int InfinityRecord;

	/// <summary>
	/// One PlayerPrefs key per entry, PlayedLevels0 to PlayedLevels124.
	/// </summary>
	public static int[] PlayedLevels = new int[125];

	public static int[] PlayedBalls = new int[20];

	public static bool Started;

	public static string MAC;
	public static string Lang;
	public static int ID;
	public static string PlayerName;

	public static string[] BuildLevels = new string[50];

	public static bool[] OneNotify = new bool[5];

	public static bool SoundEffects;
	public static bool SoundMusic;
	public static bool Vibration;
	public static bool RateUs;

	/// <summary>
	/// Written with each save; if the stored value differs from the one set in Awake, the next
	/// launch discards the saved profile.
	/// </summary>
	public static int SaveToken;

	public static string StaticScoresAPI;
	public static string StaticScoresAPIToken;
	public static string StaticRateUsiOS;
	public static string StaticRateUsAndroid;
	public static string StaticSoundtrackURL;

	public static int GameRewardTime;

	public static string Stats_Platform;
	public static int Stats_Deads;
	public static int Stats_AdsWatched;
	public static int Stats_LevelRewarded;
	public static int Stats_CoinsGeted;
	public static int Stats_GameRated;
	public static int Stats_ChallengesPlayed;
	public static int Stats_InfinityPlayed;
	public static int Stats_PlayedNoConx;

	public static int GameTips;

	private int SaveCount;

	void Awake () {
		StaticScoresAPI = ScoresAPI;
		StaticScoresAPIToken = ScoresAPIToken;
		StaticRateUsAndroid = RateUsAndroid;
		StaticRateUsiOS = RateUsiOS;
		StaticSoundtrackURL = SoundtrackURL;

		// Changing this constant invalidates existing saves, because Awake's token check then
		// takes the fresh-profile branch.
		SaveToken = 1000;

		if(Application.platform == RuntimePlatform.Android){
			Stats_Platform = "Android";
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			Stats_Platform = "iOS";
		}else{
			Stats_Platform = "Unknown";
		}

		if(Application.systemLanguage == SystemLanguage.Spanish){
			Lang = "es";
		}else{
			Lang = "en";
		}

		// On Android and iOS the inspector's NoSave and Admin flags are overridden to false; only
		// other platforms honour them.
		if(Stats_Platform != "Unknown"){
			NoSave = false;
			Admin = false;
		}

		SaveCount = 0;
		// Entry 0 is set to 1 here; the load path below then replaces it with the stored value.
		PlayedBalls[0] = 1;

		// A fresh profile is made when no device id or token is stored, when the token differs, or
		// when NoSave is set.
		if(!PlayerPrefs.HasKey("MAC") || !PlayerPrefs.HasKey("SaveToken") || PlayerPrefs.GetInt("SaveToken") != SaveToken || NoSave){
			PlayedLeveling = 1;

			Coins = 0;
			GameRewardTime = 0;
			SafeInt("Coins", Coins);
			SafeInt("InfinityRecord", InfinityRecord);

			MAC = SystemInfo.deviceUniqueIdentifier;
			PlayerPrefs.SetString("MAC", MAC);

			SoundEffects = true;
			SoundMusic = true;
			Vibration = true;
			RateUs = false;

			// Integer Random.Range excludes the maximum, so IDs run from 10000000 to 89999998 and
			// the name is JUG followed by those eight digits.
			ID = UnityEngine.Random.Range (10000000, 89999999);
			PlayerName = "JUG" + ID;

			PlayerPrefs.SetInt("ID", ID);

			for (int i = 0; i < OneNotify.Length; i++) {
				OneNotify [i] = true;
			}

			for (int i = 0; i < BuildLevels.Length; i++) {
				BuildLevels [i] = "{Untitled}{0:0}";
			}
		}else{
			if (!NoSave) {
				PlayedLeveling = PlayerPrefs.GetInt ("PlayedLeveling");
				Coins = PlayerPrefs.GetInt ("Coins");
				_game.PlayerBall = PlayerPrefs.GetInt ("PlayerBall");
				MAC = PlayerPrefs.GetString ("MAC");
				ID = PlayerPrefs.GetInt ("ID");
				PlayerName = PlayerPrefs.GetString ("PlayerName");
				InfinityRecord = PlayerPrefs.GetInt ("InfinityRecord");
				GameRewardTime = PlayerPrefs.GetInt ("GameRewardTime");

				// Statistic keys are read only when present, so missing ones keep their current
				// static values, while unconditional GetInt reads fall back to 0.
				if(PlayerPrefs.HasKey("Stats_Deads")){
					Stats_Deads = PlayerPrefs.GetInt ("Stats_Deads");
				}

				if(PlayerPrefs.HasKey("Stats_AdsWatched")){
					Stats_AdsWatched = PlayerPrefs.GetInt ("Stats_AdsWatched");
				}

				if(PlayerPrefs.HasKey("Stats_LevelRewarded")){
					Stats_LevelRewarded = PlayerPrefs.GetInt ("Stats_LevelRewarded");
				}

				if(PlayerPrefs.HasKey("Stats_CoinsGeted")){
					Stats_CoinsGeted = PlayerPrefs.GetInt ("Stats_CoinsGeted");
				}

				if(PlayerPrefs.HasKey("Stats_GameRated")){
					Stats_GameRated = PlayerPrefs.GetInt ("Stats_GameRated");
				}

				if(PlayerPrefs.HasKey("Stats_ChallengesPlayed")){
					Stats_ChallengesPlayed = PlayerPrefs.GetInt ("Stats_ChallengesPlayed");
				}

				if(PlayerPrefs.HasKey("Stats_InfinityPlayed")){
					Stats_InfinityPlayed = PlayerPrefs.GetInt ("Stats_InfinityPlayed");
				}

				if(PlayerPrefs.HasKey("Stats_PlayedNoConx")){
					Stats_PlayedNoConx = PlayerPrefs.GetInt ("Stats_PlayedNoConx");
				}

				if(PlayerPrefs.HasKey("GameTips")){
					GameTips = PlayerPrefs.GetInt ("GameTips");
				}

				// Per-index keys such as PlayedLevels7 or BuildLevels12 mirror the layout Update
				// uses when saving.
				for (int i = 0; i < PlayedLevels.Length; i++) {
					PlayedLevels [i] = PlayerPrefs.GetInt ("PlayedLevels" + i);
				}

				for (int i = 0; i < PlayedBalls.Length; i++) {
					PlayedBalls [i] = PlayerPrefs.GetInt ("PlayedBalls" + i);
				}

				for (int i = 0; i < OneNotify.Length; i++) {
					OneNotify [i] = _box.GetBool (PlayerPrefs.GetInt ("OneNotify" + i));
				}

				for (int i = 0; i < BuildLevels.Length; i++) {
					BuildLevels [i] = PlayerPrefs.GetString ("BuildLevels" + i);
				}
					
				SoundEffects = _box.GetBool (PlayerPrefs.GetInt ("SoundEffects"));
				SoundMusic = _box.GetBool (PlayerPrefs.GetInt ("SoundMusic"));
				Vibration = _box.GetBool (PlayerPrefs.GetInt ("Vibration"));
				RateUs = _box.GetBool (PlayerPrefs.GetInt ("RateUs"));
			}
		}

		// Runs after either branch, so admin values override loaded ones; the Coins checksum
		// string is rewritten to match the new total.
		if (Admin) {
			Coins = 9999;

			SafeInt("Coins", Coins);

			PlayedLeveling = 125;
			GameTips = 0;

			for (int i = 0; i < OneNotify.Length; i++) {
				OneNotify [i] = true;
			}

			for (int i = 0; i < BuildLevels.Length; i++) {
				BuildLevels [i] = "{Untitled}{0:0}";
			}
		}
	}
		
	void Update () {
		// Each 25 levels raises the tier: PlayedLeveling 60 gives 3, 100 or more gives 5, and
		// below 25 gives 1.
		if(PlayedLeveling >= 100){
			ChallengeLevel = 5;
		}else if(PlayedLeveling >= 75){
			ChallengeLevel = 4;
		}else if(PlayedLeveling >= 50){
			ChallengeLevel = 3;
		}else if(PlayedLeveling >= 25){
			ChallengeLevel = 2;
		}else{
			ChallengeLevel = 1;
		}

		// Once the stored device id differs from this device's, NoSave stays set for the session
		// and the save block below no longer runs.
		if(PlayerPrefs.HasKey("MAC")){
			if(PlayerPrefs.GetString("MAC") != SystemInfo.deviceUniqueIdentifier){
				NoSave = true;
			}
		}

		if (!Admin && !NoSave) {
			SaveCount++;
			// Saves happen on the 31st frame after the last save, so their spacing depends on
			// frame rate rather than time.
			if(SaveCount > 30){
				// If the checksum string built from the in-memory Coins differs from the stored
				// one, Coins is restored from the stored string, and only a match writes Coins to
				// its plain key. InfinityRecord follows the same rule.
				if(JustSafeInt("Coins", Coins) != PlayerPrefs.GetString("checksum_Coins")){
					Coins = GetSafeInt ("Coins");
				} else {
					PlayerPrefs.SetInt ("Coins", Coins);
				}

				if(JustSafeInt("InfinityRecord", InfinityRecord) != PlayerPrefs.GetString("checksum_InfinityRecord")){
					InfinityRecord = GetSafeInt ("InfinityRecord");
				} else {
					PlayerPrefs.SetInt ("InfinityRecord", InfinityRecord);
				}

				PlayerPrefs.SetInt ("PlayerBall", _game.PlayerBall);
				PlayerPrefs.SetInt ("PlayedLeveling", PlayedLeveling);
				PlayerPrefs.SetInt ("GameRewardTime", GameRewardTime);
				PlayerPrefs.SetString ("PlayerName", PlayerName);

				for (int i = 0; i < PlayedLevels.Length; i++) {
					PlayerPrefs.SetInt ("PlayedLevels" + i, PlayedLevels [i]);
				}

				for (int i = 0; i < PlayedBalls.Length; i++) {
					PlayerPrefs.SetInt ("PlayedBalls" + i, PlayedBalls [i]);
				}

				for (int i = 0; i < OneNotify.Length; i++) {
					PlayerPrefs.SetInt ("OneNotify" + i, _box.GetInt (OneNotify [i]));
				}

				for (int i = 0; i < BuildLevels.Length; i++) {
					PlayerPrefs.SetString ("BuildLevels" + i, BuildLevels [i]);
				}
					
				SaveCount = 0;

				PlayerPrefs.SetInt ("SoundEffects", _box.GetInt (SoundEffects));
				PlayerPrefs.SetInt ("SoundMusic", _box.GetInt (SoundMusic));
				PlayerPrefs.SetInt ("Vibration", _box.GetInt (Vibration));
				PlayerPrefs.SetInt ("RateUs", _box.GetInt (RateUs));

				// Storing the token lets the next Awake take the load branch.
				PlayerPrefs.SetInt ("SaveToken", SaveToken);

				PlayerPrefs.SetInt ("Stats_Deads", Stats_Deads);
				PlayerPrefs.SetInt ("Stats_AdsWatched", Stats_AdsWatched);
				PlayerPrefs.SetInt ("Stats_LevelRewarded", Stats_LevelRewarded);
				PlayerPrefs.SetInt ("Stats_CoinsGeted", Stats_CoinsGeted);
				PlayerPrefs.SetInt ("Stats_GameRated", Stats_GameRated);
				PlayerPrefs.SetInt ("Stats_ChallengesPlayed", Stats_ChallengesPlayed);
				PlayerPrefs.SetInt ("Stats_InfinityPlayed", Stats_InfinityPlayed);
				PlayerPrefs.SetInt ("Stats_PlayedNoConx", Stats_PlayedNoConx);

				PlayerPrefs.SetInt ("GameTips", GameTips);
			}
		}
	}

	/// <summary>
	/// Builds a string from i using the acccord table and stores it under checksum_ plus hash,
	/// which is the value Update later compares against.
	/// </summary>
	public static void SafeInt(string hash, int i){
		string[] acccord = { "@", "S", "Z", "&", "c", "{", "O", "M", "-", "i" };
		string num = i + "";
		for (int j = 0; j < 10; j++) {
			num.Replace (j+"", acccord [j]);
		}
		PlayerPrefs.SetString ("checksum_" + hash, num);
	}
	/// <summary>
	/// Builds the same string as SafeInt without storing it, so Update can compare it with the
	/// stored one.
	/// </summary>
	public static string JustSafeInt(string hash, int i){
		string[] acccord = { "@", "S", "Z", "&", "c", "{", "O", "M", "-", "i" };
		string num = i + "";
		for (int j = 0; j < 10; j++) {
			num.Replace (j+"", acccord [j]);
		}
		return num;
	}

	/// <summary>
	/// Reads the stored checksum string back into an int; int.Parse throws a FormatException when
	/// the stored text is not a plain integer.
	/// </summary>
	public static int GetSafeInt(string hash){
		string[] acccord = { "@", "S", "Z", "&", "c", "{", "O", "M", "-", "i" };
		string num = PlayerPrefs.GetString ("checksum_" + hash);
		for (int j = 0; j < 10; j++) {
			num.Replace (acccord [j], j+"");
		}
		num.Replace ("0", acccord [0]);
		return int.Parse (num);
	}
}
