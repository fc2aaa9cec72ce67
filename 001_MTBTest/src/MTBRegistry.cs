/*
 * Stores and reads per-user settings under
 * HKEY_CURRENT_USER\Software\<company>\<product>\<section>, with company and product names taken
 * from the running application; for example section "Options" maps to
 * Software\<company>\<product>\Options.
 */
using Microsoft.Win32;
using System.Windows.Forms;

namespace MTBTest
{
	/// <summary>
	/// Summary description for MTBRegistry.
	/// </summary>
	public class MTBRegistry
	{
		#region Member data
		private string m_RegPath;
		#endregion

		#region Construction
		public MTBRegistry(string privateSection)
		{
			m_RegPath = Application.CompanyName + "\\" + Application.ProductName + "\\" + privateSection;
		}
		#endregion

		#region Methods
		public void SetValue(string name, object data)
		{				
			// Open the CurrentUser\Software registry key.
			RegistryKey software = Registry.CurrentUser.OpenSubKey ("Software", true);
			RegistryKey sectionKey;
			// CreateSubKey opens the path or creates any missing levels, so the first SetValue
			// makes the section.
			if ((sectionKey = software.CreateSubKey(m_RegPath)) != null)
			{
				sectionKey.SetValue(name, data);
				sectionKey.Close();
			}
			software.Close();
		}
		
		public object GetValue(string name, object defaultData)
		{				
			// Open the CurrentUser\Software registry key.
			object data = defaultData;
			RegistryKey software = Registry.CurrentUser.OpenSubKey("Software");
			RegistryKey sectionKey;
			// Opened read-only; a missing section or value falls back to defaultData instead of
			// failing.
			if ((sectionKey = software.OpenSubKey(m_RegPath)) != null)
			{
				data = sectionKey.GetValue(name, defaultData);
				sectionKey.Close();
			}
			software.Close();
			return data;
		}
		#endregion
	}
}
