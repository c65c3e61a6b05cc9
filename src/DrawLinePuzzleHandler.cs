/*
 * Runs a line-routing puzzle: holding the mouse on a StartLine object draws segments one by one
 * through the point pairs in buttonsData, from startPoint to endPoint, while DragButton objects
 * can be dragged. Each DrawLine reports back through DrawnLineResult, which either draws the next
 * segment or resets all lines and spends a chance. Finishing every segment or running out of
 * chances raises the static drawLinePuzzleCallback and deactivates the puzzle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class DrawLinePuzzleHandler : MonoBehaviour
{
    public delegate void DrawLinePuzzle(bool isSuccess);
    public delegate void LineInfo(bool isReset);

    public Transform startPoint;
    public Transform endPoint;
    public List<ButtonData> buttonsData;
    public List<DrawLine> lines;
    private Ray ray;
    private RaycastHit hit;

    [SerializeField]
    private Camera activeCamera;
    private bool isPuzzleEnded;
    private GameObject selectedObject;
    public bool isShowHints;
    public GameObject[] arrowHints;
    /// <summary>
    /// Static and shared, so every enabled DrawLine receives each reset broadcast.
    /// </summary>
    public static LineInfo lineInfo;
    public Animator switchButtonAnimator;
    public static DrawLinePuzzle drawLinePuzzleCallback;

    [SerializeField]
    private int currentLineId;
    private bool canTouch = true;
    [SerializeField]
    private PuzzleUiHandler puzzleUiHandler;

    public int totalChances = 3;

    void OnEnable()
    {
        ShowHints(isShowHints);
        // Zero cost: only refreshes the chances text, and fails at once if none remain.
        ChangeChances(0);
    }

	void Update ()
    {
        if(isPuzzleEnded)
            return;

        // Restrict other touches while line is drawing...
        if(!canTouch)
            return;
        
        if(Input.GetMouseButton(0))
        {
            ray = activeCamera.ScreenPointToRay(Input.mousePosition);
            if(Physics.Raycast(ray, out hit, 100))
            {
                if(hit.collider.tag.Equals("StartLine"))
                {
                    switchButtonAnimator.SetTrigger("switchAnim");
                    // Blocks further input until a segment fails; drawing starts half a second
                    // later, after the switch animation is triggered.
                    canTouch = false;
                    Invoke("DrawLine", .5f);
                }

                if(hit.collider.tag.Equals("DragButton"))
                {
                    selectedObject = hit.collider.gameObject;
                    // Moves the button to the hit point but keeps its own z, so it stays in its
                    // plane.
                    selectedObject.transform.position = new Vector3(hit.point.x, hit.point.y, selectedObject.transform.position.z);
                }
            }
        }
	}

    // Consider data as (A -> B) --> A is first point ans B is last point
    [Serializable]
    public class ButtonData
    {
        public string buttonName;
        public Transform firstPoint;
        public Transform secondPoint;
    }

    private void DrawLine()
    {
        // lines needs buttonsData.Count + 1 entries. With two buttons: id 0 joins startPoint to
        // button 0's first point, id 1 joins button 0's second point to button 1's first, id 2
        // joins button 1's second point to endPoint, and id 3 means success.
        if(currentLineId <= buttonsData.Count)
        {
            if(currentLineId == 0)   // first line
                lines[currentLineId].SetLineData(startPoint, buttonsData[currentLineId].firstPoint);
            else
            {
                if(currentLineId == (buttonsData.Count))   // last line
                    lines[currentLineId].SetLineData(buttonsData[currentLineId-1].secondPoint, endPoint);
                else    // other lines than first and last
                    lines[currentLineId].SetLineData(buttonsData[currentLineId-1].secondPoint, buttonsData[currentLineId].firstPoint);
            }

            lines[currentLineId].gameObject.SetActive(true);
        }
        else
        {
            // Invoke Success Callback
            if(drawLinePuzzleCallback != null)
                drawLinePuzzleCallback(true);

            // Recored Achievement
            if(GPGSHandler.Instance)
                GPGSHandler.Instance.AddPuzzleAchievement(GPGSDataRecorder.OneTimeAchievements.SolveAPuzzle);

            DisableGameObject();
        }
    }

    public void DrawnLineResult(bool isSuccess)
    {
        if(isSuccess)
        {
            currentLineId++;
            DrawLine();
        }
        else
        {
            // Invoke reset callback to all lines
            if(lineInfo != null)
                lineInfo(true);

            canTouch = true;
            currentLineId = 0;

            // After the reset, a failed segment costs one chance and drawing restarts from the
            // first segment.
            ChangeChances(1);
        }
    }

    public void ShowHints(bool isShow)
    {
        for (int i = 0; i < arrowHints.Length; i++)
        {
            arrowHints[i].SetActive(isShow);
        }
    }

    public void ChangeChances(int amount)
    {
        totalChances -= amount;

        // The text is still updated after failing, showing zero or a negative count.
        if(totalChances <= 0)
            PuzzleFail();
        
        puzzleUiHandler.UpdateChancesText(totalChances);
    }

    public void PuzzleFail()
    {
        isPuzzleEnded = true;

        if(drawLinePuzzleCallback != null)
            drawLinePuzzleCallback(false);

        DisableGameObject();
    }

    private void DisableGameObject()
    {
        if(GameController.instance)
            GameController.instance.EnableMiniGameController(false);

        gameObject.SetActive(false);
    }
}
