/*
 * Holds the selected gender and shows it on two buttons, giving the chosen one the selected sprite
 * and shrinking the other to 75%. Every assignment to IsMale raises OnGenderChange, even an
 * unchanged value.
 */
using UnityEngine;
using UnityEngine.UI;

public class GenderBox : MonoBehaviour {

	public Image maleImage;
	public Image femaleImage;
	public Sprite smallSelected;
	public Sprite smallNormal;
	public Transform maleButtonTransform;
	public Transform femaleButtonTransform;

	private bool isMale;
	public bool IsMale {
		get {
			return isMale;
		}

		set {
			isMale = value;
			maleImage.sprite = isMale ? smallSelected : smallNormal;
			femaleImage.sprite = !isMale ? smallSelected : smallNormal;

			Vector3 one = new Vector3 (1f, 1f, 1f);
			Vector3 smaller = new Vector3 (0.75f, 0.75f, 1f);
			maleButtonTransform.localScale = isMale ? one : smaller;
			femaleButtonTransform.localScale = !isMale ? one : smaller;

			if (OnGenderChange != null)
				OnGenderChange (isMale);
		}
	}

	public delegate void genderChanged (bool isMale);
	public event genderChanged OnGenderChange;

}
