/*
 * Popup showing an image and right-to-left processed text wrapped at lineLength. Clicking the
 * content opens the href from the last Activate with Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;
using RTLService;

public class ShowInfoWindow : MonoBehaviour {
    #region Unity Attributes
    public GameObject myGameObject;

    public Image image;
    public Text text;
    public int lineLength;
    #endregion
    #region Private Attributes
    private string href;
    #endregion

    public void Activate(Sprite sprite, string text, string href) {
        this.href = href;
        this.text.text = RTL.GetText(text, RTL.NumberFormat.English, false, lineLength);
        this.image.sprite = sprite;
        myGameObject.SetActive(true);
    }
    public void Clicked() {
        Application.OpenURL(href);
    }
    public void CloseButton_Clicked() {
        Deactivate();
    }
    public void Deactivate() {
        myGameObject.SetActive(false);
    }
}
