/*
 * Keeps observer delegates in lists keyed by notification name. AddObserver appends to a name's
 * list, creating it on first use, and RemoveObserver takes one entry out. PostNotification calls
 * every delegate listed under the name with the given payload, or with a new empty Notification.
 */
using System.Collections.Generic;

namespace NotificationScripts
{
    public class ObjectNotificationManager : INotificationManager
    {
        private Dictionary<string, List<NotificationDelegate>> observers = new Dictionary<string, List<NotificationDelegate>>();

        public void AddObserver(NotificationDelegate notificationDelegate, string notificationName)
        {
            if (!observers.ContainsKey(notificationName))
            {
                observers[notificationName] = new List<NotificationDelegate>();
            }
            // No duplicate check, so a delegate added twice is called twice per post until it is
            // removed twice.
            observers[notificationName].Add(notificationDelegate);
        }

        public void RemoveObserver(NotificationDelegate notificationDelegate, string notificationName)
        {
            if (observers.ContainsKey(notificationName))
            {
                // List.Remove drops only the first matching entry; an unknown name or delegate is
                // ignored, and an emptied list stays in the dictionary.
                observers[notificationName].Remove(notificationDelegate);
            }
        }

        public void PostNotification(string notificationName, Notification notification)
        {
            if (observers.ContainsKey(notificationName))
            {
                // Iterating a ToArray copy lets an observer add or remove observers during the
                // post without breaking the loop; such changes take effect from the next post.
                foreach (NotificationDelegate observer in observers[notificationName].ToArray())
                {
                    observer(notification);
                }
            }
        }

        public void PostNotification(string notificationName)
        {
            PostNotification(notificationName, new Notification());
        }
    }
}
