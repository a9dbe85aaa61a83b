/*
 * While the press that started play is held and no tip is showing, writes the mouse position with
 * z zeroed into _game.Pos each frame. A press counts only once the game has started and is not
 * over.
 */
using UnityEngine;
using UnityEngine.UI;

public class clicker : MonoBehaviour {

	public GameObject camera;
	private bool holding;

	void Start () {
	
	}
	
	void Update () {
		if(holding && !_game.Gameover && _game.IncomingTip == false){
			_game.Pos = _box.getMousePos(camera);
			_game.Pos = new Vector3(_game.Pos.x,_game.Pos.y,0f);
		}
	}

	void OnMouseDown() {
		if(!_game.Gameover && _game.GameStarted){
			holding = true;
			_game.GamePlaying = true;
		}
	}

	void OnMouseUp() {
		holding = false;
	}
}
