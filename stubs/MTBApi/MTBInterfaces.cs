// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): the interfaces
// that the two programs call, with only the members they call. The real server and its API
// assembly control a device and cannot be had here.
namespace ZENLELIO.MTB.Api
{
	public interface IMTBIdent
	{
		string Name { get; }
	}

	public interface IMTBBase
	{
		bool IsBusy { get; }
		bool IsLocked { get; }
		bool IsLockedForClient(string clientID);
		bool IsMonitoringForClient(string clientID);
		void StartMonitoring(string clientID);
		void StopMonitoring(string clientID);
		void Lock(string clientID);
		void Unlock(string clientID);
		bool WaitReady(int timeoutMs);
	}

	public interface IMTBComponent : IMTBBase, IMTBIdent
	{
		string ID { get; }
		MTBMotorization Motorization { get; }
	}

	public interface IMTBContinual : IMTBComponent
	{
		int GetPositionUnitCount();
		string GetPositionUnit(int index);
		double GetPosition(string unit);
		void SetPosition(double position, string unit, MTBCmdSetModes mode);
		void SetPosition(string clientID, double position, string unit, MTBCmdSetModes mode);
		double GetMinPosition(string unit);
		double GetMaxPosition(string unit);
		double MaxDeviation(string unit);
		double TypicalDeviation(string unit);
		MTBLimits IsOnHWLimit { get; }
	}

	public interface IMTBAxis : IMTBContinual
	{
		int GetSpeedUnitCount();
		string GetSpeedUnit(int index);
		double GetMinMoveSpeed(string unit);
		double GetMaxMoveSpeed(string unit);
		void Move(double speed, string unit);
		void Move(string clientID, double speed, string unit);
		void Stop();
		void Stop(string clientID);
		double StepWidth(string unit);
		int GetContinualSpeedUnitCount();
		string GetContinualSpeedUnit(int index);
		double GetContinualSpeed(string unit);
		double GetMinContinualSpeed(string unit);
		double GetMaxContinualSpeed(string unit);
		void SetContinualSpeed(double speed, string unit);
		void SetContinualSpeed(string clientID, double speed, string unit);
		bool HasContinualStartSpeed { get; }
		int GetContinualStartSpeedUnitCount();
		string GetContinualStartSpeedUnit(int index);
		double GetContinualStartSpeed(string unit);
		double GetMinContinualStartSpeed(string unit);
		double GetMaxContinualStartSpeed(string unit);
		void SetContinualStartSpeed(double speed, string unit);
		void SetContinualStartSpeed(string clientID, double speed, string unit);
		bool HasContinualAcceleration { get; }
		int GetContinualAccelerationUnitCount();
		string GetContinualAccelerationUnit(int index);
		double GetContinualAcceleration(string unit);
		double GetMinContinualAcceleration(string unit);
		double GetMaxContinualAcceleration(string unit);
		void SetContinualAcceleration(double acceleration, string unit);
		void SetContinualAcceleration(string clientID, double acceleration, string unit);
		MTBCalibrationModes CalibrationModes { get; }
		MTBCalibrationModes CalibrationMode { get; }
		void Calibrate(MTBCalibrationModes mode, MTBCmdSetModes cmdMode);
		void Calibrate(string clientID, MTBCalibrationModes mode, MTBCmdSetModes cmdMode);
		bool HasLoadWork { get; }
		MTBLoadWorkPosition GetLoadWork();
		void SetLoadWork(MTBLoadWorkPosition position, MTBCmdSetModes mode);
		void SetLoadWork(string clientID, MTBLoadWorkPosition position, MTBCmdSetModes mode);
		MTBHasLimit HasSWLimit { get; }
		bool IsSWLimitEnabled(bool upper);
		double GetSWLimit(bool upper, string unit);
		void SetSWLimit(bool upper, double value, string unit);
		void SetSWLimit(string clientID, bool upper, double value, string unit);
		void EnableSWLimit(bool upper, bool enable);
		void EnableSWLimit(string clientID, bool upper, bool enable);
		double GetMeasurementOrigin(string unit);
		void SetMeasurementOrigin(double value, string unit);
		void SetMeasurementOrigin(string clientID, double value, string unit);
		double GetMeasurementPosition(string unit);
		void SetMeasurementPosition(double value, string unit);
		void SetMeasurementPosition(string clientID, double value, string unit);
		MTBOnOff ClosedLoop { get; }
		IMTBAxisTrigger Trigger { get; }
	}

	public interface IMTBStageAxis : IMTBAxis
	{
	}

