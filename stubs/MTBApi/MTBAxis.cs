// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): axes, their
// trigger, and the stage that moves two of them. The real server and its API assembly control a
// device and cannot be had here.
using System;
using System.Collections.Generic;

namespace ZENLELIO.MTB.Api
{
	/// <summary>
	/// An axis. Its measurement position is its position less the measurement origin; its
	/// enabled software limits narrow the range that commands and moves may reach.
	/// </summary>
	internal class MTBAxis : MTBDrive, IMTBAxis
	{
		private readonly double m_StepWidth;
		private readonly MTBSetting m_ContinualSpeed;
		private readonly double[] m_SWLimit;
		private readonly bool[] m_SWLimitEnabled = new bool[2];
		private MTBLimits m_SWLimitReached;
		private double m_MeasurementOrigin;
		private MTBCalibrationModes m_CalibrationMode;
		private MTBLoadWorkPosition m_LoadWork = MTBLoadWorkPosition.MTBLW_WORK;
		private double m_WorkPosition;
		private MTBAxisTrigger m_Trigger;

		internal MTBAxis(string id, string name, MTBUnits units, double min, double max, double position, double typicalDeviation, double maxDeviation,
			MTBUnits speedUnits, double minSpeed, double maxSpeed, double stepWidth, MTBSetting continualSpeed)
			: base(id, name, MTBMotorization.MTBMotorizationMotorized, units, min, max, position, typicalDeviation, maxDeviation, speedUnits, minSpeed, maxSpeed)
		{
			m_StepWidth = stepWidth;
			m_ContinualSpeed = continualSpeed;
			m_SWLimit = new double[] { min, max };
		}

		internal MTBSetting ContinualStartSpeed { get; set; }
		internal MTBSetting ContinualAcceleration { get; set; }
		public MTBCalibrationModes CalibrationModes { get; internal set; }
		public bool HasLoadWork { get; internal set; }
		public MTBHasLimit HasSWLimit { get; internal set; }
		public MTBOnOff ClosedLoop { get { return MTBOnOff.MTBOnOffOn; } }

		public IMTBAxisTrigger Trigger
		{
			get { return m_Trigger; }
			internal set
			{
				m_Trigger = (MTBAxisTrigger)value;
				m_Trigger.Axis = this;
			}
		}

		public double StepWidth(string unit) { return Units.Span(m_StepWidth, unit); }

		#region Range and software limits

		internal override double LowerEnd { get { return m_SWLimitEnabled[0] ? m_SWLimit[0] : Min; } }
		internal override double UpperEnd { get { return m_SWLimitEnabled[1] ? m_SWLimit[1] : Max; } }

		public bool IsSWLimitEnabled(bool upper) { return m_SWLimitEnabled[upper ? 1 : 0]; }
		public double GetSWLimit(bool upper, string unit) { return Units.FromBase(m_SWLimit[upper ? 1 : 0], unit); }

		public void SetSWLimit(bool upper, double value, string unit)
		{
			SetSWLimit(null, upper, value, unit);
		}

		/// <summary>
		/// A limit lies inside the range, and the lower one below the upper one.
		/// </summary>
		public void SetSWLimit(string clientID, bool upper, double value, string unit)
		{
			CheckLock(clientID);
			double v = Units.ToBase(value, unit);
			double min = upper ? m_SWLimit[0] : Min;
			double max = upper ? Max : m_SWLimit[1];
			if (v < min || v > max)
				throw OutOfRange(value, Units.FromBase(min, unit), Units.FromBase(max, unit));
			m_SWLimit[upper ? 1 : 0] = v;
			Raise<MTBAxisEventSink>(s => s.SWLimitChanged(upper, Units.Table(v)));
		}

		public void EnableSWLimit(bool upper, bool enable)
		{
			EnableSWLimit(null, upper, enable);
		}

		public void EnableSWLimit(string clientID, bool upper, bool enable)
		{
			CheckLock(clientID);
			m_SWLimitEnabled[upper ? 1 : 0] = enable;
			Raise<MTBAxisEventSink>(s => s.SWLimitEnabled(upper, enable));
		}

