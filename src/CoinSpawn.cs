/*
 * With even odds, places one coin at this spot at z -1, and clears itself once the level interface
 * is left.
 */
using UnityEngine;

public class CoinSpawn : MonoBehaviour {
	public GameObject coin;

	private int spawn;

	private bool Started;
	void Start () {
		// Integer Random.Range excludes the upper bound, so this yields 0 or 1.
		spawn = Random.Range (0,2);
		if(spawn == 1){
			// Parenting ties the coin's lifetime to this spawner's destruction.
			GameObject C = Instantiate(coin,new Vector3(this.transform.position.x,this.transform.position.y,-1f),Quaternion.identity);
			C.transform.parent = this.transform;
		}
	}
	
	void Update () {
		if(_game.Interface != 1){
			Destroy(this.gameObject);
		}
	}
}
