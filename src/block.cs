/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class block : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
		
	}
}
