/*
 * A finish marker: when the player reaches it before the game is over, it sets the shared win
 * flag. On the next Update it replaces each object in cc with an explosion, a single time.
 */
using UnityEngine;

public class LevelFinisher : MonoBehaviour
{
	public GameObject exp;
	public GameObject[] cc;
	bool destroy=false, destroyed=false;

	void Start () 
	{}
	
	void Update () 
	{
		if (destroy && !destroyed)
		{
			destroyed = true;
			for (int a=0; a<cc.Length; a++)
			{
				Instantiate(exp, cc[a].transform.position, Quaternion.identity);
				Destroy(cc[a]);
			}
		}
	}

	void OnTriggerEnter2D (Collider2D coll) 
	{
		if (coll.gameObject.name=="Player" && !_game.Gameover)
		{
			destroy=true;
			_game.Winner=true;
		}
	}
}
