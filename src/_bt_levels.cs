/*
 * Level-select button: unless blocked, a click switches to interface 1 in GameMode 1 and sets
 * Level to lvl.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class _bt_levels : MonoBehaviour {
public bool blocked;
public int lvl;
private Vector3 scale;



// Use this for initialization
void Start () {
scale = transform.localScale;
}
	
// Update is called once per frame
void Update () {
	
}

void OnMouseDown() {
if (!blocked) {
_game.InterfaceSwitcher (1);
_game.GameMode = 1;
_game.Level = lvl;
}
}

void OnMouseOver() {
}

void OnMouseExit() {
}
}
