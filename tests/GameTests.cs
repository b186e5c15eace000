/*
 * Drives the quiz game end to end through a text host. The static constructor starts the program
 * once, and each test's constructor brings it back to the menu before the test types actions such
 * as click, wait, pick and type through Program.Do. The helpers read the screen from Program.Shown
 * by object name, and the tests check texts, button states, saved scores, time scale and logged
 * analytics events. All tests share one running game, so tests that change a global flag (ad fill,
 * ad readiness, the pass, the language) set it back before they end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the host does: it starts once per run, and each test begins at the menu and
/// types the player's actions.
/// </summary>
public class GameTests
{
    static GameTests()
    {
        Program.Start(null);
    }

    /// <summary>
    /// xUnit builds a new instance for each test, so this puts every test back on the menu,
    /// whatever screen the previous test left.
    /// </summary>
    public GameTests()
    {
        Menu();
    }

    static void Menu()
    {
        // Build index 1 is taken as the menu; when it is already loaded, no reload happens.
        if (Application.loadedLevel == 1) return;
        SceneManager.LoadScene("MenuScreen");
        // The short wait lets the freshly loaded scene set itself up before a test reads it.
        Program.Do("wait 0.1");
    }

    /// <summary>
    /// Returns the screen text that Program.Do gives back after the action, which the tests can
    /// check directly.
    /// </summary>
    static string Do(string action)
    {
        return Program.Do(action);
    }

    /// <summary>The shown text of the object, or null when it is not shown.</summary>
    static string Text(string name)
    {
        // Matches the exact name among shown objects; with duplicate names the first one wins.
        GameObject shown = Program.Shown().Find(o => o.name == name);
        return shown == null ? null : shown.GetComponent<Text>().text;
    }

    static List<GameObject> Answers()
    {
        // Every answer button has the name Answer, so this returns all of them in shown order.
        return Program.Shown().FindAll(o => o.name == "Answer");
    }

    /// <summary>The place, from 1, of the first shown answer that is right or wrong.</summary>
    static int Answer(bool right)
    {
        // FindIndex gives -1 when nothing matches, making the result 0; a match at index 2 gives
        // 3, the form "click Answer 3" expects.
        return Answers().FindIndex(o => o.GetComponent<AnswerButton>().answerData.isCorrect == right) + 1;
    }

    // Start

    [Fact]
    public void StartReachesTheMenuWithTheQuestionsLoaded()
    {
        // The first line of the screen names the scene, and each object follows as "Name: kind".
        string screen = Program.Screen();
        Assert.StartsWith("== MenuScreen", screen);
        foreach (string button in new[] { "Play30", "Survival", "Hardcore", "Shadows", "Speed", "Leaderboard", "BuyPass" })
            Assert.Contains(button + ": button", screen);
        Assert.Equal("Unofficial version 1.0", Text("Version"));
        // The chosen option sits in brackets, the others follow, separated by bars.
        Assert.Contains("Language: dropdown [English] | Русский | Deutsch | <color=#32323232>Français</color>", screen);
        // The table's four rows end with a newline, which makes no question.
        Assert.Equal(4, UnityEngine.Object.FindObjectOfType<DataController>().GetCurrentRoundData(GameType.seconds30).questions.Length);
    }

    [Fact]
    public void SpeedLogsItsEventAndTheMenuStays()
    {
        Assert.StartsWith("== MenuScreen", Do("click Speed"));
        // Last reads only the newest event, so events logged by earlier tests don't matter; 3 is
        // the index this mode reports.
        Assert.Equal("level_start: level_name=Speed game mode, level_index=3", Analytics.events.Last());
    }

    // The four modes

    [Fact]
    public void ThirtySecondsCountsRightAndWrongUntilTheTimeRunsOut()
    {
        Assert.StartsWith("== Game", Do("click Play30"));
        Assert.Equal("30", Text("Time"));
        Do("click Answer " + Answer(true));
        Do("click Answer " + Answer(false));
        // One right and one wrong answer leave Score at 0, while Right and Wrong are counted
        // separately below.
        Assert.Equal("0", Text("Score"));
        // Waiting 31 seconds passes the 30 shown in Time, so the round ends and the final screen
        // appears.
        Do("wait 31");
        Assert.Equal("1", Text("Right"));
        Assert.Equal("1", Text("Wrong"));
        Assert.Equal("Not bad", Text("FinalMessage"));
        string best = Text("HighScore");
        // The best score shown must equal the value reported to the leaderboard under this id.
        Assert.Equal(best, Social.scores["LEADERBOARD_ID_30_SECONDS"].ToString());
        Do("click Menu");
        // Best30 on the menu shows the same best, so the score survives the change of scene.
        Assert.Equal(best, Text("Best30"));
    }

    [Fact]
    public void SurvivalEndsAtTheFirstWrongAnswer()
    {
        Do("click Survival");
        Do("click Answer " + Answer(true));
        // After one right answer Time reads 1 and a fresh set of four answers is shown with no
        // final message.
        Assert.Equal("1", Text("Time"));
        Assert.Equal(4, Answers().Count);
        Assert.Null(Text("FinalMessage"));
        Do("click Answer " + Answer(false));
        Assert.Equal("1", Text("Score"));
        Assert.Equal("Not bad", Text("FinalMessage"));
    }

    [Fact]
    public void HardcoreCostsPointsForAWrongAnswerAndEndsWhenTimeRunsOut()
    {
        Do("click Hardcore");
        Do("click Answer " + Answer(false));
        Assert.Equal("-1", Text("Score"));
        Assert.Equal("5", Text("Time"));
        Do("wait 4");
        Assert.Null(Text("FinalMessage"));
        // 4 + 1.5 = 5.5 seconds passes the 5 shown after the wrong answer, so the round is over
        // only now.
        Do("wait 1.5");
        Assert.Equal("Try again", Text("FinalMessage"));
    }

    [Fact]
    public void HardcoreCountsAWrongLastAnswerInTheSavedScore()
    {
        Do("click Hardcore");
        Do("click Answer " + Answer(true));
        Do("click Answer " + Answer(true));
        Do("click Answer " + Answer(false));
        // Two right and one wrong give 2 - 1 = 1, and the HighScore check shows the last penalty
        // is saved too.
        Assert.Equal("1", Text("Score"));
        Assert.Equal("1", Text("HighScore"));
    }

    [Fact]
    public void ShadowsShowsThePictureOfTheQuestionAndEndsAtAWrongAnswer()
    {
        Do("click Shadows");
        // The sprite's name equals the question text, so the picture is chosen by the question.
        Assert.Equal(Text("Question"), Program.Shown().Find(o => o.name == "QuestionImage").GetComponent<Image>().sprite.name);
        Do("click Answer " + Answer(true));
        Assert.Equal("1", Text("Score"));
        Do("click Answer " + Answer(false));
        Assert.Equal("Not bad", Text("FinalMessage"));
        Assert.Equal("1", Text("HighScore"));
    }

    /// <summary>
    /// The scores 71, 31 and 0 each draw a different message.
    /// </summary>
    [Theory]
    [InlineData(71, "Awesome!")]
    [InlineData(31, "Good result!")]
    [InlineData(0, "Not bad")]
    public void TheFinalMessageFollowsTheScore(int score, string message)
    {
        Do("click Play30");
        GameController game = UnityEngine.Object.FindObjectOfType<GameController>();
        // The score is set directly and the round ended by hand, so only the choice of message is
        // tested.
        game.playerScore = score;
        game.EndRound();
        Assert.Equal(message, Text("FinalMessage"));
    }

    [Fact]
    public void ALowerScoreDoesNotReplaceTheBest()
    {
        DataController data = UnityEngine.Object.FindObjectOfType<DataController>();
        data.SubmitNewPlayerScore(GameType.none, 5);
        // The later, lower 3 must leave the best for this mode at 5.
        data.SubmitNewPlayerScore(GameType.none, 3);
        Assert.Equal(5, data.GetHighscore(GameType.none));
    }

    [Fact]
    public void CsvKeepsACommaAndADoubledQuoteInAQuotedField()
    {
        // Rows split at the newline; the quoted first field keeps its comma and each doubled quote
        // becomes one, and the grid is indexed [column, row], so [1, 1] is "d".
        string[,] grid = CSVReader.SplitCsvGrid("\"Hello, \"\"world\"\"\",b\nc,d");
        Assert.Equal("Hello, \"world\"", grid[0, 0]);
        Assert.Equal("b", grid[1, 0]);
        Assert.Equal("d", grid[1, 1]);
    }

    // Hints and the battle pass

    [Fact]
    public void AHintThroughTheGoogleAdLeavesOnlyTheRightAnswer()
    {
        Do("click Play30");
        Do("click Tip");
        Assert.Equal("1", Text("TipCount"));
        Assert.Null(Text("TipTooltip"));
        // Each button must be clickable exactly when its answer is right.
        Assert.All(Answers(), a => Assert.Equal(a.GetComponent<AnswerButton>().answerData.isCorrect, a.GetComponent<Button>().interactable));
    }

    [Fact]
    public void AGoogleAdThatDoesNotFillFallsBackToTheUnityAd()
    {
        // noFill is set only around the click that starts the round, so later steps and tests see
        // a filling ad.
        RewardBasedVideoAd.Instance.noFill = true;
        Do("click Play30");
        RewardBasedVideoAd.Instance.noFill = false;
        Assert.Null(Text("Question"));
        // While the fallback ad plays the question is hidden and time stands at scale 0; after 0.2
        // s time runs again and one answer is left clickable.
        Assert.Equal(0, Time.timeScale);
        Do("wait 0.2");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("1", Text("TipCount"));
        Assert.Single(Answers(), a => a.GetComponent<Button>().interactable);

        // A Unity ad that is not ready fails at once: the game goes on, with no hint.
        Menu();
        RewardBasedVideoAd.Instance.noFill = true;
        Advertisement.ready = false;
        Do("click Play30");
        RewardBasedVideoAd.Instance.noFill = false;
        Advertisement.ready = true;
        Assert.Equal(1, Time.timeScale);
        // TipCount stays at 2, one more than after the hint used above.
        Assert.Equal("2", Text("TipCount"));
    }

    [Fact]
    public void BuyPassIsAnsweredUnpaid()
    {
        Do("click BuyPass");
        // The purchase flow gets time to answer; unpaid, the flag stays false and BuyPass stays on
        // screen.
        Do("wait 0.2");
        Assert.False(IAPData.battlePassBuyed);
        Assert.Contains(Program.Shown(), o => o.name == "BuyPass");
        Assert.Null(Text("PassActive"));
    }

    [Fact]
    public void APassBoughtGivesAHintMoreWithoutAnAd()
    {
        int opened = 0;
        // Counts Google ads opened; it must stay 0 when the pass pays for the hint.
        EventHandler<EventArgs> count = (sender, args) => opened++;
        RewardBasedVideoAd.Instance.OnAdOpening += count;
        try
        {
            // Feeds the pass product to ProcessPurchase directly, without the BuyPass button.
            UnityEngine.Object.FindObjectOfType<IAPData>().ProcessPurchase(
                new PurchaseEventArgs(new Product(IAPData.kProductIDNonConsumable, ProductType.NonConsumable)));
            Do("wait 0.1");
            Assert.Equal("The battle pass is active", Text("PassActive"));
            Assert.DoesNotContain(Program.Shown(), o => o.name == "BuyPass");
            Do("click Play30");
            // With the pass a round starts with 3 hints, and using one drops it to 2 without an ad
            // and without stopping time.
            Assert.Equal("3", Text("TipCount"));
            Do("click Tip");
            Assert.Equal("2", Text("TipCount"));
            Assert.Equal(0, opened);
            Assert.Equal(1, Time.timeScale);
        }
        finally
        {
            // The handler, the static flag and the saved preference are reset, as the game and
            // PlayerPrefs outlive this test and a leftover pass would change hint counts
            // elsewhere.
            RewardBasedVideoAd.Instance.OnAdOpening -= count;
            IAPData.battlePassBuyed = false;
            PlayerPrefs.SetInt("purchasedBattlePass", 0);
        }
    }

    // The language

    [Fact]
    public void PickingRussianGivesRussianQuestions()
    {
        try
        {
            // Option 1 is Russian in the dropdown order, and picking it saves "ru" under Lang.
            Do("pick Language 1");
            Assert.Equal("ru", PlayerPrefs.GetString("Lang"));
            Assert.Equal("Викторина для знатоков", Text("Title"));
            Assert.Equal("Неофициальная версия 1.0", Text("Version"));
            Assert.NotNull(Text("RuNews"));
            Do("click Play30");
            // One Cyrillic character anywhere in the question is enough to match.
            Assert.Matches(@"\p{IsCyrillic}", Text("Question"));
        }
        finally
        {
            // A failed assertion may leave the test inside a round, so it returns to the menu
            // before picking English back.
            Menu();
            Do("pick Language 0");
        }
        Assert.Equal("Quiz for experts", Text("Title"));
        Assert.Null(Text("RuNews"));
    }

    [Fact]
    public void AnUntranslatedLanguageOnlyShowsItsMessage()
    {
        // Option 4 shows its message but leaves the saved Lang at "en" and the dropdown on
        // English.
        string screen = Do("pick Language 4");
        Assert.Equal("La versión en español llegará pronto.", Text("EmptyLangMessage"));
        Assert.Equal("en", PlayerPrefs.GetString("Lang"));
        Assert.Contains("dropdown [English]", screen);
        Do("click Close");
        Assert.Null(Text("EmptyLangMessage"));
    }

    // Feedback and rating

    [Fact]
    public void AReportIsSentWithItsEventAndTheThanksFadeOut()
    {
        Do("click Play30");
        string question = Text("Question");
        Do("click Report");
        // The question is hidden while the report form is open.
        Assert.Null(Text("Question"));
        Do("click ProblemAnswer");
        Do("type Feedback The answer is out of date");
        Do("click Send");
        // The event joins the question, the typed text and the version with " | ".
        Assert.Equal("Wrong Answer: User message=" + question + " | The answer is out of date | 1.0", Analytics.events.Last());
        Assert.Equal(question, Text("Question"));
        Assert.Equal("", Engine.Components(false).OfType<InputField>().Single().text);
        Assert.Equal("Thank you ;)", Text("ThanksText"));
        // The thanks text is gone 2.5 seconds after sending.
        Do("wait 2.5");
        Assert.Null(Text("ThanksText"));
    }

    [Fact]
    public void FiveStarsLockTheRatingAndOfferTheStore()
    {
        Do("click Play30");
        Do("wait 31");
        Do("click Star5");
        Assert.Equal("Awesome! Please rate the game in Google Play", Text("RateText"));
        // Every star button is disabled once five stars are given.
        Assert.All(Program.Shown().FindAll(o => o.name.StartsWith("Star")), s => Assert.False(s.GetComponent<Button>().interactable));
        Assert.Contains(Program.Shown(), o => o.name == "GooglePlay");
        Do("click Menu");
        Do("click Play30");
        Do("wait 31");
        // At the next round's end no rating text appears, so the rating is not offered again.
        Assert.Null(Text("RateText"));
    }
}
