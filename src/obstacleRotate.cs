/*
 * Spins an object about Z by 1.8*(factor+1) degrees per physics step, so factor 1 gives 3.6
 * degrees. A pori of 1 or 2 fixes the direction, and 0 picks it at random.
 */
using UnityEngine;

public class obstacleRotate : MonoBehaviour 
{
	public int pori;
	public float factor;
	int ori=0;
	
	void Start () 
	{
		if (pori==0)
		{
			ori = Random.Range(0,2);
		}
		else
		{
			ori=pori-1;
		}
	}
	
	void FixedUpdate () 
	{
		// Keeps spinning during a pause when Interface is 0.
		if (!_game.Pause || _game.Interface==0)
		{
			if (ori==1)
			{
				transform.eulerAngles+= new Vector3(0.0f, 0.0f, 2.0f*(factor+1)*0.9f);
			}
			else
			{
				transform.eulerAngles-= new Vector3(0.0f, 0.0f, 2.0f*(factor+1)*0.9f);
			}
		}
	}
}
