using System.Collections;
using UnityEngine;

public class BlackScreen : MonoBehaviour {

	public Animator myAnimator;
	public float duration;
	public GameObject mascots;
	private GameController.generalDelegate doneMethod;

	public void Activate() {
		Activate(null);
	}
	public void Activate(GameController.generalDelegate doneMethod) {
		this.doneMethod = doneMethod;
		myAnimator.SetBool("on", true);
		mascots.SetActive(true);
		StartCoroutine(CallDoneMethodAfter(duration));
	}
	public void Deactivate() {
		Deactivate(null);
	}
	public void Deactivate(GameController.generalDelegate doneMethod) {
		this.doneMethod = doneMethod;
		myAnimator.SetBool("on", false);
		mascots.SetActive(false);
		StartCoroutine(CallDoneMethodAfter(duration));
	}

	/// <summary>
	/// Only one doneMethod is stored. A later Activate or Deactivate replaces it, so an earlier
	/// pending wait calls the newer callback.
	/// </summary>
	private IEnumerator CallDoneMethodAfter(float wait) {
		yield return new WaitForSeconds(wait);
		if (doneMethod != null) {  doneMethod(); }
	}
}
