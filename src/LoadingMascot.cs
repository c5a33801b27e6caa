/*
 * Loading animation that passes a highlight from image to image. During each duration, the
 * previous image fades from oneColor back to allColor while the current one fades toward oneColor.
 * OnEnable resets every image to allColor and restarts from the first.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingMascot : MonoBehaviour {

	public Image[] images;
	public Color allColor;
	public Color oneColor;
	public float duration;

	private int index;
	private int prev;
	private int next;
	private float time;
	private float flow;

	private void OnEnable() {
		time = 0;
		index = 0;
		for (int i=0; i < images.Length; i++) {
			images[i].color = allColor;
		}
	}


	private void Update () {
		time += Time.deltaTime;
		flow = time / duration;

		prev = _GetPreviousIndex();
		next = _GetNextIndex();


		// At the end of a step, index moves on and wraps from the last image to the first;
		// _GetPreviousIndex likewise wraps 0 to the last.
		if (time >= duration) {
			index++;
			if (index >= images.Length) { index = 0; }
			time = 0;
		}
		else {
			images[prev].color = Color.Lerp(allColor, oneColor, (1 - flow));
			images[index].color = Color.Lerp(allColor, oneColor, flow);
		}
	}
	private int _GetPreviousIndex() {
		int result = index - 1;
		if (result < 0) { result = images.Length - 1; }
		return result;
	}
	private int _GetNextIndex() {
		int result = index + 1;
		if (result >= images.Length) { result = 0; }
		return result;
	}
}
