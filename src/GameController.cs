/*
 * Runs a timed quiz round on top of BaseGameController. Update counts down timeRemaining while the
 * round is active and ends the round at zero. Right and wrong points are kept in separate totals,
 * and the score is their difference. Both totals are shown when the round ends. The hint leaves
 * only the correct answer button enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : BaseGameController
{
    public Text rightDisplay;
    public Text wrongDisplay;

    private DataController dataController;
    private QuestionData[] questionPool;

    private int rightAnswers;
    private int wrongAnswers;
    private int questionIndex;

    public override void Start()
    {
        base.Start();

        UpdateTimeRemainingDisplay();

        rightAnswers = 0;
        wrongAnswers = 0;
    }

    void Update()
    {
        if (isRoundActive)
        {
            timeRemaining -= Time.deltaTime;
            UpdateTimeRemainingDisplay();

            if (timeRemaining <= 0f)
            {
                EndRound();
            }
        }
    }
    public override void TipActions()
    {
        ShowRightAnswer();
    }
    public void ShowRightAnswer()
    {
        for (int i = 0; i < answerButtonGameObjects.Count; i++)
        {
            // Correct buttons stay clickable and all the others are disabled.
            answerButtonGameObjects[i].GetComponent<Button>().interactable = answerButtonGameObjects[i].GetComponent<AnswerButton>().answerData.isCorrect;//берем от кнопки компонент AnswerButton и смотрим isCorrect
        }

    }
    public override void AnswerButtonClicked(bool isCorrect)
    {
        //Нажали ответ в игре на время
        //берем очки которые даем за правильный ответ и прибавляем

        if (isCorrect)
        {
            rightAnswers += currentRoundData.pointsAddedForCorrectAnswer;
        }
        else
        {
            // A wrong answer costs as much as a right one earns. For example, at 10 points each, 3
            // right and 1 wrong gives 30 − 10 = 20.
            wrongAnswers += currentRoundData.pointsAddedForCorrectAnswer;
        }
        playerScore = rightAnswers - wrongAnswers;
        scoreDisplay.text = playerScore.ToString();
        // Called last, because the base call may end the round and must see the new score.
        base.AnswerButtonClicked(isCorrect);
    }

    private void UpdateTimeRemainingDisplay()
    {
        // Mathf.Round rounds halves to even, so 2.5 shows as 2.
        timeRemainingDisplay.text = Mathf.Round(timeRemaining).ToString();
        //округляем из float до Int и переводим в строку
    }

    public override void EndRound()
    {
        base.EndRound();

        rightDisplay.text = rightAnswers.ToString();
        wrongDisplay.text = wrongAnswers.ToString();
    }
}
