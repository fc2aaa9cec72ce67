// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): the event sinks.
// A sink is advised to one object and receives the events that object raises; the real server
// and its API assembly control a device and cannot be had here.
using System;
using System.Collections;
using System.Threading;

namespace ZENLELIO.MTB.Api
{
	/// <summary>
	/// What every sink shares: the client ID, and Advise/Unadvise, which add the sink to the
	/// object's list of receivers and take it off again. Like a COM sink, a sink lives on the
	/// thread that advised it: an event raised by a command from another thread (a stress run,
	/// say) is handed to that thread, and the command waits until it has been handled.
	/// </summary>
	public abstract class MTBEventSink<T> : IMTBEventDelivery where T : class
	{
		private SynchronizationContext m_Context;
		private int m_Thread;

		public string ClientID { get; set; }

		public void Advise(T source)
		{
			m_Context = SynchronizationContext.Current;
			m_Thread = Thread.CurrentThread.ManagedThreadId;
			((MTBEventSource)(object)source).Advise(this);
		}

		public void Unadvise(T source)
		{
			if (source != null)
				((MTBEventSource)(object)source).Unadvise(this);
		}

		void IMTBEventDelivery.Deliver(Action raise)
		{
			if (m_Context == null || Thread.CurrentThread.ManagedThreadId == m_Thread)
				raise();
			else
				m_Context.Send(state => raise(), null);
		}
	}

	internal interface IMTBEventDelivery
	{
		void Deliver(Action raise);
	}

	public class MTBRootEventSink : MTBEventSink<IMTBRoot>
	{
		public event MTBRootConfigChangedHandler MTBConfigChanged;

		internal void ConfigChanged(string[] componentIDs) { if (MTBConfigChanged != null) MTBConfigChanged(componentIDs); }
	}

	public class MTBBaseEventSink : MTBEventSink<IMTBBase>
	{
		public event MTBBaseErrorHandler MTBErrorEvent;
		public event MTBBaseLockingChangedHandler MTBLockingChangedEvent;
		public event MTBBaseMonitoringChangedHandler MTBMonitoringChangedEvent;
		public event MTBBaseBusyChangedHandler MTBBusyChangedEvent;

		internal void Error(int code, string message) { if (MTBErrorEvent != null) MTBErrorEvent(code, message); }
		internal void LockingChanged(bool started) { if (MTBLockingChangedEvent != null) MTBLockingChangedEvent(started); }
		internal void MonitoringChanged(bool started, string clientID) { if (MTBMonitoringChangedEvent != null) MTBMonitoringChangedEvent(started, clientID); }
		internal void BusyChanged(bool busy) { if (MTBBusyChangedEvent != null) MTBBusyChangedEvent(busy); }
	}

	public class MTBContinualEventSink : MTBEventSink<IMTBContinual>
	{
		public event MTBContinualPositionChangedHandler MTBPositionChangedEvent;
		public event MTBContinualTargetPositionChangedHandler MTBTargetPositionChangedEvent;
		public event MTBContinualPositionSettledHandler MTBPositionSettledEvent;
		public event MTBContinualHWLimitReachedHandler MTBHWLimitReachedEvent;

		internal void PositionChanged(Hashtable positions) { if (MTBPositionChangedEvent != null) MTBPositionChangedEvent(positions); }
		internal void TargetPositionChanged(Hashtable positions) { if (MTBTargetPositionChangedEvent != null) MTBTargetPositionChangedEvent(positions); }
		internal void PositionSettled(Hashtable positions) { if (MTBPositionSettledEvent != null) MTBPositionSettledEvent(positions); }
		internal void HWLimitReached(bool state, MTBLimits limit) { if (MTBHWLimitReachedEvent != null) MTBHWLimitReachedEvent(state, limit); }
	}

	public class MTBMoveEventSink : MTBEventSink<IMTBContinual>
	{
		public event MTBMoveSpeedSettledHandler MTBMoveSpeedSettledEvent;

