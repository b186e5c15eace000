/*
 * Runs the feedback and rating screens: it swaps the game window for the feedback window, shows a
 * star rating panel until a rating is saved in PlayerPrefs, and sends problem reports as Unity
 * Analytics custom events. SelectProblem stores the report type, and SendProblem later reads it to
 * choose the event name. After sending, the window closes and a thank-you message fades out.
 * ShowMessage and Update share that fade: ShowMessage resets showedTime to zero, and Update
 * advances it each frame until it reaches timeShowMessage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FeedbackManager : MonoBehaviour
{

	[SerializeField]
	GameObject gameWindow;
	[SerializeField]
	GameObject feedbackWindow;

	[SerializeField]
	Text rateText;
	[SerializeField]
	Button[] starsButtons;
	[SerializeField]
	GameObject ratePanel;
	[SerializeField]
	Button googlePlayButton;

    [SerializeField]
    Text userFeedback;
    [SerializeField]
    Text questionText;
    [SerializeField]
    Text thanksText;
    [SerializeField]
    Image thanksBG;

    [SerializeField]
    InputField inputField;


    //Номер проблемы. Отправочный.
    int currentProblemId;

    [SerializeField]
    float timeShowMessage = 2f;
    /// <summary>
    /// Starts equal to the duration so that no message is showing.
    /// </summary>
    float showedTime = 2;



    void Awake()
    {
        // Copies the inspector duration so that a value above 2 doesn't start the fade on the
        // first frame.
        showedTime = timeShowMessage;
    }

    public void Like()
	{

	}

	public void Dislike()
	{

	}

    //SEND THINGS
    public void SendQuestionFeedback()
    {

    }
    //-----------
    //---ФИДБЕК---
    //-----------
    public void OpenFeedback()
	{
		

		gameWindow.SetActive(false);

		feedbackWindow.SetActive (true);
	}

	public void CloseFeedback()
	{

		gameWindow.SetActive (true);

		feedbackWindow.SetActive (false);
	}
	//------------
	//---Рейтинг---
	//------------
	void Start()
	{
		
		// GetInt returns 0 for a missing key, so the panel stays visible until Rating has stored
		// 1.
		if (PlayerPrefs.GetInt ("rate") == 0) 
		{
			ratePanel.SetActive (true);

		}else
		{
			ratePanel.SetActive (false);
		}
	}

	public void GoToGooglePlay()
	{
		//Ссылка на игру в Google Play
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.BribeDor.QuizForBattleRoyale");
	}

	/// <summary>
	/// Only values 1 to 5 set a text. The loops need stars to be no more than starsButtons.Length.
	/// For example, 3 stars with 5 buttons locks buttons 0 to 2 and hides buttons 3 and 4.
	/// </summary>
	public void Rating(int stars)
	{
		if (stars == 1) 
		{
            // Any language code other than "en" gets the second text.
            if (LanguageSwitcher.GetLang() == "en")
            {
                rateText.text = ":(";
            }
            else
            {
                rateText.text = "Очень жаль";
            }

        
        }
		if (stars == 2) 
		{

            if (LanguageSwitcher.GetLang() == "en")
            {
                rateText.text = ":(";
            }
            else
            {
                rateText.text = "ПЛОХО";
            }
		}
		if (stars == 3)
        {

            if (LanguageSwitcher.GetLang() == "en")
            {
                rateText.text = "NOT BAD";
            }
            else
            {
                rateText.text = "НОРМАЛЬНО";
            }
		}
		if (stars == 4)
        {
            if(LanguageSwitcher.GetLang() == "en")
            {
                rateText.text = "GOOD :)";
            }
            else
            {
                rateText.text = "ХОРОШО";
            }
			

		}
		if (stars == 5)
        {
            if (LanguageSwitcher.GetLang() == "en")
            {
                rateText.text = "Awesome! Please rate the game in Google Play";
            }
            else
            {
                rateText.text = "ТЫ СУПЕР! ОЦЕНИ ПОЖАЛУЙСТА ИГРУ В GOOGLE PLAY";
            }
            // Only a 5-star rating reveals the store button.
            googlePlayButton.gameObject.SetActive (true);
		}

		// From the next Start on, the rating panel stays hidden.
		PlayerPrefs.SetInt ("rate", 1);
		for (int i = 0; i < stars; i++) 
		{
			starsButtons [i].interactable = false;
		}
		for (int i = stars; i < starsButtons.Length; i++) 
		{
			starsButtons [i].gameObject.SetActive (false);
		}

	}

    //Выбор типа проблемы для отчёта
    public void SelectProblem(int problemId)
    {
        // The field starts at 0, so a report sent without a selection goes out as "Wrong
        // Question".
        currentProblemId = problemId;
    }

    public void SendProblem()
    {
         

        // Ids 0 to 3 each map to one event name. Any other id sends nothing, but the window still
        // closes and the thanks still shows.
        if (currentProblemId == 0)//Вопрос
        {
            string nameEvent = "Wrong Question";

            var myAnalyticsData = new Dictionary<string, object>();
            // The payload is one string made of the question text, the user's text and the app
            // version, joined by " | ".
            myAnalyticsData.Add("User message", questionText.text + " | " + userFeedback.text+ " | " + Application.version);

            UnityEngine.Analytics.Analytics.CustomEvent(nameEvent, myAnalyticsData);
        }
        if (currentProblemId == 1)//Ответ
        {
            string nameEvent = "Wrong Answer";

            var myAnalyticsData = new Dictionary<string, object>();
            myAnalyticsData.Add("User message", questionText.text + " | " + userFeedback.text + " | " + Application.version);

            UnityEngine.Analytics.Analytics.CustomEvent(nameEvent, myAnalyticsData);
        }
        if (currentProblemId == 2)//Предложение по улучшению
        {
            string nameEvent = "Sentence";

            var myAnalyticsData = new Dictionary<string, object>();
            myAnalyticsData.Add("User message", questionText.text + " | " + userFeedback.text + " | " + Application.version);

            UnityEngine.Analytics.Analytics.CustomEvent(nameEvent, myAnalyticsData);
        }
        if (currentProblemId == 3)//Другое
        {
            string nameEvent = "Another problem";

            var myAnalyticsData = new Dictionary<string, object>();
            myAnalyticsData.Add("User message", questionText.text + " | " + userFeedback.text + " | " +Application.version);

            UnityEngine.Analytics.Analytics.CustomEvent(nameEvent, myAnalyticsData);
        }

        CloseFeedback();
        ShowMessage();

        // Clears both the shown text and the input so that the next report starts empty.
        userFeedback.text = string.Empty;
        inputField.text = string.Empty;
    }


    void Update()
    {
        if(showedTime < timeShowMessage)
        {
            showedTime += Time.deltaTime;
            // Alpha falls linearly from 1 to 0. For example, with a duration of 2 and showedTime
            // at 0.5, the alpha is 0.75.
            float currentAlpha = 1 - (showedTime / timeShowMessage);

            thanksBG.gameObject.SetActive(true);

            thanksText.color = new Color(1, 1, 1, currentAlpha);
            thanksBG.color = new Color(thanksBG.color.r, thanksBG.color.g, thanksBG.color.b, currentAlpha);
        }
        else
        {
            thanksBG.gameObject.SetActive(false);
        }
    }
    void ShowMessage()
    {
        // Restores full opacity at once, because Update only sets it again on the next frame.
        thanksText.color = Color.white;

        showedTime = 0f;

        if(LanguageSwitcher.GetLang() == "en")
        {
            thanksText.text = "Thank you ;)";
        }
        else
        {
            thanksText.text = "Спасибо ;)";
        }
    }
}
