// Stands in for the push registration service: registering the device hands out a registration id; no push ever arrives.
using System;

public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
    public string registrationId;

    public void RgisterDevice()
    {
        if (string.IsNullOrEmpty(registrationId))
        {
            registrationId = Guid.NewGuid().ToString("N");
        }
    }

    public void InitPushNotifications()
    {
    }
}
