/*
 * Cycles a renderer's material or a TextMesh through a colour list, easing one twelfth toward the
 * current target colour each frame.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour {
	public Color[] colors;
	public int maxTimer;
	public bool IsText;

	private float nextActionTime;
	private Renderer r;
	private TextMesh t;
	private int timer;
	private int color;
	void Start () {
		if(IsText){
			t = this.GetComponent<TextMesh>();
			t.color = colors[color];
		}else{
			r = this.GetComponent<Renderer>();
			r.material.color = colors[color];
		}
		nextActionTime = Time.time;
	}
	
	void Update () {
		// Ticks once per second, and the index advances on the tick after timer reaches maxTimer.
		// So maxTimer 2 changes colour every 3 seconds, wrapping to 0 after the last entry.
		if (Time.time > nextActionTime ) {
			nextActionTime += 1;
			if(timer >= maxTimer){
				timer = 0;
				if(color < colors.Length-1){color ++;}else{color = 0;}
			}else{
				timer++;
			}
		}

		if(IsText){
			t.color += (colors[color]-t.color)/12;
		}else{
			r.material.color += (colors[color]-r.material.color)/12;
		}
	}
}
