// A stand-in for the input field of the Persian text package for Unity: text is what the player
// typed, unityText the same text laid out right to left for Unity's Text. A new text raises
// onValueChanged.
using System;
using RTLService;
using UnityEngine;

public class PersianInputField : MonoBehaviour {
	private string typed = "";
	public string unityText = "";
	public event Action onValueChanged;

	public string text {
		get { return typed; }
		set {
			string old = typed;
			typed = value ?? "";
			unityText = RTL.GetText(typed, RTL.NumberFormat.Persian, false, int.MaxValue);
			if (typed != old && onValueChanged != null) onValueChanged();
		}
	}
}
