// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): lamps, the
// fluorescence lamp, the fluorescence LEDs with their controller and shutter, and the beam
// combiner. The real server and its API assembly control a device and cannot be had here.
using System;
using System.Collections;
using System.Threading;

namespace ZENLELIO.MTB.Api
{
	/// <summary>
	/// A lamp whose position is its intensity. Each switch it lacks is refused.
	/// </summary>
	internal class MTBLamp : MTBContinual, IMTBLamp
	{
		private MTBOnOff m_3200K;
		private MTBOnOff m_OnOff = MTBOnOff.MTBOnOffOn;
		private MTBOnOff m_Remote = MTBOnOff.MTBOnOffOn;
		private bool m_Active = true;

		internal MTBLamp(string id, string name, string lightPathLocation, MTBUnits units, double max, double position)
			: base(id, name, MTBMotorization.MTBMotorizationMotorized, units, 0, max, position, max / 1000, max / 200)
		{
			LightPathLocation = lightPathLocation;
		}

		public string LightPathLocation { get; private set; }
		public bool Has3200K { get; internal set; }
		public bool HasOnOff { get; internal set; }
		public bool HasRemote { get; internal set; }

		public bool IsActive { get { return m_Active; } }

		internal void SetActive(bool active)
		{
			if (active == m_Active)
				return;
			m_Active = active;
			Raise<MTBLampEventSink>(s => s.ActiveChanged(active));
		}

		private Exception Lacks(bool has, string what)
		{
			return has ? null : new InvalidOperationException(Name + " has no " + what + ".");
		}

		public MTBOnOff Get3200K() { return m_3200K; }
		public MTBOnOff GetOnOff() { return m_OnOff; }
		public MTBOnOff GetRemote() { return m_Remote; }

		public void Set3200K(MTBOnOff value, MTBCmdSetModes mode)
		{
			Set3200K(null, value, mode);
		}

		public void Set3200K(string clientID, MTBOnOff value, MTBCmdSetModes mode)
		{
			if (Accept(clientID, mode, Lacks(Has3200K, "3200K switch")))
				Run(() =>
				{
					m_3200K = value;
					Raise<MTBLampEventSink>(s => s.Lamp3200KChanged(value));
				});
		}

		public void SetOnOff(MTBOnOff value, MTBCmdSetModes mode)
		{
			SetOnOff(null, value, mode);
		}

		public void SetOnOff(string clientID, MTBOnOff value, MTBCmdSetModes mode)
		{
			if (Accept(clientID, mode, Lacks(HasOnOff, "on/off switch")))
				Run(() =>
				{
					m_OnOff = value;
					Raise<MTBLampEventSink>(s => s.OnOffChanged(value));
				});
		}

		public void SetRemote(MTBOnOff value)
		{
			SetRemote(null, value);
		}

		public void SetRemote(string clientID, MTBOnOff value)
		{
			CheckLock(clientID);
			Exception error = Lacks(HasRemote, "remote switch");
			if (error != null)
				throw error;
			m_Remote = value;
			Raise<MTBLampEventSink>(s => s.RemoteChanged(value));
		}
	}

	/// <summary>
	/// A fluorescence lamp whose position is set by a mirror with two stored levels. The lamp
	/// was lit when the server started: it warms up for a while, and its hours grow from then.
	/// </summary>
	internal class MTBFluorescenceLamp : MTBContinual, IMTBFluorescenceLamp
	{
		private static readonly TimeSpan WarmUp = TimeSpan.FromSeconds(3);
		private readonly DateTime m_Lit = DateTime.UtcNow;
		private readonly double m_Hours;
		private readonly double[] m_LevelPosition;
		private int m_Level = 1;
		private readonly Timer m_WarmUpTimer;
		private bool m_WarmingUp;

