// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): components with
// a continual position (axes, servos, lamps, ...) and their units. A value is kept in the first
// unit of its list; every other unit is a fixed multiple of it. The real server and its API
// assembly control a device and cannot be had here.
using System;
using System.Collections;
using System.Threading;

namespace ZENLELIO.MTB.Api
{
	/// <summary>
	/// The units of one quantity: a value in unit i is the value in the first unit times
	/// scales[i], plus offsets[i] where a unit has its zero elsewhere (as °F has).
	/// </summary>
	internal class MTBUnits
	{
		private readonly string[] m_Names;
		private readonly double[] m_Scales;
		private readonly double[] m_Offsets;

		internal MTBUnits(string[] names, double[] scales, double[] offsets = null)
		{
			m_Names = names;
			m_Scales = scales;
			m_Offsets = offsets ?? new double[names.Length];
		}

		internal int Count { get { return m_Names.Length; } }

		internal string Name(int index)
		{
			return m_Names[index];
		}

		private int Index(string unit)
		{
			int index = Array.IndexOf(m_Names, unit);
			if (index < 0)
				throw new ArgumentException("Unknown unit \"" + unit + "\".");
			return index;
		}

		internal double ToBase(double value, string unit)
		{
			int i = Index(unit);
			return (value - m_Offsets[i]) / m_Scales[i];
		}

		internal double FromBase(double value, string unit)
		{
			int i = Index(unit);
			return value * m_Scales[i] + m_Offsets[i];
		}

		/// <summary>
		/// A difference, such as a deviation, in the unit: without the unit's offset.
		/// </summary>
		internal double Span(double value, string unit)
		{
			return value * m_Scales[Index(unit)];
		}

		/// <summary>
		/// The value in every unit, as the events carry it.
		/// </summary>
		internal Hashtable Table(double value)
		{
			Hashtable table = new Hashtable();
			for (int i = 0; i < m_Names.Length; i++)
				table[m_Names[i]] = value * m_Scales[i] + m_Offsets[i];
			return table;
		}
	}

	/// <summary>
	/// A value with its units and range that is set without moving anything, such as a speed.
	/// </summary>
	internal class MTBSetting
	{
		internal MTBSetting(MTBUnits units, double min, double max, double value)
		{
			Units = units;
			Min = min;
			Max = max;
			Value = value;
		}

		internal MTBUnits Units { get; private set; }
		internal double Min { get; private set; }
		internal double Max { get; private set; }
		internal double Value { get; private set; }

		internal double Get(double value, string unit)
		{
			return Units.FromBase(value, unit);
		}

		/// <summary>
		/// Takes the new value, or throws when the unit is unknown or the value outside the range.
		/// </summary>
		internal void Set(double value, string unit)
		{
			double v = Units.ToBase(value, unit);
			if (v < Min || v > Max)
				throw new ArgumentException("The value " + value + " is outside the range " + Get(Min, unit) + ".." + Get(Max, unit) + ".");
			Value = v;
		}
	}

	internal class MTBContinual : MTBComponent, IMTBContinual
	{
		private readonly double m_TypicalDeviation;
		private readonly double m_MaxDeviation;
		private double m_Position;
		private MTBLimits m_HWLimit;

		internal MTBContinual(string id, string name, MTBMotorization motorization, MTBUnits units, double min, double max, double position, double typicalDeviation, double maxDeviation)
			: base(id, name, motorization)
		{
			Units = units;
			Min = min;
			Max = max;
			m_Position = position;
			m_TypicalDeviation = typicalDeviation;
			m_MaxDeviation = maxDeviation;
			m_HWLimit = Limit(position);
		}

		internal MTBUnits Units { get; private set; }
		internal double Min { get; private set; }
		internal double Max { get; private set; }

		/// <summary>
		/// The position now, in the first unit.
		/// </summary>
		internal double Position
		{
			get
			{
				Update();
				return m_Position;
			}
		}

		/// <summary>
		/// The range a command may go to; an axis narrows it by its enabled software limits.
		/// </summary>
		internal virtual double LowerEnd { get { return Min; } }
		internal virtual double UpperEnd { get { return Max; } }

