/*
 * Blinks its renderer between white and black. White holds for about 200 frames; black lasts only
 * about six, because the counter restarts at 195 when the colour turns black.
 */
using UnityEngine;

public class LogoPartIntermitent : MonoBehaviour
{
	Renderer renderer;
	int c, color;

	void Start () 
	{
		renderer = GetComponent(typeof(Renderer)) as Renderer;
		color=1;
	}
	
	void Update () 
	{
		c++;
		if (c>200)
		{
			c=0;
			if (color==1)
			{
				c=195;
				color=0;
			}
			else
			{
				color=1;
			}
		}
		renderer.material.color = new Color(color,color,color);
	}
}
