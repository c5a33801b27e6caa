/*
 * Holds shake bounds, power, end-reset and local-position options, while its update and reset
 * steps do no work.
 */
using UnityEngine;
using System.Collections;
using Galvelio.Tween;

public class Shake : GalvelioFlowAction
{
	public Vector2 ShakeBounds;
	public float ShakePower = 10;
	public bool ResetPositionAtEnd = true;
	public bool ShakeLocalPos = true;
	
	protected override void _implUpdate()
	{
	
	}

	protected override void _implResetParams()
	{
		
	}
	
	protected override void _implResetParams (Hashtable data)
	{
		
	}
}
