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
		/// <summary>
		/// Values live under
		/// HKEY_CURRENT_USER\Software\&lt;company&gt;\&lt;product&gt;\privateSection.
		/// </summary>
		public MTBRegistry(string privateSection)
		{
			m_RegPath = Application.CompanyName + "\\" + Application.ProductName + "\\" + privateSection;
		}
		#endregion

		#region Methods
		public void SetValue(string name, object data)
		{				
			// Open the CurrentUSer\Software registry key.
			RegistryKey software = Registry.CurrentUser.OpenSubKey ("Software", true);
			RegistryKey currUser;
			// CreateSubKey opens the key or creates it, so the first write on a new machine
			// succeeds.
			if ((currUser = software.CreateSubKey(m_RegPath)) != null)
			{
				currUser.SetValue(name, data);
				currUser.Close();
			}
			software.Close();
		}
		
		public object GetValue(string name, object defaultData)
		{				
			// Open the CurrentUSer\Software registry key.
			object data = defaultData;
			RegistryKey software = Registry.CurrentUser.OpenSubKey("Software");
			RegistryKey currUser;
			// When the key or the value is missing, defaultData is returned unchanged.
			if ((currUser = software.OpenSubKey(m_RegPath)) != null)
			{
				data = currUser.GetValue(name, defaultData);
				currUser.Close();
			}
			software.Close();
			return data;
		}
		#endregion
	}
}
