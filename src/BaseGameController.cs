/*
 * Runs one quiz round. Start takes the round for gameType from DataController, shuffles its
 * questions and shows the first one. Each answer click advances questionIndex until the last
 * question, and then EndRound saves the high score, picks a localized verdict and posts the score.
 * Subclasses extend the virtual steps; TipActions is empty here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;

public abstract class BaseGameController : MonoBehaviour
{
    public SimpleObjectPool answerButtonObjectPool;
    public Text questionText, scoreDisplay, finalMessageText, timeRemainingDisplay;
    public Transform answerButtonParent;
    public GameObject questionDisplay, roundEndDisplay;
    public Text highScoreDisplay;
    public DataController dataController;
    public RoundData currentRoundData;
    public QuestionData[] questionPool;
    public GameType gameType;
    public bool isRoundActive;
    public float timeRemaining;
    public int playerScore;
    public int questionIndex;
    public List<GameObject> answerButtonGameObjects = new List<GameObject>();
    public int goodResult=30;
    public int awesomeResult=70;
    public int normalResult;

    public virtual void Start()
    {
        dataController = FindObjectOfType<DataController>();
        currentRoundData = dataController.GetCurrentRoundData(gameType);
        questionPool = currentRoundData.questions;
        // questionPool is the same array that DataController holds, so this shuffle reorders the
        // stored questions in place.
        Shuffle(questionPool);
        timeRemaining = currentRoundData.timeLimitInSeconds;
        playerScore = 0;
        questionIndex = 0;

        ShowQuestion();
        isRoundActive = true;
        Application.runInBackground = true;
    }

    public virtual void ShowQuestion()
    {
        RemoveAnswerButtons();
        // questionIndex must lie inside questionPool; an empty pool throws here.
        QuestionData questionData = questionPool[questionIndex];
        questionText.text = questionData.questionText;

        Shuffle(questionData.answers);
        for (int i = 0; i < questionData.answers.Length; i++)
        {
            GameObject answerButtonGameObject = answerButtonObjectPool.GetObject();
            answerButtonGameObjects.Add(answerButtonGameObject);
            // SetParent keeps the world transform, so the local scale is reset afterwards to keep
            // reused buttons at normal size.
            answerButtonGameObject.transform.SetParent(answerButtonParent);
            answerButtonGameObject.transform.localScale = Vector3.one;
            AnswerButton answerButton = answerButtonGameObject.GetComponent<AnswerButton>();
            answerButton.Setup(questionData.answers[i]);
            // Pooled buttons keep their earlier state, so interactivity is restored on every
            // reuse.
            answerButtonGameObject.GetComponent<Button>().interactable = true;
        }
    }

    public virtual void TipActions ()
    {
        
    }

    /// <summary>
    /// Swaps each position with a random position from the whole array, in place. An empty array is
    /// left unchanged.
    /// </summary>
    public void Shuffle (AnswerData[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, array.Length);
            var temp = array[randomIndex];
            array[randomIndex] = array[i];
            array[i] = temp;
        }
    }
    public void Shuffle (QuestionData[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, array.Length);
            var temp = array[randomIndex];
            array[randomIndex] = array[i];
            array[i] = temp;
        }
    }
    void RemoveAnswerButtons ()
    {
        // Returns every current button to the pool and empties the list before new buttons are
        // added.
        while (answerButtonGameObjects.Count > 0)
        {
            answerButtonObjectPool.ReturnObject(answerButtonGameObjects[0]);
            answerButtonGameObjects.RemoveAt(0);
        }
    }

    /// <summary>
    /// The base version ignores isCorrect and only advances. With 10 questions, a click at index 8
    /// moves to 9; a click at 9 ends the round, because 10 &gt; 10 is false.
    /// </summary>
    public virtual void AnswerButtonClicked(bool isCorrect)
    {
        if(questionPool.Length > questionIndex+1)
        {
            questionIndex++;
            ShowQuestion();
        }
        else
        {
            EndRound();
        }
    }

    public virtual void EndRound()
    {
        isRoundActive = false;
        // The score is submitted before the high score is read, so a new record shows on the end
        // screen at once.
        dataController.SubmitNewPlayerScore(gameType,playerScore);
        highScoreDisplay.text = dataController.GetHighscore(gameType).ToString();
        questionDisplay.SetActive(false);
        roundEndDisplay.SetActive(true);
        string finalText = string.Empty;
        // With the defaults 30, 70 and normalResult 0: a score of 80 gives AwesomeResult, 50 gives
        // GoodResult, and 10 or 30 give NormalResult. Only a score below normalResult gives
        // BadResult.
        if (playerScore > goodResult)
        {
            finalText = LanguageManager.Instance.GetTextValue("GoodResult");
            if (playerScore > awesomeResult)
            {
                finalText = LanguageManager.Instance.GetTextValue("AwesomeResult");
            }
        }
        else if (playerScore >= normalResult)
        {
            finalText = LanguageManager.Instance.GetTextValue("NormalResult");
        }
        else
        {
            finalText = LanguageManager.Instance.GetTextValue("BadResult");
        }
        finalMessageText.text = finalText;

        //Posting score
        LeaderboardManager.PostScore(gameType, playerScore);
    }

    public void ReturnToMenu()
    {
        SceneManager.LoadScene("MenuScreen");
    }
}
