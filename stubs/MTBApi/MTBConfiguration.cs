// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): the configured
// microscope, the stand-in's whole configuration. The IDs are those the test bench knows. The
// real server and its API assembly control a device and cannot be had here.
namespace ZENLELIO.MTB.Api
{
	internal static class MTBConfiguration
	{
		private static readonly MTBUnits Micrometres = new MTBUnits(new[] { "\u00b5m", "mm" }, new[] { 1, 0.001 });
		private static readonly MTBUnits MicrometresPerSecond = new MTBUnits(new[] { "\u00b5m/s", "mm/s" }, new[] { 1, 0.001 });
		private static readonly MTBUnits Percent = new MTBUnits(new[] { "%" }, new[] { 1.0 });
		private static readonly MTBUnits Celsius = new MTBUnits(new[] { "\u00b0C", "\u00b0F" }, new[] { 1, 1.8 }, new[] { 0, 32.0 });
		private static readonly MTBUnits MicrometresPerSecondSquared = new MTBUnits(new[] { "\u00b5m/s\u00b2", "mm/s\u00b2" }, new[] { 1, 0.001 });

		/// <summary>
		/// The focus drive, with every feature an axis can have.
		/// </summary>
		private static MTBAxis Focus()
		{
			return new MTBAxis("MTBFocus", "Focus", Micrometres, 0, 10000, 5000, 0.05, 0.2, MicrometresPerSecond, 0.1, 2000, 0.025,
				new MTBSetting(MicrometresPerSecond, 1, 5000, 1000))
			{
				ContinualStartSpeed = new MTBSetting(MicrometresPerSecond, 10, 500, 100),
				ContinualAcceleration = new MTBSetting(MicrometresPerSecondSquared, 100, 10000, 2000),
				CalibrationModes = MTBCalibrationModes.MTBC_CURRENT | MTBCalibrationModes.MTBC_LOWER | MTBCalibrationModes.MTBC_UPPER,
				HasLoadWork = true,
				HasSWLimit = MTBHasLimit.MTBL_LW | MTBHasLimit.MTBL_UP,
				Trigger = new MTBAxisTrigger(MTBAxisTriggerMode.MTBATM_IN | MTBAxisTriggerMode.MTBATM_OUT | MTBAxisTriggerMode.MTBATM_OUTW, 16)
			};
		}

		private static MTBStageAxis StageAxis(string id, string name, double max)
		{
			return new MTBStageAxis(id, name, Micrometres, 0, max, max / 2, 0.1, 0.5, MicrometresPerSecond, 1, 10000, 0.1,
				new MTBSetting(MicrometresPerSecond, 1, 10000, 5000));
		}

