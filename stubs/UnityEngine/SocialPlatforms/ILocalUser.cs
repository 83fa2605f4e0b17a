// Stands in for the Unity engine's ILocalUser.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser : IUserProfile
    {
        bool underage { get; }
        void Authenticate(Action<bool> callback);
    }
}
