/*
 * Sets this object's Image sprite from the main-menu sprite handler, looked up by its serialized
 * sprite name.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetButtonUi : MonoBehaviour {

    [SerializeField]
    private SpriteName spriteName;

    private Image spriteImage;
	// Use this for initialization
	void Start () {
        SetSprite();
	}
	
    void OnEnable()
    {
        // OnEnable runs before Start, so the Image is already cached when SetSprite reads it. The
        // sprite itself is set only once, in Start.
        spriteImage = GetComponent<Image>();
    }

    private void SetSprite()
    {
        if (GameControllerMainMenu.Instance && spriteImage)
        {
            spriteImage.sprite = GameControllerMainMenu.Instance.uiSpriteHandler.GetSprite(spriteName);
        }
    }
}
