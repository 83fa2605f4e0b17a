/// <summary>
/// Which tab of a tabbed view is selected, one value per tab.
/// </summary>
public enum SelectedTabType
{
    common,
    ships,
    cannons,
    spells
}