	public interface IMTBAxisTrigger
	{
		int MaxTriggerPositionListLength { get; }
		MTBAxisTriggerMode AvailableTriggerModes { get; }
		MTBAxisTriggerMode GetTriggerMode();
		void SetTriggerMode(MTBAxisTriggerMode mode, MTBCmdSetModes cmdMode);
		void SetTriggerMode(string clientID, MTBAxisTriggerMode mode, MTBCmdSetModes cmdMode);
		int GetTriggerPositionListPointer();
		void SetTriggerPositionListPointer(int index);
		void SetTriggerPositionListPointer(string clientID, int index);
		int TriggerPositionListLength { get; }
		double GetTriggerPositionListEntry(int index, string unit);
		void SetTriggerPositionListEntry(byte index, double value, string unit);
		void SetTriggerPositionListEntry(string clientID, byte index, double value, string unit);
		double[] GetTriggerPositionList(string unit);
		void SetTriggerPositionList(double[] values, string unit);
		void SetTriggerPositionList(string clientID, double[] values, string unit);
		void ClearTriggerPositionList();
		void ClearTriggerPositionList(string clientID);
		bool GetTriggerStepDefinition(out double startPos, out double stepSize, string unit, out int numOfSteps);
		void SetTriggerStepDefinition(double startPos, double stepSize, string unit, int numOfSteps);
		void SetTriggerStepDefinition(string clientID, double startPos, double stepSize, string unit, int numOfSteps);
		int GetTriggerStepNumber();
		void SetTriggerStepNumber(int stepNumber);
		void SetTriggerStepNumber(string clientID, int stepNumber);
	}

	public interface IMTBStage : IMTBComponent
	{
		IMTBStageAxis XAxis { get; }
		IMTBStageAxis YAxis { get; }
		void GetPosition(out double x, out double y, string unit);
		void SetPosition(double x, double y, string unit, MTBCmdSetModes mode);
		void SetPosition(string clientID, double x, double y, string unit, MTBCmdSetModes mode);
		void Move(double xSpeed, double ySpeed, string unit);
		void Move(string clientID, double xSpeed, double ySpeed, string unit);
		void Stop();
		void Stop(string clientID);
		double GetMeasurementDistance(string unit);
	}

	public interface IMTBServo : IMTBContinual
	{
		int GetSpeedUnitCount();
		string GetSpeedUnit(int index);
		double GetMinMoveSpeed(string unit);
		double GetMaxMoveSpeed(string unit);
		void Move(double speed, string unit);
		void Move(string clientID, double speed, string unit);
		void Stop();
		void Stop(string clientID);
	}

	public interface IMTBApoTomeServo : IMTBServo
	{
		int MaxTriggerPositionListEntries { get; }
		double[] GetTriggerPositionList(string unit);
		int GetTriggerPositionListPointer();
		void SetTriggerPositionList(double[] positions, string unit);
		void SetTriggerPositionList(string clientID, double[] positions, string unit);
		void GetPhaseWobble(out int speed, out double minPosition, out double maxPosition);
		void SetPhaseWobble(int speed, double minPosition, double maxPosition);
		void SetPhaseWobble(string clientID, int speed, double minPosition, double maxPosition);
	}

	public interface IMTBCoupledZoomZoom : IMTBServo
	{
	}

	public interface IMTBLamp : IMTBContinual
	{
		string LightPathLocation { get; }
		bool IsActive { get; }
		bool Has3200K { get; }
		bool HasOnOff { get; }
		bool HasRemote { get; }
		MTBOnOff Get3200K();
		MTBOnOff GetOnOff();
		MTBOnOff GetRemote();
		void Set3200K(MTBOnOff value, MTBCmdSetModes mode);
		void Set3200K(string clientID, MTBOnOff value, MTBCmdSetModes mode);
		void SetOnOff(MTBOnOff value, MTBCmdSetModes mode);
		void SetOnOff(string clientID, MTBOnOff value, MTBCmdSetModes mode);
		void SetRemote(MTBOnOff value);
		void SetRemote(string clientID, MTBOnOff value);
	}

	public interface IMTBFluorescenceLED : IMTBLamp
	{
		short Wavelength { get; }
		void GetExcitationFilter(out string name, out short lowerWavelength, out short upperWavelength);
		byte GetTriggerChannel();
		void SetTriggerChannel(byte channel);
		uint GetPulseDuration();
		void SetPulseDuration(uint duration);
		void SetPulseDuration(string clientID, uint duration);
	}

