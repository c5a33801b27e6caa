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
	/// The callback is taken when the wait starts, so each wait calls its own Activate's or
	/// Deactivate's, though a later call replaces doneMethod.
	/// </summary>
	private IEnumerator CallDoneMethodAfter(float wait) {
		GameController.generalDelegate done = doneMethod;
		yield return new WaitForSeconds(wait);
		if (done != null) {  done(); }
	}
}
