/*
 * Sensitivity panel. On enable, the slider is loaded from the stored value, and moving the slider
 * writes straight into storeScriptable. Closing the panel logs the final value, applies it through
 * GameController.SetSensitivity and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using AdsManagerManual;

public class SensitivityHandler : MonoBehaviour
{

    public Slider sensitivitySlider;

    [SerializeField]
    void OnEnable()
    {
        SetSliderValue();

        if (AdsManager.Instance)
            AdsManager.Instance.UpdateAnalytics("Change_Sensitivity_Panel");
    }

    public void ChangeSensitivity()
    {
        // Only stores the value; it takes effect when ClosePanel calls SetSensitivity.
        if (GameController.instance)
            GameController.instance.storeScriptable.SensitivityValue = sensitivitySlider.value;
    }

    public void SetSliderValue()
    {
        if (GameController.instance)
            SetSlider(GameController.instance.storeScriptable.SensitivityValue);
    }

    public void SetSlider(float value)
    {
        sensitivitySlider.value = value;
    }

    public void ClosePanel()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.UpdateAnalytics("ChangedSensitivityTo_" + sensitivitySlider.value);
            AdsManager.Instance.OnHome();
        }

        if (GameController.instance)
            GameController.instance.SetSensitivity();

        gameObject.SetActive(false);
    }
}
