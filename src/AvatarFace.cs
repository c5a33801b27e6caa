/*
 * Animates an avatar face and sets which image each of its parts shows. Update runs two
 * independent timers, one for head moves and one for blinks, that set random animator states. The
 * part methods step, randomize or copy each part's index, from stored information or from an
 * online user.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarFace : MonoBehaviour {

	public GameObject myGameObject;

	public Animator myAnimator;
	public Animator eyesAnimator;

	public FacePartController[] parts;

	public Image faceSprite;

	private bool move0;
	private bool move0Blink;
	private float animationTime;
	private float blinkTime;

	// Use this for initialization
	void Start () {

		// Disabling the component stops Update, so neither timer ever runs for a face without an
		// animator.
		if (myAnimator == null) {
			this.enabled = false;
			return;
		}

		animationTime = Random.Range (3f, 6f);
		blinkTime = Random.Range(2f, 5f);
	}
	
	// Update is called once per frame
	void Update () {
		animationTime -= Time.deltaTime;
		if (animationTime <= 0f) {
			// Each timer alternates between two phases. A random nonzero state (1 to 4 for moves,
			// 1 to 3 for blinks, since the int maximum is exclusive) is held for 0.1 seconds. Then
			// the state goes back to 0 for a random 3 to 6 or 2 to 5 seconds.
			if (move0) {
				myAnimator.SetInteger ("move", 0);
				move0 = false;
				animationTime = Random.Range (3f, 6f);
			} else {
				myAnimator.SetInteger ("move", Random.Range (1, 5));
				move0 = true;
				animationTime = 0.1f;
			}
		}

		blinkTime -= Time.deltaTime;
		if (blinkTime <= 0f) {
			if (move0Blink) {
				eyesAnimator.SetInteger ("blink", 0);
				move0Blink = false;
				blinkTime = Random.Range (2f, 5f);
			} else {
				eyesAnimator.SetInteger ("blink", Random.Range (1, 4));
				move0Blink = true;
				blinkTime = 0.1f;
			}
		}
	}

	public void NextItemInPart(FacePart part) {
		// The enum value is the index into parts, so the parts array order must match the FacePart
		// order.
		int i = (int)part;

		parts [i].SelectedIndex ++;
	}

	public void PrevItemInPart(FacePart part) {
		int i = (int)part;

		parts [i].SelectedIndex --;
	}

	public void RandomFace() {
		for (int i = 0; i < parts.Length; i ++) {
			parts [i].Random ();
		}
	}

	public void LoadCurrentFace() {
		for (int i = 0; i < parts.Length; i ++) {
			parts [i].SelectedIndex = Information.Instance.GetAvatarPart (i);
		}
	}

	public void SetActive(bool active) {
		myGameObject.SetActive (active);
	}

	public void SetFace(OnlineUser user) {
		for (int i = 0; i < parts.Length; i ++) {
			parts [i].SelectedIndex = user.GetSelectedFacePartIndex((FacePart)i);
		}
	}
}
