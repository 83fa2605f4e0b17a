/// <summary>
/// Research levels, sent as a single int array.
/// </summary>
public class ResearchLevelAdapter
{
	public int[] researchesLevels;
}
