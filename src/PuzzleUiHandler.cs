/*
 * Shows or hides the hint panel and displays the remaining chances; closing the panel costs one
 * chance through the puzzle handler, which then refreshes the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleUiHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject hintPanel;
    [SerializeField]
    private DrawLinePuzzleHandler puzzleHandler;
    [SerializeField]
    private Text showChancesText;
    public void HintPanel(bool isEnable)
    {
        hintPanel.SetActive(isEnable);

        if(!isEnable)
            puzzleHandler.ChangeChances(1);
    }

    public void UpdateChancesText(int remainingChances)
    {
        showChancesText.text = string.Empty + remainingChances;
    }
}
