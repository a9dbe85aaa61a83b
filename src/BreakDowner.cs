/*
 * Makes a five-part breakable piece. When the player touches it, the trigger sets a flag, vibrates
 * and flips the shared colour mode. The next physics step then swaps each part for a coloured
 * particle burst, removes the parts and plays a sound.
 */
using UnityEngine;

public class BreakDowner : MonoBehaviour {
	public GameObject exp;
	public GameObject point1;
	public Renderer rpoint1;
	public GameObject point2;
	public Renderer rpoint2;
	public GameObject point3;
	public Renderer rpoint3;
	public GameObject point4;
	public Renderer rpoint4;
	public GameObject point5;
	public Renderer rpoint5;

	private bool destroy;
	private bool destroyed;

	private int changecolor;
	private int changetime;

	void Start () {
		// Renderers are fetched from the part objects at start and replace whatever the inspector
		// held.
		rpoint1 = point1.GetComponent(typeof(Renderer)) as Renderer;
		rpoint2 = point2.GetComponent(typeof(Renderer)) as Renderer;
		rpoint3 = point3.GetComponent(typeof(Renderer)) as Renderer;
		rpoint4 = point4.GetComponent(typeof(Renderer)) as Renderer;
		rpoint5 = point5.GetComponent(typeof(Renderer)) as Renderer;
	}
	
	void FixedUpdate () {
		changetime++;
		if(changetime > 25){
			changetime = 0;
			if(changecolor == 0){changecolor = 1;}else {changecolor = 0;}
		}

		// The trigger only raises destroy, and the work runs here once, guarded by destroyed, so
		// later trigger entries never spawn a second set of bursts.
		if(destroy == true && destroyed == false){
			destroyed = true;
			GameObject g = Instantiate(exp,point1.transform.position,Quaternion.identity);
			GameObject g2 = Instantiate(exp,point2.transform.position,Quaternion.identity);
			GameObject g3 = Instantiate(exp,point3.transform.position,Quaternion.identity);
			GameObject g4 = Instantiate(exp,point4.transform.position,Quaternion.identity);
			GameObject g5 = Instantiate(exp,point5.transform.position,Quaternion.identity);
			// Colours run in reverse, from point1 taking GlobalColors[4] down to point5 taking
			// GlobalColors[0], so GlobalColors needs at least five entries.
			g.GetComponent<ParticleSystem>().startColor = _game.GlobalColors[4];
			g2.GetComponent<ParticleSystem>().startColor = _game.GlobalColors[3];
			g3.GetComponent<ParticleSystem>().startColor = _game.GlobalColors[2];
			g4.GetComponent<ParticleSystem>().startColor = _game.GlobalColors[1];
			g5.GetComponent<ParticleSystem>().startColor = _game.GlobalColors[0];
			Destroy(point1);
			Destroy(point2);
			Destroy(point3);
			Destroy(point4);
			Destroy(point5);
			if(_main.SoundEffects){Instantiate(_game.StaticSounds[9],this.transform.position,Quaternion.identity);}
		}
	}

	void OnTriggerEnter2D(Collider2D coll){
		if(coll.gameObject.name == "Player"){
			destroy = true;
			if(_main.Vibration){Handheld.Vibrate();}
			// Each player entry toggles ColorMode: 2 becomes 0, and any other value, such as 1,
			// becomes 2.
			if(_game.ColorMode == 2){_game.ColorMode = 0;}else{_game.ColorMode = 2;}
		}
	}
}
