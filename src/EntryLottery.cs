/*
 * Charges 20 coins by passing a negative amount to GameManager's AddCoin.
 */
using UnityEngine;

public class EntryLottery : MonoBehaviour {

    /////////////////////
    ///     METHODS   ///
    /////////////////////

    public void LessMoney()
    {
        GameManager.Instance.AddCoin(-20,false);
    }
}