		/// <summary>
		/// Tells when the position reaches or leaves an enabled software limit, and how the
		/// measurement position follows it.
		/// </summary>
		protected override void OnPositionChanged(double position)
		{
			MTBLimits reached = MTBLimits.MTBL_NONE;
			if (m_SWLimitEnabled[1] && position >= m_SWLimit[1])
				reached = MTBLimits.MTBL_UP;
			else if (m_SWLimitEnabled[0] && position <= m_SWLimit[0])
				reached = MTBLimits.MTBL_LW;
			if (reached != m_SWLimitReached)
			{
				MTBLimits left = m_SWLimitReached;
				m_SWLimitReached = reached;
				if (left != MTBLimits.MTBL_NONE)
					Raise<MTBAxisEventSink>(s => s.SWLimitReached(false, left));
				if (reached != MTBLimits.MTBL_NONE)
					Raise<MTBAxisEventSink>(s => s.SWLimitReached(true, reached));
			}
			MeasurementChanged(position);
		}

		#endregion

		#region Measurement

		public double GetMeasurementOrigin(string unit) { return Units.FromBase(m_MeasurementOrigin, unit); }
		public double GetMeasurementPosition(string unit) { return Units.FromBase(Position - m_MeasurementOrigin, unit); }

		public void SetMeasurementOrigin(double value, string unit)
		{
			SetMeasurementOrigin(null, value, unit);
		}

		public void SetMeasurementOrigin(string clientID, double value, string unit)
		{
			CheckLock(clientID);
			m_MeasurementOrigin = Units.ToBase(value, unit);
			Raise<MTBAxisEventSink>(s => s.MeasurementOriginChanged(Units.Table(m_MeasurementOrigin)));
			MeasurementChanged(Position);
		}

		public void SetMeasurementPosition(double value, string unit)
		{
			SetMeasurementPosition(null, value, unit);
		}

		/// <summary>
		/// Moves the origin so that the current position measures the value given.
		/// </summary>
		public void SetMeasurementPosition(string clientID, double value, string unit)
		{
			CheckLock(clientID);
			SetMeasurementOrigin(clientID, Units.FromBase(Position - Units.ToBase(value, unit), unit), unit);
		}

		protected virtual void MeasurementChanged(double position)
		{
			Raise<MTBAxisEventSink>(s => s.MeasurementPositionChanged(Units.Table(position - m_MeasurementOrigin)));
		}

		internal double MeasurementPosition { get { return Position - m_MeasurementOrigin; } }

		#endregion

		#region Continual speed, start speed and acceleration

		public int GetContinualSpeedUnitCount() { return m_ContinualSpeed.Units.Count; }
		public string GetContinualSpeedUnit(int index) { return m_ContinualSpeed.Units.Name(index); }
		public double GetContinualSpeed(string unit) { return m_ContinualSpeed.Get(m_ContinualSpeed.Value, unit); }
		public double GetMinContinualSpeed(string unit) { return m_ContinualSpeed.Get(m_ContinualSpeed.Min, unit); }
		public double GetMaxContinualSpeed(string unit) { return m_ContinualSpeed.Get(m_ContinualSpeed.Max, unit); }

		public void SetContinualSpeed(double speed, string unit)
		{
			SetContinualSpeed(null, speed, unit);
		}

		public void SetContinualSpeed(string clientID, double speed, string unit)
		{
			CheckLock(clientID);
			m_ContinualSpeed.Set(speed, unit);
			Raise<MTBContinualSpeedEventSink>(s => s.ContinualSpeedChanged(m_ContinualSpeed.Units.Table(m_ContinualSpeed.Value)));
		}

		public bool HasContinualStartSpeed { get { return ContinualStartSpeed != null; } }
		public int GetContinualStartSpeedUnitCount() { return ContinualStartSpeed.Units.Count; }
		public string GetContinualStartSpeedUnit(int index) { return ContinualStartSpeed.Units.Name(index); }
		public double GetContinualStartSpeed(string unit) { return ContinualStartSpeed.Get(ContinualStartSpeed.Value, unit); }
		public double GetMinContinualStartSpeed(string unit) { return ContinualStartSpeed.Get(ContinualStartSpeed.Min, unit); }
		public double GetMaxContinualStartSpeed(string unit) { return ContinualStartSpeed.Get(ContinualStartSpeed.Max, unit); }

		public void SetContinualStartSpeed(double speed, string unit)
		{
			SetContinualStartSpeed(null, speed, unit);
		}

		public void SetContinualStartSpeed(string clientID, double speed, string unit)
		{
			CheckLock(clientID);
			ContinualStartSpeed.Set(speed, unit);
			Raise<MTBContinualSpeedEventSink>(s => s.ContinualStartSpeedChanged(ContinualStartSpeed.Units.Table(ContinualStartSpeed.Value)));
		}

