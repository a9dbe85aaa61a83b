/*
 * A rainbow pickup: touching it toggles the shared ColorMode between 3 and 0 and vibrates the
 * device. On the next physics step it bursts at its five points, destroys those points and plays a
 * sound. The trigger only records the touch, and FixedUpdate does the rest, guarded so that it
 * runs a single time.
 */
using UnityEngine;

public class Rainbow : MonoBehaviour 
{
	public GameObject exp;
	public GameObject point1, point2,point3,point4,point5;
	public Renderer rpoint1,rpoint2,rpoint3,rpoint4,rpoint5; 
	bool destroy=false, destroyed=false;
	/// <summary>
	/// changetime counts physics steps, and every sixth step changecolor toggles between 0 and 1.
	/// </summary>
	int changecolor=0, changetime=0;
	
	void Start () 
	{
		rpoint1 = point1.GetComponent(typeof(Renderer)) as Renderer;
		rpoint2 = point2.GetComponent(typeof(Renderer)) as Renderer;
		rpoint3 = point3.GetComponent(typeof(Renderer)) as Renderer;
		rpoint4 = point4.GetComponent(typeof(Renderer)) as Renderer;
		rpoint5 = point5.GetComponent(typeof(Renderer)) as Renderer;
	}
	
	void FixedUpdate () 
	{
		changetime++;
		if (changetime>5)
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
			// This is set first, so the bursts, the tinting and the sound are not repeated while
			// destroy stays true.
			destroyed = true;
			GameObject exp2 = Instantiate(exp, point1.transform.position, Quaternion.identity);
			GameObject exp3 = Instantiate(exp, point2.transform.position, Quaternion.identity);
			GameObject exp4 = Instantiate(exp, point3.transform.position, Quaternion.identity);
			GameObject exp5 = Instantiate(exp, point4.transform.position, Quaternion.identity);
			GameObject exp6 = Instantiate(exp, point5.transform.position, Quaternion.identity);
			// Each burst's particles take one of the first five GlobalColors in point order, so
			// that array needs at least five entries.
			exp2.GetComponent<ParticleSystem>().startColor = _game.GlobalColors[0];
			exp3.GetComponent<ParticleSystem>().startColor = _game.GlobalColors[1];
			exp4.GetComponent<ParticleSystem>().startColor = _game.GlobalColors[2];
			exp5.GetComponent<ParticleSystem>().startColor = _game.GlobalColors[3];
			exp6.GetComponent<ParticleSystem>().startColor = _game.GlobalColors[4];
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
		if (coll.gameObject.name=="Player") {
			destroy=true;
			if (_main.Vibration) Handheld.Vibrate ();
			// Any mode other than 3, including mode 1, switches to 3.
			if (_game.ColorMode==3) {_game.ColorMode=0;} 
			else {_game.ColorMode=3;}
		}
	}
}
