// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): the connection,
// the root and the devices. One server state is shared by every connection in the process, so
// clients see each other's locks and moves, as they would on a real server. The real server and
// its API assembly control a device and cannot be had here.
using System;
using System.Collections.Generic;

namespace ZENLELIO.MTB.Api
{
	public class MTBConnection : IMTBConnection
	{
		private bool m_Closed;

		public MTBConnection()
		{
		}

		public string MTBVersion { get { return "1.0 (stand-in)"; } }

		// The stand-in's configuration never changes, so these are never raised.
		public event MTBConnectionPossibleHandler MTBConnectionPossibleEvent { add { } remove { } }
		public event MTBConfigMismatchHandler MTBConfigMismatchEvent { add { } remove { } }

		/// <summary>
		/// The server, while this connection is open.
		/// </summary>
		private MTBRoot Server
		{
			get
			{
				if (m_Closed)
					throw new InvalidOperationException("The connection is closed.");
				return MTBRoot.Server;
			}
		}

		public void Login(string language, out string clientID)
		{
			clientID = Server.Login();
		}

		public void Init(string clientID)
		{
			Server.CheckClient(clientID);
		}

		public IMTBRoot GetRoot(string clientID)
		{
			Server.CheckClient(clientID);
			return Server;
		}

		public IMTBUtil GetUtil(string clientID)
		{
			Server.CheckClient(clientID);
			return new MTBUtil();
		}

		public void Logout(string clientID)
		{
			Server.Logout(clientID);
		}

		public void Close()
		{
			m_Closed = true;
		}
	}

	internal class MTBUtil : IMTBUtil
	{
	}

	/// <summary>
	/// The server: its logged-in clients and its devices, as MTBConfiguration builds them.
	/// </summary>
	internal class MTBRoot : MTBEventSource, IMTBRoot
	{
		internal static readonly MTBRoot Server = new MTBRoot();

		private readonly MTBDevice[] m_Devices = MTBConfiguration.Devices();
		private readonly List<string> m_Clients = new List<string>();
		private int m_LastClient;

		internal string Login()
		{
			string clientID = "Client" + (++m_LastClient);
			m_Clients.Add(clientID);
			return clientID;
		}

		internal void CheckClient(string clientID)
		{
			if (!m_Clients.Contains(clientID))
				throw new ArgumentException("Unknown client ID \"" + clientID + "\".");
		}

		/// <summary>
		/// The client's locks and monitoring end with it.
		/// </summary>
		internal void Logout(string clientID)
		{
			CheckClient(clientID);
			m_Clients.Remove(clientID);
			foreach (MTBDevice device in m_Devices)
			{
				device.Release(clientID);
				foreach (MTBComponent comp in device.Components)
					comp.Release(clientID);
			}
		}

		public int GetDeviceCount()
		{
			return m_Devices.Length;
		}

		public IMTBDevice GetDevice(int index)
		{
			return m_Devices[index];
		}

		public IMTBComponent GetComponent(string componentID)
		{
			foreach (MTBDevice device in m_Devices)
				foreach (MTBComponent comp in device.Components)
					if (comp.ID == componentID)
						return comp;
			return null;
		}
	}

	internal class MTBDevice : MTBObject, IMTBDevice
	{
		private readonly string m_Version;
		private readonly string m_Date;
		private readonly string m_SerialNumber;

		internal MTBDevice(string name, string version, string date, string serialNumber, params MTBComponent[] components) : base(name)
		{
			m_Version = version;
			m_Date = date;
			m_SerialNumber = serialNumber;
			Components = components;
			foreach (MTBComponent comp in components)
				comp.Device = this;
		}

		internal MTBComponent[] Components { get; private set; }

		public string UniqueName { get { return Name; } }
		public string GetApplicationName() { return Name + " firmware"; }
		public string GetApplicationVersion() { return m_Version; }
		public string GetApplicationDate() { return m_Date; }
		public string GetBIOSName() { return Name + " BIOS"; }
		public string GetBIOSVersion() { return m_Version; }
		public string GetBIOSDate() { return m_Date; }
		public string GetSerialNumber() { return m_SerialNumber; }

		public int GetComponentCount()
		{
			return Components.Length;
		}

		public IMTBComponent GetComponent(int index)
		{
			return Components[index];
		}

		/// <summary>
		/// There is no hardware to talk to: a command is taken, and SendRead answers with it.
		/// </summary>
		public bool Send(string command)
		{
			return true;
		}

		public bool SendRead(string command, out string answer)
		{
			answer = command;
			return true;
		}
	}
}