		public bool HasContinualAcceleration { get { return ContinualAcceleration != null; } }
		public int GetContinualAccelerationUnitCount() { return ContinualAcceleration.Units.Count; }
		public string GetContinualAccelerationUnit(int index) { return ContinualAcceleration.Units.Name(index); }
		public double GetContinualAcceleration(string unit) { return ContinualAcceleration.Get(ContinualAcceleration.Value, unit); }
		public double GetMinContinualAcceleration(string unit) { return ContinualAcceleration.Get(ContinualAcceleration.Min, unit); }
		public double GetMaxContinualAcceleration(string unit) { return ContinualAcceleration.Get(ContinualAcceleration.Max, unit); }

		public void SetContinualAcceleration(double acceleration, string unit)
		{
			SetContinualAcceleration(null, acceleration, unit);
		}

		public void SetContinualAcceleration(string clientID, double acceleration, string unit)
		{
			CheckLock(clientID);
			ContinualAcceleration.Set(acceleration, unit);
			Raise<MTBContinualSpeedEventSink>(s => s.ContinualAccelerationChanged(ContinualAcceleration.Units.Table(ContinualAcceleration.Value)));
		}

		#endregion

		#region Calibration, load and work

		public MTBCalibrationModes CalibrationMode { get { return m_CalibrationMode; } }

		public void Calibrate(MTBCalibrationModes mode, MTBCmdSetModes cmdMode)
		{
			Calibrate(null, mode, cmdMode);
		}

		/// <summary>
		/// Calibrating on a limit drives the axis there; on the current position it stays.
		/// </summary>
		public void Calibrate(string clientID, MTBCalibrationModes mode, MTBCmdSetModes cmdMode)
		{
			bool offered = mode != MTBCalibrationModes.MTBC_NONE && (CalibrationModes & mode) == mode
				&& (mode == MTBCalibrationModes.MTBC_CURRENT || mode == MTBCalibrationModes.MTBC_LOWER || mode == MTBCalibrationModes.MTBC_UPPER);
			if (!Accept(clientID, cmdMode, offered ? null : new ArgumentException("Calibration mode " + mode + " is not offered.")))
				return;
			EndMove();
			Run(() =>
			{
				if (mode == MTBCalibrationModes.MTBC_LOWER)
					MoveTo(Min);
				else if (mode == MTBCalibrationModes.MTBC_UPPER)
					MoveTo(Max);
				m_CalibrationMode = mode;
				Raise<MTBAxisEventSink>(s => s.CalibrationChanged(mode));
			});
		}

		public MTBLoadWorkPosition GetLoadWork() { return m_LoadWork; }

		public void SetLoadWork(MTBLoadWorkPosition position, MTBCmdSetModes mode)
		{
			SetLoadWork(null, position, mode);
		}

		/// <summary>
		/// The load position is the lower end of the range; work returns to where the axis was
		/// before it went to load.
		/// </summary>
		public void SetLoadWork(string clientID, MTBLoadWorkPosition position, MTBCmdSetModes mode)
		{
			if (!Accept(clientID, mode, HasLoadWork ? null : new InvalidOperationException(Name + " has no load position.")))
				return;
			EndMove();
			Run(() =>
			{
				if (position != m_LoadWork)
				{
					if (position == MTBLoadWorkPosition.MTBLW_LOAD)
					{
						m_WorkPosition = Position;
						MoveTo(Min);
					}
					else
						MoveTo(m_WorkPosition);
					m_LoadWork = position;
				}
				Raise<MTBAxisEventSink>(s => s.LoadWorkChanged(position));
			});
		}

		#endregion
	}

	/// <summary>
	/// The trigger of an axis: its mode, a list of positions with a pointer to the next one, and
	/// a definition of equal steps with the number of the current step. Commands take the
	/// axis's lock.
	/// </summary>
	internal class MTBAxisTrigger : MTBEventSource, IMTBAxisTrigger
	{
		private readonly List<double> m_Positions = new List<double>();
		private MTBAxisTriggerMode m_Mode;
		private int m_Pointer;
		private bool m_HasSteps;
		private double m_StepStart;
		private double m_StepSize;
		private int m_Steps;
		private int m_StepNumber;

		internal MTBAxisTrigger(MTBAxisTriggerMode availableModes, int maxLength)
		{
			AvailableTriggerModes = availableModes;
			MaxTriggerPositionListLength = maxLength;
		}

		internal MTBAxis Axis { get; set; }
		public MTBAxisTriggerMode AvailableTriggerModes { get; private set; }
		public int MaxTriggerPositionListLength { get; private set; }

		public MTBAxisTriggerMode GetTriggerMode() { return m_Mode; }

		public void SetTriggerMode(MTBAxisTriggerMode mode, MTBCmdSetModes cmdMode)
		{
			SetTriggerMode(null, mode, cmdMode);
		}

