/*
 * Shop tile for one ball. Each frame it shows a lock, a coin and a price until PlayedBalls marks
 * the ball owned with 1, and it brightens the tile of the selected ball. Clicking selects an owned
 * ball, or opens the buy box with this ball and cost and resets the box's Unlocked and Hits.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class _bt_balls : MonoBehaviour {
public int ball;
public int cost;
private GameObject Locked;
private TextMesh price;
private GameObject coin;
private Renderer render;

// Use this for initialization
void Start () {
render = GetComponent(typeof(Renderer)) as Renderer;
price = GameObject.Find (name+"/txt").GetComponent(typeof(TextMesh)) as TextMesh;
coin = GameObject.Find (name+"/Coin");
Locked = GameObject.Find (name+"/locked");
}
	
// Update is called once per frame
void Update () {

if (_main.PlayedBalls[ball] == 1) {Locked.SetActive (false); coin.SetActive (false); price.text = string.Empty;}
else { Locked.SetActive (true); coin.SetActive (true); price.text = string.Empty+cost;}

if (_game.PlayerBall == ball) { render.material.color = _box.RGB (180,180,180); }
else { render.material.color = _box.RGB (50,50,50); }

}

void OnMouseDown() {
if (_main.PlayedBalls[ball] == 1) _game.PlayerBall = ball;
else {
_game.BuyBoxActive = ball;
_game.BuyBoxPrice = cost;

// Resets the buy box state for each new offer.
GameObject.Find ("BallsInterface/BuyInterface/buybox").GetComponent<buybox>().Unlocked = false; 
GameObject.Find ("BallsInterface/BuyInterface/buybox").GetComponent<buybox>().Hits = 0; 
}
}
}
