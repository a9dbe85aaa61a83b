/*
 * Runs the game loop and the menu screens from one MonoBehaviour whose static fields serve as
 * shared state for other scripts. Start applies quality settings, copies the inspector arrays into
 * statics and fills the level table. It then launches a coroutine that keeps posting player stats
 * to a scores server and parses the rankings and a server value from each reply. FixedUpdate
 * slides screens in and out according to Interface and refreshes each screen's widgets. On the
 * play screen (Interface 1) it starts a run, builds a level from a compact string, counts points,
 * cycles colours and handles winning, dying, ads and records. Update eases the player toward the
 * camera, and LateUpdate scrolls this object upward by Speed.
 */
using System;
using System.Collections;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attach to the object whose transform scrolls upward (it is kept at z -10); its y position is the
/// reference for placing the player, the menus and the spawned blocks.
/// </summary>
public class _game : MonoBehaviour
{
    // ################ Variables ################
    public GameObject BlockSpawn;
    /// <summary>
    /// Indexed by PlayerBall in StartGame to create the player object.
    /// </summary>
    public GameObject[] Balls;
    /// <summary>
    /// Indexed by PlayerBall for the death effect, and element 2 is the gift-button confetti, so it
    /// needs at least as many entries as Balls and at least three.
    /// </summary>
    public GameObject[] Explosions;
    /// <summary>
    /// Element 0 is the confetti burst for new records and for first clearing the last numbered
    /// level.
    /// </summary>
    public GameObject[] Explosions2;
    /// <summary>
    /// LevelBlocks and LevelSwitchBlocks are only copied into their static counterparts here.
    /// </summary>
    public GameObject[] LevelBlocks;
    public GameObject[] LevelSwitchBlocks;
    /// <summary>
    /// Screens indexed by the Interface value; copied to StaticInterfaces so the static
    /// InterfaceSwitcher can reach them.
    /// </summary>
    public GameObject[] Interfaces;
    /// <summary>
    /// One-shot sound prefabs that are instantiated to play; indices 2, 6 and 11 are used in this
    /// class.
    /// </summary>
    public GameObject[] Sounds;
    public TextMesh TextPts;
    public TextMesh TextCoins;
    public TextMesh TextLevel;
    public TextMesh TextGameover;
    public TextMesh TextnNewRecord;
    /// <summary>
    /// Full-screen overlay whose colour fades toward opaque black on win or game over and is
    /// cleared while playing.
    /// </summary>
    public Renderer Blanker;
    /// <summary>
    /// Only its x is used: Update eases the player toward Pos.x. StartGame sets it to the spawn
    /// position.
    /// </summary>
    public static Vector3 Pos;
    /// <summary>
    /// Units this object rises per rendered frame in LateUpdate; recomputed every fixed step on the
    /// play screen.
    /// </summary>
    public static float Speed;
    /// <summary>
    /// Index of the active screen in StaticInterfaces; 0, 1, 2, 3, 4, 6 and 8 get their own
    /// handling in FixedUpdate.
    /// </summary>
    public static int Interface;
    /// <summary>
    /// SpeedScale and SpeedBalancer combine into Speed as (SpeedScale + 3) * SpeedBalancer.
    /// </summary>
    public static int SpeedScale;
    public static float SpeedBalancer;
    /// <summary>
    /// Easing divisor is 30 - SpeedInterface, so 22 moves widgets one eighth of the remaining
    /// distance per step; 30 would divide by zero.
    /// </summary>
    public static int SpeedInterface;
    public static bool Sandbox;
    /// <summary>
    /// Run score, raised by one each second of active play.
    /// </summary>
    public static int Pts;
    public static bool Gameover;
    public static bool Pause;
    public static bool Winner;
    public static bool Restart;
    /// <summary>
    /// Index into Balls and Explosions for the chosen player ball.
    /// </summary>
    public static int PlayerBall;
    /// <summary>
    /// Heading shown above the score; an empty value makes FixedUpdate hide the score and level
    /// texts.
    /// </summary>
    public static string LevelName;
    public static Color GlobalColor;
    public static Color[] GlobalColors;
    /// <summary>
    /// Selects the colour animation on the play screen: 0 white, 1 black/red blink, 2 random colour
    /// flashes, 3 eased cycle through GlobalColors.
    /// </summary>
    public static int ColorMode;
    /// <summary>
    /// Zero-based index into StrLevels used when GameMode is 1; index 74 is the last numbered level
    /// and gets a special finish.
    /// </summary>
    public static int Level;
    /// <summary>
    /// 0 builds a random 100-entry level and tracks a record, 1 plays StrLevels[Level], 2 plays the
    /// bonus level at index 75.
    /// </summary>
    public static int GameMode;
    public static GameObject[] StaticInterfaces;
    public static GameObject[] StaticLevelBlocks;
    public static GameObject[] StaticLevelSwitchBlocks;
    public static GameObject[] StaticSounds;
    /// <summary>
    /// GameStarted marks a run created by StartGame, GamePlaying lets points count and permits
    /// building, GameBuilded marks that BuildLevel has run; all three are cleared when the play
    /// screen is left.
    /// </summary>
    public static bool GameStarted;
    public static bool GamePlaying;
    public static bool GameBuilded;
    /// <summary>
    /// Player position captured by BuildLevel; the progress bar measures distance climbed from
    /// here.
    /// </summary>
    public static Vector3 GameBuildedPosition;
    public static GameObject StaticPlayer;
    /// <summary>
    /// One-based page of the challenge grid; each page covers 25 levels.
    /// </summary>
    public static int ChallengeMenu;
    /// <summary>
    /// True while the server value has passed _main.GameRewardTime; enables the gift button and the
    /// ad after a bonus win.
    /// </summary>
    public static bool GameReward;
    /// <summary>
    /// Countdown between gift-button confetti bursts, restarted at 90.
    /// </summary>
    public static int ConfetiReward;
    public static float GameBlocksCount;
    /// <summary>
    /// Number of block entries in the current level including the appended final entry; each block
    /// occupies 11 units of height.
    /// </summary>
    public static float GameBlocksTotal;
    /// <summary>
    /// Steps left with the coin text drawn red; decremented each fixed step.
    /// </summary>
    public static int CoinTextEffector;
    /// <summary>
    /// Time.time at which the next once-per-second tick fires on the play screen.
    /// </summary>
    float nextActionTime;
    string LevelStr;
    public static bool WinnerSound;
    /// <summary>
    /// CoinScale is forced to 0 once CoinScaleTime has counted down to zero, one count per second.
    /// </summary>
    public static int CoinScale;
    public static int CoinScaleTime;
    /// <summary>
    /// Non-zero slides the buy box into view on the balls screen; reset to 0 whenever that screen
    /// is not active.
    /// </summary>
    public static int BuyBoxActive;
    public static int BuyBoxPrice;
    public static bool GameNewRecCongrats;
    public static bool GameAlreadyPlay;
    public static bool GameNotRate;
    public static bool PopUpsRate;
    public static bool PopUpsNoReward;
    public static bool MI_ChangeName;
    public static bool GameConnection;
    /// <summary>
    /// Raw text of the last server reply, split on ';' into ranking, server value and user rank.
    /// </summary>
    public string DataServerYield;
    /// <summary>
    /// Ten ranking rows as parallel name and score arrays, filled from "name:score" pairs.
    /// </summary>
    public static string[] DataRankPlayerName;
    public static string[] DataRankScore;
    /// <summary>
    /// DataServer[0] and DataUser[0] hold single values and are parsed with int.Parse when
    /// GameConnection is true.
    /// </summary>
    public static string[] DataServer;
    public static string[] DataUser;
    /// <summary>
    /// LastColor is given a random pale colour in Start; ColorCount counts unpaused play-screen
    /// steps for the colour modes.
    /// </summary>
    private Color LastColor;
    private int ColorCount;
    /// <summary>
    /// Level table: each entry is "{name}{block:rotation,...}" as parsed by BuildLevel.
    /// </summary>
    private string[] StrLevels;
    /// <summary>
    /// Deaths since the last interstitial; an ad is attempted on every third.
    /// </summary>
    public static int AdsCount;
    /// <summary>
    /// Keeps the challenge grid from being rebuilt each step; cleared when leaving that screen so
    /// it refreshes on return.
    /// </summary>
    public static bool ChallengesInterfaceUpdated;
    /// <summary>
    /// AlreadyTiped suppresses tips for the current round and is cleared by BuildLevel.
    /// </summary>
    public static bool AlreadyTiped;
    public static bool IncomingTip;
    // ################ Executed once ################
    void Start()
    {
        // Frame pacing and quality: 30 fps without vsync, and shadow settings tuned for the lowest
        // (0) and highest (5) quality levels only.
        Application.targetFrameRate = 30;
        QualitySettings.vSyncCount = 0;
        QualitySettings.antiAliasing = 0;
        if (QualitySettings.GetQualityLevel() == 0)
        {
            QualitySettings.shadowCascades = 0;
            QualitySettings.shadowDistance = 15;
        }
        else if (QualitySettings.GetQualityLevel() == 5)
        {
            QualitySettings.shadowCascades = 2;
            QualitySettings.shadowDistance = 70;
        }
        // -1 is Unity's SleepTimeout.NeverSleep, keeping the screen on during play.
        Screen.sleepTimeout = -1;
        GlobalColor = new Color(1f,1f,1f);
        // Six pure colours used by ColorMode 2 (random pick) and ColorMode 3 (cycled in this
        // order).
        GlobalColors = new Color[]{ new Color(1f,0f,0f), new Color(0f,1f,0f), new Color(0f,0f,1f), new Color(1f,1f,0f), new Color(0f,1f,1f), new Color(1f,0f,1f) };

        // Static copies let InterfaceSwitcher and other scripts reach the inspector arrays without
        // an instance.
        StaticLevelBlocks = LevelBlocks;
        StaticLevelSwitchBlocks = LevelSwitchBlocks;
        StaticInterfaces = Interfaces;
        StaticSounds = Sounds;
        // Starting value only; the play screen replaces it with (SpeedScale + 3) * SpeedBalancer
        // every step.
        Speed = 0.06f;
        Sandbox = false;
        Pts = 0;

        SpeedScale = 1;
        SpeedBalancer = 0.03f;
        SpeedInterface = 22;

        ChallengeMenu = 1;

        ColorMode = 0;

        Gameover = false;
        Winner = false;

        GameAlreadyPlay = false;
        GameNotRate = false;
        GameStarted = false;
        Restart = false;
        Pause = false;
        GameReward = false;

        PopUpsRate = false;
        PopUpsNoReward = false;

        ChallengesInterfaceUpdated = false;

        // Empty placeholders so the ranking screen can index ten rows before the first server
        // reply arrives.
        DataRankPlayerName = new string[10];
        DataRankScore = new string[10];
        DataServer = new string[1];
        DataUser = new string[1];

        AdsCount = 0;

        // Preloads an interstitial ad on Android so one can be shown after later deaths or bonus
        // wins.
        if(_main.Stats_Platform=="Android")
        {
            Chartboost.cacheInterstitial(CBLocation.HomeScreen);
        }

        // Score and level texts start fully transparent and fade in once LevelName is set.
        if (TextPts.color.a > 0)
        {
            TextPts.color = new Color(TextPts.color.r, TextPts.color.g, TextPts.color.b, 0f);
        }
        if (TextLevel.color.a > 0)
        {
            TextLevel.color = new Color(TextLevel.color.r, TextLevel.color.g, TextLevel.color.b, 0f);
        }
        LastColor = new Color(UnityEngine.Random.Range(0.4f, 1f), UnityEngine.Random.Range(0.4f, 1f), UnityEngine.Random.Range(0.4f, 1f));
        StrLevels = new string[126];

        // Format per entry is block number and rotation step: BuildLevel spawns block number minus
        // one and rotates it by 30 degrees per step, so "7:3" gives block 6 at 90 degrees.
        StrLevels[0] = "{Level 1}{1:0,2:0,3:0,4:0,7:0}";
        StrLevels[1] = "{Level 2}{2:6,4:6,1:3,5:0}";
        StrLevels[2] = "{Level 3}{8:0,7:3,505:0,8:6,2:6,1:2}";
        StrLevels[3] = "{Level 4}{512:0,7:3,7:9,10:0,4:3,3:2,3:8}";
        StrLevels[4] = "{Level 5}{11:0,9:0,2:2,2:8,8:3,10:6,10:0}";
        StrLevels[5] = "{Level 6}{1:3,505:0,1:7,1:10,505:0,1:7,1:10,1:7,8:0,502:0,12:0}";
        StrLevels[6] = "{Level 7}{13:0,13:2,13:9,13:10,7:7,10:0,6:6,5:0}";
        StrLevels[7] = "{Level 8}{14:0,13:0,11:6,9:6,10:6,505:0,14:6,11:6,8:0}";
        StrLevels[8] = "{Level 9}{11:0,18:0,16:0,5:0,6:6,7:5,8:6,1:1,1:5,4:0,14:0}";
        StrLevels[9] = "{Level 10}{506:0,11:0,7:0,3:3,2:3,14:0,13:0,4:3,4:6,4:9}";
        StrLevels[10] = "{Level 11}{15:0,17:6,19:0,19:6,20:6,12:0,12:3,505:0,13:0,13:6}";
        StrLevels[11] = "{Level 12}{512:0,16:0,4:0,8:0,7:0,15:0,8:0,16:0,18:0,14:0,16:0,4:0,14:0,1:0}";
        StrLevels[12] = "{Level 13}{5:0,19:0,11:0,1:0,2:0,20:0,2:0,16:0,14:0,5:0,19:0}";
        StrLevels[13] = "{Level 14}{1:0,10:0,19:0,18:0,505:0,16:0,10:0,1:0,13:0,501:0,17:0,505:0,4:0}";
        StrLevels[14] = "{Level 15}{6:0,14:0,16:0,11:0,11:0,12:0,12:0,13:0,14:0,18:0}";
        StrLevels[15] = "{Level 16}{16:0,506:0,11:0,14:0,502:0,17:0,506:0,1:0,20:0,12:0,1:0,18:0,18:0}";
        StrLevels[16] = "{Level 17}{10:0,8:0,16:0,2:0,11:0,7:0,14:0,15:0,19:0,20:0,16:0,2:0,7:0}";
        StrLevels[17] = "{Level 18}{8:0,13:0,17:0,3:0,3:0,18:0,19:0,1:0,11:0,5:0,14:0,7:0,4:0,14:0,10:0}";
        StrLevels[18] = "{Level 19}{505:0,16:0,5:0,12:0,7:0,4:0,3:0,7:0,5:0,18:0,12:0,3:0,4:0,16:0,11:0,9:0}";
        StrLevels[19] = "{Level 20}{13:0,18:0,15:0,11:0,19:0,3:0,12:0,16:0,6:0,3:0,15:0,8:0,15:0,4:0,10:0}";
        StrLevels[20] = "{Level 21}{512:0,12:0,14:0,14:0,3:0,16:0,5:0,8:0,19:0,12:0,17:0,1:0,3:0,1:0,6:0,10:0}";
        StrLevels[21] = "{Level 22}{6:0,15:0,10:0,15:0,6:0,12:0,13:0,4:0,13:0,6:0,15:0,4:0,5:0,506:0,15:0,12:0}";
        StrLevels[22] = "{Level 23}{3:0,9:0,10:0,16:0,18:0,3:0,2:0,7:0,2:0,8:0,6:0,1:0,13:0,13:0,6:0}";
        StrLevels[23] = "{Level 24}{508:0,511:0,1:1,1:4,1:7,1:10,1:2,1:5,1:8,1:11,1:1,1:4,1:7,1:10,1:2,1:5,1:8,1:11}";
        StrLevels[24] = "{Level 25}{510:0,7:0,10:0,4:0,17:0,17:0,9:0,2:0,7:0,5:0,13:0,8:0,8:0,18:0,7:0,14:0}";
        StrLevels[25] = "{Level 26}{29:0,32:0,31:0,22:0,25:0,26:0,28:0,25:0,35:0,39:0,26:0,27:0,38:0}";
        StrLevels[26] = "{Level 27}{36:2,22:0,37:0,29:3,22:0,25:0,33:0,28:0,34:0,23:0,34:0,31:0,31:0}";
        StrLevels[27] = "{Level 28}{35:0,32:0,37:0,38:2,34:1,28:6,24:0,39:0,23:0,22:0,37:0,26:0,37:0}";
        StrLevels[28] = "{Level 29}{30:0,30:0,22:0,24:0,22:0,22:0,22:3,25:3,38:3,26:0,37:0,22:5,38:0}";
        StrLevels[29] = "{Level 30}{505:0,511:0,28:0,25:0,31:0,24:0,505:0,512:0,25:0,24:0,21:0,38:0,28:0,32:0,35:0,33:0,25:0}";
        StrLevels[30] = "{Level 31}{506:0,37:0,33:0,22:0,30:0,32:0,35:0,34:0,34:0,30:0,36:0,22:0,33:0,21:0,31:0}";
        StrLevels[31] = "{Level 32}{506:0,27:0,27:0,26:0,23:0,38:0,31:0,37:0,33:0,38:0,28:0,26:0,21:0,38:0,37:0}";
        StrLevels[32] = "{Level 33}{39:0,32:0,22:0,506:0,28:0,35:0,26:0,27:0,29:0,24:0,24:0,36:0,34:0,27:0,38:0,28:0}";
        StrLevels[33] = "{Level 34}{31:0,35:0,22:0,38:0,30:0,22:0,28:0,22:0,23:0,28:0,26:0,29:0,506:0,37:0,36:0,38:0}";
        StrLevels[34] = "{Level 35}{34:0,511:0,505:0,31:1,22:2,26:3,30:4,31:5,37:6,38:7,34:7,36:9,29:10,23:11,29:1,26:2,38:3}";
        StrLevels[35] = "{Level 36}{27:0,38:0,36:0,37:0,36:0,506:0,24:0,33:0,34:0,30:0,21:0,26:0,35:0,30:0,37:0,34:0}";
        StrLevels[36] = "{Level 37}{27:0,35:0,35:0,38:0,506:0,39:0,33:0,30:0,34:0,27:0,37:0,35:0,25:0,28:0,28:0,21:0,37:0}";
        StrLevels[37] = "{Level 38}{35:0,33:0,27:0,507:0,28:0,34:0,26:0,24:0,31:0,36:0,502:0,34:0,38:0,32:0,21:0,33:0,26:0,31:0}";
        StrLevels[38] = "{Level 39}{38:0,39:0,22:0,506:0,24:0,37:6,28:0,28:3,35:4,30:5,35:0,26:0,39:0,30:0,38:0,28:0,39:0}";
        StrLevels[39] = "{Level 40}{508:0,21:0,31:0,39:2,26:0,502:0,24:0,27:0,25:0,38:0,22:0,512:0,26:0,32:0,34:0,39:0,34:0,22:0,35:0}";
        StrLevels[40] = "{Level 41}{505:0,26:0,30:0,27:0,30:0,35:1,22:0,37:0,37:2,36:0,26:0,23:4,33:0,39:3,36:0,32:0,22:0,31:0}";
        StrLevels[41] = "{Level 42}{505:0,28:0,36:2,23:2,36:2,28:0,39:0,36:0,31:7,33:0,23:9,34:0,36:0,38:0,36:0,24:0,30:0}";
        StrLevels[42] = "{Level 43}{505:0,26:0,36:0,37:0,23:0,21:0,505:0,36:0,30:0,27:0,39:0,33:0,30:0,32:0,36:0,35:0,27:0,34:0}";
        StrLevels[43] = "{Level 44}{506:0,39:0,21:0,31:0,33:0,35:0,28:0,26:0,32:0,30:0,26:0,30:0,35:0,39:0,22:0,29:0,32:0}";
        StrLevels[44] = "{Level 45}{507:0,34:0,22:0,38:0,29:0,30:0,34:0,502:0,511:0,25:0,32:0,39:0,33:0,27:0,36:0,38:0,22:0}";
        StrLevels[45] = "{Level 46}{505:0,21:0,32:0,22:0,28:0,27:0,22:0,27:0,22:0,505:0,27:0,23:0,31:0,22:0,27:0,35:0,24:0,21:0}";
        StrLevels[46] = "{Level 47}{27:0,33:0,24:0,22:0,29:0,32:0,39:0,36:0,24:0,507:0,31:0,38:0,33:0,39:0,33:0,34:0,25:0,23:0}";
        StrLevels[47] = "{Level 48}{23:0,22:0,31:0,37:0,505:0,31:0,26:0,34:0,22:0,30:0,512:0,39:0,34:0,36:0,36:0,21:0,30:0,37:0,37:0}";
        StrLevels[48] = "{Level 49}{37:0,39:0,511:0,30:0,29:0,36:0,28:0,36:0,24:0,30:0,31:0,29:0,37:0,39:0,29:0,33:0,31:0,23:0,26:0,26:0}";
        StrLevels[49] = "{Level 50}{30:0,33:0,29:0,29:0,26:0,39:0,30:0,27:0,35:0,28:0,22:0,37:0,35:0,508:0,36:0,23:0,36:0,23:0,28:0,21:0,38:0,29:0,31:0,39:0,26:0,39:0}";
        StrLevels[50] = "{Level 51}{57:0,50:0,54:0,57:0,49:0,41:0,54:0,49:0,44:0,58:0,49:0,47:0,45:0,43:0,59:0,56:0,55:0}";
        StrLevels[51] = "{Level 52}{45:0,45:1,45:3,55:0,49:0,46:0,48:0,54:0,49:0,45:7,55:0,42:0,42:0,59:0,52:0,53:0,42:0}";
        StrLevels[52] = "{Level 53}{44:0,55:0,52:0,42:0,58:0,55:0,54:0,49:0,41:0,56:0,56:5,57:0,50:0,41:0,42:0,52:0,55:0,49:0}";
        StrLevels[53] = "{Level 54}{41:0,52:0,43:0,54:0,44:0,57:0,47:0,52:0,44:0,58:0,57:0,53:0,46:0,42:0,52:0,48:0,45:0,45:0}";
        StrLevels[54] = "{Level 55}{45:0,53:0,51:0,49:0,45:0,41:0,51:0,51:0,53:0,46:0,43:0,42:0,42:0,41:0,46:0,53:0,48:0}";
        StrLevels[55] = "{Level 56}{505:0,55:0,53:0,50:0,44:0,55:0,512:0,49:0,59:0,59:0,58:0,46:0,42:0,58:0,53:0,56:0,53:0,57:0,56:0,49:0}";
        StrLevels[56] = "{Level 57}{505:0,57:0,52:0,55:0,49:0,46:0,59:0,53:0,505:0,47:0,41:0,47:0,48:0,49:0,51:0,50:0,41:0,57:0,52:0,52:0}";
        StrLevels[57] = "{Level 58}{44:0,52:0,507:0,44:0,50:0,45:0,52:0,54:0,56:0,502:0,41:0,47:0,55:0,47:0,57:0,52:0,47:0,42:0,49:0,41:0}";
        StrLevels[58] = "{Level 59}{505:0,45:0,48:0,53:0,44:0,50:0,50:0,42:0,59:0,52:0,54:0,48:0,55:0,56:0,54:0,52:0,56:0,45:0,57:0,59:0,59:0}";
        StrLevels[59] = "{Level 60}{45:1,55:2,46:3,48:4,56:5,55:6,49:7,55:8,45:9,52:10,50:7,46:1,507:0,58:6,50:6,56:4,45:5,51:6,57:7}";
        StrLevels[60] = "{Level 61}{51:0,46:0,41:0,58:0,50:6,56:0,46:0,57:0,49:0,55:0,45:0,42:0,50:0,57:0,50:0,41:0,52:11,51:0,53:0}";
        StrLevels[61] = "{Level 62}{57:0,41:0,48:5,49:0,45:0,51:0,53:0,43:0,55:0,54:3,55:0,50:6,44:0,56:3,47:0,41:0,55:0,59:0,52:0}";
        StrLevels[62] = "{Level 63}{512:0,52:4,41:0,52:0,59:0,49:0,49:6,43:0,46:6,56:0,54:0,58:0,43:6,60:0,45:0,58:0,47:7,41:0,53:0,51:0}";
        StrLevels[63] = "{Level 64}{508:0,512:0,51:0,53:0,51:0,54:0,50:1,51:0,46:0,54:0,52:0,47:0,57:0,52:0,46:0,43:0,501:0,501:0,501:0}";
        StrLevels[64] = "{Level 65}{47:0,57:3,47:0,48:0,44:4,43:0,56:0,54:0,56:5,55:0,42:0,57:0,53:6,46:0,41:0,48:0,44:0,44:0,58:0,58:0}";
        StrLevels[65] = "{Level 66}{505:0,510:0,54:0,51:5,50:6,56:0,52:0,48:0,56:0,41:0,47:0,57:3,49:0,51:0,49:0,45:0}";
        StrLevels[66] = "{Level 67}{43:0,52:0,54:0,56:0,44:0,42:11,49:0,56:0,53:2,41:0,55:0,47:0,50:0,54:3,52:0,59:0,43:7,45:0,43:0}";
        StrLevels[67] = "{Level 68}{46:0,54:0,59:0,58:0,44:0,57:0,508:0,46:0,58:0,511:0,502:0,57:0,57:0,54:0,59:0,54:0,56:0,56:0,50:0,58:0}";
        StrLevels[68] = "{Level 69}{42:9,51:9,42:9,41:9,56:9,45:9,44:9,47:11,44:9,45:9,51:9,44:9,59:9,56:9,47:0,50:1,59:9,56:9,42:9,55:9}";
        StrLevels[69] = "{Level 70}{507:0,53:0,52:0,47:0,47:0,501:0,56:0,56:0,59:0,48:0,43:0,54:0,55:0,43:0,52:0,47:0,42:0,59:0,45:0,50:0}";
        StrLevels[70] = "{Level 71}{59:1,54:1,55:1,51:11,51:11,51:11,41:1,57:1,44:1,47:1,50:1,48:1,47:1,50:1,59:1,41:1,45:1,41:1,48:1}";
        StrLevels[71] = "{Level 72}{54:2,55:0,49:0,43:0,507:0,49:0,44:0,48:0,59:0,46:0,48:0,54:0,501:0,56:0,48:0,47:0,43:0,49:0,60:0,51:0}";
        StrLevels[72] = "{Level 73}{506:0,50:1,58:0,58:0,50:6,44:5,51:6,59:7,41:8,54:9,42:10,51:10,49:0,43:1,54:2,53:3,48:4,57:5}";
        StrLevels[73] = "{Level 74}{511:0,45:0,54:0,48:0,42:0,43:0,50:0,50:0,511:0,505:0,44:0,58:0,51:0,55:0,53:0,51:0,57:0,507:0,49:0,52:0,54:1,52:0,42:0,52:0,60:0,56:3,57:9}";
        StrLevels[74] = "{Level 75}{505:0,46:0,46:0,43:0,57:0,52:0,60:0,505:0,56:0,46:0,47:0,51:0,59:0,45:0,506:0,41:0,42:0,47:0,41:0,57:0,44:0,51:0,43:0,43:0,48:0}";
        // Index 75 is the bonus level used when GameMode is 2.
        StrLevels[75] = "{Bonus Rush}{508:0,101:1,101:3,101:5,101:7,101:9,101:11,101:0,101:2,101:4,101:6}";

        LevelStr = StrLevels[5];

        // Starts the server polling loop; GetData schedules itself again after every reply.
        StartCoroutine(GetData());
    }