		internal MTBFluorescenceLamp(string id, string name, MTBUnits units, double level1, double level2, double hours)
			: base(id, name, MTBMotorization.MTBMotorizationMotorized, units, 0, 100, level1, 0.1, 0.5)
		{
			m_LevelPosition = new double[] { level1, level2 };
			m_Hours = hours;
			m_WarmUpTimer = new Timer(state =>
			{
				m_WarmingUp = false;
				Raise<MTBFluorescenceLampEventSink>(s => s.WarmingUpChanged(false));
			});
			Light();
		}

		/// <summary>
		/// Lights the lamp: it warms up, and the end of the warm-up is told to the sinks when the
		/// time has passed.
		/// </summary>
		private void Light()
		{
			m_WarmingUp = true;
			m_WarmUpTimer.Change(WarmUp, Timeout.InfiniteTimeSpan);
		}

		public double GetLampHours()
		{
			return Math.Round(m_Hours + (DateTime.UtcNow - m_Lit).TotalHours, 4);
		}

		public bool IsWarmingUp()
		{
			return m_WarmingUp;
		}

		public int GetLevel() { return m_Level; }

		private Exception Level(int level)
		{
			return level == 1 || level == 2 ? null : OutOfRange(level, 1, 2);
		}

		public double GetLevelPosition(string unit, int level)
		{
			Exception error = Level(level);
			if (error != null)
				throw error;
			return Units.FromBase(m_LevelPosition[level - 1], unit);
		}

		public void SetLevel(int level, MTBCmdSetModes mode)
		{
			SetLevel(null, level, mode);
		}

		public void SetLevel(string clientID, int level, MTBCmdSetModes mode)
		{
			if (Accept(clientID, mode, Level(level)))
				Run(() =>
				{
					MoveTo(m_LevelPosition[level - 1]);
					m_Level = level;
					Raise<MTBFluorescenceLampEventSink>(s => s.LevelChanged(level));
				});
		}

		public void SetLevelPosition(double position, string unit, int level, MTBCmdSetModes mode)
		{
			SetLevelPosition(null, position, unit, level, mode);
		}

		/// <summary>
		/// The mirror follows at once when the level is the current one.
		/// </summary>
		public void SetLevelPosition(string clientID, double position, string unit, int level, MTBCmdSetModes mode)
		{
			double target;
			Exception error = Target(position, unit, MTBCmdSetModes.MTBCmdSetMode_None, out target);
			if (Accept(clientID, mode, Level(level) ?? error))
				Run(() =>
				{
					m_LevelPosition[level - 1] = target;
					Raise<MTBFluorescenceLampEventSink>(s => s.LevelPositionChanged(Units.Table(target), level));
					if (level == m_Level)
						MoveTo(target);
				});
		}
	}

	/// <summary>
	/// A fluorescence LED: a lamp with a wavelength, an excitation filter, a trigger channel
	/// (0 is off) and a pulse duration in µs.
	/// </summary>
	internal class MTBFluorescenceLED : MTBLamp, IMTBFluorescenceLED
	{
		private readonly string m_FilterName;
		private readonly short m_FilterLow;
		private readonly short m_FilterHigh;
		private byte m_TriggerChannel;
		private uint m_PulseDuration = 1000;

		internal MTBFluorescenceLED(string id, string name, MTBUnits units, short wavelength, string filterName, short filterLow, short filterHigh)
			: base(id, name, "RL", units, 100, 0)
		{
			Wavelength = wavelength;
			m_FilterName = filterName;
			m_FilterLow = filterLow;
			m_FilterHigh = filterHigh;
			HasOnOff = true;
		}

		public short Wavelength { get; private set; }

		public void GetExcitationFilter(out string name, out short lowerWavelength, out short upperWavelength)
		{
			name = m_FilterName;
			lowerWavelength = m_FilterLow;
			upperWavelength = m_FilterHigh;
		}

		public byte GetTriggerChannel() { return m_TriggerChannel; }

		public void SetTriggerChannel(byte channel)
		{
			CheckLock(null);
			if (channel > 8)
				throw OutOfRange(channel, 0, 8);
			m_TriggerChannel = channel;
			Raise<MTBFluorescenceLEDEventSink>(s => s.TriggerChannelChanged(channel));
		}

