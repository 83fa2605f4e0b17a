/// <summary>
/// Yes-or-no answer to a ship build request, with description text.
/// </summary>
public class ShipBuildAnswerAdapter
{
	public bool answer;

	public string description;
}
