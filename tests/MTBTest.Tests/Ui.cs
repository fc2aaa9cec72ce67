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

		public static void Click(Control root, string name)
		{
			Find<Button>(root, name).PerformClick();
		}

		/// <summary>
		/// Runs the action and closes every modal window it opens, after handing each to answer
		/// (if given). Returns the text of each: a message box's message, else the caption.
		/// </summary>
		public static List<string> Modal(Action action, Action<Form> answer = null)
		{
			List<string> shown = new List<string>();
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in new List<Form>(OpenForms()))
				{
					if (!form.Modal || !form.Visible)
						continue;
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
