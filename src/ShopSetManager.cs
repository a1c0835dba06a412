using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The window of one character set: its name and its characters with their prices.
/// </summary>
public class ShopSetManager : MonoBehaviour {

    [SerializeField]
    private Text setNameLabel;
    [SerializeField]
    private Text charactersLabel;

    public void SetAllCharacters(string setName) {
        string[] characters = Collection.Singleton.GetCharacters(setName);
        string[] entries = new string[characters.Length];
        for (int i = 0; i < characters.Length; i++) {
            entries[i] = characters[i] + " " + Collection.Singleton.GetPrice(setName, i);
        }
        setNameLabel.text = setName;
        charactersLabel.text = string.Join(", ", entries);
    }
}
