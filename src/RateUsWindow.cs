/*
 * One window with two faces, a rate request and a follow request. isRate records which Activate
 * call opened it, so OKButton_Click knows which action to take.
 */
using UnityEngine;

public class RateUsWindow : MonoBehaviour {
    #region Unity Attributes
    public GameObject myGameObject;

    public GameObject rateGameObject;
    public GameObject instagramGameObject;
    #endregion
    #region Private Attributes
    private bool isRate;
    #endregion

    public void ActivateRate() {
        isRate = true;
        rateGameObject.SetActive(true);
        instagramGameObject.SetActive(false);
        myGameObject.SetActive(true);
    }
    public void ActivateInstagram() {
        isRate = false;
        rateGameObject.SetActive(false);
        instagramGameObject.SetActive(true);
        myGameObject.SetActive(true);
    }
    public void Deactivate() {
        myGameObject.SetActive(false);
    }
    public void OKButton_Click() {
        // Rating marks the player as rated and opens the rate window, but leaves this window open.
        // Following reports FollowInstagram to GameController and closes.
        if (isRate) {
            Information.Instance.IsRated = true;
            GeneralSettings.Instance.OpenRateWindow();
        }
        else {
            GameController.Instance.DoHonorableThing(FreeCoinItemType.FollowInstagram);
            Deactivate();
        }
    }
    public void CloseButton_Click() {
        Deactivate();
    }
}
