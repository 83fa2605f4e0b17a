/*
 * Name-keyed notifications: observers register a delegate under a name, and posting that name
 * calls them with a Notification.
 */
namespace NotificationScripts
{
    public interface INotificationManager
    {
        void AddObserver(NotificationDelegate notificationDelegate, string notificationName);
        void RemoveObserver(NotificationDelegate notificationDelegate, string notificationName);
        void PostNotification(string notificationName, Notification notification);
        void PostNotification(string notificationName);
    }
}
