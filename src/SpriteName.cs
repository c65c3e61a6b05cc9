/// <summary>
/// Sprites of the UI atlas used by the main menu's SetButtonUi components. UiSpriteHandler looks
/// them up by member name, so each name must match a sprite in the atlas.
/// </summary>
public enum SpriteName
{
    PlayButton,
    SettingsButton,
    StoreButton,
    ExitButton,
    BackButton
}
