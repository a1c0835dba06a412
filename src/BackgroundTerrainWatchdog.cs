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
                DisableObject();
            }
        }
    }
    private void Awake()
    {
        thisTransform = this.transform;
        initialPosition = thisTransform.position;
    }

    private void DisableObject()
    {
        Vector3 temp = thisTransform.position;

        temp.z += displacement;

        thisTransform.position = temp;
    }

    public void ResetPosition()
    {
        thisTransform.position = initialPosition;
    }
}
