
namespace NotificationScripts
{
    /// <summary>
    /// The notification center is a mediator between the GameManager and the notification manager.
    /// The center will provide an interface which will proxy the calls only so that later we can easily
    /// change the impelemntaion of the notification manager and just chage the center to accomident the change.
    /// From any point in the game, we can add observers and post events through the center..
    /// </summary>
    public class NotificationCenter : INotificationManager
    {
        public static NotificationCenter Instance
        {
            // Built on first read, and every later read returns that same object.
            get { return _instance ?? (_instance = new NotificationCenter()); }
        }

        /// <summary>
        /// Passes arguments through unchanged, so duplicates and null names are handled by the
        /// manager.
        /// </summary>
        public void AddObserver(NotificationDelegate notificationDelegate, string notificationName)
        {
            _objectNotificationManager.AddObserver(notificationDelegate, notificationName);
        }

        public void RemoveObserver(NotificationDelegate notificationDelegate, string notificationName)
        {
            _objectNotificationManager.RemoveObserver(notificationDelegate, notificationName);
        }

        public void PostNotification(string notificationName, Notification notification)
        {
            _objectNotificationManager.PostNotification(notificationName, notification);
        }

        public void PostNotification(string notificationName)
        {
            _objectNotificationManager.PostNotification(notificationName);
        }

        /// <summary>
        /// Private, so Instance is the only way to get a center and its single manager.
        /// </summary>
        private NotificationCenter()
        {
            _objectNotificationManager = new ObjectNotificationManager();
        }

        /// <summary>
        /// Lets callers check for the shared center without creating it as a side effect. Returns
        /// true until Instance has been read once.
        /// </summary>
        public static bool CheckNullInstance()
        {
            if (_instance == null)
            {
                return true;
            }

            return false;
        }

        private static NotificationCenter _instance = null;
        private ObjectNotificationManager _objectNotificationManager;
    }

}
