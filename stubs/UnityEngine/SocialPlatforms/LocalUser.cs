// Stands in for the Unity engine's local social user: the player of this machine, signed in on request.
using System;

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }
        public bool underage { get { return false; } }
        public string userName { get { return authenticated ? Environment.UserName : ""; } }
        public string id { get { return authenticated ? "local:" + Environment.UserName : "0"; } }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}
