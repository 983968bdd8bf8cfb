/*
 * Runs a shop panel that sells grenades up to a cap of 10, keeping a local count in step with
 * _DataManager.Instance.Grenade. OnEnable redraws the counter, fill bar, price and button from the
 * stored count. Buy_Grenade spends coins and raises the price, and Give_1_Grenade adds one grenade
 * at no cost.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GrenadePanel_ViewPresenter : MonoBehaviour {

    public Button btn_grenadeBuy;
    public Text text_grenadePrice, text_grenadeCounter;

    public Image grenadeFillImage;
    private int grenadeAmount;
    public int grenadePrice = 100;
    public float grenadePriceMultiplier = 1f;



    void OnEnable()
    {
        grenadeAmount = _DataManager.Instance.Grenade;
        text_grenadeCounter.text = grenadeAmount + " / 10";
        text_grenadePrice.text = "PRICE : " + grenadePrice * grenadePriceMultiplier;
        // Fill is the count over the cap, so 3 grenades gives 0.3.
        grenadeFillImage.fillAmount = grenadeAmount / 10f;

        if (grenadeAmount >= 10)
        {
            btn_grenadeBuy.interactable = false;
            text_grenadePrice.text = "MAX GRENADES EQUIPPED";
        }
        else
            btn_grenadeBuy.interactable = true;

    }

    public void Buy_Grenade()
    {
        // Cost is truncated to an int, so 100 × 1.5 charges 150; each purchase adds 0.5 to the
        // multiplier, giving 100, 150, 200 and so on.
        int cost = (int)(grenadePrice * grenadePriceMultiplier);
        if (_DataManager.Instance.Coins >= cost && grenadeAmount < 10)
        {
            grenadePriceMultiplier += 0.5f;

            grenadeAmount++;
            _DataManager.Instance.Grenade = grenadeAmount;

            _DataManager.Instance.Coins -= cost;
            // Refreshed after the coin deduction so the top panel shows the new balance.
            MenuManager.Instance.TopPanel.Update_Top_Panel();
            if (grenadeAmount >= 10)
            {
                btn_grenadeBuy.interactable = false;
                text_grenadePrice.text = "MAX GRENADES EQUIPPED";
                _SoundManager.Instance.Play_MaxedOutClip();
            }
            else
            {
                btn_grenadeBuy.interactable = true;
                text_grenadePrice.text = "PRICE : " + grenadePrice * grenadePriceMultiplier;
            }
            text_grenadeCounter.text = grenadeAmount + " / 10";
            grenadeFillImage.fillAmount = grenadeAmount / 10f;
        }
        else
        {
            // Also reached when the cap of 10 is hit, not only when coins fall short.
            MenuManager.Instance.GunSelectionPanel.notEnoughCoinsPanel.gameObject.SetActive(true);
        }
    }

    public void Give_1_Grenade()
    {
        // Reads the stored count rather than the local field, then writes both; only the counter
        // and fill are redrawn here.
        int grenades = _DataManager.Instance.Grenade;

        if (grenades < 10)
        {
            grenades++;
            grenadeAmount = grenades;
            _DataManager.Instance.Grenade = grenades;
            text_grenadeCounter.text = grenades + " / 10";
            grenadeFillImage.fillAmount = grenades / 10f;
        }
    }
}