		/// <summary>
		/// A stage's axes, the zooms of the coupled zoom and the LEDs of their controller are
		/// components of the device too. The humidity sensor is not connected.
		/// </summary>
		internal static MTBDevice[] Devices()
		{
			MTBStageAxis stageX = StageAxis("MTBStageAxisX", "Stage X", 100000);
			MTBStageAxis stageY = StageAxis("MTBStageAxisY", "Stage Y", 75000);
			MTBFluorescenceLED led1 = new MTBFluorescenceLED("MTBLED1", "LED 1", Percent, 385, "Ex 385/30", 370, 400);
			MTBFluorescenceLED led2 = new MTBFluorescenceLED("MTBLED2", "LED 2", Percent, 470, "Ex 470/40", 450, 490);
			MTBFluorescenceLED led3 = new MTBFluorescenceLED("MTBLED3", "LED 3", Percent, 555, "Ex 555/30", 540, 570);
			MTBFluorescenceLED led4 = new MTBFluorescenceLED("MTBLED4", "LED 4", Percent, 625, "Ex 625/30", 610, 640);
			MTBZoom observation = new MTBZoom("MTBZoom", "Observation zoom", new MTBUnits(new[] { "x" }, new[] { 1.0 }), 0.5, 4, 1, new MTBUnits(new[] { "x/s" }, new[] { 1.0 }), 1);
			MTBZoom illumination = new MTBZoom("MTBLightZoom", "Illumination zoom", new MTBUnits(new[] { "x" }, new[] { 1.0 }), 0.5, 4, 1, new MTBUnits(new[] { "x/s" }, new[] { 1.0 }), 1);
			MTBObjectiveChanger objectives = new MTBObjectiveChanger("MTBObjectiveChanger", "Objective changer",
				new MTBObjective(5, 0.15, MTBObjectiveImmersionTypes.Air, 13.6),
				new MTBObjective(10, 0.3, MTBObjectiveImmersionTypes.Air, 5.2),
				new MTBObjective(20, 0.5, MTBObjectiveImmersionTypes.Air, 2.0),
				new MTBObjective(40, 0.75, MTBObjectiveImmersionTypes.Air, 0.71),
				new MTBObjective(63, 1.4, MTBObjectiveImmersionTypes.Oil, 0.19),
				new MTBObjective(100, 1.3, MTBObjectiveImmersionTypes.Oil, 0.2));
			MTBUnits degrees = new MTBUnits(new[] { "\u00b0", "%" }, new[] { 1, 100.0 / 360 });
			return new MTBDevice[]
			{
				new MTBDevice("Stand", "2.1.0", "2026-03-02", "3842000123",
					new MTBMicroscopeManager("MTBMicroscopeManager", "Microscope manager", "Snap", "Live", "Light", "Save"),
					Focus(),
					new MTBStage("MTBStage", "Stage", stageX, stageY),
					stageX,
					stageY,
					new MTBLamp("MTBTLHalogenLamp", "TL halogen lamp", "TL", new MTBUnits(new[] { "%", "V" }, new[] { 1, 0.12 }), 100, 30)
					{
						Has3200K = true,
						HasOnOff = true,
						HasRemote = true
					},
					new MTBFluorescenceLamp("MTBFluoLamp", "Fluorescence lamp", Percent, 100, 50, 1234.5),
					new MTBServo("MTBTLFieldStop", "TL field stop", MTBMotorization.MTBMotorizationMotorized,
						new MTBUnits(new[] { "%", "mm" }, new[] { 1, 0.25 }), 0, 100, 50, 0.5, 1,
						new MTBUnits(new[] { "%/s", "mm/s" }, new[] { 1, 0.25 }), 1, 50),
					objectives,
					new MTBReflectorChanger("MTBReflectorChanger", "Reflector changer",
						new MTBReflector("Empty"),
						new MTBReflector("DAPI", new MTBReflectorWavelengthArea(335, 383, 395, 420, 470)),
						new MTBReflector("GFP", new MTBReflectorWavelengthArea(450, 490, 495, 500, 550)),
						new MTBReflector("DsRed", new MTBReflectorWavelengthArea(538, 562, 570, 570, 640)),
						new MTBReflector("DAPI/GFP", new MTBReflectorWavelengthArea(335, 383, 395, 420, 470),
							new MTBReflectorWavelengthArea(450, 490, 495, 500, 550))),
					new MTBShutter("MTBRLShutter", "RL shutter"),
					new MTBEyepiece("MTBEyePiece", "Eyepiece", 10, 23, objectives),
					new MTBCameraAdapter("MTBCameraAdapter", "Camera adapter", 0.63, "CAM-0451", objectives),
					new MTBDigiport("MTBCameraPort", "Camera port", 1, "CAM-0452", 160, objectives),
					new MTBFocusStabilizer("MTBFocusStabilizer", "Focus stabilizer"),
					new MTBApoTome("MTBRLApoTome", "ApoTome", 35,
						new MTBApoTomeServo("MTBApoTomeFocus", "ApoTome focus", Micrometres, 1000, MicrometresPerSecond, 500, 8),
						new MTBApoTomeServo("MTBApoTomePhase", "ApoTome phase", degrees, 360, new MTBUnits(new[] { "\u00b0/s", "%/s" }, new[] { 1, 100.0 / 360 }), 720, 8)),
					new MTBCoupledZoom("MTBCoupledZoom", "Coupled zoom", observation, illumination),
					observation,
					illumination,
					new MTBCSUSpinningDisk("MTBCSUDiskSpeed", "CSU disk speed", new MTBUnits(new[] { "rpm", "Hz" }, new[] { 1, 1.0 / 60 }), 1500, 5000, 3000)),
				new MTBDevice("LED", "1.4.2", "2025-11-20", "3842100456",
					new MTBFluorescenceLEDControl("MTBFLLEDController", "FL LED controller", led1, led2, led3, led4),
					led1,
					led2,
					led3,
					led4,
					new MTBFluorescenceLEDShutter("MTBFLLEDShutter", "FL LED shutter"),
					new MTBBeamCombiner("MTBFLLEDCombiner12", "Beam combiner", 505)),
				new MTBDevice("Incubation", "3.0.1", "2024-06-11", "3842200789",
					new MTBIncubationChannel("MTBIncubationTemperatureChannel1", "Temperature", Celsius, 20, 45, 37),
					new MTBIncubationCO2Channel("MTBIncubationCO2Channel", "CO2", new MTBUnits(new[] { "%", "ppm" }, new[] { 1, 10000.0 }), 20, 5),
					new MTBIncubationCirculatorChannel("MTBIncubationTemperatureChannel2", "Circulator", Celsius, 10, 50, 37),
					new MTBIncubationSensor("MTBIncubationHumiditySensor", "Humidity", MTBMotorization.MTBMotorizationManual, Percent, 0, 100, 0, false))
			};
		}
	}
}
