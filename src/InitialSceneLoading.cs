/*
 * Loader for the first scene. Start moves the dialogue canvas under this object and, one second
 * later, asks GPGSHandler to connect, passing this component. When StartLevelLoading is called, it
 * waits two seconds and then starts an asynchronous load of sceneName. Update copies the load
 * progress onto the fill bar and the percentage text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using DialogueManagerManual;

public class InitialSceneLoading : MonoBehaviour
{

    public Text pecentage;
    public Image loadingBar;

    public string sceneName;
    AsyncOperation asyOperation;
    // Use this for initialization
    void Start()
    {
        if (DialogueManager.Instance) {
            DialogueManager.Instance.setCanvasParent (gameObject);
        }

        // Using nameof keeps the delayed call in step with the method name if the method is
        // renamed.
        Invoke (nameof (ConnectServices), 1f);
    }

    void ConnectServices()
    {
        if (GPGSHandler.Instance) {
            GPGSHandler.Instance.Connect (true, gameObject.GetComponent<InitialSceneLoading> ());
        }
    }

    IEnumerator LoadSceneCustom(float timeToWait)
    {
        yield return new WaitForSeconds(timeToWait);
        LoadScene(sceneName);
    }
    public void LoadScene(string sceneName)
    {
        asyOperation = Application.LoadLevelAsync(sceneName);
    }

    void Update()
    {
        // The progress guard skips frames before any load exists. For example, a progress of 0.45
        // shows "45 %", and 0.05 shows "05 %" because of the "00" format.
        if (asyOperation != null && asyOperation.progress > 0f)
        {
            // Output the current progress
            loadingBar.fillAmount = asyOperation.progress;
            pecentage.text = ((asyOperation.progress) * 100).ToString("00") + " %";
        }

    }

    public void StartLevelLoading()
    {
        // The two-second wait runs in scaled time, so it would not finish while Time.timeScale is
        // 0.
        StartCoroutine(LoadSceneCustom(2.0f));
        Debug.Log ("Jordan LevelLaoding");
    }
}
