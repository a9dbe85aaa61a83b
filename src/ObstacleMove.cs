/*
 * Swings an obstacle back and forth around its starting local position, with PosX and PosY as the
 * half-range on each axis. Each physics step eases it 1/(Speed*0.8) of the way to its target;
 * Speed 5, for example, closes a quarter of the gap. Within 0.05 of one end, the target flips to
 * the other end.
 */
using UnityEngine;

public class ObstacleMove : MonoBehaviour
{
	public float PosX, PosY;
	public float OffsetX, OffsetY;
	public float Speed;
	int TimeX, TimeY;
	int AnimX, AnimY;
	float AposX, AposY;
	float IposX, IposY;
	
	void Start () 
	{
		// A negative range is used as its absolute value.
		if (PosX<0) {AposX=IposX-PosX; PosX*=-1;}
		if (PosY<0) {AposY=IposY-PosY; PosY*=-1;}
		IposX = transform.localPosition.x;
		IposY = transform.localPosition.y;
		AposX = IposX;
		AposY = IposY;
	}

	void FixedUpdate () 
	{
		if (!_game.Pause)
		{
			TimeX++;
			TimeY++;
			// Until TimeX passes OffsetX, the target stays at the start position, so the axis
			// holds still for that many steps.
			if (PosX!=0 && TimeX>OffsetX) 
			{
				if (transform.localPosition.x>=AposX-0.05f) {AposX=IposX-PosX;}
				if (transform.localPosition.x<=AposX+0.05f) {AposX=IposX+PosX;}
			}
			if (PosY!=0 && TimeY>OffsetY) 
			{
				if (transform.localPosition.y>=AposY-0.05f) {AposY=IposY-PosY;}
				if (transform.localPosition.y<=AposY+0.05f) {AposY=IposY+PosY;}
			}
			transform.localPosition+=(new Vector3(AposX,AposY,transform.localPosition.z)-transform.localPosition)/(Speed*0.8f);
		}
	}
}
