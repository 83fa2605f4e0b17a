// Stands in for the Google Play services manager: holds the signed-in local player.
public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public GooglePlayPlayer player = new GooglePlayPlayer { playerId = "local_player", name = "Player" };
}
