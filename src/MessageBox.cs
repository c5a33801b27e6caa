using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message with OK, or asks with Yes and No. Each button hides the box and then calls
/// its answer's delegate, if any.
/// </summary>
public class MessageBox : MonoBehaviour {
	#region Unity Attributes
	public GameObject myGameObject;
	public Text messageText;
	public GameObject okButtonGameObject;
	public GameObject yesButtonGameObject;
	public GameObject noButtonGameObject;
	/// <summary>
	/// In Messages order; {0}.. take the args and '*' takes BroSisText.
	/// </summary>
	public string[] messages;
	#endregion
	#region Private Attributes
	private GameController.generalDelegate onYes;
	private GameController.generalDelegate onNo;
	#endregion
	public bool IsActive { get { return myGameObject.activeSelf; } }

	public void ShowMessage(Messages message) {
		ShowMessage(message, null, new string[0]);
	}
	public void ShowMessage(Messages message, GameController.generalDelegate onDone, string[] args) {
		_Show(message, args, false);
		onYes = onDone;
		onNo = null;
	}
	public void Ask(Messages message, GameController.generalDelegate onYes, GameController.generalDelegate onNo, params string[] args) {
		_Show(message, args, true);
		this.onYes = onYes;
		this.onNo = onNo;
	}
	private void _Show(Messages message, string[] args, bool isQuestion) {
		messageText.text = string.Format(messages[(int)message].Replace("*", Information.Instance.BroSisText), args);
		okButtonGameObject.SetActive(!isQuestion);
		yesButtonGameObject.SetActive(isQuestion);
		noButtonGameObject.SetActive(isQuestion);
		myGameObject.SetActive(true);
	}
	#region Events
	public void OKButton_Click() {
		YesButton_Click();
	}
	public void YesButton_Click() {
		_Answer(onYes);
	}
	public void NoButton_Click() {
		_Answer(onNo);
	}
	private void _Answer(GameController.generalDelegate answer) {
		Deactivate();
		if (answer != null) { answer(); }
	}
	#endregion
	public void Deactivate() {
		myGameObject.SetActive(false);
	}
}
