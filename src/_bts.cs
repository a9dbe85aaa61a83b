/*
 * One script serves many buttons and picks its behavior by the object's name. Update slides each
 * in-game button toward its starting position while its state applies and toward (0,-20,0)
 * otherwise, tints the challenge tabs, and grows the pause button while paused. OnMouseDown
 * applies each button's action to the shared _game and _main state, such as screen switches,
 * restarts, pause, rating and challenge pages.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;


public class _bts : MonoBehaviour {

//extra
public int parm_int1;
public int parm_int2;
public int parm_int3;
public int noScale;
private Vector3 pos;
private Vector3 scale;
private Renderer renderer;

// Use this for initialization
void Start () {
pos = transform.localPosition;
scale = transform.localScale;
// Start forces noScale to 1, so the hover scaling below stays off unless noScale is set to 0
// later.
noScale = 1;
}
	
// Update is called once per frame
void Update () {

if (name == "bt_play") {
// Each frame the button moves 1/(30-SpeedInterface) of the remaining gap; with SpeedInterface at
// 20 that is a tenth, so it eases in. It is shown after a win in GameMode 1, except on Level 74.
if (_game.Winner && _game.GameMode == 1 && _game.Level != 74) transform.localPosition += ((pos)-transform.localPosition)/(30-_game.SpeedInterface);
else transform.localPosition += ((new Vector3(0, -20, 0))-transform.localPosition)/(30-_game.SpeedInterface);
}
if (name == "bt_stop") {
// && binds tighter than ||, so this reads as Gameover, or Pause, or Winner in GameMode 2.
if (_game.Gameover || _game.Pause || _game.Winner && _game.GameMode == 2) transform.localPosition += ((pos)-transform.localPosition)/(30-_game.SpeedInterface);
else transform.localPosition += ((new Vector3(0, -20, 0))-transform.localPosition)/(30-_game.SpeedInterface);
}

if (name == "bt_replay") {
if (_game.Gameover) transform.localPosition += ((pos)-transform.localPosition)/(30-_game.SpeedInterface);
else transform.localPosition += ((new Vector3(0, -20, 0))-transform.localPosition)/(30-_game.SpeedInterface);
}

if (name == "bt_reback") {
if (_game.Winner && _game.GameMode == 1) transform.localPosition += ((pos)-transform.localPosition)/(30-_game.SpeedInterface);
else transform.localPosition += ((new Vector3(0, -20, 0))-transform.localPosition)/(30-_game.SpeedInterface);
}

if (name == "bt_challenges (1)") {
renderer = GetComponent(typeof(Renderer)) as Renderer;
// The tab of the active challenge page is white and the others are grey; tabs 2 to 5 follow the
// same rule.
if (_game.ChallengeMenu == 1) renderer.material.color = _box.RGB (255, 255, 255);
else {
renderer.material.color = _box.RGB (107, 107, 107);
}
}

if (name == "bt_challenges (2)") {
renderer = GetComponent(typeof(Renderer)) as Renderer;
if (_game.ChallengeMenu == 2) renderer.material.color = _box.RGB (255, 255, 255);
else {
renderer.material.color = _box.RGB (107, 107, 107);
}
}

if (name == "bt_challenges (3)") {
renderer = GetComponent(typeof(Renderer)) as Renderer;
if (_game.ChallengeMenu == 3) renderer.material.color = _box.RGB (255, 255, 255);
else {
renderer.material.color = _box.RGB (107, 107, 107);
}
}

if (name == "bt_challenges (4)") {
renderer = GetComponent(typeof(Renderer)) as Renderer;
if (_game.ChallengeMenu == 4) renderer.material.color = _box.RGB (255, 255, 255);
else {
renderer.material.color = _box.RGB (107, 107, 107);
}
}

if (name == "bt_challenges (5)") {
renderer = GetComponent(typeof(Renderer)) as Renderer;
if (_game.ChallengeMenu == 5) renderer.material.color = _box.RGB (255, 255, 255);
else {
renderer.material.color = _box.RGB (107, 107, 107);
}
}


if (name == "bt_pause") {
if (_game.Pause) {
// While paused, the button moves to (0,0,-0.1) and eases toward five times its starting scale;
// when unpaused it returns to both.
transform.localPosition += ((new Vector3(0, 0, -0.1f))-transform.localPosition)/(30-_game.SpeedInterface);
transform.localScale += ((scale*5)-transform.localScale)/(30-_game.SpeedInterface);
}
else {
transform.localPosition += ((pos)-transform.localPosition)/(30-_game.SpeedInterface);
transform.localScale += ((scale)-transform.localScale)/(30-_game.SpeedInterface);
}
}
}

void OnMouseOver() {
if (noScale == 0) transform.localScale = scale*1.2f;
}

void OnMouseExit() {
if (noScale == 0) transform.localScale = scale;
}

void OnMouseDown() {
// Only a button configured with this parm_int3 value marks the tip as seen and counts it.
if (parm_int3 == 534312) {
_game.AlreadyTiped = true;
_game.IncomingTip = false;
++_main.GameTips;
}

if (name == "bt-ratenow") {
_main.RateUs = true;
// Rating grants 100 coins, saves the total under "Coins" and opens the platform's store link when
// one is set.
_main.Coins += 100;
_main.Stats_CoinsGeted += 100;
_main.SafeInt("Coins", _main.Coins);
++_main.Stats_GameRated;
if (Application.platform == RuntimePlatform.Android) if (_main.StaticRateUsAndroid != string.Empty) Application.OpenURL(_main.StaticRateUsAndroid);
if (Application.platform == RuntimePlatform.IPhonePlayer) if (_main.StaticRateUsiOS != string.Empty) Application.OpenURL(_main.StaticRateUsiOS);
}
if (name == "bt-noratenow") _game.GameNotRate = true;

if (name == "bt-closenoreward") _game.PopUpsNoReward = false;

if (name == "downloadst") Application.OpenURL (_main.StaticSoundtrackURL);

if (name == "playernamefield") _game.MI_ChangeName = true;
if (name == "bt_changename") _game.MI_ChangeName = false;

if (name == "bt_play_challenge") {
_game.GameMode = 1;
_game.InterfaceSwitcher (1);
_game.Level = parm_int1;
}

if (name == "bt_play") {
// Sets Restart and moves to the next level.
_game.Restart = true;
++_game.Level;
}
if (name == "bt_replay") _game.Restart = true;
if (name == "bt_stop") _game.InterfaceSwitcher (0);
if (name == "bt_start") _game.InterfaceSwitcher (2);
if (name == "bt_start_infinity") {_game.GameMode = 0; _game.InterfaceSwitcher (1); }
if (name == "bt_start_reward") {_game.InterfaceSwitcher (1);_game.GameMode = 2;}
if (name == "bt_pause") {
// Pause toggles only while the game is not over.
if (!_game.Gameover) {
if (_game.Pause) { _game.Pause = false; } 
else { _game.Pause = true; } 
}
}
if (name == "bt_gift") {
// Opens interface 5 when a reward is ready; otherwise it shows the no-reward popup.
if (_game.GameReward) _game.InterfaceSwitcher (5);
else _game.PopUpsNoReward = true;
}

if (name == "bt_back") { _game.InterfaceSwitcher (0);}
if (name == "bt_back_buyinterface") { _game.BuyBoxActive = 0;}
if (name == "bt_reback") { _game.InterfaceSwitcher (2);}

// Opening a menu clears its OneNotify flag, indices 0 to 4 in the order below.
if (name == "bt_infinite") { _game.InterfaceSwitcher (4); _main.OneNotify[0] = false; }
if (name == "bt_balls") { _game.InterfaceSwitcher (3); _main.OneNotify[1] = false; }
if (name == "bt_creator") { _game.InterfaceSwitcher (7); _main.OneNotify[2] = false; }
if (name == "bt_config") { _game.InterfaceSwitcher (6); _main.OneNotify[3] = false; }
if (name == "bt_records") { _game.InterfaceSwitcher (8); _main.OneNotify[4] = false; }

// A tab is selectable only once ChallengeLevel reaches its page number; selecting it clears
// ChallengesInterfaceUpdated.
if (name == "bt_challenges (1)" && _main.ChallengeLevel >= 1) {_game.ChallengeMenu = 1;_game.ChallengesInterfaceUpdated = false;}
if (name == "bt_challenges (2)" && _main.ChallengeLevel >= 2) {_game.ChallengeMenu = 2;_game.ChallengesInterfaceUpdated = false;}
if (name == "bt_challenges (3)" && _main.ChallengeLevel >= 3) {_game.ChallengeMenu = 3;_game.ChallengesInterfaceUpdated = false;}

}
}
