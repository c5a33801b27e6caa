/*
 * Two-page popup for a coin gift. Activate fills in the amount and shows page one. The first click
 * turns to page two, and the second click adds the coins through CoinsBoard and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class EidiWindow : MonoBehaviour {
    #region Unity Attributes
    public GameObject myGameObject;

    public GameObject page1GameObject;
    public GameObject page2GameObject;
    public Text eidiText;

    public string coinStringFormat;
    #endregion
    #region Attributes
    private int coins;
    #endregion


    public void Activate(int coins) {
        this.coins = coins;
        eidiText.text = string.Format(coinStringFormat, coins);

        page1GameObject.SetActive(true);
        page2GameObject.SetActive(false);
        myGameObject.SetActive(true);
    }
    public void Button_Click() {
        // The active page decides the step, so coins are only added from page two.
        if (page1GameObject.activeSelf) {
            page1GameObject.SetActive(false);
            page2GameObject.SetActive(true);
        }
        else {
            CoinsBoard.Instance.Add(coins);
            Deactivate();
        }
    }
    public void Deactivate() {
        myGameObject.SetActive(false);
    }
}