		public void SetTriggerMode(string clientID, MTBAxisTriggerMode mode, MTBCmdSetModes cmdMode)
		{
			bool available = mode == MTBAxisTriggerMode.MTBATM_OFF || (AvailableTriggerModes & mode) == mode;
			if (!Axis.Accept(clientID, cmdMode, available ? null : new ArgumentException("Trigger mode " + mode + " is not available.")))
				return;
			m_Mode = mode;
			Raise<MTBAxisTriggerEventSink>(s => s.AxisTriggerModeChanged(mode));
		}

		private double InRange(double value, string unit)
		{
			double v = Axis.Units.ToBase(value, unit);
			if (v < Axis.Min || v > Axis.Max)
				throw MTBObject.OutOfRange(value, Axis.GetMinPosition(unit), Axis.GetMaxPosition(unit));
			return v;
		}

		#region Position list

		public int TriggerPositionListLength { get { return m_Positions.Count; } }
		public int GetTriggerPositionListPointer() { return m_Pointer; }

		public void SetTriggerPositionListPointer(int index)
		{
			SetTriggerPositionListPointer(null, index);
		}

		/// <summary>
		/// The pointer stands on an entry, or just past the last one.
		/// </summary>
		public void SetTriggerPositionListPointer(string clientID, int index)
		{
			Axis.CheckLock(clientID);
			if (index < 0 || index > m_Positions.Count)
				throw MTBObject.OutOfRange(index, 0, m_Positions.Count);
			m_Pointer = index;
		}

		public double GetTriggerPositionListEntry(int index, string unit)
		{
			return Axis.Units.FromBase(m_Positions[index], unit);
		}

		public void SetTriggerPositionListEntry(byte index, double value, string unit)
		{
			SetTriggerPositionListEntry(null, index, value, unit);
		}

		/// <summary>
		/// Replaces an entry, or adds one just past the last.
		/// </summary>
		public void SetTriggerPositionListEntry(string clientID, byte index, double value, string unit)
		{
			Axis.CheckLock(clientID);
			double v = InRange(value, unit);
			int last = Math.Min(m_Positions.Count, MaxTriggerPositionListLength - 1);
			if (index > last)
				throw MTBObject.OutOfRange(index, 0, last);
			if (index < m_Positions.Count)
				m_Positions[index] = v;
			else
				m_Positions.Add(v);
		}

		public double[] GetTriggerPositionList(string unit)
		{
			return m_Positions.ConvertAll(v => Axis.Units.FromBase(v, unit)).ToArray();
		}

		public void SetTriggerPositionList(double[] values, string unit)
		{
			SetTriggerPositionList(null, values, unit);
		}

		public void SetTriggerPositionList(string clientID, double[] values, string unit)
		{
			Axis.CheckLock(clientID);
			if (values.Length > MaxTriggerPositionListLength)
				throw new ArgumentException("The list holds at most " + MaxTriggerPositionListLength + " positions.");
			List<double> positions = new List<double>();
			foreach (double value in values)
				positions.Add(InRange(value, unit));
			m_Positions.Clear();
			m_Positions.AddRange(positions);
			m_Pointer = 0;
		}

		public void ClearTriggerPositionList()
		{
			ClearTriggerPositionList(null);
		}

		public void ClearTriggerPositionList(string clientID)
		{
			Axis.CheckLock(clientID);
			m_Positions.Clear();
			m_Pointer = 0;
		}

		#endregion

		#region Steps

		/// <summary>
		/// False while no step definition was set.
		/// </summary>
		public bool GetTriggerStepDefinition(out double startPos, out double stepSize, string unit, out int numOfSteps)
		{
			startPos = Axis.Units.FromBase(m_StepStart, unit);
			stepSize = Axis.Units.FromBase(m_StepSize, unit);
			numOfSteps = m_Steps;
			return m_HasSteps;
		}

		public void SetTriggerStepDefinition(double startPos, double stepSize, string unit, int numOfSteps)
		{
			SetTriggerStepDefinition(null, startPos, stepSize, unit, numOfSteps);
		}

		/// <summary>
		/// Every step lies inside the axis's range.
		/// </summary>
		public void SetTriggerStepDefinition(string clientID, double startPos, double stepSize, string unit, int numOfSteps)
		{
			Axis.CheckLock(clientID);
			if (numOfSteps < 1)
				throw MTBObject.OutOfRange(numOfSteps, 1, int.MaxValue);
			double start = InRange(startPos, unit);
			InRange(startPos + (numOfSteps - 1) * stepSize, unit);
			m_StepStart = start;
			m_StepSize = Axis.Units.ToBase(stepSize, unit);
			m_Steps = numOfSteps;
			m_StepNumber = 0;
			m_HasSteps = true;
		}

