// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): the microscope
// manager of the stand, with the labels of the stand's keys. The real server and its API
// assembly control a device and cannot be had here.
using System;

namespace ZENLELIO.MTB.Api
{
	/// <summary>
	/// The stand's switches and managers. Each setting is refused while another client, or any
	/// lock, holds the manager, and tells its sinks when it is taken.
	/// </summary>
	internal class MTBMicroscopeManager : MTBComponent, IMTBMicroscopeManager
	{
		private MTBOnOff m_ParfocalCorrection = MTBOnOff.MTBOnOffOn;
		private MTBLightManagerModes m_LightManagerMode = MTBLightManagerModes.LM_Off;
		private MTBOnOff m_LightManagerTemporaryOnOff;
		private MTBOnOff m_DazzleProtection = MTBOnOff.MTBOnOffOn;
		private MTBContrastManagerModes m_ContrastManagerMode = MTBContrastManagerModes.CM_Off;
		private MTBContrastManagerContrastMethods m_ContrastMethod = MTBContrastManagerContrastMethods.MTBMF_BF;
		private MTBOnOff m_CondenserFocusing;
		private MTBOnOff m_CurrentFeed = MTBOnOff.MTBOnOffOn;
		private readonly MTBKeyFunctions m_KeyFunctions;

		internal MTBMicroscopeManager(string id, string name, params string[] keyLabels) : base(id, name, MTBMotorization.MTBMotorizationMotorized)
		{
			m_KeyFunctions = new MTBKeyFunctions(this, keyLabels);
		}

		public bool HasParfocalCorrection { get { return true; } }
		public bool HasLightManagerTemporaryOnOff { get { return true; } }
		public bool HasDazzleProtection { get { return true; } }
		public bool HasCondenserFocusing { get { return true; } }
		public bool HasCurrentFeedOnOff { get { return true; } }
		public MTBLightManagerModes LightManagerModes { get { return MTBLightManagerModes.LM_Off | MTBLightManagerModes.LM_On; } }
		public MTBContrastManagerModes ContrastManagerModes { get { return MTBContrastManagerModes.CM_Off | MTBContrastManagerModes.CM_Calibration | MTBContrastManagerModes.CM_On; } }

		public MTBContrastManagerContrastMethods ContrastManagerContrastMethods
		{
			get
			{
				return MTBContrastManagerContrastMethods.MTBMF_BF | MTBContrastManagerContrastMethods.MTBMF_DF | MTBContrastManagerContrastMethods.MTBMF_PH
					| MTBContrastManagerContrastMethods.MTBMF_DIC | MTBContrastManagerContrastMethods.MTBMF_FL | MTBContrastManagerContrastMethods.MTBMF_CombineMethods;
			}
		}

		public IMTBKeyFunctions KeyFunctions { get { return m_KeyFunctions; } }

		public IMTBDevice GetDevice() { return Device; }

		public MTBOnOff ParfocalCorrection
		{
			get { return m_ParfocalCorrection; }
			set { CheckLock(null); m_ParfocalCorrection = value; Raise<MTBMicroscopeManagerEventSink>(s => s.ParfocalCorrectionChanged(value)); }
		}

		public MTBOnOff LightManagerTemporaryOnOff
		{
			get { return m_LightManagerTemporaryOnOff; }
			set { CheckLock(null); m_LightManagerTemporaryOnOff = value; Raise<MTBMicroscopeManagerEventSink>(s => s.LightManagerTemporaryOnOffChanged(value)); }
		}

		public MTBOnOff DazzleProtectionOnOff
		{
			get { return m_DazzleProtection; }
			set { CheckLock(null); m_DazzleProtection = value; Raise<MTBMicroscopeManagerEventSink>(s => s.DazzleProtectionOnOffChanged(value)); }
		}

		public MTBOnOff CondenserFocusingOnOff
		{
			get { return m_CondenserFocusing; }
			set { CheckLock(null); m_CondenserFocusing = value; Raise<MTBMicroscopeManagerEventSink>(s => s.CondenserFocusingOnOffChanged(value)); }
		}

		public MTBOnOff CurrentFeedOnOff
		{
			get { return m_CurrentFeed; }
			set { CheckLock(null); m_CurrentFeed = value; Raise<MTBMicroscopeManagerEventSink>(s => s.CurrentFeedOnOffChanged(value)); }
		}

		/// <summary>
		/// One of the modes offered; LM_Off is always there.
		/// </summary>
		public MTBLightManagerModes LightManagerMode
		{
			get { return m_LightManagerMode; }
			set
			{
				CheckLock(null);
				if ((LightManagerModes & value) != value || !Enum.IsDefined(typeof(MTBLightManagerModes), value))
					throw new ArgumentException("Light manager mode " + value + " is not offered.");
				m_LightManagerMode = value;
				Raise<MTBMicroscopeManagerEventSink>(s => s.LightManagerModeChanged(value));
			}
		}

		public MTBContrastManagerModes ContrastManagerMode
		{
			get { return m_ContrastManagerMode; }
			set
			{
				CheckLock(null);
				if ((ContrastManagerModes & value) != value || !Enum.IsDefined(typeof(MTBContrastManagerModes), value))
					throw new ArgumentException("Contrast manager mode " + value + " is not offered.");
				m_ContrastManagerMode = value;
				Raise<MTBMicroscopeManagerEventSink>(s => s.ContrastManagerModeChanged(value));
			}
		}

		/// <summary>
		/// The contrast methods in use: any offered methods, several only where methods combine,
		/// and only while the contrast manager runs.
		/// </summary>
		public MTBContrastManagerContrastMethods ContrastManagerContrastMethod
		{
			get { return m_ContrastMethod; }
			set
			{
				CheckLock(null);
				MTBContrastManagerContrastMethods methods = value & ~MTBContrastManagerContrastMethods.MTBMF_CombineMethods;
				if (m_ContrastManagerMode != MTBContrastManagerModes.CM_On)
					throw new InvalidOperationException("The contrast manager is not running.");
				if ((ContrastManagerContrastMethods & methods) != methods
					|| ((methods & (methods - 1)) != 0 && (ContrastManagerContrastMethods & MTBContrastManagerContrastMethods.MTBMF_CombineMethods) == 0))
					throw new ArgumentException("Contrast method " + value + " is not offered.");
				m_ContrastMethod = methods;
				Raise<MTBMicroscopeManagerEventSink>(s => s.ContrastManagerContrastMethodChanged(methods));
			}
		}
	}

	/// <summary>
	/// The labels of the stand's keys. A key is pressed on the stand, which cannot happen here.
	/// </summary>
	internal class MTBKeyFunctions : MTBEventSource, IMTBKeyFunctions
	{
		private readonly MTBMicroscopeManager m_Manager;
		private readonly string[] m_Labels;

		internal MTBKeyFunctions(MTBMicroscopeManager manager, string[] labels)
		{
			m_Manager = manager;
			m_Labels = labels;
		}

		public int KeyCount { get { return m_Labels.Length; } }

		public string GetKeyLabel(int keyIndex)
		{
			return m_Labels[keyIndex];
		}

		public void SetKeyLabel(int keyIndex, string label)
		{
			m_Manager.CheckLock(null);
			m_Labels[keyIndex] = label;
			Raise<MTBKeyFunctionsEventSink>(s => s.KeyFunctionsLabelChanged(keyIndex, label));
		}
	}
}
