// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): the enums that
// the two programs use, one member per value. The real server and its API assembly control a
// device and cannot be had here.
using System;

namespace ZENLELIO.MTB.Api
{
	public enum MTBMotorization { Undefined = 0, NotSupported = 1, MTBMotorizationManual = 2, Actors = 3,
								  MTBMotorizationMotorized = 4, MTBMotorizationAny = 5 }
	[Flags] public enum MTBCmdSetModes { MTBCmdSetMode_None = 0, MTBCmdSetMode_Sync = 1, MTBCmdSetMode_Relative = 2 }
	public enum MTBCmdSetModesFlags { eDefault = 0, eSynchron = (int)MTBCmdSetModes.MTBCmdSetMode_Sync }
	public enum MTBOnOff { MTBOnOffOff = 0, MTBOnOffOn = 1 }
	public enum MTBLimits { MTBL_NONE = 0, MTBL_LW = 1, MTBL_UP = 2, BOTH = 3 }
	[Flags] public enum MTBHasLimit { MTBL_LW = 1, MTBL_UP = 2 }
	[Flags] public enum MTBCalibrationModes { MTBC_NONE = 0, MTBC_CURRENT = 1, MTBC_LOWER = 2, MTBC_UPPER = 4 }
	[Flags] public enum MTBAxisTriggerMode { MTBATM_OFF = 0, MTBATM_IN = 1, MTBATM_OUT = 2, MTBATM_OUTW = 4 }
	public enum MTBLoadWorkPosition { MTBLW_LOAD = 1, MTBLW_WORK = 2 }
	[Flags] public enum MTBLightManagerModes { LM_Off = 0, LM_On = 1 }
	[Flags] public enum MTBContrastManagerModes { CM_Off = 1, CM_Calibration = 2, CM_On = 4 }
	[Flags] public enum MTBContrastManagerContrastMethods { MTBMF_BF = 0x1, MTBMF_DF = 0x2, MTBMF_PH = 0x4, MTBMF_DIC = 0x8,
														   MTBMF_FL = 0x200, MTBMF_CombineMethods = 0x4000 }
	public enum MTBApoTomeHWTriggerCondition { Rising = 0, Falling = 1 }
	public enum MTBFluorescenceLEDOperationMode { mtbFLLightOpModeChanging = 0, mtbFLLightOpModeLEDLight = 1,
												  mtbFLLightOpModeTrigBuf = 2, mtbFLLightOpModeExtLight = 3 }
	public enum MTBFluorescenceLEDTriggerMode { mtbFLLightTrigModeContinuous = 0, mtbFLLightTrigModePulsed = 1,
												mtbFLLightTrigModeGated = 2 }
	public enum MTBSaturationType { MTBSaturationTypeNone = 0, MTBSaturationTypeLow = 1, MTBSaturationTypeHigh = 2 }
	public enum MTBApoTomeOperationState { Outside = 0 }
	public enum MTBObjectiveImmersionTypes { Air = 0, Oil = 1 }
	public enum MTBContrastTypes { BrightField = 0 }
	public enum MTBObjectiveFeatures { None = 0 }
}
