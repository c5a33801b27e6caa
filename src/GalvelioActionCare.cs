using UnityEngine;

public static class GalvelioActionCare {
	/// <summary>
	/// Eases a flow of 0..1; CubicOut starts fast and slows to the end.
	/// </summary>
	public static float GetEaseFlow(float flow, GalvelioEaseMode mode) {
		flow = Mathf.Clamp01(flow);
		switch (mode) {
		case GalvelioEaseMode.CubicOut:
			float rest = 1 - flow;
			return 1 - rest * rest * rest;
		default:
			return flow;
		}
	}
}
