/*
 * Declares one operation that raises a local notification from a title and body text.
 */
namespace AnimalsOfCostaRica.Core.Interfaces
{
    public interface INotificationHelper
    {
        void SendLocalNotification(string title, string body);
    }
}
