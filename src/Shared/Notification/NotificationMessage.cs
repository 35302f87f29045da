using System;

namespace Shared.Notification
{
	/// <summary>
	/// One posted notification. MessageBitMask holds the bit of MessageId, built as Subscribe
	/// builds its subscription mask.
	/// </summary>
	public class NotificationMessage
	{
		public NotificationMessage(object sender, byte messageId, object message, object notificationArgument)
		{
			Sender = sender;
			MessageId = messageId;
			Message = message;
			NotificationArgument = notificationArgument;
		}

		public object Sender { get; private set; }
		public byte MessageId { get; private set; }
		public object Message { get; private set; }
		public object NotificationArgument { get; private set; }
		public bool IsSheduledForRetry { get; private set; }

		public Int64 MessageBitMask
		{
			get { return (MessageId == 0) ? 0 : 1L << MessageId; }
		}

		public void MarkSheduledForRetry()
		{
			IsSheduledForRetry = true;
		}
	}
}
