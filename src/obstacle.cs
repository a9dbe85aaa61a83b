/*
 * A deadly obstacle: while _game.Interface is 1 it takes the shared GlobalColor every frame, and
 * touching the player sets the game-over flag and plays a sound.
 */
using UnityEngine;

public class obstacle : MonoBehaviour 
{
	Renderer render;

	void Start()
	{
		render = GetComponent(typeof(Renderer)) as Renderer;
	}

	void Update () 
	{
		if (_game.Interface==1)
		{render.material.color = _game.GlobalColor;}
	}
	
	void OnTriggerEnter2D (Collider2D coll) 
	{
		if (coll.gameObject.name=="Player") 
		{
			_game.Gameover = true;
			if (_main.SoundEffects)
			{Instantiate(_game.StaticSounds[1],transform.position,Quaternion.identity);}
		}
	}
}
