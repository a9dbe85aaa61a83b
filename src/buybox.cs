/*
 * Runs a shop box the player taps to buy the ball currently offered. Each affordable tap tilts the
 * box and counts a hit. The tenth tap charges the price, marks the ball owned, selects it and
 * rewrites the coin checksum. Update eases the tilt back each frame and lays out the shop display
 * by whether the purchase has happened.
 */
using UnityEngine;

public class buybox : MonoBehaviour {

	public int Hits;
	public bool Unlocked;
	public int ballbougth;
	public GameObject exp;

	void Start () {
		Unlocked = false;
		Hits = 0;
	}
	
	void Update () {
		// Eases rotation toward 0, or toward 360 when z is past 180, so a 325 degree tilt swings
		// back through 360 instead of the long way. SpeedInterface 0 gives a 1/30 step per frame,
		// and higher values below 30 make it faster.
		this.transform.eulerAngles += (new Vector3(0f,0f,this.transform.eulerAngles.z > 180f ? 360f : 0f) - this.transform.eulerAngles) / (30-_game.SpeedInterface);

		if(Unlocked){
			this.transform.localPosition = (new Vector3(0f,-100f,-0.5f));
			// Ball objects are named Ball (1) to Ball (19); only the bought one moves to x 0, and
			// the rest are parked at x 100.
			for (int i = 1; i <= 19; i++) {
				if (i == ballbougth) {
					GameObject.Find ("BallsInterface/BuyInterface/Balls/Ball (" + i + ")").transform.localPosition = new Vector3 (0f, GameObject.Find ("BallsInterface/BuyInterface/Balls/Ball (" + i + ")").transform.localPosition.y, GameObject.Find ("BallsInterface/BuyInterface/Balls/Ball (" + i + ")").transform.localPosition.z);
				} else {
					GameObject.Find ("BallsInterface/BuyInterface/Balls/Ball (" + i + ")").transform.localPosition = new Vector3 (100f, GameObject.Find ("BallsInterface/BuyInterface/Balls/Ball (" + i + ")").transform.localPosition.y, GameObject.Find ("BallsInterface/BuyInterface/Balls/Ball (" + i + ")").transform.localPosition.z);
				}
			}
			GameObject.Find ("BallsInterface/BuyInterface/txt").GetComponent<TextMesh> ().text = "GREAT!";
		}else{
			this.transform.localPosition = (new Vector3(0f,0f,-0.5f));
			for (int i = 1; i <= 19; i++) {
				GameObject.Find ("BallsInterface/BuyInterface/Balls/Ball (" + i + ")").transform.localPosition = new Vector3 (100f, GameObject.Find ("BallsInterface/BuyInterface/Balls/Ball (" + i + ")").transform.localPosition.y, GameObject.Find ("BallsInterface/BuyInterface/Balls/Ball (" + i + ")").transform.localPosition.z);
			}
			if (_main.Coins >= _game.BuyBoxPrice) {
				GameObject.Find ("BallsInterface/BuyInterface/txt").GetComponent<TextMesh> ().text = "BREAK THE BOX TO BUY";
			} else {
				GameObject.Find ("BallsInterface/BuyInterface/txt").GetComponent<TextMesh> ().text = "YOU DON'T HAVE ENOUGH COINS";
			}
		}
	}

	void OnMouseDown() {
		if (_main.Coins >= _game.BuyBoxPrice && Unlocked == false) {
			int direc = Random.Range (0, 2);
			if (direc == 1) {
				this.transform.eulerAngles = new Vector3 (0f, 0f, 35f);
			} else {
				this.transform.eulerAngles = new Vector3 (0f, 0f, 325f);
			}
			// Hits counts from 0 to 9, so nine taps only tilt and sound, and the tenth completes
			// the purchase.
			if (Hits < 9) {
				Hits++;
				if (_main.SoundEffects) {
					Instantiate (_game.StaticSounds [10], this.transform.localPosition, Quaternion.identity);
				}
			} else {
				ballbougth = _game.BuyBoxActive;
				// Marks the ball owned and makes it the current ball, then deducts the price and
				// records the new checksum.
				_main.PlayedBalls [_game.BuyBoxActive] = 1;
				_game.PlayerBall = _game.BuyBoxActive;
				_main.Coins -= _game.BuyBoxPrice;
				_main.SafeInt ("Coins", _main.Coins);
				Instantiate (exp, new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y, -1f), Quaternion.identity);
				Unlocked = true;
				if (_main.SoundEffects) {
					Instantiate (_game.StaticSounds [10], this.transform.localPosition, Quaternion.identity);
				}
				if (_main.SoundEffects) {
					Instantiate (_game.StaticSounds [2], this.transform.localPosition, Quaternion.identity);
				}
			}
		}
	}
}
