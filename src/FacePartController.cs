/*
 * Holds one image per choice of a face part and enables only the one at SelectedIndex, wrapping
 * indices past either end. When canRemove is set, index -1 is allowed and shows no image.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacePartController : MonoBehaviour {

	public Image[] images;
	public bool canRemove;

	/// <summary>
	/// Editor-only helper that collects all child images, including inactive ones, and shows one at
	/// random.
	/// </summary>
	[ContextMenu("Collect info")]
	void collectinfo() {
		images = GetComponentsInChildren<Image> (true);

		int rnd = UnityEngine.Random.Range (0, images.Length);
		
		for (int i = 0; i < images.Length; i ++) {
			images[i].gameObject.SetActive(true);
			images[i].enabled = (i == rnd);
		}
	}

	private int selectedIndex;
	public int SelectedIndex {
		get {
			return selectedIndex;
		}

		set {
			int minimum = canRemove ? -1 : 0;
			selectedIndex = value;

			// With five images and canRemove, setting 5 wraps to -1, and any value below -1 wraps
			// to 4.
			if (selectedIndex >= images.Length)
				selectedIndex = minimum;
			else if (selectedIndex < minimum)
				selectedIndex = images.Length - 1;

			for (int i = 0; i < images.Length; i ++) {
				images[i].enabled = (i == selectedIndex);
			}
		}
	}

	public Image SelectedImage {
		get {
			if (selectedIndex == -1)
				return null;
			return images [selectedIndex];
		}
	}

	public void Random() {
		int minimum = canRemove ? -1 : 0;
		int maximum = images.Length;
		// The int maximum is exclusive, so the result runs from the minimum to the last image.
		SelectedIndex = UnityEngine.Random.Range (minimum, maximum);
	}
}
