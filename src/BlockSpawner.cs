/*
 * Spawns one level block once the player gets within 50 units below this spawner, and counts it
 * toward the block tally in game modes other than 0. It removes itself once the player is 20 units
 * past it, when play stops or when the level interface is left.
 */
using UnityEngine;

public class BlockSpawner : MonoBehaviour {

	public int block;
	public Vector3 rot;

	private bool Started;
	private bool Counted;
	void Start () {
		Started = false;
		Counted = false;
	}
	
	void Update () {
		
		if(!_game.GamePlaying){
			Destroy(this.gameObject);
		}
		
		if(!_game.Gameover && _game.StaticPlayer != null){
			if(this.transform.position.y < _game.StaticPlayer.transform.position.y + 50 && Started == false){
				Started = true;
				GameObject block;
				// Indices below 500 pick from StaticLevelBlocks; 500 and above pick from
				// StaticLevelSwitchBlocks offset by 500, so a value of 503 spawns switch block 3.
				if(this.block < 500){
					block = Instantiate(_game.StaticLevelBlocks[this.block],this.transform.position,Quaternion.Euler(rot));
				}else{
					block = Instantiate(_game.StaticLevelSwitchBlocks[this.block-500],this.transform.position,Quaternion.Euler(rot));
				}
				block.transform.parent = this.transform;
			}
			if(Counted == false){
				if(this.transform.position.y-5 < _game.StaticPlayer.transform.position.y && _game.GameMode != 0){
					_game.GameBlocksCount++;
					Counted = true;
				}
			}
			
			if(this.transform.position.y < _game.StaticPlayer.transform.position.y - 20){
				Destroy(this.gameObject);
			}
		}
		
		if(_game.Interface != 1){
			Destroy(this.gameObject);
		}
	}
}
