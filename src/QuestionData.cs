/// <summary>
/// One question with its answers, the correct one first as loaded.
/// </summary>
[System.Serializable]
public class QuestionData
{
	public string questionText;
	public AnswerData[] answers;
}