		internal void MoveSpeedSettled() { if (MTBMoveSpeedSettledEvent != null) MTBMoveSpeedSettledEvent(); }
	}

	public class MTBAxisEventSink : MTBEventSink<IMTBAxis>
	{
		public event MTBAxisLoadWorkChangedHandler MTBLoadWorkChangedEvent;
		public event MTBAxisMeasurementOriginChangedHandler MTBMeasurementOriginChangedEvent;
		public event MTBAxisMeasurementPositionChangedHandler MTBMeasurementPositionChangedEvent;
		public event MTBAxisSWLimitChangedHandler MTBSWLimitChangedEvent;
		public event MTBAxisSWLimitReachedHandler MTBSWLimitReachedEvent;
		public event MTBAxisCalibrationChangedHandler MTBCalibrationChangedEvent;
		public event MTBAxisSWLimitEnabledHandler MTBSWLimitEnabledEvent;
		public event MTBClosedLoopChangedHandler MTBClosedLoopChangedEvent;

		internal void LoadWorkChanged(MTBLoadWorkPosition position) { if (MTBLoadWorkChangedEvent != null) MTBLoadWorkChangedEvent(position); }
		internal void MeasurementOriginChanged(Hashtable origins) { if (MTBMeasurementOriginChangedEvent != null) MTBMeasurementOriginChangedEvent(origins); }
		internal void MeasurementPositionChanged(Hashtable positions) { if (MTBMeasurementPositionChangedEvent != null) MTBMeasurementPositionChangedEvent(positions); }
		internal void SWLimitChanged(bool upper, Hashtable limits) { if (MTBSWLimitChangedEvent != null) MTBSWLimitChangedEvent(upper, limits); }
		internal void SWLimitReached(bool state, MTBLimits limit) { if (MTBSWLimitReachedEvent != null) MTBSWLimitReachedEvent(state, limit); }
		internal void CalibrationChanged(MTBCalibrationModes mode) { if (MTBCalibrationChangedEvent != null) MTBCalibrationChangedEvent(mode); }
		internal void SWLimitEnabled(bool upper, bool enable) { if (MTBSWLimitEnabledEvent != null) MTBSWLimitEnabledEvent(upper, enable); }
		internal void ClosedLoopChanged(MTBOnOff onOff) { if (MTBClosedLoopChangedEvent != null) MTBClosedLoopChangedEvent(onOff); }
	}

	public class MTBContinualSpeedEventSink : MTBEventSink<IMTBAxis>
	{
		public event MTBContinualSpeedChangedHandler MTBContinualSpeedChangedEvent;
		public event MTBContinualSpeedStartSpeedChangedHandler MTBContinualStartSpeedChangedEvent;
		public event MTBContinualSpeedAccelerationChangedHandler MTBContinualAccelerationChangedEvent;

		internal void ContinualSpeedChanged(Hashtable speeds) { if (MTBContinualSpeedChangedEvent != null) MTBContinualSpeedChangedEvent(speeds); }
		internal void ContinualStartSpeedChanged(Hashtable speeds) { if (MTBContinualStartSpeedChangedEvent != null) MTBContinualStartSpeedChangedEvent(speeds); }
		internal void ContinualAccelerationChanged(Hashtable accelerations) { if (MTBContinualAccelerationChangedEvent != null) MTBContinualAccelerationChangedEvent(accelerations); }
	}

	public class MTBAxisTriggerEventSink : MTBEventSink<IMTBAxisTrigger>
	{
		public event MTBAxisTriggerModeChangedHandler MTBAxisTriggerModeChangedEvent;

		internal void AxisTriggerModeChanged(MTBAxisTriggerMode triggerMode) { if (MTBAxisTriggerModeChangedEvent != null) MTBAxisTriggerModeChangedEvent(triggerMode); }
	}