    IEnumerator GetData()
    {
        // Sends identity and accumulated stats as form fields; the played-balls field is reduced
        // through _box.GetASum.
        WWWForm form = new WWWForm();
        form.AddField("token", _main.StaticScoresAPIToken);
        form.AddField("mac", SystemInfo.deviceUniqueIdentifier);
        form.AddField("id", _main.ID);
        form.AddField("playername", _main.PlayerName);
        form.AddField("record", _main.InfinityRecord);
        form.AddField("stats_platform", _main.Stats_Platform);
        form.AddField("stats_deads", _main.Stats_Deads);
        form.AddField("stats_adswatched", _main.Stats_AdsWatched);
        form.AddField("stats_levelrewarded", _main.Stats_LevelRewarded);
        form.AddField("stats_coinsgeted", _main.Stats_CoinsGeted);
        form.AddField("stats_gamerated", _main.Stats_GameRated);
        form.AddField("stats_challengesplayed", _main.Stats_ChallengesPlayed);
        form.AddField("stats_infinityplayed", _main.Stats_InfinityPlayed);
        form.AddField("stats_playednoconx", _main.Stats_PlayedNoConx);
        form.AddField("stats_playedleveling", _main.PlayedLeveling);
        form.AddField("stats_playedballs", _box.GetASum(_main.PlayedBalls));
        WWW www = new WWW(_main.StaticScoresAPI, form);
        // Suspends the coroutine until the request finishes, without blocking frames.
        yield return www;
        // On failure GameConnection turns false, which hides the rate popup and gift reward and
        // blanks the top-ten banner.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Error downloading: " + www.error);
            GameConnection = false;
        }
        else
        {
            DataServerYield = www.text;
            // Reply is ';'-separated: ranking list, server value, user rank. The inner lists are
            // ','-separated and ranking entries are "name:score"; the code reads segment 2, so it
            // expects three segments.
            string[] temp = DataServerYield.Split(';');
            if (temp.Length > 1)
            {
                string[] rankP = temp[0].Split(',');
                string[] serv = temp[1].Split(',');
                string[] userP = temp[2].Split(',');
                DataRankPlayerName = new string[10];
                DataRankScore = new string[10];
                DataServer = new string[1];
                DataUser = new string[1];
                // Rows beyond the number of entries received stay null, and an empty ranking
                // segment leaves all ten null.
                for (int i = 0; i < 10; i++)
                {
                    if(i<rankP.Length)
                    {
                        if (temp[0] != string.Empty)
                        {
                            DataRankPlayerName[i] = rankP[i].Split(':')[0];
                            DataRankScore[i] = rankP[i].Split(':')[1];
                        }
                    }
                }
                // Concatenating with "" turns the split results into fresh strings stored as
                // single-element arrays.
                DataServer[0] = "" + serv[0];
                DataUser[0] = "" + userP[0];
                GameConnection = true;
            }
        }
        // Starting the next request as soon as this one ends keeps rankings and the reward value
        // current for as long as this object lives.
        StartCoroutine(GetData());
    }

    // ################ Executed per frame global ################
    void FixedUpdate()
    {
        // Runs at the fixed timestep, so every per-step easing and countdown below is paced by
        // physics steps, not rendered frames. Shift+A saves a screenshot with a random number in
        // its file name.
        if(Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.A))
        {
            ScreenCapture.CaptureScreenshot("BoltRush SS-"+UnityEngine.Random.Range(1000000, 8999999));
        }
        // Keeps the "Music" object's AudioSource in line with the sound setting every step.
        if(_main.SoundMusic && !GameObject.Find("Music").GetComponent<AudioSource>().isPlaying)
        {
            GameObject.Find("Music").GetComponent<AudioSource>().Play();
        }
        if (!_main.SoundMusic && GameObject.Find("Music").GetComponent<AudioSource>().isPlaying)
        {
            GameObject.Find("Music").GetComponent<AudioSource>().Stop();
        }
        // Buy box eases toward y 0 when active and toward y -20 otherwise, one eighth of the
        // remaining distance per step.
        if(BuyBoxActive==0)
        {
            GameObject.Find("BallsInterface/BuyInterface").transform.localPosition += (new Vector3(0, -20, -1) - GameObject.Find("BallsInterface/BuyInterface").transform.localPosition) / (30 - SpeedInterface);
        }
        else
        {
            GameObject.Find("BallsInterface/BuyInterface").transform.localPosition += (new Vector3(0, 0, -1) - GameObject.Find("BallsInterface/BuyInterface").transform.localPosition) / (30 - SpeedInterface);
        }

        // Coin text stays red for as many steps as CoinTextEffector holds, then returns to white.
        if(CoinTextEffector>0)
        {
            CoinTextEffector--;
            GameObject.Find("LevelInterface/coins").GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
        }
        else
        {
            GameObject.Find("LevelInterface/coins").GetComponent<TextMesh>().color = new Color(1f, 1f, 1f);
        }

        // The active screen eases toward x 0 and the others toward x 20. For example, a screen
        // starting at x -20 moves to -17.5, then about -15.3, converging over a few dozen steps.
        for (int i = 0; i < StaticInterfaces.Length; i++)
        {
            if (i == Interface)
            {
                StaticInterfaces[i].transform.position += (new Vector3(0, transform.position.y, -5) - StaticInterfaces[i].transform.position) / (30 - SpeedInterface);
                // y is snapped to this object's height after easing so the active screen tracks
                // the scrolling view exactly; only x and z ease.
                StaticInterfaces[i].transform.position = new Vector3(StaticInterfaces[i].transform.position.x, transform.position.y, StaticInterfaces[i].transform.position.z);
            }
            else
            {
                StaticInterfaces[i].transform.position += (new Vector3(20, transform.position.y, -5) - StaticInterfaces[i].transform.position) / (30 - SpeedInterface);
            }
        }
        // Main menu: popups, notification badges and the daily gift button.
        if (Interface == 0)
        {
            // Rate popup appears only after a level has been built this session, with the player
            // not yet rated, not declined, and online.
            if(GameAlreadyPlay && !_main.RateUs && !GameNotRate && GameConnection)
            {
                PopUpsRate = true;
                GameObject.Find("PopUps/RateUs").transform.localPosition += (new Vector3(0f, 0f, 0f) - GameObject.Find("PopUps/RateUs").transform.localPosition) / (30 - SpeedInterface);
            }
            else
            {
                PopUpsRate = false;
                // y -99 parks a popup off screen immediately instead of easing it out.
                GameObject.Find("PopUps/RateUs").transform.localPosition = new Vector3(0f, -99f, 0f);
            }
            // No-reward popup waits while the rate popup is showing.
            if(PopUpsNoReward && !PopUpsRate)
            {
                GameObject.Find("PopUps/NoReward").transform.localPosition += (new Vector3(0f, 0f, 0f) - GameObject.Find("PopUps/NoReward").transform.localPosition) / (30 - SpeedInterface);
            }
            else
            {
                GameObject.Find("PopUps/NoReward").transform.localPosition = new Vector3(0f, -99f, 0f);
            }

            // Each badge is shown by setting local x to 0 and hidden by moving it to x 100, one
            // per _main.OneNotify flag.
            if (_main.OneNotify[0])
            {
                GameObject.Find("MainInterface/bt_infinite/notification").transform.localPosition = new Vector3(0f, GameObject.Find("MainInterface/bt_infinite/notification").transform.localPosition.y, GameObject.Find("MainInterface/bt_infinite/notification").transform.localPosition.z);
            }
            else
            {
                GameObject.Find("MainInterface/bt_infinite/notification").transform.localPosition = new Vector3(100f, GameObject.Find("MainInterface/bt_infinite/notification").transform.localPosition.y, GameObject.Find("MainInterface/bt_infinite/notification").transform.localPosition.z);
            }

            if (_main.OneNotify[1])
            {
                GameObject.Find("MainInterface/bt_balls/notification").transform.localPosition = new Vector3(0f, GameObject.Find("MainInterface/bt_balls/notification").transform.localPosition.y, GameObject.Find("MainInterface/bt_balls/notification").transform.localPosition.z);
            }
            else
            {
                GameObject.Find("MainInterface/bt_balls/notification").transform.localPosition = new Vector3(100f, GameObject.Find("MainInterface/bt_balls/notification").transform.localPosition.y, GameObject.Find("MainInterface/bt_balls/notification").transform.localPosition.z);
            }

            if (_main.OneNotify[2])
            {
                GameObject.Find("MainInterface/bt_creator/notification").transform.localPosition = new Vector3(0f, GameObject.Find("MainInterface/bt_creator/notification").transform.localPosition.y, GameObject.Find("MainInterface/bt_creator/notification").transform.localPosition.z);
            }
            else
            {
                GameObject.Find("MainInterface/bt_creator/notification").transform.localPosition = new Vector3(100f, GameObject.Find("MainInterface/bt_creator/notification").transform.localPosition.y, GameObject.Find("MainInterface/bt_creator/notification").transform.localPosition.z);
            }

            if (_main.OneNotify[3])
            {
                GameObject.Find("MainInterface/bt_config/notification").transform.localPosition = new Vector3(0f, GameObject.Find("MainInterface/bt_config/notification").transform.localPosition.y, GameObject.Find("MainInterface/bt_config/notification").transform.localPosition.z);
            }
            else
            {
                GameObject.Find("MainInterface/bt_config/notification").transform.localPosition = new Vector3(100f, GameObject.Find("MainInterface/bt_config/notification").transform.localPosition.y, GameObject.Find("MainInterface/bt_config/notification").transform.localPosition.z);
            }

            if (_main.OneNotify[4])
            {
                GameObject.Find("MainInterface/bt_records/notification").transform.localPosition = new Vector3(0f, GameObject.Find("MainInterface/bt_records/notification").transform.localPosition.y, GameObject.Find("MainInterface/bt_records/notification").transform.localPosition.z);
            }
            else
            {
                GameObject.Find("MainInterface/bt_records/notification").transform.localPosition = new Vector3(100f, GameObject.Find("MainInterface/bt_records/notification").transform.localPosition.y, GameObject.Find("MainInterface/bt_records/notification").transform.localPosition.z);
            }

            // The first connected step stores the server value in GameRewardTime, so no reward
            // shows until the server value rises above the stored one.
            if (GameConnection)
            {
                if (_main.GameRewardTime == 0)
                {
                    _main.GameRewardTime = int.Parse(DataServer[0]);
                }
                else if (_main.GameRewardTime < int.Parse(DataServer[0]))
                {
                    GameReward = true;
                }
                else
                {
                    GameReward = false;
                }
            }
            else
            {
                GameReward = false;
            }
            // While a reward is available the badge shows, the blocker is moved away, and confetti
            // bursts every 91 steps (90 countdown steps plus the spawning step).
            if(GameReward)
            {
                GameObject.Find("MainInterface/bt_gift/notification").transform.localPosition = new Vector3(0f, GameObject.Find("MainInterface/bt_gift/notification").transform.localPosition.y, GameObject.Find("MainInterface/bt_gift/notification").transform.localPosition.z);
                GameObject.Find("MainInterface/bt_gift/blocker").transform.localPosition = new Vector3(100f, GameObject.Find("MainInterface/bt_gift/blocker").transform.localPosition.y, GameObject.Find("MainInterface/bt_gift/blocker").transform.localPosition.z);

                if (ConfetiReward>0)
                {
                    ConfetiReward--;
                }
                else
                {
                    ConfetiReward = 90;
                    // Confetti is parented to the gift button with a fixed local offset and a 0.2
                    // scale so it follows the button as it slides.
                    GameObject GetConfetti = Instantiate(Explosions[2], GameObject.Find("MainInterface/bt_gift").transform.position, Quaternion.identity);
                    GetConfetti.transform.parent = GameObject.Find("MainInterface/bt_gift").transform;
                    GetConfetti.transform.localPosition = new Vector3(0, 0, -2);
                    GetConfetti.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
                }
            }
            else
            {
                GameObject.Find("MainInterface/bt_gift/notification").transform.localPosition = new Vector3(100f, GameObject.Find("MainInterface/bt_gift/notification").transform.localPosition.y, GameObject.Find("MainInterface/bt_gift/notification").transform.localPosition.z);
                GameObject.Find("MainInterface/bt_gift/blocker").transform.localPosition = new Vector3(0, GameObject.Find("MainInterface/bt_gift/blocker").transform.localPosition.y, GameObject.Find("MainInterface/bt_gift/blocker").transform.localPosition.z);
            }
        }
        if (Interface == 4)
        {
            GameObject.Find("InfinityInterface/record").GetComponent<TextMesh>().text = "" + _main.InfinityRecord;
        }
        // Any screen other than 3 closes the buy box, so returning to the balls screen always
        // starts with it hidden.
        if (Interface == 3)
        {
            GameObject.Find("BallsInterface/coins").GetComponent<TextMesh>().text = "" + _main.Coins;
            
        }
        else
        {
            BuyBoxActive = 0;
        }
        // Options screen: the input field is shown while MI_ChangeName is set and parked at x 9999
        // otherwise.
        if (Interface == 6)
        {
            GameObject.Find("OptionsInterface/playernametext").GetComponent<TextMesh>().text = _main.PlayerName;
            if(MI_ChangeName)
            {
                if (GameObject.Find("Canvas/PlayerName").GetComponent<InputField>().text != string.Empty)
                {
                    // Removes ',', ':' and ';', the separators GetData splits the server reply on,
                    // and keeps the old name if the field is empty.
                    _main.PlayerName = GameObject.Find("Canvas/PlayerName").GetComponent<InputField>().text.Replace(",", "").Replace(":", "").Replace(";", "");
                }
                GameObject.Find("Canvas/PlayerName").GetComponent<RectTransform>().localPosition = new Vector3(0, GameObject.Find("Canvas/PlayerName").GetComponent<RectTransform>().localPosition.y, GameObject.Find("Canvas/PlayerName").GetComponent<RectTransform>().localPosition.z);
                GameObject.Find("OptionsInterface/NameChange").transform.position = new Vector3(0f, GameObject.Find("OptionsInterface/NameChange").transform.position.y, GameObject.Find("OptionsInterface/NameChange").transform.position.z);
            }
            else
            {
                // When editing ends, an empty name is replaced by a fixed prefix plus _main.ID,
                // and the field is cleared for next time.
                if (_main.PlayerName == string.Empty)
                {
                    _main.PlayerName = "JUG" + _main.ID;
                }
                GameObject.Find("Canvas/PlayerName").GetComponent<InputField>().text = string.Empty;
                GameObject.Find("Canvas/PlayerName").GetComponent<RectTransform>().localPosition = new Vector3(9999, GameObject.Find("Canvas/PlayerName").GetComponent<RectTransform>().localPosition.y, GameObject.Find("Canvas/PlayerName").GetComponent<RectTransform>().localPosition.z);
                GameObject.Find("OptionsInterface/NameChange").transform.position = new Vector3(99f, GameObject.Find("OptionsInterface/NameChange").transform.position.y, GameObject.Find("OptionsInterface/NameChange").transform.position.z);
            }
        }
        // Ranking screen: rows 0 to 9 come from the last reply, row 10 shows the player's own
        // rank, name and record.
        if(Interface==8)
        {
            for (int i = 0; i < 10; i++)
            {
                GameObject.Find("RankingInterface/num ("+ i +")").GetComponent<TextMesh>().text = (i+1)+"";
                GameObject.Find("RankingInterface/name (" + i + ")").GetComponent<TextMesh>().text = DataRankPlayerName[i];
                GameObject.Find("RankingInterface/score (" + i + ")").GetComponent<TextMesh>().text = DataRankScore[i];
            }
            GameObject.Find("RankingInterface/num (" + 10 + ")").GetComponent<TextMesh>().text = DataUser[0];
            GameObject.Find("RankingInterface/name (" + 10 + ")").GetComponent<TextMesh>().text =_main.PlayerName;
            GameObject.Find("RankingInterface/score (" + 10 + ")").GetComponent<TextMesh>().text = _main.InfinityRecord+"";

            if (GameConnection)
            {
                // Rank 1000 or more is shown as "999+"; rank 10 or better shows the top-ten
                // banner.
                if (int.Parse(DataUser[0]) >= 1000)
                {
                    GameObject.Find("RankingInterface/num (" + 10 + ")").GetComponent<TextMesh>().text = "999+";
                }
                if(int.Parse(DataUser[0]) <= 10)
                {
                    GameObject.Find("RankingInterface/topten").GetComponent<TextMesh>().text = "YOU ARE ONE OF THE TOP 10!";
                }
                else
                {
                    GameObject.Find("RankingInterface/topten").GetComponent<TextMesh>().text = string.Empty;
                }
            }
            else
            {
                GameObject.Find("RankingInterface/topten").GetComponent<TextMesh>().text = string.Empty;
            }
        }

        // Challenge grid refresh, done once per visit to screen 2 because it runs many Find calls.
        if(Interface==2)
        {
            if(!ChallengesInterfaceUpdated)
            {
                // Page lock icons: page n unlocks when _main.ChallengeLevel is at least n.
                if (_main.ChallengeLevel >= 1)
                {
                    GameObject.Find("ChallengeInterface/bt_challenges (1)/locked").SetActive(false);
                }
                else
                {
                    GameObject.Find("ChallengeInterface/bt_challenges (1)/locked").SetActive(true);
                }
                if (_main.ChallengeLevel >= 2)
                {
                    GameObject.Find("ChallengeInterface/bt_challenges (2)/locked").SetActive(false);
                }
                else
                {
                    GameObject.Find("ChallengeInterface/bt_challenges (2)/locked").SetActive(true);
                }
                if (_main.ChallengeLevel >= 3)
                {
                    GameObject.Find("ChallengeInterface/bt_challenges (3)/locked").SetActive(false);
                }
                else
                {
                    GameObject.Find("ChallengeInterface/bt_challenges (3)/locked").SetActive(true);
                }

                Renderer tri, tri1, tri2, tri3, tri4;
                TextMesh txtlbl;
                _bt_levels btlvl;
                for (int i = 1; i <= 25; i++)
                {
                    tri = GameObject.Find("ChallengeInterface/Level (" + i + ")").GetComponent(typeof(Renderer)) as Renderer;
                    tri1 = GameObject.Find("ChallengeInterface/Level (" + i + ")/triangle").GetComponent(typeof(Renderer)) as Renderer;
                    tri2 = GameObject.Find("ChallengeInterface/Level (" + i + ")/triangle (1)").GetComponent(typeof(Renderer)) as Renderer;
                    tri3 = GameObject.Find("ChallengeInterface/Level (" + i + ")/triangle (2)").GetComponent(typeof(Renderer)) as Renderer;
                    tri4 = GameObject.Find("ChallengeInterface/Level (" + i + ")/triangle (3)").GetComponent(typeof(Renderer)) as Renderer;
                    txtlbl = GameObject.Find("ChallengeInterface/Level (" + i + ")/txt").GetComponent(typeof(TextMesh)) as TextMesh;
                    btlvl = GameObject.Find("ChallengeInterface/Level (" + i + ")").GetComponent(typeof(_bt_levels)) as _bt_levels;

                    // Button level index and label for page p: index (i-1)+(p-1)*25 and label
                    // i+(p-1)*25, so page 2, button 1 maps to index 25, label 26.
                    btlvl.lvl = (i - 1) + (((ChallengeMenu-1) * 25));
                    txtlbl.text = "" + (i+((ChallengeMenu-1) * 25));
                    // A level is open when PlayedLeveling, the number of distinct levels cleared,
                    // reaches its index, so clearing k levels opens indices 0 to k. Cleared ones
                    // turn yellow.
                    if (_main.PlayedLeveling >= btlvl.lvl)
                    {
                        if (_main.PlayedLevels[btlvl.lvl] == 1)
                        {
                            tri.material.color = Color.yellow;
                            tri1.material.color = Color.yellow;
                            tri2.material.color = Color.yellow;
                            tri3.material.color = Color.yellow;
                            tri4.material.color = Color.yellow;
                        }
                        else
                        {
                            tri.material.color = Color.white;
                            tri1.material.color = Color.white;
                            tri2.material.color = Color.white;
                            tri3.material.color = Color.white;
                            tri4.material.color = Color.white;
                        }
                        GameObject.Find("ChallengeInterface/Level (" + i + ")/locked").SetActive(false);
                        btlvl.blocked = false;
                    }
                    else
                    {
                        tri.material.color = Color.white;
                        tri1.material.color = Color.white;
                        tri2.material.color = Color.white;
                        tri3.material.color = Color.white;
                        tri4.material.color = Color.white;
                        GameObject.Find("ChallengeInterface/Level (" + i + ")/locked").SetActive(true);
                        btlvl.blocked = true;
                    }
                }
                ChallengesInterfaceUpdated = true;
            }
        }
        else
        {
            // Leaving the grid clears the flag so the next visit reflects new progress or a
            // changed page.
            ChallengesInterfaceUpdated = false;
        }

        // Play screen: level building, tips, timing, score display, colour modes and the win and
        // game-over sequences.
        if (Interface == 1)
        {
            // Builds exactly once per run, when play begins and no level exists; until then the
            // drag box is shown, and after building it is moved to x 100.
            if (!GameBuilded && GamePlaying)
            {
                if (GameMode==1)
                {
                    BuildLevel(StrLevels[Level]);
                }
                else if(GameMode == 2)
                {
                    BuildLevel(StrLevels[75]);
                }
                else
                {
                    // Infinity mode draws 100 random blocks, and BuildLevel adds one more, for
                    // 101.
                    BuildLevel(GenerateLevelStr(100));
                }
                GameBuilded = true;
            }
            else if(!GameBuilded)
            {
                GameObject.Find("LevelInterface/dragbox").transform.localPosition = new Vector3(0f, GameObject.Find("LevelInterface/dragbox").transform.localPosition.y, GameObject.Find("LevelInterface/dragbox").transform.localPosition.z);
            }
            else
            {
                GameObject.Find("LevelInterface/dragbox").transform.localPosition = new Vector3(100f, GameObject.Find("LevelInterface/dragbox").transform.localPosition.y, GameObject.Find("LevelInterface/dragbox").transform.localPosition.z);
            }

            // Tips show before play starts while fewer than three have been seen. Only the tip
            // numbered _main.GameTips eases in, and the other tips plus both "es" and "en" sets
            // for other languages are parked at x 99.
            if(_main.GameTips<3 && !AlreadyTiped && !GamePlaying)
            {
                IncomingTip = true;
                for (int i = 0; i < 3; i++)
                {
                    if(_main.GameTips==i)
                    {
                        GameObject.Find("LevelInterface/tips/"+_main.Lang+"/br_tip" + i + "_"+_main.Lang).transform.localPosition += (new Vector3(0f, 0f, 0f) - GameObject.Find("LevelInterface/tips/" + _main.Lang + "/br_tip" + i + "_" + _main.Lang).transform.localPosition) / 10;
                    }
                    else
                    {
                        GameObject.Find("LevelInterface/tips/" + _main.Lang + "/br_tip" + i + "_" + _main.Lang).transform.localPosition = new Vector3(99f, 0f, 0f);
                    }
                    if (_main.Lang != "es")
                    {
                        GameObject.Find("LevelInterface/tips/es" + "/br_tip" + i + "_es").transform.localPosition = new Vector3(99f, 0f, 0f);
                    }
                    if (_main.Lang != "en")
                    {
                        GameObject.Find("LevelInterface/tips/en" + "/br_tip" + i + "_en").transform.localPosition = new Vector3(99f, 0f, 0f);
                    }
                }
            }
            else
            {
                // Otherwise every tip in both language sets is parked off screen.
                for (int i = 0; i < 3; i++)
                {
                    GameObject.Find("LevelInterface/tips/en" + "/br_tip" + i + "_en").transform.localPosition = new Vector3(99f, 0f, 0f);
                    GameObject.Find("LevelInterface/tips/es" + "/br_tip" + i + "_es").transform.localPosition = new Vector3(99f, 0f, 0f);
                }
            }

            // With SpeedScale 1 and SpeedBalancer 0.03 this is 0.12 units per frame, about 3.6
            // units per second at the 30 fps target.
            Speed = (SpeedScale + 3) * SpeedBalancer;

            // Restart returns to the menu; the branch for screens other than 1 then finishes
            // resetting and switches back to screen 1.
            if (Restart)
            {
                Winner = false;
                Interface = 0;
                Pts = 0;
                LevelName = string.Empty;
            }
            
            // Adding exactly one second keeps ticks on whole-second marks; StartGame re-anchors it
            // so time spent in menus is not replayed as a burst of ticks.
            if (Time.time > nextActionTime)
            {
                nextActionTime += 1;
                if(!Gameover && !Winner && !Pause && GamePlaying)
                {
                    Pts++;
                }
                // The first tick on the play screen creates the player and resets run state.
                if(!GameStarted)
                {
                    StartGame();
                }
                if (CoinScaleTime > 0)
                {
                    CoinScaleTime--;
                }
                else
                {
                    CoinScale = 0;
                }

            }
            TextPts.text = "" + Pts;
            TextCoins.text = "" + _main.Coins;
            TextLevel.text = LevelName;

            // Score and level texts fade in at 0.05 alpha per step, full after 20 steps, and
            // vanish at once when LevelName is empty.
            if(LevelName==string.Empty)
            {
                if (TextPts.color.a > 0)
                {
                    TextPts.color = new Color(TextPts.color.r, TextPts.color.g, TextPts.color.b, 0f);
                }
                if (TextLevel.color.a > 0)
                {
                    TextLevel.color = new Color(TextLevel.color.r, TextLevel.color.g, TextLevel.color.b, 0f);
                }
            }
            else
            {
                if (TextPts.color.a < 1)
                {
                    TextPts.color = new Color(TextPts.color.r, TextPts.color.g, TextPts.color.b, TextPts.color.a + 0.05f);
                }
                if (TextLevel.color.a < 1)
                {
                    TextLevel.color = new Color(TextLevel.color.r, TextLevel.color.g, TextLevel.color.b, TextLevel.color.a + 0.05f);
                }
            }

            // Progress bar for modes 1 and 2 only. Scale is climbed height over GameBlocksTotal *
            // 11, so 18 blocks give 198 units and 99 units climbed gives 0.5. Updating stops once
            // scale reaches 1.
            if (GameBuilded && !Gameover && !Winner && GameMode != 0)
            {
                if(GameObject.Find("LevelInterface/ProgressBar").transform.localScale.x < 1)
                {
                   GameObject.Find("LevelInterface/ProgressBar").transform.localScale = new Vector3( (StaticPlayer.transform.position.y - GameBuildedPosition.y) / (GameBlocksTotal * 11), 1, 1);
                }
                GameObject.Find("LevelInterface/ProgressBar/bar").GetComponent<Renderer>().material.color = GlobalColor;
                GameObject.Find("LevelInterface/ProgressBarBlank/bar").GetComponent<Renderer>().material.color = GlobalColor;
            }
            // Before a level exists the bar is emptied and colour mode reset.
            if(!GameBuilded)
            {
                GameObject.Find("LevelInterface/ProgressBar").transform.localScale = new Vector3(0, 1, 1);
                ColorMode = 0;
            }

            // ColorCount advances only while unpaused, so colour timing freezes during pause.
            if(!Pause)
            {
                ColorCount++;
            }
            // Mode 0, and every step in infinity mode, resets the colour and both bars to white
            // before the mode blocks below run.
            if(ColorMode == 0 || GameMode == 0)
            {
                GlobalColor = new Color(1f, 1f, 1f);
                GameObject.Find("LevelInterface/ProgressBar/bar").GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
                GameObject.Find("LevelInterface/ProgressBarBlank/bar").GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
            }
            // Blinks between black and red every 6 steps.
            if(ColorMode == 1 && ColorCount > 5)
            {
                if(GlobalColor == new Color(0f ,0f, 0f))
                {
                    GlobalColor = new Color(1f, 0f, 0f);
                }
                else
                {
                    GlobalColor = new Color(0f, 0f, 0f);
                }
                ColorCount = 0;
            }
            // Black holds 21 steps (count restarts at 10) and a random colour holds 31 steps
            // (count restarts at 0). Random.Range(0,6) picks index 0 to 5.
            if(ColorMode == 2 && ColorCount > 30)
            {
                ColorCount = 0;
                if(GlobalColor == new Color(0f, 0f, 0f))
                {
                    GlobalColor = GlobalColors[UnityEngine.Random.Range(0,6)];
                }
                else
                {
                    GlobalColor = new Color(0f, 0f, 0f);
                    ColorCount = 10;
                }
            }
            // Each 60-step window eases one tenth of the way toward the next of the six colours
            // per step; at 360 the count wraps to restart at red.
            if (ColorMode == 3)
            {
                

                if (ColorCount < 60)
                {
                    GlobalColor = GlobalColor + ((GlobalColors[0] - GlobalColor) / 10);
                }
                else if(ColorCount < 120)
                {
                   GlobalColor =  GlobalColor + ((GlobalColors[1] - GlobalColor) / 10);
                }
                else if (ColorCount < 180)
                {
                    GlobalColor = GlobalColor +((GlobalColors[2] - GlobalColor) / 10);
                }
                else if (ColorCount < 240)
                {
                    GlobalColor = GlobalColor + ((GlobalColors[3] - GlobalColor) / 10);
                }
                else if (ColorCount < 300)
                {
                    GlobalColor = GlobalColor + ((GlobalColors[4] - GlobalColor) / 10);
                }
                else if (ColorCount < 360)
                {
                    GlobalColor = GlobalColor + ((GlobalColors[5] - GlobalColor) / 10);
                }
                else
                {
                    ColorCount = 0;
                }
            }

            // && binds tighter than ||: any win except level 74 says COMPLETE, and on level 74
            // only when already cleared and not showing the first-clear thanks, so the first-clear
            // CONGRATS text stays up.
            if (Winner && (Level != 74 || _main.PlayedLevels[74]==1 && TextnNewRecord.text != "THANK YOU!"))
            {
                TextGameover.text = "COMPLETE";
            }
            else if (Gameover)
            {
                TextGameover.text = "GAME OVER";
            }
            if(Winner)
            {
                // Bonus win: while a reward was available an interstitial is attempted on Android
                // and counted, then the reward is consumed. The stored time is set 86400 above the
                // current server value, so the gift returns only after the server value passes
                // that.
                if(GameMode == 2)
                {
                    if (GameReward)
                    {
                        if(_main.Stats_Platform=="Android")
                        {
                            _main.Stats_LevelRewarded++;
                            _main.Stats_AdsWatched++;
                            if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
                            {
                                Chartboost.showInterstitial(CBLocation.HomeScreen);
                            }
                        }
                        if (_main.Stats_Platform == "Unknown")
                        {
                            UnityEngine.Debug.Log("Ad Appears ("+ _main.Stats_AdsWatched +")");
                        }
                    }
                    GameReward = false;
                    _main.GameRewardTime = int.Parse(DataServer[0]) + 86400;
                }
                if(GameMode == 1)
                {
                    // First clear of the last numbered level: extra confetti, sound and thanks
                    // text. It runs once because PlayedLevels[74] is set to 1 a few lines later in
                    // the same step.
                    if (Level == 74 && _main.PlayedLevels[74]==0)
                    {
                        Instantiate(Explosions2[0], new Vector3(StaticPlayer.transform.position.x, StaticPlayer.transform.position.y + 5, StaticPlayer.transform.position.z), Quaternion.identity);
                        if (_main.SoundEffects)
                        {
                            Instantiate(StaticSounds[6], transform.position, Quaternion.identity);
                        }
                        TextGameover.text = "CONGRATS!";
                        TextnNewRecord.text = "THANK YOU!";
                    }
                    // PlayedLeveling grows only on a level's first clear, which unlocks the next
                    // grid button.
                    if (_main.PlayedLevels[Level] == 0)
                    {
                        _main.PlayedLeveling++;
                    }
                    _main.PlayedLevels[Level] = 1;
                }
                // Overlay and result text ease toward full opacity over roughly 35 steps.
                Blanker.material.color += (new Color(0, 0, 0, 1) - Blanker.material.color) / 35;
                TextGameover.color += (new Color(1f, 1f, 1f, 1) - TextGameover.color) / 35;
                // The camera stops on a win (LateUpdate skips) while the player keeps rising by
                // Speed each step, so it flies off the top.
                StaticPlayer.transform.position = new Vector3(Pos.x, StaticPlayer.transform.position.y + Speed, -1);
                // WinnerSound makes vibration and the win sound fire once per win; StartGame
                // clears it.
                if(!WinnerSound)
                {
                    if (_main.Vibration)
                    {
                        Handheld.Vibrate();
                    }
                    if (_main.SoundEffects)
                    {
                        Instantiate(StaticSounds[2], transform.position, Quaternion.identity);
                    }
                    WinnerSound = true;
                }
                
            }
            else if(!Gameover)
            {
                // While playing normally the overlay and result text are kept fully transparent.
                Blanker.material.color = new Color(0f, 0f, 0f, 0f);
                TextGameover.color = new Color(1f, 1f, 1f, 0);
            }
            else
            {
                // Death handling runs once, because the player is destroyed and later steps see
                // StaticPlayer as null.
                if(StaticPlayer!=null)
                {
                    if (_main.SoundEffects)
                    {
                        Instantiate(StaticSounds[6], transform.position, Quaternion.identity);
                    }
                    Instantiate(Explosions[PlayerBall], StaticPlayer.transform.position, Quaternion.identity);
                    // Unity defers Destroy to the end of the frame, so the new-record confetti
                    // below can still read the player's position in this same step.
                    Destroy(StaticPlayer);
                    _main.Stats_Deads++;
                    AdsCount++;
                    // Re-caches an interstitial whenever none is loaded, so one is ready for the
                    // third death.
                    if (!Chartboost.hasInterstitial(CBLocation.HomeScreen))
                    {
                        Chartboost.cacheInterstitial(CBLocation.HomeScreen);
                    }
                    // Every third death attempts an interstitial on Android. A connected death
                    // counts as an ad watched and an offline one as played without connection;
                    // "Unknown" only logs.
                    if (AdsCount==3)
                    {
                        AdsCount = 0;

                        if(_main.Stats_Platform == "Android")
                        {
                            if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
                            {
                                Chartboost.showInterstitial(CBLocation.HomeScreen);
                            }
                            if (GameConnection)
                            {
                                _main.Stats_AdsWatched++;
                            }
                            else
                            {
                                _main.Stats_PlayedNoConx++;
                            }
                        }
                        if (_main.Stats_Platform == "Unknown")
                        {
                            UnityEngine.Debug.Log("Ad Appears (" + _main.Stats_AdsWatched + ")");
                        }
                    }
                }

                Blanker.material.color += (new Color(0, 0, 0, 1) - Blanker.material.color) / 35;
                TextGameover.color += (new Color(1f, 1f, 1f, 1) - TextGameover.color) / 35;
                // Infinity-mode record is saved on death through _main.SafeInt. On later steps Pts
                // no longer exceeds the updated record, so this runs once.
                if(GameMode==0 && Pts > _main.InfinityRecord)
                {
                    _main.InfinityRecord = Pts;
                    _main.SafeInt("InfinityRecord", _main.InfinityRecord);
                    TextnNewRecord.text = "NEW RECORD";
                    GameObject GetConfetti = Instantiate(Explosions2[0], new Vector3(StaticPlayer.transform.position.x, StaticPlayer.transform.position.y+5, StaticPlayer.transform.position.z), Quaternion.identity);
                    GetConfetti.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0,360));
                    if (_main.SoundEffects)
                    {
                        Instantiate(StaticSounds[11], transform.position, Quaternion.identity);
                    }
                }
            }

            // Confetti: in infinity mode once the player passes the previous record
            if(GameMode == 0 && !GameNewRecCongrats && Pts > _main.InfinityRecord && _main.InfinityRecord!=0)
            {
                // Fires when the score first passes an existing non-zero record during a run;
                // GameNewRecCongrats is reset in StartGame.
                GameObject GetConfetti = Instantiate(Explosions2[0], new Vector3(StaticPlayer.transform.position.x, StaticPlayer.transform.position.y + 3, StaticPlayer.transform.position.z), Quaternion.identity);
                GetConfetti.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
                GameNewRecCongrats = true;
                if (_main.SoundEffects)
                {
                    Instantiate(StaticSounds[11], transform.position, Quaternion.identity);
                }
            }
        }
        else
        {
            // Leaving the play screen tears the run down so the next entry rebuilds from scratch.
            GameStarted = false;
            GamePlaying = false;
            GameBuilded = false;
            // Second half of Restart: if the game-over flag is still set this step, the switch
            // waits one more step until it has been cleared below, then flashes the overlay white
            // and returns to screen 1.
            if(Restart && !Gameover)
            {
                Restart = false;
                Blanker.material.color = new Color(1, 1, 1, 1);
                InterfaceSwitcher(1);
            }
            Gameover = false;
            Winner = false;
            if (StaticPlayer != null)
            {
                Destroy(StaticPlayer);
            }
            // Puts the view back at the origin so menus and the next run start from y 0.
            transform.position = new Vector3(0, 0, -10);
            TextnNewRecord.text = string.Empty;
        }
    }

    // ################ Executed per frame local ################
    void Update()
    {
        // Each rendered frame the player moves 1/2.7 of the way toward Pos.x, 1.5 units below this
        // object; it stops following when paused, dead or winning.
        if (StaticPlayer != null && !Pause && !Gameover && !Winner)
        {
            StaticPlayer.transform.position += (new Vector3(Pos.x, transform.position.y -1.5f, -1) - StaticPlayer.transform.position) / 2.7f;
        }
    }

    // ################ Executed per frame after Update ################
    void LateUpdate()
    {
        // Scrolls the view after Update so the player's easing in Update targets the previous
        // height; it halts on pause and win but keeps going after game over.
        if(!Pause && !Winner && GameStarted)
        {
            transform.position = new Vector3(0, transform.position.y + Speed, -10);
        }
    }

    // #############################################################################
    // ################ BUILD AND RUSH PROCEDURE ###################################
    // #############################################################################

    private void BuildLevel(string lvlstr)
    {
        // Removing '{' and splitting on '}' turns "{Level 2}{2:6,4:6}" into ["Level 2", "2:6,4:6",
        // ""], giving the name and the entry list.
        string[] layer = lvlstr.Replace("{", string.Empty).Split('}');
        // Every level gets a fixed final entry of block 509 appended.
        string[] layerSub = (layer[1] + ",509:0").Split(',');
        LevelName    = layer[0];

        float positioner = 0;
        int count = 0;
        // Clears the first leftover object named "BlockPoint(Clone)", if any, before spawning new
        // blocks.
        if(GameObject.Find("BlockPoint(Clone)")!=null)
        {
            Destroy(GameObject.Find("BlockPoint(Clone)"));
        }
        foreach (string item in layerSub)
        {
            int Blk = int.Parse(item.Split(':')[0]);
            int Rot = int.Parse(item.Split(':')[1]);
            // Entry n (from 1) sits 10n + (n-1) + 5 above the player, so the first block is 15
            // units up and blocks are spaced 11 apart, the same spacing the progress bar divides
            // by.
            positioner+=10;

            // Needs StaticPlayer to exist, which StartGame guarantees before building.
            GameObject Block = Instantiate(BlockSpawn, new Vector3(0, positioner + count + StaticPlayer.transform.position.y + 5, 0), Quaternion.identity);
            BlockSpawner scripting = Block.GetComponent(typeof(BlockSpawner)) as BlockSpawner;

            scripting.block = Blk - 1;
            // Rotation steps are 30 degrees about z, so 3 gives 90 degrees and 11 gives 330.
            scripting.rot = new Vector3(0, 0, (30*Rot));
            count++;
        }
        GameBuildedPosition = StaticPlayer.transform.position;
        // Total includes the appended final entry; it is the denominator of the progress bar.
        GameBlocksTotal = layerSub.Length;
        GameBlocksCount = 0;
        GameAlreadyPlay = true;
        // Marks that a level has been played, enabling the rate popup, and allows tips again for
        // the next round.
        AlreadyTiped = false;
    }

    /// <summary>
    /// Builds an infinity level string of max entries with block numbers 1 to 59, since the integer
    /// Random.Range excludes its upper bound, all at rotation 0.
    /// </summary>
    string GenerateLevelStr(int max)
    {
        string lvlstr = "{Infinity Rush}{";
        for (int i = 0 ; i < max ; i++)
        {
            lvlstr += UnityEngine.Random.Range(1, 60) + ":0";
            if(i!=(max-1))
            {
                lvlstr += ",";
            }
            else
            {
                lvlstr += "}";
            }
        }
        return lvlstr;
    }
    /// <summary>
    /// Like GenerateLevelStr but takes the number range [mil, mal) and produces only "{a:0,b:0}"
    /// with no name section in front.
    /// </summary>
    string GenerateLevelStr2(int max, int mil, int mal)
    {
        string lvlstr = "{";
        for (int i = 0; i < max; i++)
        {
            lvlstr += UnityEngine.Random.Range(mil, mal) + ":0";
            if (i != (max - 1))
            {
                lvlstr += ",";
            }
            else
            {
                lvlstr += "}";
            }
        }
        return lvlstr;
    }

    // #############################################################################
    // ################ GAME STATES  ###############################################
    // #############################################################################

    void StartGame()
    {
        // Re-anchors the once-per-second clock to now and resets score, colour state and run flags
        // for a fresh run.
        nextActionTime = Time.time;

        Pts = 0;
        ColorMode = 0;
        GlobalColor = new Color(1f, 1f, 1f);
        ColorCount = 0;

        SpeedScale = 1;

        Gameover = false;
        Winner = false;
        Restart = false;
        // GamePlaying and GameBuilded start false, so the level is built only after play is begun.
        GamePlaying = false;
        GameBuilded = false;
        GameNewRecCongrats = false;
        Pause = false;
        WinnerSound = false;

        GameStarted = true;

        // Player spawns 1.5 units below this object, the same offset Update keeps it at.
        StaticPlayer = Instantiate(Balls[PlayerBall], new Vector3(0, transform.position.y-1.5f, 0), Quaternion.identity);
        StaticPlayer.name = "Player";
        // Pos takes the spawn position; Update follows only its x.
        Pos = StaticPlayer.transform.position;

        // Makes sure screen 1 is active; does nothing if it already is.
        InterfaceSwitcher(1);

        // Counts runs per mode in _main stats; bonus runs (mode 2) are not counted here.
        if (GameMode == 0)
        {
            _main.Stats_InfinityPlayed++;
        }
        if (GameMode == 1)
        {
           _main.Stats_ChallengesPlayed++;
        }
    }

    // #############################################################################
    // ################ INTERFACE CONTROLL FUNCTIONS ###############################
    // #############################################################################

    public static void InterfaceSwitcher(int i)
    {
        // Only a real change repositions the target, so calling it with the current screen leaves
        // it where it is.
        if(Interface!=i)
        {
            // The new screen is placed at x -20 so FixedUpdate eases it in from the left, while
            // the old one eases out to x 20.
            StaticInterfaces[i].transform.position = new Vector3(-20, 0f, -5);
            Interface = i;
        }
    }
}
