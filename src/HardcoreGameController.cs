using UnityEngine;

/// <summary>
/// Hardcore mode: each question has its own countdown, which resets after every answer.
/// </summary>
public class HardcoreGameController : BaseGameController
{
    [SerializeField]
    float timePerQuestion = 5f;
    public override void Start()
    {
        base.Start();
        // Replaces the round time set by the base with the per-question limit.
        timeRemaining = timePerQuestion;
        UpdateTimeRemainingDisplay();
    }

    void Update()
    {
        if (isRoundActive)
        {
            timeRemaining -= Time.deltaTime;
            UpdateTimeRemainingDisplay();

            if (timeRemaining <= 0f)
            {
                // Running out of time on one question ends the whole round.
                EndRound();
            }
        }
    }
    private void UpdateTimeRemainingDisplay()
    {
        timeRemainingDisplay.text = Mathf.Round(timeRemaining).ToString();

    }
    public override void TipActions()
    {
        // The hint answers the question by pressing the correct button.
        SkipAnswer();
    }
    public void SkipAnswer()
    {
        for (int i = 0; i < answerButtonGameObjects.Count; i++)
        {
            Debug.Log("Skip!!!");
            if (answerButtonGameObjects[i].GetComponent<AnswerButton>().answerData.isCorrect == true)
            {
                // Pressing it goes through the normal click path, so a skip scores as a right
                // answer; the loop stops at the first correct button.
                answerButtonGameObjects[i].GetComponent<AnswerButton>().HandleClick();//берем кнопку, который правильный и жмем его
                break;
            }
        }

    }
    public override void AnswerButtonClicked(bool isCorrect)
    {
        if (isCorrect)
        {
            playerScore += currentRoundData.pointsAddedForCorrectAnswer;
            scoreDisplay.text = playerScore.ToString();
        }

        if (!isCorrect)
        {
            // Applied before the base call, which ends the round after the last question, so a
            // wrong last answer is counted too; a wrong answer costs the points a right one gives.
            playerScore -= currentRoundData.pointsAddedForCorrectAnswer;


            scoreDisplay.text = playerScore.ToString();
        }

        base.AnswerButtonClicked(isCorrect);
        //После смеены вопроса. обновляем время
        timeRemaining = timePerQuestion;


    }

    public override void EndRound()
    {
        base.EndRound();

        // Shows the stored high score for this game type after the base has ended the round.
        highScoreDisplay.text = dataController.GetHighscore(gameType).ToString();
    }
}
