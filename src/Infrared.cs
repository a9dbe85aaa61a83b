/*
 * A pickup that, when the player enters its trigger, flips the shared colour mode between 0 and 1
 * and vibrates the device. On the next frame it spawns a burst at each of its five point objects,
 * destroys those points and plays a sound. The trigger only sets a flag, and Update does the
 * visual work, guarded so that it runs a single time.
 */
using UnityEngine;

public class Infrared : MonoBehaviour
{
	public GameObject exp;
	public GameObject point1, point2,point3,point4,point5;
	public Renderer rpoint1,rpoint2,rpoint3,rpoint4,rpoint5; 
	bool destroy=false, destroyed=false;
	int changecolor=0, changetime=0;

	void Start () 
	{
		rpoint1 = point1.GetComponent(typeof(Renderer)) as Renderer;
		rpoint2 = point2.GetComponent(typeof(Renderer)) as Renderer;
		rpoint3 = point3.GetComponent(typeof(Renderer)) as Renderer;
		rpoint4 = point4.GetComponent(typeof(Renderer)) as Renderer;
		rpoint5 = point5.GetComponent(typeof(Renderer)) as Renderer;
	}
	
	void Update () 
	{
		changetime++;
		if (changetime>3)
		{
			changetime=0;
			if (changecolor==0) 
			{
				changecolor=1;
			} 
			else 
			{
				changecolor=0;
			}
		}
		if (destroy && !destroyed)
		{
			// This is set before anything is spawned so the bursts and sound happen once, even
			// though destroy stays true on every later frame.
			destroyed = true;
			Instantiate(exp, point1.transform.position, Quaternion.identity);
			Instantiate(exp, point2.transform.position, Quaternion.identity);
			Instantiate(exp, point3.transform.position, Quaternion.identity);
			Instantiate(exp, point4.transform.position, Quaternion.identity);
			Instantiate(exp, point5.transform.position, Quaternion.identity);
			Destroy(point1);
			Destroy(point2);
			Destroy(point3);
			Destroy(point4);
			Destroy(point5);
			if (_main.SoundEffects)
			{Instantiate(_game.StaticSounds[9],transform.position,Quaternion.identity);}
		}
	}

	void OnTriggerEnter2D (Collider2D coll) 
	{
		if (coll.gameObject.name=="Player")
		{
			destroy=true;
			if (_main.Vibration) Handheld.Vibrate ();
			// Touching a second such pickup toggles the mode back to 0, and any mode other than 1
			// becomes 1.
			if (_game.ColorMode==1) {_game.ColorMode=0;} 
			else {_game.ColorMode=1;}
		}
	}
}
