using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace MTBTest
{
	/// <summary>
	/// The main window's place, size and state, kept per user from one session to the next.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings m_DefaultInstance = (Settings)ApplicationSettingsBase.Synchronized(new Settings());

		public static Settings Default
		{
			get { return m_DefaultInstance; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0, 0")]
		public Point DialogLocation
		{
			get { return (Point)this["DialogLocation"]; }
			set { this["DialogLocation"] = value; }
		}

		/// <summary>
		/// The designed window size is the default.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("1024, 775")]
		public Size DialogSize
		{
			get { return (Size)this["DialogSize"]; }
			set { this["DialogSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("Normal")]
		public FormWindowState WindowState
		{
			get { return (FormWindowState)this["WindowState"]; }
			set { this["WindowState"] = value; }
		}
	}
}
