/*
 * Turns the assigned GameObject on and off through two public calls.
 */
using UnityEngine;

public class QuestCompleteMenu : MonoBehaviour {
	public GameObject myGameObject;

	public void Activate() {
		myGameObject.SetActive(true);
	}
	public void Deactivate() {
		myGameObject.SetActive(false);
	}
}
