/*
 * Moves a background piece along z by displacement each time it exits the trigger on the object
 * named TerrainBGWatchdog during gameplay; ResetPosition restores the spot saved in Awake.
 */
using UnityEngine;

public class BackgroundTerrainWatchdog : MonoBehaviour {

    [SerializeField]
    private float displacement;

    private Vector3 initialPosition;

    private Transform thisTransform;

    public void OnTriggerExit(Collider collision)
    {
        if(collision.gameObject.name == "TerrainBGWatchdog")
        {
            if (Singleton<UIManager>.Instance.CurrentScreenState == UIManager.SCREEN_STATE.GAMEPLAY)
            {
                Displace();
            }
        }
    }
    private void Awake()
    {
        thisTransform = this.transform;
        initialPosition = thisTransform.position;
    }

    private void Displace()
    {
        Vector3 position = thisTransform.position;

        // Only z changes; for example, z 20 with displacement 100 becomes 120.
        position.z += displacement;

        thisTransform.position = position;
    }

    public void ResetPosition()
    {
        thisTransform.position = initialPosition;
    }
}
