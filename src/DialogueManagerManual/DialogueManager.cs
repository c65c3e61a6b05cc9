/*
 * Spawns UI popups (dialogue boxes and loading screens) under a configured canvas through one
 * persistent manager. The static Instance getter searches the scene lazily. OnEnable gives the
 * slot to the first enabled copy, keeps it across scene loads and destroys any later copy.
 * CanvasObj must be set, in the Inspector or through setCanvasParent, before ShowDialogueBox or
 * showLoading, because both parent their new prefab instance to it.
 */
using DialogueManagerManual.Dialogues;
using DialogueManagerManual.Loading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DialogueManagerManual
{
    public class DialogueManager : MonoBehaviour
    {
        public GameObject dialogueBoxPrefab;
        [SerializeField] private GameObject CanvasObj; //For one scene, use set parent, for loadable scene, use do not destroy to avoid creating more than one instance 
        /// <summary>
        /// Shared by the Instance getter and OnEnable; whichever sets it first decides which copy
        /// survives.
        /// </summary>
        protected static DialogueManager _instance = null;


        public static DialogueManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(DialogueManager)) as DialogueManager;
                }
                return _instance;
            }
        }

        public void setCanvasParent(GameObject go)
        {
            CanvasObj = go;
        }

        private void OnEnable()   //Called when the game object becomes enabled/active   
        {
            if (_instance == null)
            {
                _instance = this;
                DontDestroyOnLoad(this);
            }
            else
            {
                if (_instance != this)
                {
                    // Destroys the duplicate's whole GameObject, not just this component.
                    Destroy(gameObject);
                }
            }
        }


        public void ShowDialogueBox(string _title, string _description, string _btnText = "OK", string _btnAction = "Accept")
        {

            GameObject _dialogue = Instantiate(dialogueBoxPrefab);
            // Passing false keeps the prefab's local layout values rather than its world position,
            // so it lays out inside the canvas.
            _dialogue.transform.SetParent(CanvasObj.transform, false);
            _dialogue.GetComponent<DialogueBox>().ShowDialogueBox(_title, _description, _btnAction);
            // Setting the label after ShowDialogueBox overwrites whatever text the prefab's button
            // carried.
            _dialogue.GetComponent<DialogueBox>().acceptBtn.GetComponentInChildren<Text>().text = _btnText;

        }

        public GameObject loadingPrefab;
        public void showLoading(string sceneName)
        {
            GameObject _dialogue = Instantiate(loadingPrefab);
            _dialogue.transform.SetParent(CanvasObj.transform, false);
            // LoadingScreen starts the asynchronous load and updates its own progress display from
            // then on.
            _dialogue.GetComponent<LoadingScreen>().LoadScene(sceneName);
        }
    }

}
