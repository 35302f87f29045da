using System;

namespace Shared.Notification
{
	/// <summary>
	/// How a message reached its receiver: None for a direct call on the notification worker,
	/// InvocationUsed when it was invoked on a control's UI thread or on a pool thread.
	/// </summary>
	public enum MessageDeliveryOptions
	{
		None,
		InvocationUsed
	}

	public delegate void ReceieveMessageDelegate(NotificationMessage message, MessageDeliveryOptions deliveryFlags);

	/// <summary>
	/// Implemented by every object that subscribes to NotificationManager.
	/// </summary>
	public interface INotificationReceiver
	{
		void ReceieveMessage(NotificationMessage message, MessageDeliveryOptions deliveryFlags);
	}

	/// <summary>
	/// Base for receivers that NotificationManager calls on a pool thread. Dispose unsubscribes the
	/// receiver from all notifications.
	/// </summary>
	public abstract class AsyncNotificationReceiver : INotificationReceiver, IDisposable
	{
		public abstract void ReceieveMessage(NotificationMessage message, MessageDeliveryOptions deliveryFlags);

		public void Dispose()
		{
			NotificationManager.Unsubscribe(this);
		}
	}
}
