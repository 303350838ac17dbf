/// <summary>
/// A platform backend for local notifications.
/// </summary>
public interface INotifications
{
	void Register();
	void ClearNotifications();
	void EnqueueNotification(NotificationParameters notification);
	void FinishedAddingNotifications();
}
