/*
 * Pulses the uniform scale between the starting x-scale and that value plus size, after waiting
 * delay physics steps. Each step eases 1/(divisor*1.35) of the remaining gap, and the direction
 * flips once the scale is within 5% of its target.
 */
using UnityEngine;

public class ObstacleScaler : MonoBehaviour 
{
	public float size;
	public int delay;
	public float divisor;
	float osize;
	int anim=0;
	int cdelay;

	void Start () 
	{
		osize = transform.localScale.x;
		if (divisor<=0)
		{divisor=10;}
		// The value 999 means a random wait of 0 to 99 steps.
		if (delay==999)
		{delay=Random.Range(0,100);}
		cdelay=0;
		anim=0;
	}

	void FixedUpdate () 
	{
		if (delay>cdelay)
		{
			cdelay++;
		}
		else
		{
			if (anim==0) 
			{
				transform.localScale+=(new Vector3(osize+size,osize+size,osize+size)-transform.localScale)/(divisor*1.35f);
				// Example: with osize 1 and size 0.5, shrinking starts once x passes 1.425.
				if (transform.localScale.x>(osize+size)-((osize+size)*0.05f)) 
				{
					anim=1;
				}
			}
			else
			{
				transform.localScale+=(new Vector3(osize,osize,osize)-transform.localScale)/(divisor*1.35f);
				if (transform.localScale.x<osize+(osize*0.05f)) 
				{
					anim=0;
				}
			}
		}
	}
}
