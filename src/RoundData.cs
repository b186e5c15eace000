/// <summary>
/// One round: its questions, the time it allows and the points a right answer gives.
/// </summary>
[System.Serializable]
public class RoundData
{
	public string name;
	public int timeLimitInSeconds;
	public int pointsAddedForCorrectAnswer;
	public QuestionData[] questions;
}
