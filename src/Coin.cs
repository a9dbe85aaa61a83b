/*
 * Makes a collectible coin that pulses in size. On player contact it bursts and plays a
 * rising-pitch sound. It then either credits a coin at once or, in game mode 2, spawns a flying
 * effector that credits it on arrival.
 */
using UnityEngine;

using SimpleJSON;

public class Coin : MonoBehaviour {
	public GameObject exp;
	public GameObject effector;

	private int scalechanger;
	private int scaletimer;
	private Vector3 scale;
	void Start () {
		scale = this.transform.localScale;
	}
	
	void Update () {
		if(!_game.Pause){
			if(scalechanger == 0){
				// Each frame moves a tenth of the gap toward the base scale or toward 1.15 times
				// it; the target flips every 31 frames, so the pulse speed follows the frame rate.
				this.transform.localScale += (scale-this.transform.localScale)/10;
			} else {
				this.transform.localScale += (scale*1.15f-this.transform.localScale)/10;
			}

			scaletimer++;
			if(scaletimer > 30){
				scaletimer = 0;
				if(scalechanger == 0){
					scalechanger = 1;
				}else{
					scalechanger = 0;
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D coll){
		if(coll.gameObject.name == "Player"){
			Instantiate(exp,this.transform.position,Quaternion.identity);
			if(_main.SoundEffects){
				GameObject m2 = Instantiate(_game.StaticSounds[0],this.transform.position,Quaternion.identity);
				// Pitch is 2 plus 0.2 per streak step, and CoinScale stops at 5, so pitch peaks at
				// 3. The streak only advances while sound effects are on.
				m2.GetComponent<AudioSource>().pitch = 2f+(_game.CoinScale*0.2f);
				_game.CoinScaleTime = 2;
				if(_game.CoinScale < 5){_game.CoinScale++;}
			}
			if(_game.GameMode == 2){
				Instantiate(effector,this.transform.position,Quaternion.identity);
			}else{
				_main.Coins++;
				_main.Stats_CoinsGeted++;
				_main.SafeInt("Coins", _main.Coins);
				_game.CoinTextEffector = 10;
			}
			Destroy(this.gameObject);
		}
	}
}