		public uint GetPulseDuration() { return m_PulseDuration; }

		public void SetPulseDuration(uint duration)
		{
			SetPulseDuration(null, duration);
		}

		public void SetPulseDuration(string clientID, uint duration)
		{
			CheckLock(clientID);
			if (duration < 1 || duration > 1000000)
				throw OutOfRange(duration, 1, 1000000);
			m_PulseDuration = duration;
			Raise<MTBFluorescenceLEDEventSink>(s => s.PulseDurationChanged(duration));
		}
	}

	/// <summary>
	/// Drives its LEDs: the operation and trigger mode, a buffer of brightness and duration
	/// entries with a pointer, and which trigger lines are inverted. While the controller uses
	/// external light, its LEDs are not active.
	/// </summary>
	internal class MTBFluorescenceLEDControl : MTBComponent, IMTBFluorescenceLEDControl
	{
		private const int MaxEntries = 255;
		private readonly MTBFluorescenceLED[] m_LEDs;
		private readonly double[][] m_Brightness = new double[MaxEntries][];
		private readonly uint[][] m_Duration = new uint[MaxEntries][];
		private MTBFluorescenceLEDOperationMode m_OperationMode = MTBFluorescenceLEDOperationMode.mtbFLLightOpModeLEDLight;
		private MTBFluorescenceLEDTriggerMode m_TriggerMode;
		private byte m_Pointer;
		private byte[] m_InvertIn = new byte[8];
		private byte[] m_InvertOut = new byte[8];

		internal MTBFluorescenceLEDControl(string id, string name, params MTBFluorescenceLED[] leds) : base(id, name, MTBMotorization.MTBMotorizationMotorized)
		{
			m_LEDs = leds;
		}

		public int NumberOfLEDs { get { return m_LEDs.Length; } }
		public IMTBFluorescenceLED[] LED { get { return m_LEDs; } }

		private MTBUnits Units { get { return m_LEDs[0].Units; } }

		#region Operation mode

		public void GetOperationMode(out MTBFluorescenceLEDOperationMode operationMode, out MTBFluorescenceLEDTriggerMode triggerMode)
		{
			operationMode = m_OperationMode;
			triggerMode = m_TriggerMode;
		}

		public void SetOperationMode(MTBFluorescenceLEDOperationMode operationMode, MTBFluorescenceLEDTriggerMode triggerMode, MTBCmdSetModes mode)
		{
			SetOperationMode(null, operationMode, triggerMode, mode);
		}

		/// <summary>
		/// The controller reports that it is changing, then the new mode. Changing is a state it
		/// passes through, not one to ask for.
		/// </summary>
		public void SetOperationMode(string clientID, MTBFluorescenceLEDOperationMode operationMode, MTBFluorescenceLEDTriggerMode triggerMode, MTBCmdSetModes mode)
		{
			bool valid = operationMode != MTBFluorescenceLEDOperationMode.mtbFLLightOpModeChanging
				&& Enum.IsDefined(typeof(MTBFluorescenceLEDOperationMode), operationMode) && Enum.IsDefined(typeof(MTBFluorescenceLEDTriggerMode), triggerMode);
			if (!Accept(clientID, mode, valid ? null : new ArgumentException("Operation mode " + operationMode + " with " + triggerMode + " cannot be set.")))
				return;
			Run(() =>
			{
				Raise<MTBFluorescenceLEDControlEventSink>(s => s.OperationModeChanged(MTBFluorescenceLEDOperationMode.mtbFLLightOpModeChanging, m_TriggerMode));
				m_OperationMode = operationMode;
				m_TriggerMode = triggerMode;
				Raise<MTBFluorescenceLEDControlEventSink>(s => s.OperationModeChanged(operationMode, triggerMode));
				foreach (MTBFluorescenceLED led in m_LEDs)
					led.SetActive(operationMode != MTBFluorescenceLEDOperationMode.mtbFLLightOpModeExtLight);
			});
		}

		#endregion

		#region Trigger buffer