	public class MTBStageEventSink : MTBEventSink<IMTBStage>
	{
		public event MTBStagePositionSettledHandler MTBPositionSettledEvent;
		public event MTBStageMeasurementDistanceChangedHandler MTBMeasurementDistanceChangedEvent;

		internal void PositionSettled(Hashtable xPositions, Hashtable yPositions) { if (MTBPositionSettledEvent != null) MTBPositionSettledEvent(xPositions, yPositions); }
		internal void MeasurementDistanceChanged(Hashtable distances) { if (MTBMeasurementDistanceChangedEvent != null) MTBMeasurementDistanceChangedEvent(distances); }
	}

	public class MTBChangerEventSink : MTBEventSink<IMTBChanger>
	{
		public event MTBChangerPositionChangedHandler MTBPositionChangedEvent;
		public event MTBChangerTargetPositionChangedHandler MTBTargetPositionChangedEvent;
		public event MTBChangerPositionSettledHandler MTBPositionSettledEvent;
		public event MTBChangerElementConfigurationChangedHandler MTBElementConfigurationChangedEvent;
		public event MTBChangerElementConfigurationFinishedHandler MTBElementConfigurationFinishedEvent;

		internal void PositionChanged(short position) { if (MTBPositionChangedEvent != null) MTBPositionChangedEvent(position); }
		internal void TargetPositionChanged(short position) { if (MTBTargetPositionChangedEvent != null) MTBTargetPositionChangedEvent(position); }
		internal void PositionSettled(short position) { if (MTBPositionSettledEvent != null) MTBPositionSettledEvent(position); }
		internal void ElementConfigurationChanged() { if (MTBElementConfigurationChangedEvent != null) MTBElementConfigurationChangedEvent(); }
		internal void ElementConfigurationFinished() { if (MTBElementConfigurationFinishedEvent != null) MTBElementConfigurationFinishedEvent(); }
	}

	public class MTBObjectiveChangerEventSink : MTBEventSink<IMTBObjectiveChanger>
	{
		public event MTBObjectiveChangerOilStopChangedHandler MTBOilStopChangedEvent;

		internal void OilStopChanged(bool state) { if (MTBOilStopChangedEvent != null) MTBOilStopChangedEvent(state); }
	}

	public class MTBLampEventSink : MTBEventSink<IMTBLamp>
	{
		public event MTBLamp3200KChangedHandler MTB3200KChangedEvent;
		public event MTBLampOnOffChangedHandler MTBOnOffChangedEvent;
		public event MTBLampRemoteChangedHandler MTBRemoteChangedEvent;
		public event MTBLampActiveChangedHandler MTBActiveChangedEvent;

		internal void Lamp3200KChanged(MTBOnOff value) { if (MTB3200KChangedEvent != null) MTB3200KChangedEvent(value); }
		internal void OnOffChanged(MTBOnOff value) { if (MTBOnOffChangedEvent != null) MTBOnOffChangedEvent(value); }
		internal void RemoteChanged(MTBOnOff value) { if (MTBRemoteChangedEvent != null) MTBRemoteChangedEvent(value); }
		internal void ActiveChanged(bool active) { if (MTBActiveChangedEvent != null) MTBActiveChangedEvent(active); }
	}

	public class MTBFluorescenceLEDEventSink : MTBEventSink<IMTBFluorescenceLED>
	{
		public event MTBFluorescenceLEDTriggerChannelChangedHandler MTBTriggerChannelChangedEvent;
		public event MTBFluorescenceLEDPulseDurationChangedHandler MTBPulseDurationChangedEvent;

		internal void TriggerChannelChanged(byte triggerChannel) { if (MTBTriggerChannelChangedEvent != null) MTBTriggerChannelChangedEvent(triggerChannel); }
		internal void PulseDurationChanged(uint duration) { if (MTBPulseDurationChangedEvent != null) MTBPulseDurationChangedEvent(duration); }
	}

