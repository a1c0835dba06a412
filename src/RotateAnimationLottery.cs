/*
 * Spins the object one degree about its y axis every frame.
 */
using UnityEngine;

public class RotateAnimationLottery : MonoBehaviour {

    private void Update()
    {
        this.transform.Rotate(0,1,0);
    }
}
