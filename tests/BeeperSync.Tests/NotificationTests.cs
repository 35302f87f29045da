/*
 * Checks NotificationManager by posting messages and reading what the receivers recorded:
 * filtering by sender type and message id, unsubscribing (also from inside a handler), delivery on
 * a control's own thread, delivery on a pool thread for AsyncNotificationReceiver, and the ids
 * PostMessage refuses. Delivery is asynchronous, so before asserting each test sleeps, pumps the
 * message loop with Ui.Pump or waits on an event. Subscriptions live in static state, so the tests
 * unsubscribe their receivers when done.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Shared.Notification;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace BeeperSync.Tests
{
	public class NotificationTests
	{
		/// <summary>
		/// Keeps every message it gets, plus the flags and thread of the latest call, so tests can
		/// check both what arrived and how; with UnsubscribeOnMessage set it leaves from inside its
		/// own handler.
		/// </summary>
		class Receiver : INotificationReceiver, IDisposable
		{
			public readonly List<NotificationMessage> Messages = new List<NotificationMessage>();
			public MessageDeliveryOptions Flags;
			public int ThreadId;
			public bool UnsubscribeOnMessage;

			public void ReceieveMessage( NotificationMessage message, MessageDeliveryOptions deliveryFlags )
			{
				// Locked because the list is filled on whatever thread delivers the message.
				lock ( Messages ) {
					Messages.Add( message );
				}
				Flags = deliveryFlags;
				ThreadId = Thread.CurrentThread.ManagedThreadId;
				if ( UnsubscribeOnMessage ) {
					Dispose();
				}
			}

			public void Dispose()
			{
				NotificationManager.Unsubscribe( this );
			}
		}

		/// <summary>
		/// Being a Control lets the test check that the call lands on the thread that created it;
		/// it forwards to Inner so the same record can be read.
		/// </summary>
		class ControlReceiver : Control, INotificationReceiver
		{
			public readonly Receiver Inner = new Receiver();

			public void ReceieveMessage( NotificationMessage message, MessageDeliveryOptions deliveryFlags )
			{
				Inner.ReceieveMessage( message, deliveryFlags );
			}
		}

		/// <summary>
		/// Signals an event rather than keeping a list, since the call comes on a pool thread the
		/// test has to wait for.
		/// </summary>
		class AsyncReceiver : AsyncNotificationReceiver
		{
			public readonly ManualResetEvent Received = new ManualResetEvent( false );
			public MessageDeliveryOptions Flags;

			public override void ReceieveMessage( NotificationMessage message, MessageDeliveryOptions deliveryFlags )
			{
				Flags = deliveryFlags;
				Received.Set();
			}
		}

		[Fact]
		public void ReceiverGetsOnlyItsSenderTypeAndIdUntilUnsubscribed()
		{
			Receiver receiver = new Receiver();
			NotificationManager.Subscribe( receiver, typeof( string ), 3 );

			NotificationManager.PostMessage( "sender", 3, "wanted", null );
			// Dropped: the sender is an int, not a string.
			NotificationManager.PostMessage( 42, 3, "other sender type", null );
			// Dropped: id 4 was not subscribed.
			NotificationManager.PostMessage( "sender", 4, "other id", null );
			Thread.Sleep( 300 );
			Assert.Equal( new object[] { "wanted" }, receiver.Messages.ConvertAll( m => m.Message ) );
			// None marks a direct call from the notification worker, not an invocation.
			Assert.Equal( MessageDeliveryOptions.None, receiver.Flags );

			receiver.Dispose();
			NotificationManager.PostMessage( "sender", 3, "after unsubscribe", null );
			Thread.Sleep( 300 );
			// Dispose unsubscribed the receiver, so the message posted after it never arrives.
			Assert.Single( receiver.Messages );
		}

		[Fact]
		public void ReceiverMayUnsubscribeInsideItsHandler()
		{
			Receiver leaving = new Receiver { UnsubscribeOnMessage = true };
			Receiver staying = new Receiver();
			NotificationManager.Subscribe( leaving, typeof( string ), 5 );
			NotificationManager.Subscribe( staying, typeof( string ), 5 );

			NotificationManager.PostMessage( "sender", 5, "first", null );
			Thread.Sleep( 300 );
			NotificationManager.PostMessage( "sender", 5, "second", null );
			Thread.Sleep( 300 );
			// leaving got only "first", because it unsubscribed while handling it; staying still
			// gets both, so removing one receiver during delivery does not drop the others.
			Assert.Single( leaving.Messages );
			Assert.Equal( 2, staying.Messages.Count );
			staying.Dispose();
		}

		[Fact]
		public void ControlReceiverIsCalledOnItsOwnThread()
		{
			using ( ControlReceiver control = new ControlReceiver() ) {
				// Creates the handle, without which nothing can be invoked on the control.
				control.CreateControl();
				NotificationManager.Subscribe( control, typeof( string ), 1 );
				NotificationManager.PostMessage( "sender", 1, "to control", null );

				// The invoke waits for this thread's message loop, so Pump runs DoEvents until the
				// handler has run.
				Assert.True( Ui.Pump( () => control.Inner.Messages.Count == 1 ) );
				// The control was created on the test thread, so its handler has to run there.
				Assert.Equal( Thread.CurrentThread.ManagedThreadId, control.Inner.ThreadId );
				Assert.Equal( MessageDeliveryOptions.InvocationUsed, control.Inner.Flags );
				NotificationManager.Unsubscribe( control, typeof( string ) );
			}
		}

		[Fact]
		public void AsyncReceiverIsCalledAndDisposeUnsubscribes()
		{
			AsyncReceiver receiver = new AsyncReceiver();
			NotificationManager.Subscribe( receiver, typeof( string ), 2 );
			NotificationManager.PostMessage( "sender", 2, "to pool", null );

			Assert.True( receiver.Received.WaitOne( 3000 ) );
			Assert.Equal( MessageDeliveryOptions.InvocationUsed, receiver.Flags );
			receiver.Dispose();
			// AsyncNotificationReceiver.Dispose calls Unsubscribe, and IsSubscribed confirms it.
			Assert.False( NotificationManager.IsSubscribed( receiver ) );
		}

		[Fact]
		public void PostMessageRejectsIdsOutside1To31()
		{
			// Both values just outside 1 to 31 are tried: 0 and 32.
			Assert.Throws<ArgumentException>( () => NotificationManager.PostMessage( "sender", 0, null, null ) );
			Assert.Throws<ArgumentException>( () => NotificationManager.PostMessage( "sender", 32, null, null ) );
		}
	}
}
