/*
 * Tweens a transform's local scale from the scale captured at reset toward TargetScale, falling
 * back to its own transform when none is assigned.
 */
using UnityEngine;
using System.Collections;
using Galvelio.Tween;

public class ScaleTo : GalvelioFlowAction
{
	public Transform TargetMesh;
	
	protected Vector3 _StartScale;
	
	[System.NonSerialized]
	public Vector3 TargetScale;
	
	public static readonly string KeyMeshScale = "SclMshTMshscl";

	protected override void _implUpdate()
	{
		// For example, eased flow 0.5 from (1,1,1) to (3,3,3) gives (2,2,2).
		TargetMesh.localScale = _StartScale + GalvelioActionCare.GetEaseFlow(_Flow,EaseMode) * (TargetScale - _StartScale);
	}

	protected override void _implResetParams()
	{
		if(TargetMesh == null)
			TargetMesh = transform;
		_StartScale = TargetMesh.localScale;
	}
	
	protected override void _implResetParams (Hashtable data)
	{
		if(TargetMesh == null)
			TargetMesh = transform;
		_StartScale = TargetMesh.localScale;

		TargetScale = (Vector2)data[KeyMeshScale];
	}
}
