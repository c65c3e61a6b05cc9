using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Full-screen fade: the alpha of fadeImage's colour goes from 0 to 1 (in) or from 1 to 0 (out)
/// over fadeTime seconds of scaled time. After fading out the object hides itself.
/// </summary>
public class FadeHandler : MonoBehaviour
{
    public Image fadeImage;
    /// <summary>
    /// Kept below the 1 s that UiController waits before fading out, so the fade in ends first.
    /// </summary>
    public float fadeTime = 0.5f;

    /// <summary>
    /// Needs the object active, as UiController.StartFading makes it. A fade already running is
    /// replaced.
    /// </summary>
    public void StartFadeIn()
    {
        StopAllCoroutines();
        StartCoroutine(Fade(0f, 1f, false));
    }

    public void StartFadeOut()
    {
        // A hidden fade has nothing to fade out.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        StopAllCoroutines();
        StartCoroutine(Fade(1f, 0f, true));
    }

    IEnumerator Fade(float from, float to, bool isHideAtEnd)
    {
        float elapsed = 0f;
        SetAlpha(from);
        while (elapsed < fadeTime)
        {
            yield return null;
            elapsed += Time.deltaTime;
            SetAlpha(Mathf.Lerp(from, to, elapsed / fadeTime));
        }
        SetAlpha(to);
        if (isHideAtEnd)
        {
            gameObject.SetActive(false);
        }
    }

    void SetAlpha(float alpha)
    {
        Color color = fadeImage.color;
        color.a = alpha;
        fadeImage.color = color;
    }
}
