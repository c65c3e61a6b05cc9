// Stand-in for the FPS kit's player: hit points lowered by damage and reported to the game's HUD.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100f;

    /// <summary>Lowers the hit points, not below 0, and reports them; a dead player takes no more damage.</summary>
    public void ApplyDamage(float damage)
    {
        if (hitPoints <= 0)
            return;
        hitPoints = Mathf.Max(hitPoints - damage, 0);
        if (GameController.instance)
            GameController.instance.uiController.UpdateHealth(hitPoints);
    }
}
