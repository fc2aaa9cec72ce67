// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): the spinning disk
// of a confocal unit, whose position is its rotation speed. The real server and its API assembly
// control a device and cannot be had here.
using System;

namespace ZENLELIO.MTB.Api
{
	/// <summary>
	/// The disk scans the field 12 times a turn, so one scan takes 5000 / rpm ms. Setting a speed
	/// starts the disk; stopping keeps the speed for the next start.
	/// </summary>
	internal class MTBCSUSpinningDisk : MTBContinual, IMTBCSUSpinningDisk
	{
		private MTBOnOff m_Rotation = MTBOnOff.MTBOnOffOn;

		internal MTBCSUSpinningDisk(string id, string name, MTBUnits units, double min, double max, double speed)
			: base(id, name, MTBMotorization.MTBMotorizationMotorized, units, min, max, speed, 1, 5)
		{
		}

		public MTBOnOff GetDiskRotationOnOff() { return m_Rotation; }

		private void Rotate(MTBOnOff rotation)
		{
			if (rotation == m_Rotation)
				return;
			m_Rotation = rotation;
			Raise<MTBCSUSpinningDiskEventSink>(s => s.DiskRotationOnOffChanged(rotation));
		}

		protected override void OnPositionChanged(double position)
		{
			Rotate(MTBOnOff.MTBOnOffOn);
		}

		public void AdjustSpeedToExposureTime(double exposureTimeMs, MTBCmdSetModes mode)
		{
			AdjustSpeedToExposureTime(null, exposureTimeMs, mode);
		}

		/// <summary>
		/// The fastest speed at which the exposure lasts a whole number of scans.
		/// </summary>
		public void AdjustSpeedToExposureTime(string clientID, double exposureTimeMs, MTBCmdSetModes mode)
		{
			double scans = Math.Floor(exposureTimeMs * Max / 5000);
			double speed = scans * 5000 / exposureTimeMs;
			bool possible = scans >= 1 && speed >= Min;
			if (Accept(clientID, mode, possible ? null : new ArgumentException("An exposure of " + exposureTimeMs + " ms is shorter than one scan at the highest speed.")))
				Run(() => MoveTo(speed));
		}

		public void SetDiskRotationOff(MTBCmdSetModes mode)
		{
			SetDiskRotationOff(null, mode);
		}

		public void SetDiskRotationOff(string clientID, MTBCmdSetModes mode)
		{
			if (Accept(clientID, mode, null))
				Run(() => Rotate(MTBOnOff.MTBOnOffOff));
		}
	}
}
