/*
 * Shows or hides the GameObject assigned to it on request.
 */
using UnityEngine;

public class MoreCoinsMenu : MonoBehaviour {
	public GameObject myGameObject;

	public void Activate() {
		myGameObject.SetActive(true);
	}
	public void Deactivate() {
		myGameObject.SetActive(false);
	}
}
