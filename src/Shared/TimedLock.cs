using System;
using System.Threading;

namespace Shared
{
	/// <summary>
	/// Enters an object's monitor for a using block, waiting at most ten seconds and throwing a
	/// TimeoutException when the lock cannot be had. Disposing the result leaves the monitor.
	/// </summary>
	public struct TimedLock : IDisposable
	{
		private readonly object m_Target;

		private TimedLock(object target)
		{
			m_Target = target;
		}

		public static TimedLock Lock(object target)
		{
			if (!Monitor.TryEnter(target, TimeSpan.FromSeconds(10)))
			{
				throw new TimeoutException("Timeout waiting for lock");
			}
			return new TimedLock(target);
		}

		public void Dispose()
		{
			Monitor.Exit(m_Target);
		}
	}
}
