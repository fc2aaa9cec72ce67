// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): the configured
// microscope, the stand-in's whole configuration. The IDs are those the test bench knows. The
// real server and its API assembly control a device and cannot be had here.
namespace ZENLELIO.MTB.Api
{
	internal static class MTBConfiguration
	{
		internal static MTBDevice[] Devices()
		{
			return new MTBDevice[]
			{
				new MTBDevice("Stand", "2.1.0", "2026-03-02", "3842000123",
					new MTBObjectiveChanger("MTBObjectiveChanger", "Objective changer",
						new MTBObjective(5, 0.15, MTBObjectiveImmersionTypes.Air, 13.6),
						new MTBObjective(10, 0.3, MTBObjectiveImmersionTypes.Air, 5.2),
						new MTBObjective(20, 0.5, MTBObjectiveImmersionTypes.Air, 2.0),
						new MTBObjective(40, 0.75, MTBObjectiveImmersionTypes.Air, 0.71),
						new MTBObjective(63, 1.4, MTBObjectiveImmersionTypes.Oil, 0.19),
						new MTBObjective(100, 1.3, MTBObjectiveImmersionTypes.Oil, 0.2)),
					new MTBReflectorChanger("MTBReflectorChanger", "Reflector changer",
						new MTBReflector("Empty"),
						new MTBReflector("DAPI", new MTBReflectorWavelengthArea(335, 383, 395, 420, 470)),
						new MTBReflector("GFP", new MTBReflectorWavelengthArea(450, 490, 495, 500, 550)),
						new MTBReflector("DsRed", new MTBReflectorWavelengthArea(538, 562, 570, 570, 640)),
						new MTBReflector("DAPI/GFP", new MTBReflectorWavelengthArea(335, 383, 395, 420, 470),
							new MTBReflectorWavelengthArea(450, 490, 495, 500, 550))),
					new MTBShutter("MTBRLShutter", "RL shutter"),
					new MTBFocusStabilizer("MTBFocusStabilizer", "Focus stabilizer"))
			};
		}
	}
}
