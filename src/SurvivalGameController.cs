/*
 * A quiz mode with no timer in which the first wrong answer ends the round. Each right answer adds
 * pointsAddedForCorrectAnswer to the score. The score is shown both in scoreDisplay and in
 * timeRemainingDisplay, which is set at Start and after each right answer. A tip leaves only the
 * correct button clickable.
 */
using UnityEngine;
using UnityEngine.UI;

public class SurvivalGameController : BaseGameController
{
    public override void Start()
    {
        base.Start();
        UpdateRightAnswersDisplay();
    }

    public override void TipActions()
    {
        ShowRightAnswer();
    }

    public override void AnswerButtonClicked(bool isCorrect)
    {
        if (isCorrect)
        {
            playerScore += currentRoundData.pointsAddedForCorrectAnswer;
            UpdateRightAnswersDisplay();
            scoreDisplay.text = playerScore.ToString();
        }
        base.AnswerButtonClicked(isCorrect);

        if (!isCorrect)
        {
            EndRound();
        }
    }

    public void ShowRightAnswer()
    {
        for (int i = 0; i < answerButtonGameObjects.Count; i++)
        {
            answerButtonGameObjects[i].GetComponent<Button>().interactable = answerButtonGameObjects[i].GetComponent<AnswerButton>().answerData.isCorrect;
        }
    }

    private void UpdateRightAnswersDisplay()
    {
        timeRemainingDisplay.text = playerScore.ToString();
    }
}
