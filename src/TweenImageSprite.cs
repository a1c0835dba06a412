using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button whose image turns to its highlight sprite while the tween is on.
/// </summary>
public class TweenImageSprite : MonoBehaviour {

    [SerializeField]
    private Image image;
    [SerializeField]
    private Sprite idleSprite;
    [SerializeField]
    private Sprite highlightSprite;

    public void SetTween(bool active) {
        image.sprite = active ? highlightSprite : idleSprite;
    }
}
