/*
 * Rebuilds the trail's gradient every frame from the shared colour mode. In any non-zero mode the
 * middle of the trail uses GlobalColor; in mode 0 it uses two fixed colours from _box.RGB.
 */
using UnityEngine;

public class TrailColorModeChanger : MonoBehaviour 
{
	TrailRenderer tr;

	void Start () 
	{
		tr = GetComponent<TrailRenderer>();
	}
	
	void Update () 
	{
		if (_game.ColorMode!=0)
		{
			// The trail is white up to 0.324, the mode colour spans 0.5 to 0.756, and it returns
			// to white at the end. Alpha stays full to 0.75, then fades to zero at 1.
			Gradient gg = new Gradient();
			gg.SetKeys(
				new GradientColorKey[]{new GradientColorKey(Color.white,0.324f), new GradientColorKey(_game.GlobalColor,0.5f), new GradientColorKey(_game.GlobalColor,0.756f), new GradientColorKey(Color.white, 1.0f) },
				new GradientAlphaKey[]{new GradientAlphaKey(1.0f,0.0f), new GradientAlphaKey(1.0f,0.75f), new GradientAlphaKey(0.0f,1.0f)}
			);
			tr.colorGradient = gg;
		}
		else
		{
			Gradient gg = new Gradient();
			gg.SetKeys(
				new GradientColorKey[]{new GradientColorKey(Color.white,0.324f), new GradientColorKey(_box.RGB(56,247,255),0.5f), new GradientColorKey(_box.RGB(0,223,255),0.756f), new GradientColorKey(Color.white, 1.0f) },
				new GradientAlphaKey[]{new GradientAlphaKey(1.0f,0.0f), new GradientAlphaKey(1.0f,0.75f), new GradientAlphaKey(0.0f,1.0f)}
			);
			tr.colorGradient = gg;
		}
	}
}