	public interface IMTBFluorescenceLamp : IMTBContinual
	{
		int GetLevel();
		void SetLevel(int level, MTBCmdSetModes mode);
		void SetLevel(string clientID, int level, MTBCmdSetModes mode);
		double GetLevelPosition(string unit, int level);
		void SetLevelPosition(double position, string unit, int level, MTBCmdSetModes mode);
		void SetLevelPosition(string clientID, double position, string unit, int level, MTBCmdSetModes mode);
		bool IsWarmingUp();
		double GetLampHours();
	}

	public interface IMTBFluorescenceLEDControl : IMTBComponent
	{
		int NumberOfLEDs { get; }
		IMTBFluorescenceLED[] LED { get; }
		void GetOperationMode(out MTBFluorescenceLEDOperationMode operationMode, out MTBFluorescenceLEDTriggerMode triggerMode);
		void SetOperationMode(MTBFluorescenceLEDOperationMode operationMode, MTBFluorescenceLEDTriggerMode triggerMode, MTBCmdSetModes mode);
		void SetOperationMode(string clientID, MTBFluorescenceLEDOperationMode operationMode, MTBFluorescenceLEDTriggerMode triggerMode, MTBCmdSetModes mode);
		void GetTriggerBufferEntry(byte entry, out double[] brightness, string unit, out uint[] duration);
		void SetTriggerBufferEntry(byte entry, double[] brightness, string unit, uint[] duration);
		byte GetTriggerBufferPointer();
		void SetTriggerBufferPointer(byte entry);
		void GetInvertTriggerSignal(out byte[] triggerIn, out byte[] triggerOut);
		void SetInvertTriggerSignal(byte[] triggerIn, byte[] triggerOut);
	}

	public interface IMTBCSUSpinningDisk : IMTBContinual
	{
		MTBOnOff GetDiskRotationOnOff();
		void AdjustSpeedToExposureTime(double exposureTimeMs, MTBCmdSetModes mode);
		void AdjustSpeedToExposureTime(string clientID, double exposureTimeMs, MTBCmdSetModes mode);
		void SetDiskRotationOff(MTBCmdSetModes mode);
		void SetDiskRotationOff(string clientID, MTBCmdSetModes mode);
	}

	public interface IMTBIncubationSensor : IMTBContinual
	{
		bool SensorIsAvailable { get; }
		double GetTargetPosition(string unit);
	}

	public interface IMTBIncubationChannel : IMTBIncubationSensor
	{
		MTBOnOff GetOnOff();
		void SetOnOff(MTBOnOff value, MTBCmdSetModes mode);
		void SetOnOff(string clientID, MTBOnOff value, MTBCmdSetModes mode);
	}

	public interface IMTBIncubationCO2Channel : IMTBIncubationSensor
	{
		MTBSaturationType Saturation { get; }
	}

	public interface IMTBIncubationCirculatorChannel : IMTBIncubationSensor
	{
		string Status { get; }
		string Error { get; }
	}

	public interface IMTBChanger : IMTBComponent
	{
		short Position { get; }
		short MinPosition { get; }
		short MaxPosition { get; }
		int GetElementCount();
		IMTBChangerElement GetElement(int index);
		void SetPosition(short position, MTBCmdSetModes mode);
		void SetPosition(string clientID, short position, MTBCmdSetModes mode);
	}

	public interface IMTBObjectiveChanger : IMTBChanger
	{
		bool HasOilStop { get; }
		bool OilStopActive { get; }
	}

	public interface IMTBReflectorChanger : IMTBChanger
	{
	}

	public interface IMTBShutter : IMTBChanger
	{
		void Expose(int durationMs, MTBCmdSetModes mode);
		void Expose(string clientID, int durationMs, MTBCmdSetModes mode);
	}

	public interface IMTBFluorescenceLEDShutter : IMTBShutter
	{
	}

	public interface IMTBChangerElement : IMTBIdent
	{
	}

	public interface IMTBObjective : IMTBChangerElement
	{
		void GetInformations(out double magnification, out double numericalAperture, out MTBObjectiveImmersionTypes immersion, out MTBContrastTypes contrast, out double workingDistance, out MTBObjectiveFeatures features);
	}

	public interface IMTBReflector : IMTBChangerElement
	{
		int GetWavelengthAreaCount();
		IMTBReflectorWavelengthArea GetWavelengthArea(int index);
	}

	public interface IMTBReflectorWavelengthArea
	{
		short ExcitationLow { get; }
		short ExcitationHigh { get; }
		short BeamSplitter { get; }
		short EmissionLow { get; }
		short EmissionHigh { get; }
	}

