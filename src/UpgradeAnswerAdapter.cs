/// <summary>
/// Upgrade answer: a success flag, description text and a level.
/// </summary>
public class UpgradeAnswerAdapter
{
	public bool mAnswer;

	public string mAnswerDescription;

	public int level;
}
