/*
 * Tweens a transform's local z rotation from the angle captured at reset toward TargetAngle,
 * turning the shorter way and keeping X and Y. A reset must run before updates so the start angle
 * exists.
 */
using UnityEngine;
using System.Collections;
using Galvelio.Tween;

public class RotateTo : GalvelioFlowAction
{
	public Transform TargetTransform;
	
	protected float _StartAngle;
	protected float _diffrence;
	
	[System.NonSerialized]
	public float TargetAngle;
	
	public static readonly string KeyTargetAngle = "RttTTrgtngl";

	protected override void _implUpdate()
	{
		_diffrence = GetDegreeDiffrence(_StartAngle, TargetAngle);
		Vector3 EulerAngles = TargetTransform.localRotation.eulerAngles;
		// The eased flow value scales the signed turn, which is added to the fixed start angle.
		TargetTransform.localRotation = Quaternion.Euler(EulerAngles.x, EulerAngles.y,_StartAngle + GalvelioActionCare.GetEaseFlow(_Flow,EaseMode) * _diffrence);

	}
	/// <summary>
	/// Normalises both angles to 0..360 and returns the signed shortest turn, e.g. 350 to 10:
	/// direct 340, wrap-around 10 + 10 = 20, so +20.
	/// </summary>
	protected float GetDegreeDiffrence(float startAngle,float targetAngle)
	{
		startAngle = startAngle % 360;
		if(startAngle < 0)
			startAngle += 360;
		targetAngle = targetAngle % 360;
		if(targetAngle < 0)
			targetAngle += 360;
		
		bool way = (startAngle > targetAngle);
		float normal = Mathf.Abs(startAngle - targetAngle);
		float alternative = 0;
		if(way == false)
			alternative = startAngle + Mathf.Abs(360-targetAngle);
		else
			alternative = targetAngle + Mathf.Abs(360-startAngle);
		if(normal <= alternative)
			return way ? -normal : normal;
		else
			return way ? alternative : -alternative ;
	}

	protected override void _implResetParams()
	{
		if(TargetTransform == null)
			TargetTransform = gameObject.transform;
		
		_StartAngle = TargetTransform.localRotation.eulerAngles.z;
	}
	
	protected override void _implResetParams (Hashtable data)
	{
		if(TargetTransform == null)
			TargetTransform = gameObject.transform;
		
		_StartAngle = TargetTransform.localRotation.eulerAngles.z;
		// The Hashtable must hold a float under KeyTargetAngle, or the unboxing cast throws.
		TargetAngle = (float)data[KeyTargetAngle];
	}
}
