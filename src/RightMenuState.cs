/// <summary>
/// Layouts of the right menu, named by how many buttons it shows.
/// </summary>
public enum RightMenuState
{
    TreeButtons,
    FourButtons,
    FiveButtons,
    SixButtons
}