	public class MTBFluorescenceLEDControlEventSink : MTBEventSink<IMTBFluorescenceLEDControl>
	{
		public event MTBFluorescenceLEDControlOperationModeChangedHandler MTBOperationModeChangedEvent;
		public event MTBFluorescenceLEDControlTriggerBufferEntryChangedHandler MTBTriggerBufferEntryChangedEvent;
		public event MTBFluorescenceLEDControlInvertTriggerSignalChangedHandler MTBInvertTriggerSignalChangedEvent;

		internal void OperationModeChanged(MTBFluorescenceLEDOperationMode operationMode, MTBFluorescenceLEDTriggerMode triggerMode) { if (MTBOperationModeChangedEvent != null) MTBOperationModeChangedEvent(operationMode, triggerMode); }
		internal void TriggerBufferEntryChanged(byte entryNumber, Hashtable brightness, uint[] duration) { if (MTBTriggerBufferEntryChangedEvent != null) MTBTriggerBufferEntryChangedEvent(entryNumber, brightness, duration); }
		internal void InvertTriggerSignalChanged(byte[] triggerIn, byte[] triggerOut) { if (MTBInvertTriggerSignalChangedEvent != null) MTBInvertTriggerSignalChangedEvent(triggerIn, triggerOut); }
	}

	public class MTBFluorescenceLampEventSink : MTBEventSink<IMTBFluorescenceLamp>
	{
		public event MTBFluorescenceLampLevelChangedHandler MTBLevelChangedEvent;
		public event MTBFluorescenceLampLevelPositionChangedHandler MTBLevelPositionChangedEvent;
		public event MTBFluorescenceLampWarmingUpChangedHandler MTBWarmingUpChangedEvent;

		internal void LevelChanged(int level) { if (MTBLevelChangedEvent != null) MTBLevelChangedEvent(level); }
		internal void LevelPositionChanged(Hashtable positions, int level) { if (MTBLevelPositionChangedEvent != null) MTBLevelPositionChangedEvent(positions, level); }
		internal void WarmingUpChanged(bool isWarmingUp) { if (MTBWarmingUpChangedEvent != null) MTBWarmingUpChangedEvent(isWarmingUp); }
	}

	public class MTBCSUSpinningDiskEventSink : MTBEventSink<IMTBCSUSpinningDisk>
	{
		public event MTBCSUDiskRotationOnOffChangedHandler MTBDiskRotationOnOffChangedEvent;

		internal void DiskRotationOnOffChanged(MTBOnOff onOff) { if (MTBDiskRotationOnOffChangedEvent != null) MTBDiskRotationOnOffChangedEvent(onOff); }
	}

	public class MTBIncubationSensorEventSink : MTBEventSink<IMTBIncubationSensor>
	{
		public event MTBIncubationSensorAvailableChangedHandler MTBSensorAvailableChangedEvent;

		internal void SensorAvailableChanged(bool available) { if (MTBSensorAvailableChangedEvent != null) MTBSensorAvailableChangedEvent(available); }
	}

	public class MTBIncubationChannelEventSink : MTBEventSink<IMTBIncubationSensor>
	{
		public event MTBIncubationChannelOnOffChangedHandler MTBOnOffChangedEvent;
		public event MTBIncubationChannelNameChangedHandler MTBNameChangedEvent;

		internal void OnOffChanged(MTBOnOff value) { if (MTBOnOffChangedEvent != null) MTBOnOffChangedEvent(value); }
		internal void NameChanged(string name) { if (MTBNameChangedEvent != null) MTBNameChangedEvent(name); }
	}

	public class MTBIncubationCO2ChannelEventSink : MTBEventSink<IMTBIncubationSensor>
	{
		public event MTBIncubationCO2SaturationChangedHandler MTBSaturationChangedEvent;

		internal void SaturationChanged(MTBSaturationType saturationType) { if (MTBSaturationChangedEvent != null) MTBSaturationChangedEvent(saturationType); }
	}