		public int GetPositionUnitCount() { return Units.Count; }
		public string GetPositionUnit(int index) { return Units.Name(index); }
		public double GetPosition(string unit) { return Units.FromBase(Position, unit); }
		public double GetMinPosition(string unit) { return Units.FromBase(Min, unit); }
		public double GetMaxPosition(string unit) { return Units.FromBase(Max, unit); }
		public double MaxDeviation(string unit) { return Units.Span(m_MaxDeviation, unit); }
		public double TypicalDeviation(string unit) { return Units.Span(m_TypicalDeviation, unit); }

		/// <summary>
		/// A forward (increasing) move ends on the limit switch that the API calls MTBL_LW, a
		/// backward one on MTBL_UP; the panels block the button of that direction.
		/// </summary>
		public MTBLimits IsOnHWLimit
		{
			get
			{
				Update();
				return m_HWLimit;
			}
		}

		private MTBLimits Limit(double position)
		{
			if (position >= Max)
				return MTBLimits.MTBL_LW;
			if (position <= Min)
				return MTBLimits.MTBL_UP;
			return MTBLimits.MTBL_NONE;
		}

		public void SetPosition(double position, string unit, MTBCmdSetModes mode)
		{
			SetPosition(null, position, unit, mode);
		}

		public void SetPosition(string clientID, double position, string unit, MTBCmdSetModes mode)
		{
			double target;
			if (Accept(clientID, mode, Target(position, unit, mode, out target)))
			{
				EndMove();
				Run(() => MoveTo(target));
			}
		}

		/// <summary>
		/// The target of a command in the first unit, or the reason it cannot be reached.
		/// </summary>
		internal Exception Target(double position, string unit, MTBCmdSetModes mode, out double target)
		{
			target = m_Position;
			try
			{
				target = Units.ToBase(position, unit);
			}
			catch (ArgumentException e)
			{
				return e;
			}
			if ((mode & MTBCmdSetModes.MTBCmdSetMode_Relative) != 0)
				target += Position;
			if (target < LowerEnd || target > UpperEnd)
				return OutOfRange(Units.FromBase(target, unit), Units.FromBase(LowerEnd, unit), Units.FromBase(UpperEnd, unit));
			return null;
		}

		internal virtual void MoveTo(double target)
		{
			Raise<MTBContinualEventSink>(s => s.TargetPositionChanged(Units.Table(target)));
			ChangePosition(target);
			Raise<MTBContinualEventSink>(s => s.PositionSettled(Units.Table(target)));
		}

		/// <summary>
		/// Takes the new position, tells the sinks, and tells when a limit switch is reached or
		/// left.
		/// </summary>
		protected void ChangePosition(double position)
		{
			m_Position = position;
			Raise<MTBContinualEventSink>(s => s.PositionChanged(Units.Table(position)));
			MTBLimits limit = Limit(position);
			if (limit != m_HWLimit)
			{
				MTBLimits left = m_HWLimit;
				m_HWLimit = limit;
				if (left != MTBLimits.MTBL_NONE)
					Raise<MTBContinualEventSink>(s => s.HWLimitReached(false, left));
				if (limit != MTBLimits.MTBL_NONE)
					Raise<MTBContinualEventSink>(s => s.HWLimitReached(true, limit));
			}
			OnPositionChanged(position);
		}

		protected virtual void OnPositionChanged(double position)
		{
		}

		/// <summary>
		/// Brings a running move up to date; only a drive moves on its own.
		/// </summary>
		protected virtual void Update()
		{
		}

		internal virtual void EndMove()
		{
		}
	}

	/// <summary>
	/// A continual component that also moves at a speed until it is stopped or reaches the end of
	/// its range. The position of a running move follows from the time since it began, and is
	/// brought up to date whenever it is read or the move is stopped, and every Tick on the
	/// thread that started the move, where that thread has a synchronization context.
	/// </summary>
	internal class MTBDrive : MTBContinual
	{
		private static readonly TimeSpan Tick = TimeSpan.FromMilliseconds(100);
		private readonly MTBUnits m_SpeedUnits;
		private readonly double m_MinSpeed;
		private readonly double m_MaxSpeed;
		private bool m_Moving;
		private bool m_Updating;
		private DateTime m_MoveStart;
		private double m_MoveFrom;
		private double m_MoveSpeed;
		private Timer m_Ticker;

