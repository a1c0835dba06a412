using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A character's confirmation window: its name, its price, and the buy or select button.
/// </summary>
public class ShopSetCharacter : MonoBehaviour {

    [SerializeField]
    private Text nameLabel;
    [SerializeField]
    private Text priceLabel;
    [SerializeField]
    private GameObject buyButton;
    [SerializeField]
    private GameObject selectButton;

    public void SetCharacterName(string folderName, string character, int position) {
        nameLabel.text = character;
    }

    public void SetButton(bool unlocked) {
        SetButton(unlocked, true);
    }

    /// <summary>
    /// A locked character shows the buy button only where it can be bought with coins.
    /// </summary>
    public void SetButton(bool unlocked, bool canBuy) {
        selectButton.SetActive(unlocked);
        buyButton.SetActive(!unlocked && canBuy);
    }

    public void SetPrice(int price) {
        priceLabel.text = price.ToString();
    }
}