	public class MTBIncubationCirculatorChannelEventSink : MTBEventSink<IMTBIncubationSensor>
	{
		public event MTBIncubationCirculatorStatusChangedHandler MTBStatusChangedEvent;
		public event MTBIncubationCirculatorErrorChangedHandler MTBErrorChangedEvent;

		internal void StatusChanged(string status) { if (MTBStatusChangedEvent != null) MTBStatusChangedEvent(status); }
		internal void ErrorChanged(string error) { if (MTBErrorChangedEvent != null) MTBErrorChangedEvent(error); }
	}

	public class MTBMicroscopeManagerEventSink : MTBEventSink<IMTBMicroscopeManager>
	{
		public event MTBParfocalCorrectionChangedHandler MTBParfocalCorrectionChangedEvent;
		public event MTBLightManagerModeChangedHandler MTBLightManagerModeChangedEvent;
		public event MTBLightManagerTemporaryOnOffChangedHandler MTBLightManagerTemporaryOnOffChangedEvent;
		public event MTBDazzleProtectionOnOffChangedHandler MTBDazzleProtectionOnOffChangedEvent;
		public event MTBContrastManagerContrastMethodsChangedHandler MTBContrastManagerContrastMethodsChangedEvent;
		public event MTBContrastManagerContrastMethodChangedHandler MTBContrastManagerContrastMethodChangedEvent;
		public event MTBContrastManagerModeChangedHandler MTBContrastManagerModeChangedEvent;
		public event MTBCondenserFocusingOnOffChangedHandler MTBCondenserFocusingOnOffChangedEvent;
		public event MTBCurrentFeedOnOffChangedHandler MTBCurrentFeedOnOffChangedEvent;

		internal void ParfocalCorrectionChanged(MTBOnOff onOff) { if (MTBParfocalCorrectionChangedEvent != null) MTBParfocalCorrectionChangedEvent(onOff); }
		internal void LightManagerModeChanged(MTBLightManagerModes mode) { if (MTBLightManagerModeChangedEvent != null) MTBLightManagerModeChangedEvent(mode); }
		internal void LightManagerTemporaryOnOffChanged(MTBOnOff onOff) { if (MTBLightManagerTemporaryOnOffChangedEvent != null) MTBLightManagerTemporaryOnOffChangedEvent(onOff); }
		internal void DazzleProtectionOnOffChanged(MTBOnOff onOff) { if (MTBDazzleProtectionOnOffChangedEvent != null) MTBDazzleProtectionOnOffChangedEvent(onOff); }
		internal void ContrastManagerContrastMethodsChanged(MTBContrastManagerContrastMethods methods) { if (MTBContrastManagerContrastMethodsChangedEvent != null) MTBContrastManagerContrastMethodsChangedEvent(methods); }
		internal void ContrastManagerContrastMethodChanged(MTBContrastManagerContrastMethods method) { if (MTBContrastManagerContrastMethodChangedEvent != null) MTBContrastManagerContrastMethodChangedEvent(method); }
		internal void ContrastManagerModeChanged(MTBContrastManagerModes mode) { if (MTBContrastManagerModeChangedEvent != null) MTBContrastManagerModeChangedEvent(mode); }
		internal void CondenserFocusingOnOffChanged(MTBOnOff onOff) { if (MTBCondenserFocusingOnOffChangedEvent != null) MTBCondenserFocusingOnOffChangedEvent(onOff); }
		internal void CurrentFeedOnOffChanged(MTBOnOff onOff) { if (MTBCurrentFeedOnOffChangedEvent != null) MTBCurrentFeedOnOffChangedEvent(onOff); }
	}

	public class MTBKeyFunctionsEventSink : MTBEventSink<IMTBKeyFunctions>
	{
		public event MTBKeyFunctionsExecuteHandler MTBKeyFunctionsExecuteEvent;
		public event MTBKeyFunctionsLabelChangedHandler MTBKeyFunctionsLabelChangedEvent;

