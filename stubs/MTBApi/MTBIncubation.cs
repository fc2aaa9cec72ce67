// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): the sensors and
// channels of the incubation. The real server and its API assembly control a device and cannot be
// had here.
using System;

namespace ZENLELIO.MTB.Api
{
	/// <summary>
	/// A sensor whose position is the value it measures. A channel regulates it to the target
	/// value it was given, which the stand-in reaches at once; a sensor that is not connected
	/// reports itself unavailable.
	/// </summary>
	internal class MTBIncubationSensor : MTBContinual, IMTBIncubationSensor
	{
		private double m_Target;

		internal MTBIncubationSensor(string id, string name, MTBMotorization motorization, MTBUnits units, double min, double max, double value, bool available)
			: base(id, name, motorization, units, min, max, value, (max - min) / 1000, (max - min) / 200)
		{
			m_Target = value;
			SensorIsAvailable = available;
		}

		public bool SensorIsAvailable { get; private set; }

		public double GetTargetPosition(string unit)
		{
			return Units.FromBase(m_Target, unit);
		}

		internal override void MoveTo(double target)
		{
			m_Target = target;
			base.MoveTo(target);
			OnStateChanged();
		}

		/// <summary>
		/// Lets a channel tell what follows from its target and its switch.
		/// </summary>
		protected virtual void OnStateChanged()
		{
		}
	}

	internal class MTBIncubationChannel : MTBIncubationSensor, IMTBIncubationChannel
	{
		private MTBOnOff m_OnOff = MTBOnOff.MTBOnOffOn;

		internal MTBIncubationChannel(string id, string name, MTBUnits units, double min, double max, double value)
			: base(id, name, MTBMotorization.MTBMotorizationMotorized, units, min, max, value, true)
		{
		}

		public MTBOnOff GetOnOff() { return m_OnOff; }

		public void SetOnOff(MTBOnOff value, MTBCmdSetModes mode)
		{
			SetOnOff(null, value, mode);
		}

		public void SetOnOff(string clientID, MTBOnOff value, MTBCmdSetModes mode)
		{
			if (Accept(clientID, mode, null))
				Run(() =>
				{
					m_OnOff = value;
					Raise<MTBIncubationChannelEventSink>(s => s.OnOffChanged(value));
					OnStateChanged();
				});
		}
	}

	/// <summary>
	/// The CO2 supply keeps up with a low target easily; from 8 % on it runs near saturation. A
	/// channel that is off draws none.
	/// </summary>
	internal class MTBIncubationCO2Channel : MTBIncubationChannel, IMTBIncubationCO2Channel
	{
		private MTBSaturationType m_Saturation;

		internal MTBIncubationCO2Channel(string id, string name, MTBUnits units, double max, double value) : base(id, name, units, 0, max, value)
		{
			m_Saturation = Current;
		}

		public MTBSaturationType Saturation { get { return m_Saturation; } }

		private MTBSaturationType Current
		{
			get
			{
				if (GetOnOff() == MTBOnOff.MTBOnOffOff)
					return MTBSaturationType.MTBSaturationTypeNone;
				return GetTargetPosition(Units.Name(0)) >= 8 ? MTBSaturationType.MTBSaturationTypeHigh : MTBSaturationType.MTBSaturationTypeLow;
			}
		}

		protected override void OnStateChanged()
		{
			MTBSaturationType saturation = Current;
			if (saturation == m_Saturation)
				return;
			m_Saturation = saturation;
			Raise<MTBIncubationCO2ChannelEventSink>(s => s.SaturationChanged(saturation));
		}
	}

	/// <summary>
	/// A channel whose temperature a circulator holds: it runs while the channel is on.
	/// </summary>
	internal class MTBIncubationCirculatorChannel : MTBIncubationChannel, IMTBIncubationCirculatorChannel
	{
		internal MTBIncubationCirculatorChannel(string id, string name, MTBUnits units, double min, double max, double value) : base(id, name, units, min, max, value)
		{
		}

		public string Status { get { return GetOnOff() == MTBOnOff.MTBOnOffOn ? "Running" : "Stopped"; } }
		public string Error { get { return "None"; } }

		protected override void OnStateChanged()
		{
			string status = Status;
			Raise<MTBIncubationCirculatorChannelEventSink>(s => s.StatusChanged(status));
		}
	}
}
