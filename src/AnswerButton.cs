/*
 * Shows one answer's text on a pooled button. On a click, it reports only whether that answer is
 * correct to the BaseGameController found in Start; if none is found, clicks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerButton : MonoBehaviour
{
	public Text answerText;

	public AnswerData answerData;
	private BaseGameController baseGameController;

	// Use this for initialization
	void Start ()
	{    
		baseGameController = FindObjectOfType<BaseGameController>();
		GetComponent<RectTransform>().localScale = Vector3.one;
	}

	public void Setup (AnswerData data)
	{
		answerData = data;
		answerText.text = answerData.answerText;
	}

	public void HandleClick ()
	{
		if (baseGameController) { baseGameController.AnswerButtonClicked(answerData.isCorrect); }
	}
}
