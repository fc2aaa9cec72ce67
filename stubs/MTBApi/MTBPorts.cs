// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): the eyepiece and
// the camera ports, whose totals follow the objective in use. The real server and its API
// assembly control a device and cannot be had here.
using System;

namespace ZENLELIO.MTB.Api
{
	/// <summary>
	/// A port with its own magnification; the total is that times the objective's.
	/// </summary>
	internal class MTBMagnificationPort : MTBComponent, IMTBMagnificationPort
	{
		internal MTBMagnificationPort(string id, string name, double magnification, MTBObjectiveChanger objectives)
			: base(id, name, MTBMotorization.NotSupported)
		{
			Magnification = magnification;
			Objectives = objectives;
			objectives.Ports.Add(this);
		}

		protected MTBObjectiveChanger Objectives { get; private set; }

		public double Magnification { get; private set; }

		public double TotalMagnification
		{
			get { return Math.Round(Magnification * Objective.Magnification, 3); }
		}

		protected MTBObjective Objective { get { return (MTBObjective)Objectives.CurrentElement; } }

		/// <summary>
		/// Tells the sinks the totals that follow from the objective now in use.
		/// </summary>
		internal virtual void ObjectiveChanged()
		{
			double total = TotalMagnification;
			Raise<MTBMagnificationPortEventSink>(s => s.TotalMagnificationChanged(total));
		}
	}

	/// <summary>
	/// The eyepiece: its field number (mm) over the objective's magnification gives the field of
	/// view in the specimen, and the depth of field adds to the wave-optical term the range the
	/// eye (resolving 0.34 mm) cannot tell apart.
	/// </summary>
	internal class MTBEyepiece : MTBMagnificationPort, IMTBEyepiece
	{
		internal MTBEyepiece(string id, string name, double magnification, double fieldOfView, MTBObjectiveChanger objectives)
			: base(id, name, magnification, objectives)
		{
			FieldOfView = fieldOfView;
		}

		public double FieldOfView { get; private set; }

		public double TotalFieldOfView
		{
			get { return Math.Round(FieldOfView / Objective.Magnification, 3); }
		}

		/// <summary>
		/// In µm, for green light (0.55 µm).
		/// </summary>
		public double DepthOfField
		{
			get
			{
				double n = Objective.Immersion == MTBObjectiveImmersionTypes.Oil ? 1.518 : 1.0;
				double na = Objective.NumericalAperture;
				return Math.Round(0.55 * n / (na * na) + 340 * n / (TotalMagnification * na), 3);
			}
		}

		internal override void ObjectiveChanged()
		{
			base.ObjectiveChanged();
			double field = TotalFieldOfView, depth = DepthOfField;
			Raise<MTBEyepieceEventSink>(s => s.TotalFieldOfViewChanged(field));
			Raise<MTBEyepieceEventSink>(s => s.DepthOfFieldChanged(depth));
		}
	}

	internal class MTBCameraAdapter : MTBMagnificationPort, IMTBCameraAdapter
	{
		internal MTBCameraAdapter(string id, string name, double magnification, string cameraID, MTBObjectiveChanger objectives)
			: base(id, name, magnification, objectives)
		{
			CameraID = cameraID;
		}

		public string CameraID { get; private set; }
	}

	/// <summary>
	/// A camera port with the focal length (mm) of its optics.
	/// </summary>
	internal class MTBDigiport : MTBCameraAdapter, IMTBDigiport
	{
		internal MTBDigiport(string id, string name, double magnification, string cameraID, double focalLength, MTBObjectiveChanger objectives)
			: base(id, name, magnification, cameraID, objectives)
		{
			FocalLength = focalLength;
		}

		public double FocalLength { get; private set; }
	}
}
