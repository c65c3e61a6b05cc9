/*
 * Settings panel that switches the engine between quality indexes 0, 3 and 5, shown as Low, Medium
 * and High. A quality button shows the loading panel, records the target in qualityType and starts
 * a coroutine that applies the level after 0.1 seconds. Update then polls until QualitySettings
 * reports the matching level, and at that point it hides the loading panel and refreshes the
 * label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GraphicsQualityHandler : MonoBehaviour
{
    public Text graphicQualityText;
    /// <summary>
    /// Set this where the panel runs at timeScale 0. Without it, the scaled WaitForSeconds in
    /// ChangeQualitySettings would never finish.
    /// </summary>
    public bool isChangeTimesScale;

    /// <summary>
    /// Set by the quality buttons and cleared by Update once the engine reports the requested
    /// level.
    /// </summary>
    bool isStartChecking;

    /// <summary>
    /// none is the default value of qualityType before any button is pressed.
    /// </summary>
    public enum QualityType { none, low, medium, high }

    public QualityType qualityType;

    public GameObject loadingPanel;




    private void OnEnable()
    {
        EnableLoadinPanel(false);
        ShowGraphicsQualityInfo();
        if(AdsManagerManual.AdsManager.Instance)
            AdsManagerManual.AdsManager.Instance.UpdateAnalytics("Graphic_Quality_Panel");
    }

    private void Update()
    {
        if (isStartChecking)
        {
            // Both parts must match. For example, after MediumQuality the check passes only once
            // GetQualityLevel returns 3 and qualityType is medium.
            if (QualitySettings.GetQualityLevel() == 0 && qualityType == QualityType.low)
            {
                isStartChecking = false;
                EnableLoadinPanel(false);
                ShowGraphicsQualityInfo();
            }
            else if (QualitySettings.GetQualityLevel() == 3 && qualityType == QualityType.medium)
            {
                isStartChecking = false;
                EnableLoadinPanel(false);
                ShowGraphicsQualityInfo();
            }
            else if (QualitySettings.GetQualityLevel() == 5 && qualityType == QualityType.high)
            {
                isStartChecking = false;
                EnableLoadinPanel(false);
                ShowGraphicsQualityInfo();
            }
        }
    }

    public void LowQuality()
    {
        EnableLoadinPanel(true);
        qualityType = QualityType.low;
        isStartChecking = true;




        // The index passed here must be the same one that Update checks for low (0), or the
        // loading panel never hides.
        StartCoroutine(ChangeQualitySettings(0));




        if (AdsManagerManual.AdsManager.Instance)
            AdsManagerManual.AdsManager.Instance.UpdateAnalytics("Change_GraphicQuality_To_Low");
    }

    public void MediumQuality()
    {
        EnableLoadinPanel(true);
        qualityType = QualityType.medium;
        isStartChecking = true;
        StartCoroutine(ChangeQualitySettings(3));

        if (AdsManagerManual.AdsManager.Instance)
            AdsManagerManual.AdsManager.Instance.UpdateAnalytics("Change_GraphicQuality_To_Medium");
    }

    public void HighQuality()
    {
        EnableLoadinPanel(true);
        qualityType = QualityType.high;
        isStartChecking = true;
        StartCoroutine(ChangeQualitySettings(5));



        if (AdsManagerManual.AdsManager.Instance)
            AdsManagerManual.AdsManager.Instance.UpdateAnalytics("Change_GraphicQuality_To_High");
    }

    public void ClosePanel()
    {
        if (AdsManagerManual.AdsManager.Instance)
        {
            AdsManagerManual.AdsManager.Instance.OnHome();
        }
        // Deactivating the object stops a coroutine that is still waiting, so a quality level that
        // has not been applied yet is dropped.
        gameObject.SetActive(false);
    }
    public void EnableLoadinPanel(bool isEnable)
    {
        loadingPanel.SetActive(isEnable);
    }

    public void ShowGraphicsQualityInfo()
    {
        // Only indexes 0, 3 and 5 have labels; any other level leaves the text as it was.
        if (QualitySettings.GetQualityLevel() == 0)
        {
            graphicQualityText.text = "Low";
            return;
        }
        if (QualitySettings.GetQualityLevel() == 3)
        {
            graphicQualityText.text = "Medium";
            return;
        }
        if (QualitySettings.GetQualityLevel() == 5)
        {
            graphicQualityText.text = "High";
            return;
        }
    }

    IEnumerator ChangeQualitySettings(int id)
    {
        if (isChangeTimesScale)
        {
            Time.timeScale = 1;
        }

        // WaitForSeconds uses scaled time, which is why the time scale is raised to 1 above while
        // waiting.
        yield return new WaitForSeconds(0.1f);//Give little time to load assets

        // The second argument tells Unity to also apply the costly changes, such as anti-aliasing,
        // right away.
        QualitySettings.SetQualityLevel(id, true);
        if (isChangeTimesScale)
        {
            // Sets the time scale to 0 after the change, whatever it was before the button was
            // pressed.
            Time.timeScale = 0;
        }
    }
}
