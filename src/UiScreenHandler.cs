/*
 * Keeps one of uiScreens active and tracks its index, so the Escape key and back buttons can step
 * to an earlier screen. On enable it opens screen 0 and switches the background music. In Start it
 * registers itself and applies the isClearPlayerPrefs and isAddCoins flags, which delete all
 * PlayerPrefs or add amount to the cash.
 */
using UnityEngine;
using UnityEngine.UI;
public class UiScreenHandler : MonoBehaviour
{
    public GameObject[] uiScreens;
    private int currentIndex;

    public bool isClearPlayerPrefs;

    public bool isAddCoins;
    public int amount;

    [SerializeField]
    private AudioClip mainMenuBgSound;

    private void OnEnable()
    {
        SetScreen(0);

        if (DialogueManagerManual.DialogueManager.Instance)
        {
            DialogueManagerManual.DialogueManager.Instance.setCanvasParent(gameObject);
        }

        if (SoundController.Instance)
        {
            SoundController.Instance.ChangeBgMusic(mainMenuBgSound);
        }
    }
    void Start()
    {

        GameControllerMainMenu.Instance.uiScreenHandler = this;
        print("index is : " + currentIndex);
        if (isClearPlayerPrefs)
        {
            PlayerPrefs.DeleteAll();
        }
        if (isAddCoins)
        {
            GameControllerMainMenu.Instance.storeHandler.AddCash(amount);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ShowBackScreen();
        }
    }

    public void ShowBackScreen()
    {
        if (SoundController.Instance)
        {
            SoundController.Instance.PlayButtonClickSound();
        }
        // Example: from screen 0 the index becomes -1 and screen 1 opens; from 3 it becomes 2 and
        // screen 0 opens; from 4 it becomes 3, so screen 4 is hidden and screen 3 is shown.
        currentIndex--;

        if (currentIndex < 0)
        {
            SetScreen(1);
        }
        else if (currentIndex == 1 || currentIndex == 2 || currentIndex == 4 || currentIndex == 5 || currentIndex == 6)
        {
            SetScreen(0);
        }
        else
        {
            uiScreens[currentIndex + 1].SetActive(false);
            uiScreens[currentIndex].SetActive(true);
        }
    }

    public void SetScreen(int index)
    {
        // An index past the end leaves the current screen and currentIndex unchanged.
        if (index >= uiScreens.Length)
        {
            return;
        }

        for (int i = 0; i < uiScreens.Length; i++)
        {
            uiScreens[i].SetActive(false);
        }

        uiScreens[index].SetActive(true);
        currentIndex = index;
    }

}
