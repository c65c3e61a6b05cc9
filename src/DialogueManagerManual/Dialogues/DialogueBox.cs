/*
 * Drives a single popup with a title, a description and one button whose click action is chosen by
 * a type string. Each handled action ends by destroying the popup.
 */
using AdsManagerManual;
using UnityEngine;
using UnityEngine.UI;

namespace DialogueManagerManual.Dialogues
{

    public class DialogueBox : MonoBehaviour
    {

        public Text titleTxt;
        public Text descTxt;
        public Button acceptBtn;


        public void ShowDialogueBox(string _title, string _description, string type = "close")
        {
            titleTxt.text = _title;
            descTxt.text = _description;

            // Clearing first stops repeat calls from stacking actions on the same button.
            acceptBtn.onClick.RemoveAllListeners();

            if (type.Equals("close"))
            {
                acceptBtn.onClick.AddListener(() => Accept());
            }
            else if (type.Equals("watch_video"))
            {
                acceptBtn.onClick.AddListener(() =>
                {
                    // Requests a rewarded video for 100 cash, then closes the box straight away
                    // without waiting for the video.
                    AdsManager.Instance.ShowRewardedVideo(RewardType.Cash, 100);
                    Accept();
                });
            }

        }

        private void Accept()
        {
            // The sound plays only when a SoundController exists; the box closes either way.
            if (SoundController.Instance)
            {
                SoundController.Instance.PlayButtonClickSound();
            }


            Destroy(gameObject);
        }


        public void ClosePanel()
        {
            Accept();
        }

    }

}
