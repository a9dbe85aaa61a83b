/*
 * Test helper that caps the frame rate at 30 and calls _box.Load(0) when space is pressed.
 */
using UnityEngine;

using SimpleJSON;

public class _test : MonoBehaviour {

	void Start () {
		Application.targetFrameRate = 30;
	}
	
	void Update () {
		if(Input.GetKeyDown("space")){
			_box.Load(0);
		}
	}
}
