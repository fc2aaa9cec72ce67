// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): changers and
// their elements. Positions are 1-based; element i stands at position i + 1. The real server and
// its API assembly control a device and cannot be had here.
using System;
using System.Collections.Generic;

namespace ZENLELIO.MTB.Api
{
	internal class MTBChangerElement : IMTBChangerElement
	{
		internal MTBChangerElement(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	internal class MTBObjective : MTBChangerElement, IMTBObjective
	{
		private readonly double m_Magnification;
		private readonly double m_NumericalAperture;
		private readonly double m_WorkingDistance;

		internal MTBObjective(double magnification, double numericalAperture, MTBObjectiveImmersionTypes immersion, double workingDistance)
			: base(magnification + "x/" + numericalAperture.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + (immersion == MTBObjectiveImmersionTypes.Oil ? " Oil" : ""))
		{
			m_Magnification = magnification;
			m_NumericalAperture = numericalAperture;
			Immersion = immersion;
			m_WorkingDistance = workingDistance;
		}

		internal MTBObjectiveImmersionTypes Immersion { get; private set; }
		internal double Magnification { get { return m_Magnification; } }
		internal double NumericalAperture { get { return m_NumericalAperture; } }

		public void GetInformations(out double magnification, out double numericalAperture, out MTBObjectiveImmersionTypes immersion, out MTBContrastTypes contrast, out double workingDistance, out MTBObjectiveFeatures features)
		{
			magnification = m_Magnification;
			numericalAperture = m_NumericalAperture;
			immersion = Immersion;
			contrast = MTBContrastTypes.BrightField;
			workingDistance = m_WorkingDistance;
			features = MTBObjectiveFeatures.None;
		}
	}

	/// <summary>
	/// One excitation band, beam splitter and emission band of a reflector, in nm.
	/// </summary>
	internal class MTBReflectorWavelengthArea : IMTBReflectorWavelengthArea
	{
		internal MTBReflectorWavelengthArea(short excitationLow, short excitationHigh, short beamSplitter, short emissionLow, short emissionHigh)
		{
			ExcitationLow = excitationLow;
			ExcitationHigh = excitationHigh;
			BeamSplitter = beamSplitter;
			EmissionLow = emissionLow;
			EmissionHigh = emissionHigh;
		}

		public short ExcitationLow { get; private set; }
		public short ExcitationHigh { get; private set; }
		public short BeamSplitter { get; private set; }
		public short EmissionLow { get; private set; }
		public short EmissionHigh { get; private set; }
	}

	internal class MTBReflector : MTBChangerElement, IMTBReflector
	{
		private readonly MTBReflectorWavelengthArea[] m_Areas;

		internal MTBReflector(string name, params MTBReflectorWavelengthArea[] areas) : base(name)
		{
			m_Areas = areas;
		}

		public int GetWavelengthAreaCount()
		{
			return m_Areas.Length;
		}

		public IMTBReflectorWavelengthArea GetWavelengthArea(int index)
		{
			return m_Areas[index];
		}
	}

	internal class MTBChanger : MTBComponent, IMTBChanger
	{
		private readonly MTBChangerElement[] m_Elements;
		private short m_Position = 1;

		internal MTBChanger(string id, string name, params MTBChangerElement[] elements)
			: base(id, name, MTBMotorization.MTBMotorizationMotorized)
		{
			m_Elements = elements;
		}

		public short Position { get { return m_Position; } }
		public short MinPosition { get { return 1; } }
		public short MaxPosition { get { return (short)m_Elements.Length; } }

		public int GetElementCount()
		{
			return m_Elements.Length;
		}

		public IMTBChangerElement GetElement(int index)
		{
			return m_Elements[index];
		}

		public void SetPosition(short position, MTBCmdSetModes mode)
		{
			SetPosition(null, position, mode);
		}

		public void SetPosition(string clientID, short position, MTBCmdSetModes mode)
		{
			int target = (mode & MTBCmdSetModes.MTBCmdSetMode_Relative) != 0 ? m_Position + position : position;
			if (Accept(clientID, mode, target < MinPosition || target > MaxPosition ? OutOfRange(target, MinPosition, MaxPosition) : null))
				Run(() => MoveTo((short)target));
		}

		protected virtual void MoveTo(short position)
		{
			Raise<MTBChangerEventSink>(s => s.TargetPositionChanged(position));
			m_Position = position;
			Raise<MTBChangerEventSink>(s => s.PositionChanged(position));
			Raise<MTBChangerEventSink>(s => s.PositionSettled(position));
		}

		internal MTBChangerElement CurrentElement { get { return m_Elements[m_Position - 1]; } }
	}

	/// <summary>
	/// The oil stop is active while an oil objective is in the light path. The ports that look
	/// through the objective are told when it changes.
	/// </summary>
	internal class MTBObjectiveChanger : MTBChanger, IMTBObjectiveChanger
	{
		internal MTBObjectiveChanger(string id, string name, params MTBObjective[] objectives) : base(id, name, objectives)
		{
		}

		internal List<MTBMagnificationPort> Ports { get; } = new List<MTBMagnificationPort>();

		public bool HasOilStop { get { return true; } }

		public bool OilStopActive { get { return ((MTBObjective)CurrentElement).Immersion == MTBObjectiveImmersionTypes.Oil; } }

		protected override void MoveTo(short position)
		{
			bool oilStop = OilStopActive;
			base.MoveTo(position);
			if (OilStopActive != oilStop)
				Raise<MTBObjectiveChangerEventSink>(s => s.OilStopChanged(!oilStop));
			foreach (MTBMagnificationPort port in Ports)
				port.ObjectiveChanged();
		}
	}

	internal class MTBReflectorChanger : MTBChanger, IMTBReflectorChanger
	{
		internal MTBReflectorChanger(string id, string name, params MTBReflector[] reflectors) : base(id, name, reflectors)
		{
		}
	}

	/// <summary>
	/// Position 1 is closed, 2 open. Expose opens the shutter and closes it again; with no
	/// hardware to wait for, the duration is only checked.
	/// </summary>
	internal class MTBShutter : MTBChanger, IMTBShutter
	{
		internal MTBShutter(string id, string name) : base(id, name, new MTBChangerElement("Closed"), new MTBChangerElement("Open"))
		{
		}

		public void Expose(int durationMs, MTBCmdSetModes mode)
		{
			Expose(null, durationMs, mode);
		}

		public void Expose(string clientID, int durationMs, MTBCmdSetModes mode)
		{
			if (Accept(clientID, mode, durationMs < 0 ? OutOfRange(durationMs, 0, int.MaxValue) : null))
				Run(() => { MoveTo(2); MoveTo(1); });
		}
	}
}
