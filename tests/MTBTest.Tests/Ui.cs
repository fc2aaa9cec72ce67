using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MTBTest.Tests
{
	/// <summary>
	/// Drives forms as a user would: finds controls by their designer names, clicks them, and
	/// answers the modal boxes that a click opens.
	/// </summary>
	static class Ui
	{
		public static T Find<T>(Control root, string name) where T : Control
		{
			Control[] found = root.Controls.Find(name, true);
			Assert.True(found.Length > 0, "no control " + name);
			return (T)found[0];
		}

		/// <summary>
		/// Clicks a button, or a check box or radio button, which a click also toggles.
		/// </summary>
		public static void Click(Control root, string name)
		{
			Control control = Find<Control>(root, name);
			if (control is Button)
				((Button)control).PerformClick();
			else
				typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}

		/// <summary>
		/// Runs the action and answers every window it opens: a message box is closed, any other
		/// window is handed to answer, which must close it, or closed when there is no answer.
		/// Returns the text of each: a message box's message, else the caption.
		/// </summary>
		public static List<string> Modal(Action action, Action<Form> answer = null)
		{
			List<string> shown = new List<string>();
			List<Form> known = new List<Form>(OpenForms());
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in new List<Form>(OpenForms()))
				{
					if (known.Contains(form) || !form.Visible)
						continue;
					known.Add(form);
					FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					shown.Add(text != null ? (string)text.GetValue(form) : form.Text);
					if (answer != null && text == null)
						answer(form);
					else
						form.Close();
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			return shown;
		}

		static IEnumerable<Form> OpenForms()
		{
			foreach (Form form in Application.OpenForms)
				yield return form;
		}
	}
}
