using AdsManagerManual;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DialogueManagerManual.Loading
{

    public class LoadingScreen : MonoBehaviour
    {
        public Text pecentage;   //Text component added in the Inspector
        public Image loadingBar;  //Reference to the loading bar image
        private bool showAds;

        private AsyncOperation asyOperation;  //To track scene's loading progress

        public void LoadScene(string sceneName)  //Called by other class
        {
            asyOperation = Application.LoadLevelAsync(sceneName);  // sceneName is the scene you want to load, Load the Scene Asynchronously
            // Only the "Gameplay" scene triggers the loading ad.
            if (sceneName.Equals("Gameplay"))
            {
                showAds = true;
            }
        }

        void Update()
        {
            // Progress runs 0 to 1; frames before loading starts are skipped. Example: 0.45 fills
            // the bar to 0.45 and shows "45 %".
            if ((asyOperation != null) && (asyOperation.progress > 0))   //Called every frame
            {
                loadingBar.fillAmount = asyOperation.progress;  //Set fillAmount to show progress
                pecentage.text = (asyOperation.progress * 100).ToString("00") + " %";  //Display percentage

                if (showAds)
                {
                    if (asyOperation.progress > 0.5f)
                    {
                        // Cleared before the call so the ad is requested only once per load.
                        showAds = false;
                        

                        if (AdsManager.Instance)
                        {
                            AdsManager.Instance.OnLoadingScreen();
                        }
                        
                    }
                }

            }
        }

    }

}