		public int GetTriggerStepNumber() { return m_StepNumber; }

		public void SetTriggerStepNumber(int stepNumber)
		{
			SetTriggerStepNumber(null, stepNumber);
		}

		public void SetTriggerStepNumber(string clientID, int stepNumber)
		{
			Axis.CheckLock(clientID);
			if (stepNumber < 0 || stepNumber > m_Steps)
				throw MTBObject.OutOfRange(stepNumber, 0, m_Steps);
			m_StepNumber = stepNumber;
		}

		#endregion
	}

	/// <summary>
	/// An axis of a stage, which tells its stage when its measurement position changes.
	/// </summary>
	internal class MTBStageAxis : MTBAxis, IMTBStageAxis
	{
		internal MTBStageAxis(string id, string name, MTBUnits units, double min, double max, double position, double typicalDeviation, double maxDeviation,
			MTBUnits speedUnits, double minSpeed, double maxSpeed, double stepWidth, MTBSetting continualSpeed)
			: base(id, name, units, min, max, position, typicalDeviation, maxDeviation, speedUnits, minSpeed, maxSpeed, stepWidth, continualSpeed)
		{
		}

		internal MTBStage Stage { get; set; }

		protected override void MeasurementChanged(double position)
		{
			base.MeasurementChanged(position);
			if (Stage != null)
				Stage.MeasurementChanged();
		}
	}

	/// <summary>
	/// Moves its X and Y axes together. Both take the same units, so one unit serves both.
	/// </summary>
	internal class MTBStage : MTBComponent, IMTBStage
	{
		private readonly MTBStageAxis m_X;
		private readonly MTBStageAxis m_Y;

		internal MTBStage(string id, string name, MTBStageAxis x, MTBStageAxis y) : base(id, name, MTBMotorization.MTBMotorizationMotorized)
		{
			m_X = x;
			m_Y = y;
			x.Stage = this;
			y.Stage = this;
		}

		public IMTBStageAxis XAxis { get { return m_X; } }
		public IMTBStageAxis YAxis { get { return m_Y; } }

		public void GetPosition(out double x, out double y, string unit)
		{
			x = m_X.GetPosition(unit);
			y = m_Y.GetPosition(unit);
		}

		public void SetPosition(double x, double y, string unit, MTBCmdSetModes mode)
		{
			SetPosition(null, x, y, unit, mode);
		}

		/// <summary>
		/// Both targets are checked before either axis moves.
		/// </summary>
		public void SetPosition(string clientID, double x, double y, string unit, MTBCmdSetModes mode)
		{
			double tx, ty;
			Exception errorX = m_X.Target(x, unit, mode, out tx);
			Exception errorY = m_Y.Target(y, unit, mode, out ty);
			if (!Accept(clientID, mode, errorX ?? errorY))
				return;
			m_X.EndMove();
			m_Y.EndMove();
			Run(() =>
			{
				m_X.Run(() => m_X.MoveTo(tx));
				m_Y.Run(() => m_Y.MoveTo(ty));
				Settled();
			});
		}

		public void Move(double xSpeed, double ySpeed, string unit)
		{
			Move(null, xSpeed, ySpeed, unit);
		}

		public void Move(string clientID, double xSpeed, double ySpeed, string unit)
		{
			CheckLock(clientID);
			m_X.StartMove(xSpeed, unit);
			m_Y.StartMove(ySpeed, unit);
		}

		public void Stop()
		{
			Stop(null);
		}

		public void Stop(string clientID)
		{
			CheckLock(clientID);
			m_X.EndMove();
			m_Y.EndMove();
			Settled();
		}

		private void Settled()
		{
			double x = m_X.Position;
			double y = m_Y.Position;
			Raise<MTBStageEventSink>(s => s.PositionSettled(m_X.Units.Table(x), m_Y.Units.Table(y)));
		}

		/// <summary>
		/// The distance between the measurement origin and the position, over both axes.
		/// </summary>
		public double GetMeasurementDistance(string unit)
		{
			return m_X.Units.FromBase(Distance, unit);
		}

		private double Distance
		{
			get { return Math.Sqrt(m_X.MeasurementPosition * m_X.MeasurementPosition + m_Y.MeasurementPosition * m_Y.MeasurementPosition); }
		}

		internal void MeasurementChanged()
		{
			double distance = Distance;
			Raise<MTBStageEventSink>(s => s.MeasurementDistanceChanged(m_X.Units.Table(distance)));
		}
	}
}
