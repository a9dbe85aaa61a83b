/*
 * Eases the trail width from InitWidth toward TargetWidth, closing 1/30 of the remaining gap each
 * frame.
 */
using UnityEngine;

public class TrialSizer : MonoBehaviour 
{
	TrailRenderer tr;
	public float InitWidth, TargetWidth;
	
	void Start () 
	{
		tr = GetComponent<TrailRenderer>();
		tr.widthMultiplier = InitWidth;
	}
	
	void Update () 
	{
		tr.widthMultiplier += ((TargetWidth-tr.widthMultiplier)/30);
	}
}