	public interface IMTBMagnificationPort : IMTBComponent
	{
		double Magnification { get; }
		double TotalMagnification { get; }
	}

	public interface IMTBEyepiece : IMTBMagnificationPort
	{
		double FieldOfView { get; }
		double TotalFieldOfView { get; }
		double DepthOfField { get; }
	}

	public interface IMTBCameraAdapter : IMTBMagnificationPort
	{
		string CameraID { get; }
	}

	public interface IMTBDigiport : IMTBCameraAdapter
	{
		double FocalLength { get; }
	}

	public interface IMTBMicroscopeManager : IMTBComponent
	{
		bool HasParfocalCorrection { get; }
		MTBOnOff ParfocalCorrection { get; set; }
		MTBLightManagerModes LightManagerModes { get; }
		MTBLightManagerModes LightManagerMode { get; set; }
		bool HasLightManagerTemporaryOnOff { get; }
		MTBOnOff LightManagerTemporaryOnOff { get; set; }
		bool HasDazzleProtection { get; }
		MTBOnOff DazzleProtectionOnOff { get; set; }
		MTBContrastManagerModes ContrastManagerModes { get; }
		MTBContrastManagerModes ContrastManagerMode { get; set; }
		MTBContrastManagerContrastMethods ContrastManagerContrastMethods { get; }
		MTBContrastManagerContrastMethods ContrastManagerContrastMethod { get; set; }
		IMTBKeyFunctions KeyFunctions { get; }
		IMTBDevice GetDevice();
		bool HasCondenserFocusing { get; }
		MTBOnOff CondenserFocusingOnOff { get; set; }
		bool HasCurrentFeedOnOff { get; }
		MTBOnOff CurrentFeedOnOff { get; set; }
	}

	public interface IMTBKeyFunctions
	{
		int KeyCount { get; }
		string GetKeyLabel(int keyIndex);
		void SetKeyLabel(int keyIndex, string label);
	}

	public interface IMTBApoTome : IMTBComponent
	{
		IMTBApoTomeServo Focus { get; }
		IMTBApoTomeServo Phase { get; }
		MTBApoTomeOperationState OperationState { get; }
		bool HasGridRecognition { get; }
		double Grid { get; }
		bool HasTrigger { get; }
		void GetHWTriggerProperties(out int port, out MTBApoTomeHWTriggerCondition condition);
		void SetHWTriggerProperties(int port, MTBApoTomeHWTriggerCondition condition);
		void SetHWTriggerProperties(string clientID, int port, MTBApoTomeHWTriggerCondition condition);
		void SWTrigger();
		void SWTrigger(string clientID);
	}

	public interface IMTBCoupledZoom : IMTBComponent
	{
		MTBOnOff GetZoomCoupling();
		bool SetZoomCoupling(MTBOnOff value, MTBCmdSetModes mode);
		bool SetZoomCoupling(string clientID, MTBOnOff value, MTBCmdSetModes mode);
		IMTBCoupledZoomZoom ObservationZoom { get; }
		IMTBCoupledZoomZoom IlluminationZoom { get; }
	}

	public interface IMTBBeamCombiner : IMTBComponent
	{
		short Wavelength { get; }
	}

	public interface IMTBFocusStabilizer : IMTBComponent
	{
		void StoreStabilizingData(int dataSet);
	}

	public interface IMTBDevice : IMTBBase, IMTBIdent
	{
		string UniqueName { get; }
		string GetApplicationName();
		string GetApplicationVersion();
		string GetApplicationDate();
		string GetBIOSName();
		string GetBIOSVersion();
		string GetBIOSDate();
		string GetSerialNumber();
		int GetComponentCount();
		IMTBComponent GetComponent(int index);
		bool Send(string command);
		bool SendRead(string command, out string answer);
	}

	public interface IMTBRoot
	{
		IMTBComponent GetComponent(string componentID);
		int GetDeviceCount();
		IMTBDevice GetDevice(int index);
	}

	public interface IMTBConnection
	{
		void Login(string language, out string clientID);
		void Init(string clientID);
		IMTBRoot GetRoot(string clientID);
		IMTBUtil GetUtil(string clientID);
		void Logout(string clientID);
		void Close();
		string MTBVersion { get; }
		event MTBConnectionPossibleHandler MTBConnectionPossibleEvent;
		event MTBConfigMismatchHandler MTBConfigMismatchEvent;
	}

	public interface IMTBUtil
	{
	}
}