		internal MTBDrive(string id, string name, MTBMotorization motorization, MTBUnits units, double min, double max, double position, double typicalDeviation, double maxDeviation,
			MTBUnits speedUnits, double minSpeed, double maxSpeed)
			: base(id, name, motorization, units, min, max, position, typicalDeviation, maxDeviation)
		{
			m_SpeedUnits = speedUnits;
			m_MinSpeed = minSpeed;
			m_MaxSpeed = maxSpeed;
		}

		public int GetSpeedUnitCount() { return m_SpeedUnits.Count; }
		public string GetSpeedUnit(int index) { return m_SpeedUnits.Name(index); }
		public double GetMinMoveSpeed(string unit) { return m_SpeedUnits.FromBase(m_MinSpeed, unit); }
		public double GetMaxMoveSpeed(string unit) { return m_SpeedUnits.FromBase(m_MaxSpeed, unit); }

		public void Move(double speed, string unit)
		{
			Move(null, speed, unit);
		}

		/// <summary>
		/// The sign of the speed gives the direction; a speed of 0 stops.
		/// </summary>
		public void Move(string clientID, double speed, string unit)
		{
			CheckLock(clientID);
			StartMove(speed, unit);
		}

		/// <summary>
		/// A speed beyond the maximum moves at the maximum.
		/// </summary>
		internal void StartMove(double speed, string unit)
		{
			double v = Math.Max(-m_MaxSpeed, Math.Min(m_MaxSpeed, m_SpeedUnits.ToBase(speed, unit)));
			EndMove();
			if (v == 0)
				return;
			m_MoveFrom = Position;
			m_MoveSpeed = v;
			m_MoveStart = DateTime.UtcNow;
			m_Moving = true;
			SynchronizationContext context = SynchronizationContext.Current;
			if (context != null)
				m_Ticker = new Timer(state => context.Post(s => Update(), null), null, Tick, Tick);
			SetBusy(true);
			double end = v > 0 ? UpperEnd : LowerEnd;
			Raise<MTBContinualEventSink>(s => s.TargetPositionChanged(Units.Table(end)));
			Raise<MTBMoveEventSink>(s => s.MoveSpeedSettled());
		}

		public void Stop()
		{
			Stop(null);
		}

		public void Stop(string clientID)
		{
			CheckLock(clientID);
			EndMove();
		}

		/// <summary>
		/// Where the running move has got to by now, past the ends of the range included.
		/// </summary>
		private double Reached
		{
			get { return m_MoveFrom + m_MoveSpeed * (DateTime.UtcNow - m_MoveStart).TotalSeconds; }
		}

		/// <summary>
		/// Where the move has got to; at the end of the range it ends there.
		/// </summary>
		protected override void Update()
		{
			if (!m_Moving || m_Updating)
				return;
			m_Updating = true;
			try
			{
				double position = Reached;
				if (position >= UpperEnd || position <= LowerEnd)
					EndMove();
				else
					ChangePosition(position);
			}
			finally
			{
				m_Updating = false;
			}
		}

		internal override void EndMove()
		{
			if (!m_Moving)
				return;
			m_Moving = false;
			if (m_Ticker != null)
			{
				m_Ticker.Dispose();
				m_Ticker = null;
			}
			double position = Math.Max(LowerEnd, Math.Min(UpperEnd, Reached));
			ChangePosition(position);
			Raise<MTBContinualEventSink>(s => s.PositionSettled(Units.Table(position)));
			SetBusy(false);
		}
	}

	internal class MTBServo : MTBDrive, IMTBServo
	{
		internal MTBServo(string id, string name, MTBMotorization motorization, MTBUnits units, double min, double max, double position, double typicalDeviation, double maxDeviation,
			MTBUnits speedUnits, double minSpeed, double maxSpeed)
			: base(id, name, motorization, units, min, max, position, typicalDeviation, maxDeviation, speedUnits, minSpeed, maxSpeed)
		{
		}
	}
}
