using System;
using System.Windows.Forms;

namespace MTBTest
{
	/// <summary>
	/// Shows an exception's message in an error box. It is called from event handlers and worker
	/// threads too, so it needs no owner window.
	/// </summary>
	public class ErrorMessageBox
	{
		public static void Show(Exception ex)
		{
			MessageBox.Show(ex.Message, "MTBTest", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
