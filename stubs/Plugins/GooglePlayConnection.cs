// Stands in for the Google Play sign-in connection: connect signs the local player in at once and reports success.
using System;

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    public void connect()
    {
        if (ActionConnectionResultReceived != null)
        {
            ActionConnectionResultReceived(new GooglePlayConnectionResult());
        }
    }

    public void disconnect()
    {
    }
}
