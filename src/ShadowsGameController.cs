/*
 * A timed quiz mode that shows each question as an image and gives the player timePerQuestion
 * seconds to answer it. While isRoundActive is set, Update counts timeRemaining down each frame
 * and refreshes the rounded display, and the round ends when it reaches zero. Any answer resets
 * the countdown, but a wrong answer ends the round. A tip leaves only the correct button
 * clickable, and SkipAnswer clicks the correct button on the player's behalf.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShadowsGameController : BaseGameController
{
    [SerializeField]
    private Image questionImage;

    [SerializeField]
    private float timePerQuestion = 5f;

    public override void Start()
    {
        base.Start();
        timeRemaining = timePerQuestion;
        UpdateTimeRemainingDisplay();
    }

    public override void ShowQuestion()
    {
        base.ShowQuestion();
        // The question text is used as the sprite name, so a question text of "cat" loads the
        // sprite at Images/cat inside a Resources folder.
        questionImage.sprite = Resources.Load<Sprite>("Images/" + questionPool[questionIndex].questionText);
    }

    private void Update()
    {
        if (isRoundActive)
        {
            timeRemaining -= Time.deltaTime;
            UpdateTimeRemainingDisplay();
            // The test is <= 0, so a frame that steps past zero still ends the round.
            if (timeRemaining <= 0)
            {
                EndRound();
            }
        }
    }

    private void UpdateTimeRemainingDisplay()
    {
        // Mathf.Round rounds halves to even, so 2.5 seconds shows 2 and 3.5 shows 4.
        timeRemainingDisplay.text = Mathf.Round(timeRemaining).ToString();
    }

    public override void TipActions()
    {
        ShowRightAnswer();
    }

    public void SkipAnswer()
    {
        for (int i = 0; i < answerButtonGameObjects.Count; i++)
        {
            Debug.Log("Skip!!!");
            // The loop stops at the first correct button, so only one click is simulated.
            if (answerButtonGameObjects[i].GetComponent<AnswerButton>().answerData.isCorrect)
            {
                answerButtonGameObjects[i].GetComponent<AnswerButton>().HandleClick();
                break;
            }
        }
    }

    public void ShowRightAnswer()
    {
        for (int i = 0; i < answerButtonGameObjects.Count; i++)
        {
            answerButtonGameObjects[i].GetComponent<Button>().interactable = answerButtonGameObjects[i].GetComponent<AnswerButton>().answerData.isCorrect;
        }
    }

    public override void AnswerButtonClicked(bool isCorrect)
    {
        if (isCorrect)
        {
            playerScore += currentRoundData.pointsAddedForCorrectAnswer;
            scoreDisplay.text = playerScore.ToString();
        }

        base.AnswerButtonClicked(isCorrect);
        // The countdown is reset after the base handler for right and wrong answers alike.
        timeRemaining = timePerQuestion;
        if (!isCorrect)
        {
            scoreDisplay.text = playerScore.ToString();
            EndRound();
        }
    }

    public override void EndRound()
    {
        base.EndRound();
        highScoreDisplay.text = dataController.GetHighscore(gameType).ToString();
    }
}
