/*
 * Flies a coin icon inside LevelInterface toward the PlayerCoin counter and credits the coin when
 * it touches it.
 */
using UnityEngine;

public class CoinEffector : MonoBehaviour {
	public GameObject target;
	public GameObject exp;
	
	void Start () {
		target = GameObject.Find("LevelInterface/PlayerCoin");
		this.transform.parent = GameObject.Find("LevelInterface").transform;
	}
	
	void Update () {
		// Eases one fifteenth of the remaining offset per frame, so a 30-unit gap closes by 2
		// units on the first frame and then keeps shrinking by the same fraction.
		this.transform.localPosition += (target.transform.localPosition-this.transform.localPosition)/15;
	}

	void OnTriggerEnter2D(Collider2D coll){
		if(coll.gameObject.name == "PlayerCoin"){
			_main.Coins++;
			_main.SafeInt("Coins", _main.Coins);
			_main.Stats_CoinsGeted++;
			_game.CoinTextEffector = 10;
			GameObject e = Instantiate(exp,GameObject.Find("LevelInterface/PlayerCoin").transform.position,Quaternion.identity);
			e.transform.parent = GameObject.Find("LevelInterface").transform;
			Destroy(this.gameObject);
		}
	}
}
