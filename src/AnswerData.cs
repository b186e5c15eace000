/// <summary>
/// Holds one answer's text and whether it is correct.
/// </summary>
[System.Serializable]
public class AnswerData
{
	public string answerText;
	public bool isCorrect;
}
