/*
 * Cash prompt: No closes it, while Yes adds 100 cash through the parent store, refreshes the top
 * bar and then closes it.
 */
using UnityEngine;

public class NoCashPanel : MonoBehaviour {

    void Start()
    {

    }

    void Update()
    {

    }

    public void No()
    {
        gameObject.SetActive(false);
    }

    public void Yes()
    {
        // When the parent has no StoreUiController, Yes does nothing and the panel stays open.
        if (transform.parent.GetComponent<StoreUiController>() != null)
        {
            transform.parent.GetComponent<StoreUiController>().storeHandler.AddCash(100);

            GameControllerMainMenu.Instance.topBarUiController.UpdateTopBarUi();

            No();
        }
    }
}
