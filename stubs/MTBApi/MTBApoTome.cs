// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): the ApoTome with
// its focus and phase servos, and the coupled zoom with its two zoom servos. The real server and
// its API assembly control a device and cannot be had here.
using System;
using System.Collections.Generic;

namespace ZENLELIO.MTB.Api
{
	/// <summary>
	/// A servo of the ApoTome: a list of positions it steps through on each trigger, with a
	/// pointer to the next one, and (for the phase) a wobble between two positions.
	/// </summary>
	internal class MTBApoTomeServo : MTBServo, IMTBApoTomeServo
	{
		private readonly List<double> m_Positions = new List<double>();
		private int m_Pointer;
		private int m_WobbleSpeed;
		private double m_WobbleMin;
		private double m_WobbleMax;

		internal MTBApoTomeServo(string id, string name, MTBUnits units, double max, MTBUnits speedUnits, double maxSpeed, int maxEntries)
			: base(id, name, MTBMotorization.MTBMotorizationMotorized, units, 0, max, 0, max / 1000, max / 200, speedUnits, maxSpeed / 100, maxSpeed)
		{
			MaxTriggerPositionListEntries = maxEntries;
			m_WobbleMax = max;
		}

		internal MTBApoTome ApoTome { get; set; }

		public int MaxTriggerPositionListEntries { get; private set; }

		public double[] GetTriggerPositionList(string unit)
		{
			return m_Positions.ConvertAll(v => Units.FromBase(v, unit)).ToArray();
		}

		public int GetTriggerPositionListPointer() { return m_Pointer; }

		public void SetTriggerPositionList(double[] positions, string unit)
		{
			SetTriggerPositionList(null, positions, unit);
		}

		/// <summary>
		/// The pointer goes back to the first position.
		/// </summary>
		public void SetTriggerPositionList(string clientID, double[] positions, string unit)
		{
			ApoTome.CheckLock(clientID);
			if (positions.Length > MaxTriggerPositionListEntries)
				throw new ArgumentException("The list holds at most " + MaxTriggerPositionListEntries + " positions.");
			List<double> values = new List<double>();
			foreach (double position in positions)
			{
				double v = Units.ToBase(position, unit);
				if (v < Min || v > Max)
					throw OutOfRange(position, GetMinPosition(unit), GetMaxPosition(unit));
				values.Add(v);
			}
			m_Positions.Clear();
			m_Positions.AddRange(values);
			m_Pointer = 0;
			Raise<MTBApoTomeServoEventSink>(s => s.TriggerPositionListChanged());
			Raise<MTBApoTomeServoEventSink>(s => s.TriggerPositionListPointerChanged(0));
		}

		/// <summary>
		/// Goes to the position the pointer stands on, and points to the next, round to the first.
		/// </summary>
		internal void Step()
		{
			if (m_Positions.Count == 0)
				return;
			EndMove();
			Run(() => MoveTo(m_Positions[m_Pointer]));
			m_Pointer = (m_Pointer + 1) % m_Positions.Count;
			int pointer = m_Pointer;
			Raise<MTBApoTomeServoEventSink>(s => s.TriggerPositionListPointerChanged(pointer));
		}

		/// <summary>
		/// The positions are in the servo's first unit.
		/// </summary>
		public void GetPhaseWobble(out int speed, out double minPosition, out double maxPosition)
		{
			speed = m_WobbleSpeed;
			minPosition = m_WobbleMin;
			maxPosition = m_WobbleMax;
		}

		public void SetPhaseWobble(int speed, double minPosition, double maxPosition)
		{
			SetPhaseWobble(null, speed, minPosition, maxPosition);
		}

		public void SetPhaseWobble(string clientID, int speed, double minPosition, double maxPosition)
		{
			ApoTome.CheckLock(clientID);
			if (speed < 0)
				throw OutOfRange(speed, 0, int.MaxValue);
			if (minPosition < Min || maxPosition > Max || minPosition > maxPosition)
				throw new ArgumentException("The wobble needs " + Min + " <= minimum <= maximum <= " + Max + ".");
			m_WobbleSpeed = speed;
			m_WobbleMin = minPosition;
			m_WobbleMax = maxPosition;
			Raise<MTBApoTomePhaseEventSink>(s => s.PhaseWobbleChanged(speed, minPosition, maxPosition));
		}
	}

	/// <summary>
	/// The ApoTome: its grid, its hardware trigger input, and a software trigger that steps both
	/// servos to the next position of their lists.
	/// </summary>
	internal class MTBApoTome : MTBComponent, IMTBApoTome
	{
		private readonly MTBApoTomeServo m_Focus;
		private readonly MTBApoTomeServo m_Phase;
		private int m_Port = 1;
		private MTBApoTomeHWTriggerCondition m_Condition;

