/*
 * A speed pickup: a change of 1 raises the shared SpeedScale by one, and 0 lowers it, kept within
 * 1 to 5. The trigger only records the touch. The next physics step applies the change, vibrates,
 * bursts the five points and plays a sound pitched by the new speed, all a single time.
 */
using UnityEngine;

public class SpeedChanger : MonoBehaviour 
{
	public int change=0;
	public GameObject exp;
	public GameObject point1, point2,point3,point4,point5;
	bool destroy=false, destroyed=false, hitted=false;

	void Start () 
	{
	}
	
	void FixedUpdate () 
	{
		// A change of 1 turns the object 180 degrees about Z, so the raising and lowering versions
		// face opposite ways.
		transform.eulerAngles=new Vector3(0.0f,0.0f,change*180);
		// At the limit (already 5 when raising, or 1 when lowering) nothing happens; hitted stays
		// true, so the pickup fires on a later step once SpeedScale moves off the limit.
		if (change==1 && _game.SpeedScale<5 && !destroy && hitted) 
		{
			destroy=true;
			_game.SpeedScale=_game.SpeedScale+1;
		}
		if (change==0 && _game.SpeedScale>1 && !destroy && hitted) 
		{
			destroy=true;
			_game.SpeedScale=_game.SpeedScale-1;
		}
		if (destroy && !destroyed)
		{
			destroyed = true;
			if (_main.Vibration) Handheld.Vibrate ();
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
			{
				GameObject a;
				if (change==1) a=Instantiate(_game.StaticSounds[4],transform.position,Quaternion.identity); else a=Instantiate(_game.StaticSounds[3],transform.position,Quaternion.identity);
				// Sound 4 plays for raising and sound 3 for lowering, with pitch rising 0.15 per
				// speed step: SpeedScale 3 gives 1.45.
				a.GetComponent<AudioSource>().pitch=1+(_game.SpeedScale*0.15f);
			}
		}
	}
	
	void OnTriggerEnter2D (Collider2D coll) 
	{
		if (coll.gameObject.name=="Player")
		{
			hitted=true;
		}
	}
}