		internal void KeyFunctionsExecute(int keyIndex) { if (MTBKeyFunctionsExecuteEvent != null) MTBKeyFunctionsExecuteEvent(keyIndex); }
		internal void KeyFunctionsLabelChanged(int keyIndex, string label) { if (MTBKeyFunctionsLabelChangedEvent != null) MTBKeyFunctionsLabelChangedEvent(keyIndex, label); }
	}

	public class MTBApoTomeEventSink : MTBEventSink<IMTBApoTome>
	{
		public event MTBApoTomeOperationStateChangedHandler MTBOperationStateChangedEvent;
		public event MTBApoTomeGridChangedHandler MTBGridChangedEvent;

		internal void OperationStateChanged(MTBApoTomeOperationState state) { if (MTBOperationStateChangedEvent != null) MTBOperationStateChangedEvent(state); }
		internal void GridChanged(double grid) { if (MTBGridChangedEvent != null) MTBGridChangedEvent(grid); }
	}

	public class MTBApoTomeServoEventSink : MTBEventSink<IMTBApoTomeServo>
	{
		public event MTBApoTomeServoTriggerPositionListChangedHandler MTBTriggerPositionListChangedEvent;
		public event MTBApoTomeServoTriggerPositionListPointerChangedHandler MTBTriggerPositionListPointerChangedEvent;

		internal void TriggerPositionListChanged() { if (MTBTriggerPositionListChangedEvent != null) MTBTriggerPositionListChangedEvent(); }
		internal void TriggerPositionListPointerChanged(int pointer) { if (MTBTriggerPositionListPointerChangedEvent != null) MTBTriggerPositionListPointerChangedEvent(pointer); }
	}

	public class MTBApoTomePhaseEventSink : MTBEventSink<IMTBApoTomeServo>
	{
		public event MTBApoTomePhaseWobbleChangedHandler MTBPhaseWobbleChangedEvent;

		internal void PhaseWobbleChanged(int speed, double minPosition, double maxPosition) { if (MTBPhaseWobbleChangedEvent != null) MTBPhaseWobbleChangedEvent(speed, minPosition, maxPosition); }
	}

	public class MTBCoupledZoomEventSink : MTBEventSink<IMTBCoupledZoom>
	{
		public event MTBCoupledZoomCouplingChangedHandler MTBZoomCouplingChangedEvent;

		internal void ZoomCouplingChanged(MTBOnOff onOff) { if (MTBZoomCouplingChangedEvent != null) MTBZoomCouplingChangedEvent(onOff); }
	}

	public class MTBMagnificationPortEventSink : MTBEventSink<IMTBMagnificationPort>
	{
		public event MTBPortTotalMagnificationChangedHandler MTBTotalMagnificationChangedEvent;

		internal void TotalMagnificationChanged(double magnification) { if (MTBTotalMagnificationChangedEvent != null) MTBTotalMagnificationChangedEvent(magnification); }
	}

	public class MTBCameraAdapterEventSink : MTBEventSink<IMTBComponent>
	{
		public event MTBCameraAdapterCameraIDChangedHandler MTBCameraIDChangedEvent;

		internal void CameraIDChanged(string cameraID) { if (MTBCameraIDChangedEvent != null) MTBCameraIDChangedEvent(cameraID); }
	}

	public class MTBEyepieceEventSink : MTBEventSink<IMTBEyepiece>
	{
		public event MTBPortTotalFieldOfViewChangedHandler MTBTotalFieldOfViewChangedEvent;
		public event MTBPortDepthOfFieldChangedHandler MTBDepthOfFieldChangedEvent;

		internal void TotalFieldOfViewChanged(double fieldOfView) { if (MTBTotalFieldOfViewChangedEvent != null) MTBTotalFieldOfViewChangedEvent(fieldOfView); }
		internal void DepthOfFieldChanged(double depthOfField) { if (MTBDepthOfFieldChangedEvent != null) MTBDepthOfFieldChangedEvent(depthOfField); }
	}
}