		internal MTBApoTome(string id, string name, double grid, MTBApoTomeServo focus, MTBApoTomeServo phase)
			: base(id, name, MTBMotorization.MTBMotorizationMotorized)
		{
			Grid = grid;
			m_Focus = focus;
			m_Phase = phase;
			focus.ApoTome = this;
			phase.ApoTome = this;
		}

		public IMTBApoTomeServo Focus { get { return m_Focus; } }
		public IMTBApoTomeServo Phase { get { return m_Phase; } }
		public MTBApoTomeOperationState OperationState { get { return MTBApoTomeOperationState.Outside; } }
		public bool HasGridRecognition { get { return true; } }
		public double Grid { get; private set; }
		public bool HasTrigger { get { return true; } }

		public void GetHWTriggerProperties(out int port, out MTBApoTomeHWTriggerCondition condition)
		{
			port = m_Port;
			condition = m_Condition;
		}

		public void SetHWTriggerProperties(int port, MTBApoTomeHWTriggerCondition condition)
		{
			SetHWTriggerProperties(null, port, condition);
		}

		public void SetHWTriggerProperties(string clientID, int port, MTBApoTomeHWTriggerCondition condition)
		{
			CheckLock(clientID);
			if (port < 1 || port > 4)
				throw OutOfRange(port, 1, 4);
			m_Port = port;
			m_Condition = condition;
		}

		public void SWTrigger()
		{
			SWTrigger(null);
		}

		public void SWTrigger(string clientID)
		{
			CheckLock(clientID);
			m_Focus.Step();
			m_Phase.Step();
		}
	}

	/// <summary>
	/// A zoom of a coupled zoom. While the zooms are coupled, the other zoom follows to the
	/// same share of its range.
	/// </summary>
	internal class MTBZoom : MTBServo, IMTBCoupledZoomZoom
	{
		private bool m_Following;

		internal MTBZoom(string id, string name, MTBUnits units, double min, double max, double position, MTBUnits speedUnits, double maxSpeed)
			: base(id, name, MTBMotorization.MTBMotorizationMotorized, units, min, max, position, 0.001, 0.005, speedUnits, maxSpeed / 100, maxSpeed)
		{
		}

		internal MTBCoupledZoom Coupling { get; set; }
		internal MTBZoom Partner { get; set; }

		protected override void OnPositionChanged(double position)
		{
			if (m_Following || Coupling.GetZoomCoupling() == MTBOnOff.MTBOnOffOff)
				return;
			double share = (position - Min) / (Max - Min);
			Partner.m_Following = true;
			try
			{
				Partner.EndMove();
				Partner.ChangePosition(Partner.Min + share * (Partner.Max - Partner.Min));
			}
			finally
			{
				Partner.m_Following = false;
			}
		}
	}

	internal class MTBCoupledZoom : MTBComponent, IMTBCoupledZoom
	{
		private readonly MTBZoom m_Observation;
		private readonly MTBZoom m_Illumination;
		private MTBOnOff m_Coupling;

		internal MTBCoupledZoom(string id, string name, MTBZoom observation, MTBZoom illumination)
			: base(id, name, MTBMotorization.MTBMotorizationMotorized)
		{
			m_Observation = observation;
			m_Illumination = illumination;
			observation.Coupling = this;
			illumination.Coupling = this;
			observation.Partner = illumination;
			illumination.Partner = observation;
		}

		public IMTBCoupledZoomZoom ObservationZoom { get { return m_Observation; } }
		public IMTBCoupledZoomZoom IlluminationZoom { get { return m_Illumination; } }

		public MTBOnOff GetZoomCoupling() { return m_Coupling; }

		public bool SetZoomCoupling(MTBOnOff value, MTBCmdSetModes mode)
		{
			return SetZoomCoupling(null, value, mode);
		}

		/// <summary>
		/// Coupling brings the illumination zoom to the observation zoom's share of its range.
		/// </summary>
		public bool SetZoomCoupling(string clientID, MTBOnOff value, MTBCmdSetModes mode)
		{
			bool valid = Enum.IsDefined(typeof(MTBOnOff), value);
			if (!Accept(clientID, mode, valid ? null : new ArgumentException("Coupling " + value + " is neither on nor off.")))
				return false;
			Run(() =>
			{
				m_Coupling = value;
				Raise<MTBCoupledZoomEventSink>(s => s.ZoomCouplingChanged(value));
				if (value == MTBOnOff.MTBOnOffOn)
					m_Observation.MoveTo(m_Observation.Position);
			});
			return true;
		}
	}
}
