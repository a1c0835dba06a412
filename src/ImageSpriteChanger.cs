using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The social button's image, showing whether the player is signed in.
/// </summary>
public class ImageSpriteChanger : MonoBehaviour {

    [SerializeField]
    private Image image;
    [SerializeField]
    private Sprite signedInSprite;
    [SerializeField]
    private Sprite signedOutSprite;

    public void CallOnAuthenticated() {
        image.sprite = Singleton<SocialManager>.Instance.IsAuthenticated ? signedInSprite : signedOutSprite;
    }
}