		/// <summary>
		/// An entry never set reads as brightness 0 for 0 ms. The buffer is read up to the first
		/// entry whose durations add up to 0.
		/// </summary>
		public void GetTriggerBufferEntry(byte entry, out double[] brightness, string unit, out uint[] duration)
		{
			brightness = new double[m_LEDs.Length];
			duration = new uint[] { 0 };
			if (entry < MaxEntries && m_Brightness[entry] != null)
			{
				for (int i = 0; i < brightness.Length; i++)
					brightness[i] = Units.FromBase(m_Brightness[entry][i], unit);
				duration = (uint[])m_Duration[entry].Clone();
			}
		}

		public void SetTriggerBufferEntry(byte entry, double[] brightness, string unit, uint[] duration)
		{
			CheckLock(null);
			if (entry >= MaxEntries)
				throw OutOfRange(entry, 0, MaxEntries - 1);
			if (brightness.Length != m_LEDs.Length)
				throw new ArgumentException("An entry needs a brightness for each of the " + m_LEDs.Length + " LEDs.");
			double[] values = new double[brightness.Length];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = Units.ToBase(brightness[i], unit);
				if (values[i] < m_LEDs[i].Min || values[i] > m_LEDs[i].Max)
					throw OutOfRange(brightness[i], m_LEDs[i].GetMinPosition(unit), m_LEDs[i].GetMaxPosition(unit));
			}
			m_Brightness[entry] = values;
			m_Duration[entry] = (uint[])duration.Clone();
			Hashtable table = new Hashtable();
			for (int u = 0; u < Units.Count; u++)
				table[Units.Name(u)] = Array.ConvertAll(values, v => Units.FromBase(v, Units.Name(u)));
			uint[] told = (uint[])duration.Clone();
			Raise<MTBFluorescenceLEDControlEventSink>(s => s.TriggerBufferEntryChanged(entry, table, told));
		}

		public byte GetTriggerBufferPointer() { return m_Pointer; }

		public void SetTriggerBufferPointer(byte entry)
		{
			CheckLock(null);
			if (entry >= MaxEntries)
				throw OutOfRange(entry, 0, MaxEntries - 1);
			m_Pointer = entry;
		}

		#endregion

		#region Inverted trigger lines

		public void GetInvertTriggerSignal(out byte[] triggerIn, out byte[] triggerOut)
		{
			triggerIn = (byte[])m_InvertIn.Clone();
			triggerOut = (byte[])m_InvertOut.Clone();
		}

		/// <summary>
		/// One flag per line, 8 in and 8 out; 1 inverts the line.
		/// </summary>
		public void SetInvertTriggerSignal(byte[] triggerIn, byte[] triggerOut)
		{
			CheckLock(null);
			if (triggerIn.Length != 8 || triggerOut.Length != 8 || Array.Exists(triggerIn, b => b > 1) || Array.Exists(triggerOut, b => b > 1))
				throw new ArgumentException("Give 8 flags of 0 or 1 for the inputs and for the outputs.");
			m_InvertIn = (byte[])triggerIn.Clone();
			m_InvertOut = (byte[])triggerOut.Clone();
			byte[] told = (byte[])m_InvertIn.Clone(), toldOut = (byte[])m_InvertOut.Clone();
			Raise<MTBFluorescenceLEDControlEventSink>(s => s.InvertTriggerSignalChanged(told, toldOut));
		}

		#endregion
	}

	internal class MTBFluorescenceLEDShutter : MTBShutter, IMTBFluorescenceLEDShutter
	{
		internal MTBFluorescenceLEDShutter(string id, string name) : base(id, name)
		{
		}
	}

	/// <summary>
	/// Joins the light of two LEDs; its wavelength is the edge of its dichroic mirror.
	/// </summary>
	internal class MTBBeamCombiner : MTBComponent, IMTBBeamCombiner
	{
		internal MTBBeamCombiner(string id, string name, short wavelength) : base(id, name, MTBMotorization.NotSupported)
		{
			Wavelength = wavelength;
		}

		public short Wavelength { get; private set; }
	}
}
