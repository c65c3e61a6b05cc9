/*
 * Keeps the first instance alive across scene loads as the shared sprite source and destroys any
 * later copy; sprites are looked up in the atlas by the name of the SpriteName value.
 */
using UnityEngine;
using UnityEngine.U2D;
public class UiSpriteHandler : MonoBehaviour
{
    [SerializeField]
    private SpriteAtlas spriteAtlas;

    public static bool isCreated = false;
    private void Awake()
    {
        if (!isCreated)
        {
            isCreated = true;
            DontDestroyOnLoad(gameObject);
            GameControllerMainMenu.Instance.uiSpriteHandler = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public Sprite GetSprite(SpriteName sprite)
    {
        return spriteAtlas.GetSprite(sprite.ToString());
    }
}
