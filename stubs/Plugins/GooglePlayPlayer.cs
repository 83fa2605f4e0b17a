// Stands in for the Google Play player profile.
public class GooglePlayPlayer
{
    public string playerId;
    public string name;
}
