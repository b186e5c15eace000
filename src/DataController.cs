/*
 * Loads the quiz question sets from CSV text assets in Resources, named by a prefix plus the
 * current language, and reloads them on every language change. It also stores the high score for
 * each game type in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DataController : MonoBehaviour
{
    public int money;
    private string gameDataFileName = "FortniteQuiz";
    private RoundData[] allRoundData;
    private RoundData[] allHardcoreRoundData;
    private RoundData[] allShadowsRoundData;

    private void OnEnable()
    {
        LanguageSwitcher.OnLangChanged += LoadGameData;
    }
    private void OnDisable()
    {
        LanguageSwitcher.OnLangChanged -= LoadGameData;
    }

    private void Start()
    {
        // Keeps this object and its loaded questions alive across the scenes that follow.
        DontDestroyOnLoad(gameObject);
        Application.runInBackground = true;
        LoadGameData();
    }

    /// <summary>
    /// Maps a game type to the first round of its set. seconds30 and Survival share the normal set,
    /// and any other type gives null.
    /// </summary>
    public RoundData GetCurrentRoundData(GameType gameType)
    {
        if(gameType == GameType.seconds30)
        {
            return allRoundData[0];
        }
        else if(gameType == GameType.Survival)
        {
            return allRoundData[0];
        }
        else if(gameType == GameType.Hardcore)
        {
            return allHardcoreRoundData[0];
        }
        else if (gameType == GameType.Shadows)
        {
            return allShadowsRoundData[0];
        }

        return null;
    }
    
    private void LoadGameData()
    {
        Debug.Log("Current lang: " + LanguageSwitcher.GetLang());
        // The normal and hardcore sets load only for these three languages; for any other language
        // they keep their previous arrays, which are null before the first load. The shadows set
        // loads for every language. With "en", the assets are FortniteQuiz_en,
        // FortniteQuizHardcore_en and FortniteQuizShadows_en.
        if (LanguageSwitcher.GetLang() == "ru" ||
            LanguageSwitcher.GetLang() == "en" ||
            LanguageSwitcher.GetLang() == "de")
        {
            LoadData(out allRoundData, gameDataFileName + "_" + LanguageSwitcher.GetLang());
            LoadData(out allHardcoreRoundData, gameDataFileName + "Hardcore_" + LanguageSwitcher.GetLang());
        }
        LoadData(out allShadowsRoundData, gameDataFileName + "Shadows_" + LanguageSwitcher.GetLang());
        // Only a load made in the first scene moves on to the menu; later language changes reload
        // the data without changing scene.
        if (Application.loadedLevel == 0)
        {
            SceneManager.LoadScene("MenuScreen");
        }

    }

    private void LoadData(out RoundData[] roundDatas, string filePath)
    {
        // The out array is filled with a one-round default first, so a missing file still leaves a
        // round, just with no questions.
        RoundData roundData = new RoundData();
        roundData.timeLimitInSeconds = 30;
        roundData.pointsAddedForCorrectAnswer = 1;
        roundData.name = "Round 1";
        roundDatas = new RoundData[] { roundData };

        string[,] questions;
        TextAsset quizInformationFile = Resources.Load<TextAsset>(filePath);
        if(quizInformationFile == null)
        {
            Debug.LogError("Question File not found");
            return;
        }

        // Trailing line breaks are trimmed so the file's last line does not become an empty
        // question.
        questions = CSVReader.SplitCsvGrid(quizInformationFile.text.TrimEnd('\r', '\n'));

        if (questions == null)
        {
            Debug.LogError("Cannot load game data! " + filePath);
        }
        List<string> questionText = new List<string>();
        List<AnswerData[]> questionAnswers = new List<AnswerData[]>();
        // Skips the last row, the grid's spare one past the final line. Columns:
        // question, correct answer, then three wrong answers.
        for (int i = 0; i < questions.GetLength(1) - 1; i++)
        {
            questionText.Add(questions[0, i]);
            // Only this answer is marked correct; the other three keep the default false. Cells
            // missing from a short row stay null.
            AnswerData correct = new AnswerData
            {
                answerText = questions[1, i],
                isCorrect = true
            };
            AnswerData bad1 = new AnswerData
            {
                answerText = questions[2, i],

            };
            AnswerData bad2 = new AnswerData
            {
                answerText = questions[3, i],

            };
            AnswerData bad3 = new AnswerData
            {
                answerText = questions[4, i],

            };
            questionAnswers.Add(new AnswerData[] { correct, bad1, bad2, bad3 });
        }
        roundDatas[0].questions = new QuestionData[questionText.Count];
        for (int j = 0; j < questionText.Count; j++)
        {
            QuestionData questionData = new QuestionData
            {
                questionText = questionText[j]
            };
            roundDatas[0].questions[j] = questionData;
            roundDatas[0].questions[j].answers = questionAnswers[j];
        }
    }

    private void SavePlayerProgress(GameType gameType, int newScore)
    {
        PlayerPrefs.SetInt(GetScoreString(gameType), newScore);
    }

    /// <summary>
    /// The enum name becomes part of the key, for example "highestScoreHardcore".
    /// </summary>
    public string GetScoreString (GameType gameType)
    {
        return "highestScore" + gameType;
    }

    public void SubmitNewPlayerScore(GameType gameType, int newScore)
    {
        // Only a strictly higher score is saved. GetHighscore gives 0 for a missing key, so a
        // first score of 0 is never stored.
        if (newScore > GetHighscore(gameType))
        {
            // new high score! Save it
            SavePlayerProgress(gameType, newScore);
        }
    }

    public int GetHighscore(GameType gameType)
    {
        return PlayerPrefs.GetInt(GetScoreString(gameType));
    }
}
