/*
 * Empty, unsealed payload type passed to observers when a notification is posted.
 */
namespace NotificationScripts
{
    public class Notification
    {
    }
}
