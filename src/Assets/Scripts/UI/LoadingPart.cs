/*
 * Names the loading steps, from the server check to the scene load.
 */
namespace Assets.Scripts.UI
{
    public enum LoadingPart
    {
        CheckServer,
        CheckVersion,
        LoadEconomics,
        LoadUserAdapter,
        CollectDebris,
        LoadScene
    }
}
