// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): what every object
// of the stand-in shares. Each keeps its state in memory and raises its events to the sinks
// advised to it, synchronously, on the calling thread; a running move and a lamp's warm-up also
// go on by themselves, on timers. The real server and its API assembly control a device and
// cannot be had here.
using System;
using System.Collections.Generic;

namespace ZENLELIO.MTB.Api
{
	/// <summary>
	/// An object that sinks can be advised to.
	/// </summary>
	internal abstract class MTBEventSource
	{
		private readonly List<object> m_Sinks = new List<object>();

		internal void Advise(object sink)
		{
			lock (m_Sinks)
			{
				if (!m_Sinks.Contains(sink))
					m_Sinks.Add(sink);
			}
		}

		internal void Unadvise(object sink)
		{
			lock (m_Sinks)
				m_Sinks.Remove(sink);
		}

		/// <summary>
		/// Raises an event on every advised sink of type TSink, on the sink's own thread. A handler
		/// may advise or unadvise while this runs, and a stress run commands from its own thread,
		/// so the list is copied first.
		/// </summary>
		internal void Raise<TSink>(Action<TSink> raise)
		{
			object[] sinks;
			lock (m_Sinks)
				sinks = m_Sinks.ToArray();
			foreach (object sink in sinks)
			{
				if (sink is TSink)
					((IMTBEventDelivery)sink).Deliver(() => raise((TSink)sink));
			}
		}
	}

	/// <summary>
	/// Locking, monitoring and the busy state of a device or component, and how a command fails.
	/// </summary>
	internal abstract class MTBObject : MTBEventSource, IMTBBase, IMTBIdent
	{
		private string m_LockedBy;
		private readonly List<string> m_Monitoring = new List<string>();
		private bool m_Busy;

		protected MTBObject(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		public bool IsBusy { get { return m_Busy; } }

		public bool IsLocked { get { return m_LockedBy != null; } }

		public bool IsLockedForClient(string clientID)
		{
			return m_LockedBy != null && m_LockedBy == clientID;
		}

		public bool IsMonitoringForClient(string clientID)
		{
			return m_Monitoring.Contains(clientID);
		}

		public void StartMonitoring(string clientID)
		{
			if (!m_Monitoring.Contains(clientID))
				m_Monitoring.Add(clientID);
			Raise<MTBBaseEventSink>(s => s.MonitoringChanged(true, clientID));
		}

		public void StopMonitoring(string clientID)
		{
			m_Monitoring.Remove(clientID);
			Raise<MTBBaseEventSink>(s => s.MonitoringChanged(false, clientID));
		}

		public void Lock(string clientID)
		{
			if (m_LockedBy != null && m_LockedBy != clientID)
				throw new InvalidOperationException(Name + ": component is locked by another client.");
			m_LockedBy = clientID;
			Raise<MTBBaseEventSink>(s => s.LockingChanged(true));
		}

		public void Unlock(string clientID)
		{
			if (m_LockedBy != clientID)
				throw new InvalidOperationException(Name + ": component is not locked by this client.");
			m_LockedBy = null;
			Raise<MTBBaseEventSink>(s => s.LockingChanged(false));
		}

		/// <summary>
		/// Every command completes before it returns; only a continuous move keeps the object
		/// busy, until it is stopped or ends when read, and there is no thread to wait for that.
		/// </summary>
		public bool WaitReady(int timeoutMs)
		{
			return !m_Busy;
		}

		/// <summary>
		/// What a client leaves behind when it logs out: its lock and its monitoring.
		/// </summary>
		internal void Release(string clientID)
		{
			if (m_LockedBy == clientID)
				Unlock(clientID);
			m_Monitoring.Remove(clientID);
		}

		/// <summary>
		/// A command is refused while another client, or a call without a client ID, meets the
		/// lock.
		/// </summary>
		internal void CheckLock(string clientID)
		{
			if (m_LockedBy != null && m_LockedBy != clientID)
				throw new InvalidOperationException(Name + ": component is locked.");
		}

		/// <summary>
		/// Checks the lock, then the command's own error (null when there is none). With the Sync
		/// flag the error is thrown; without it the command returns false and the error reaches
		/// the base sinks, as an asynchronous command's failure would.
		/// </summary>
		internal bool Accept(string clientID, MTBCmdSetModes mode, Exception error)
		{
			CheckLock(clientID);
			if (error == null)
				return true;
			if ((mode & MTBCmdSetModes.MTBCmdSetMode_Sync) != 0)
				throw error;
			Raise<MTBBaseEventSink>(s => s.Error(error.HResult, error.Message));
			return false;
		}

		/// <summary>
		/// Runs the change of a command between busy on and busy off.
		/// </summary>
		internal void Run(Action change)
		{
			SetBusy(true);
			try
			{
				change();
			}
			finally
			{
				SetBusy(false);
			}
		}

		internal void SetBusy(bool busy)
		{
			m_Busy = busy;
			Raise<MTBBaseEventSink>(s => s.BusyChanged(busy));
		}

		internal static Exception OutOfRange(object value, object min, object max)
		{
			return new ArgumentException("The value " + value + " is outside the range " + min + ".." + max + ".");
		}
	}

	/// <summary>
	/// A component of a device.
	/// </summary>
	internal abstract class MTBComponent : MTBObject, IMTBComponent
	{
		protected MTBComponent(string id, string name, MTBMotorization motorization) : base(name)
		{
			ID = id;
			Motorization = motorization;
		}

		public string ID { get; private set; }

		public MTBMotorization Motorization { get; private set; }

		internal MTBDevice Device { get; set; }
	}
}
