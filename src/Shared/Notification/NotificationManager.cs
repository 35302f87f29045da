/*
 * Queues posted messages in a static list and delivers them from one endless thread-pool worker
 * that the static constructor starts on first use of the class. Subscriptions live in a dictionary
 * keyed by receiver object and exact sender type, whose value is a bitmask of wanted message
 * numbers; Subscribe ORs bits in and Unsubscribe clears them, dropping the entry when none remain.
 * On each pass the worker first redelivers postponed control deliveries, then matches each queued
 * message against every subscription, hands matches to DispatchMessage and removes the handled
 * messages. DispatchMessage picks the delivery path from the receiver's kind: the UI thread for
 * controls, a background invoke for AsyncNotificationReceiver, otherwise a direct call on the
 * worker thread.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Shared.Notification
{
	public sealed class NotificationManager
	{
		#region internal data
		/// <summary>
		/// Dictionary key pairing a receiver with the sender type it listens to; two keys are equal
		/// when they hold the same receiver object and an equal Type, so one receiver has at most
		/// one entry per sender type.
		/// </summary>
		private struct SubscriberStruct : IEquatable<SubscriberStruct>
		{
			public readonly object Subscriber;
			public readonly Type Sender;

			private static IEqualityComparer<SubscriberStruct> s_Comparer = new SubscriberStructComparer();
			public SubscriberStruct(object subscriber, Type sender)
			{
				// Rejecting null and non-INotificationReceiver subscribers here means every key in
				// s_Subscriptions can be cast to INotificationReceiver.
				if (subscriber == null)
				{
					throw new ArgumentNullException("subscriber");
				}
				if (!(subscriber is INotificationReceiver))
				{
					throw new ArgumentException("subscriber must be IETNotificationReceiver");
				}

				Subscriber = subscriber;
				Sender = sender;

				m_ReceiveMessageDelegate = null;
				m_SyncRoot = new Object();

			}

			private readonly Object m_SyncRoot;

			/// <summary>
			/// Binds the receiver's ReceieveMessage to a delegate on first read, checking again
			/// under m_SyncRoot so concurrent readers of the same copy bind it once;
			/// DispatchMessage passes this delegate to Control.BeginInvoke.
			/// </summary>
			public NotificationRecieverReceiveMessageDelegate ReceiveMessageDelegate
			{
				get
				{
					if (m_ReceiveMessageDelegate == null)
					{
						using (TimedLock.Lock(m_SyncRoot))
						{
							if (m_ReceiveMessageDelegate == null)
							{
								m_ReceiveMessageDelegate = (Subscriber as INotificationReceiver).ReceieveMessage;
							}
						}

					}
					return m_ReceiveMessageDelegate;
				}
			}

			private NotificationRecieverReceiveMessageDelegate m_ReceiveMessageDelegate;

			bool IEquatable<SubscriberStruct>.Equals(SubscriberStruct obj)
			{
				return s_Comparer.Equals(this, obj);
			}

			public override int GetHashCode()
			{
				// Adds the two hash codes; SubscriberStructComparer.GetHashCode delegates here, so
				// both stay consistent with its Equals.
				return Subscriber.GetHashCode() + Sender.GetHashCode();
			}
		}




		private class SubscriberStructComparer : IEqualityComparer<SubscriberStruct>
		{
			bool IEqualityComparer<SubscriberStruct>.Equals(SubscriberStruct x, SubscriberStruct y)
			{
				// Receivers are compared by reference with ==, so two distinct objects that
				// override Equals to be equal still get separate subscriptions.
				return x.Subscriber == y.Subscriber && x.Sender.Equals(y.Sender);
			}

			int IEqualityComparer<SubscriberStruct>.GetHashCode(SubscriberStruct obj)
			{
				return obj.GetHashCode();
			}
		}
		#endregion

		#region internal const
		internal const string TRACE_CATEGORY = "Notifications";
		#endregion
		static NotificationManager()
		{
			// The comparer lets a freshly built SubscriberStruct find the stored key with the same
			// receiver and sender type.
			s_Subscriptions = new Dictionary<SubscriberStruct, Int64>(new SubscriberStructComparer());
			s_Messages = new List<NotificationMessage>();
			s_RetryList = new List<KeyValuePair<SubscriberStruct, NotificationMessage>>();
			// The worker loop never returns, so it holds one thread-pool thread for the life of
			// the process.
			ThreadPool.QueueUserWorkItem(NotificationWorkerThreadMain);
		}

		~NotificationManager()
		{
			if (s_Messages != null)
			{
				using (TimedLock.Lock(s_Messages))
				{
					int i = s_Messages.Count;
				}

				using (TimedLock.Lock(s_Subscriptions))
				{
					int i = s_Subscriptions.Count;
				}
			}
		}

		delegate void NotificationRecieverReceiveMessageDelegate(NotificationMessage message, MessageDeliveryOptions deliveryFlags);
		#region static stuff private vars
		/// <summary>
		/// Maps each receiver and sender type to its Int64 bitmask of subscribed message numbers;
		/// guarded by locking the dictionary itself.
		/// </summary>
		private static Dictionary<SubscriberStruct, Int64> s_Subscriptions;
		/// <summary>
		/// Messages posted but not yet delivered; PostMessage appends and the worker removes them
		/// after dispatch.
		/// </summary>
		private static List<NotificationMessage> s_Messages;
		/// <summary>
		/// Control deliveries postponed because the control had no window handle yet; drained at
		/// the start of each worker pass.
		/// </summary>
		private static List<KeyValuePair<SubscriberStruct, NotificationMessage>> s_RetryList;
		#endregion

		#region private methods
		private NotificationManager()
		{
			//no public instances of this class
		}

		private static void ReceiveMessageInDifferentThread(INotificationReceiver receiver, NotificationMessage message, MessageDeliveryOptions deliveryFlags)
		{
			receiver.ReceieveMessage(message, deliveryFlags);
		}


		/// <summary>
		///Notification worker thread. Reads and dispatches the notifications.
		///This runs all the time since appllication creation
		/// </summary>
		/// <param name="state"></param>
		private static void NotificationWorkerThreadMain(object state)
		{
			for (; ; ) //infinite loop.To be exited on application shutdown
			{
				//make a local copy of all current messages
				NotificationMessage[] messages;
				using (TimedLock.Lock(s_Messages))
				{
					// Copying under the lock lets PostMessage keep adding while dispatch runs;
					// messages posted during this pass stay in s_Messages and are handled on the
					// next one.
					messages = s_Messages.ToArray();
				}

				// The list is copied and cleared before redelivery, so a control still without a
				// handle is re-added by DispatchMessage and retried on the next pass instead of
				// looping here, giving one retry roughly every 10 ms. A delivery whose receiver has
				// unsubscribed from the message since is dropped.
				var messagesToRetry = s_RetryList.ToArray();
				s_RetryList.Clear();

				if (messagesToRetry.Length > 0)
				{
					foreach (var item in messagesToRetry)
					{
						if ((GetSubscriptionMessageMask(item.Key.Subscriber, item.Key.Sender) & item.Value.MessageBitMask) != 0)
						{
							DispatchMessage(item.Key, item.Value);
						}
					}
				}

				foreach (NotificationMessage msg in messages)
				{
					//dispatch the current message to subscribers
					using (TimedLock.Lock(s_Subscriptions))
					{
						// A copy of the keys, because a plain receiver may subscribe or unsubscribe
						// from its handler, which runs here under this re-entrant lock.
						foreach (SubscriberStruct receiver in new List<SubscriberStruct>(s_Subscriptions.Keys))
						{
							//match subscription filters
							if (receiver.Sender.Equals(msg.Sender.GetType()))
							{
								Int64 msgIds;
								s_Subscriptions.TryGetValue(receiver, out msgIds);
								// Delivery needs at least one bit set in both the subscription
								// mask and the message's MessageBitMask; a subscription mask of 0,
								// or one removed by an earlier handler of this pass, never matches.
								if ((msgIds & msg.MessageBitMask) != 0)
								{
									DispatchMessage(receiver, msg);
								}
							}
						}
					}

				} //foreach
				if (messages.Length > 0)
				{
					//remove the processed messages from the pool
					using (TimedLock.Lock(s_Messages))
					{
						foreach (NotificationMessage msg in messages)
						{
							// Removes exactly the copied messages, leaving any posted after the
							// copy for the next pass.
							s_Messages.Remove(msg);
						}
					}
				}

				//process windows messages.Needed to receive notifications from windows clients
				Application.DoEvents();

				//then sleep a little
				Thread.Sleep(10);
			} //infinite loop
		}

		/// <summary>
		/// Any exception raised on the chosen path is caught and dropped so one failing receiver
		/// cannot stop the worker loop.
		/// </summary>
		private static void DispatchMessage(SubscriberStruct receiverObj, NotificationMessage message)
		{
			INotificationReceiver receiver = receiverObj.Subscriber as INotificationReceiver;
			try
			{
				if (receiver != null)
				{
					if (receiverObj.Subscriber is Control)
					{
						Control controlReceiver = receiverObj.Subscriber as Control;
						// BeginInvoke needs a window handle; it queues the call on the control's
						// UI thread with InvocationUsed and returns at once.
						if (controlReceiver.IsHandleCreated)
						{
							controlReceiver.BeginInvoke(receiverObj.ReceiveMessageDelegate, new object[] { message, MessageDeliveryOptions.InvocationUsed });
						}
						else if (!controlReceiver.IsDisposed)
						{
							//the control does not have handle at all. 
							//postpone receiving; a disposed control never gets one
							message.MarkSheduledForRetry();
							s_RetryList.Add(new KeyValuePair<SubscriberStruct, NotificationMessage>(receiverObj, message));
						}
					}
					else if (receiverObj.Subscriber is AsyncNotificationReceiver)
					{
						// The delegate's BeginInvoke runs the call on a thread-pool thread; with
						// no callback and no EndInvoke, its outcome is not observed here.
						ReceieveMessageDelegate di = new ReceieveMessageDelegate(receiver.ReceieveMessage);
						di.BeginInvoke(message, MessageDeliveryOptions.InvocationUsed, null, null);
					}
					else
					{
						//it is ordinary object. 
						receiver.ReceieveMessage(message, MessageDeliveryOptions.None);
					}

				}
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region static methods public

		/// <summary>
		/// Posts the notification message to message pool.
		/// All registered notification recievers will be notified when a message arrives.
		/// </summary>
		/// <param name="sender">The object that generates message. Notification recievers may filter the messages by owner type </param>
		/// <param name="messageId">Must be between 1 and 31</param>
		/// <param name="message">Reserved for this message. Notification recivers may filetr messages according to message</param>
		/// <param name="notificationArgument">Depends on message type</param>
		public static void PostMessage(object sender, byte messageId, object message, object notificationArgument)
		{
			if (sender == null)
			{
				throw new ArgumentNullException("'sender' must not be null");
			}
			// Valid numbers are 1 to 31; the message is only queued, so this returns before any
			// receiver sees it and delivery happens on a later worker pass.
			if (messageId <= 0 || messageId >= 32)
			{
				throw new ArgumentException("messageId must be between 1 and 31");
			}

			NotificationMessage msg;

			using (TimedLock.Lock(s_Messages))
			{
				msg = new NotificationMessage(sender, messageId, message, notificationArgument);
				s_Messages.Add(msg);
			}
		}
		/// <summary>
		///  Removes the given object reciever from the subscription list for all notification providers
		///  .Also may use the method from inside the calling object. Must be only caseld in the finalzer of the 
		///  object being removed. 
		/// </summary>
		public static void Unsubscribe(object receiver)
		{
			if (receiver == null)
			{
				throw new ArgumentNullException("receiver");
			}
			// StackTrace(1) skips this method, so frame 0 is the caller; the call is allowed only
			// when the receiver's type is the caller's type or derives from it, as when a receiver
			// unsubscribes itself from its own Dispose.
			StackTrace st = new StackTrace(1);
			StackFrame sf = st.GetFrame(0);
			Type calingType = sf.GetMethod().ReflectedType;
			if (!receiver.GetType().IsSubclassOf(calingType) && !receiver.GetType().Equals(calingType))
			{
				throw new InvalidOperationException("Unsubscribe() with these parameters can be only called from inside the object that has subscribed.");
			}
			// Passing true makes the private overload ignore senderType and remove every entry for
			// this receiver.
			Unsubscribe(receiver, null, UInt32.MaxValue, true);

		}

		/// <summary>
		/// Removes the given object reciever from the subscription list for the given object
		/// </summary>
		public static void Unsubscribe(object receiver, Type senderType)
		{
			// The full mask clears every bit, so the entry for this sender type is removed
			// outright.
			Unsubscribe(receiver, senderType, UInt32.MaxValue, false);
		}

		/// <summary>
		/// Removes the subscription of the given message from the given sender
		/// </summary>
		public static void Unsubscribe(object receiver,
										   Type senderType,
										   byte messageId)
		{
			if (messageId < 0 || messageId >= 32)
			{
				throw new ArgumentException("messageId must be between 0 and 31");
			}
			// Example: messageId 3 gives mask 8; messageId 0 gives mask 0, which clears nothing.
			Int64 mask = (messageId == 0) ? 0 : 1L << messageId;
			Unsubscribe(receiver, senderType, mask, false);
		}

		private static void Unsubscribe(object receiver,
										   Type senderType,
										   Int64 messageIdsBitmask,
										   bool unsubscribeFromAllProviders)
		{
			if (receiver == null)
			{
				throw new ArgumentNullException("'receiver' must not be null");
			}

			if (!(receiver is INotificationReceiver))
			{
				throw new ArgumentException("'receiver' must be IETNotificationReciever");
			}

			if (!unsubscribeFromAllProviders)
			{
				if (senderType == null)
				{
					throw new ArgumentNullException("'senderType' must not be null");
				}
			}
			else
			{
				senderType = null;
			}


			using (TimedLock.Lock(s_Subscriptions))
			{
				//try to find this subscription
				if (senderType == null)
				{
					// Keys are collected first because a Dictionary cannot be changed while its
					// Keys are being enumerated.
					List<SubscriberStruct> itemsToDelete = new List<SubscriberStruct>();
					foreach (SubscriberStruct s in s_Subscriptions.Keys)
					{
						if (s.Subscriber == receiver)
						{
							itemsToDelete.Add(s);
						}
					}
					foreach (SubscriberStruct s in itemsToDelete)
					{
						s_Subscriptions.Remove(s);
					}
				}
				else
				{
					SubscriberStruct ss = new SubscriberStruct(receiver, senderType);
					Int64 objBitmask;
					try
					{
						// A missing pair means there is nothing to remove, and the method returns
						// without error.
						objBitmask = s_Subscriptions[ss];
					}
					catch (KeyNotFoundException)
					{
						//the subscription object is not subscribed at all
						return;
					}
					//calculate new mask
					objBitmask = objBitmask & (UInt32.MaxValue - messageIdsBitmask);
					// Example of the mask step above: a stored 0xFFFFFFFF with mask 8 becomes
					// 0xFFFFFFFF & 0xFFFFFFF7 = 0xFFFFFFF7 and the entry is kept; once the last
					// bit is cleared the result is 0 and the entry is removed.
					if (objBitmask == 0)
					{
						//no caughtMessageTypes remains.Totally unsubscribe
						s_Subscriptions.Remove(ss);
					}
					else
					{
						//remove just the selected buts
						s_Subscriptions[ss] = objBitmask;
					}
				}
			}
		}

		/// <summary>
		/// Adds the object to the list og=f subscribers for the given provider.
		/// The given object will receive all messages issued by the given class
		/// </summary>
		public static void Subscribe(object receiver, Type senderType)
		{
			// UInt32.MaxValue sets bits 0 through 31, covering every message number.
			Subscribe(receiver, senderType, UInt32.MaxValue);
		}

		/// <summary>
		/// Adds the object to the list of subscribers for the given provider.
		/// The receiver must have at least one eventhandler for the given message
		/// </summary>
		/// <param name="messageId">Must be between 0 and 31 inclusive</param>
		public static void Subscribe(object receiver, Type senderType, byte messageId)
		{
			if (messageId < 0 || messageId >= 32)
			{
				throw new ArgumentException("'messageId' must be between 0 and 31");
			}
			// Example: messageId 5 gives mask 32; messageId 0 gives mask 0, which adds an entry or
			// leaves an existing mask unchanged without enabling any message.
			Int64 mask = (messageId == 0) ? 0 : 1L << messageId;

			Subscribe(receiver, senderType, mask);
		}

		private static void Subscribe(object receiver, Type senderType, Int64 messageIdsBitmask)
		{
			if (receiver == null)
			{
				throw new ArgumentNullException("'receiver' must not be null");
			}

			if (!(receiver is INotificationReceiver))
			{
				throw new ArgumentException("'receiver' must be IETNotificationReciever");
			}

			if (!(receiver is IDisposable))
			{
				throw new ArgumentException("'receiver' must implement IDisposable and must unsubscribe from all notifications when being disposed.");
			}

			if (senderType == null)
			{
				throw new ArgumentNullException("'senderType' must not be null");
			}

			using (TimedLock.Lock(s_Subscriptions))
			{
				SubscriberStruct ss = new SubscriberStruct(receiver, senderType);
				//check wether the given object allready subscribed
				try
				{
					// The indexer throws KeyNotFoundException for a new pair, which is how a first
					// subscription is detected.
					var existingMask = s_Subscriptions[ss];
				}
				catch (KeyNotFoundException)
				{
					//noo, first time subscribing 
					s_Subscriptions.Add(ss, messageIdsBitmask);
					return;
				}
				Int64 msgIds = s_Subscriptions[ss];
				// Later subscriptions OR into the existing mask, e.g. 4 then 32 gives 36; bits are
				// never cleared here.
				s_Subscriptions[ss] = msgIds | messageIdsBitmask;
			}
		}

		/// <summary>
		/// Checks whether the object is notification reciever
		/// </summary>
		/// <param name="receiver"></param>
		/// <returns></returns>
		public static Boolean IsSubscribed(object receiver)
		{
			if (receiver == null)
			{
				throw new ArgumentNullException("'receiver' must not be null");
			}
			using (TimedLock.Lock(s_Subscriptions))
			{
				foreach (SubscriberStruct item in s_Subscriptions.Keys)
				{
					// Uses Equals rather than the reference comparison used elsewhere, and scans
					// every sender type, so any one subscription makes this true.
					if (item.Subscriber.Equals(receiver))
					{
						return true;
					}
				}
			}
			return false;
		}

		public static Int64 GetSubscriptionMessageMask(object receiver, Type senderType)
		{
			if (receiver == null)
			{
				throw new ArgumentNullException("'receiver' must not be null");
			}

			if (senderType == null)
			{
				throw new ArgumentNullException("'senderType' must not be null");
			}

			Int64 maskInt = 0;

			using (TimedLock.Lock(s_Subscriptions))
			{
				// Construction throws ArgumentException when the receiver is not an
				// INotificationReceiver; a valid but unknown pair leaves the result at 0.
				SubscriberStruct ss = new SubscriberStruct(receiver, senderType);
				try
				{
					maskInt = s_Subscriptions[ss];
				}
				catch (KeyNotFoundException)
				{
					//no caughtMessageTypes
				}
			}

			return maskInt;
		}
		#endregion
	}
}
