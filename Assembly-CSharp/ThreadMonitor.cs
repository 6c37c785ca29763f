using System;
using System.Threading;

/// <summary>
/// Holds the report given to a thread-monitor listener (HotBloodRacing.OnThreadMonitorEvent).
/// </summary>
[Serializable]
public class ThreadMonitor
{
	[Serializable]
	public class ThreadMonitorEvent : EventArgs
	{
		public string Name;

		public string Status;

		public Thread Thread;

		public string StackTrace;
	}
}
