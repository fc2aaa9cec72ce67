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
		/// <summary>
		/// The control of that name nearest to root, so that a panel's own button is found before
		/// a button of the same name in a panel inside it.
		/// </summary>
		public static T Find<T>(Control root, string name) where T : Control
		{
			Queue<Control> queue = new Queue<Control>();
			queue.Enqueue(root);
			while (queue.Count > 0)
			{
				foreach (Control child in queue.Dequeue().Controls)
				{
					if (child.Name == name)
						return (T)child;
					queue.Enqueue(child);
				}
			}
			throw new InvalidOperationException("no control " + name);
		}

		/// <summary>
		/// Raises an event of a control as the user's mouse or keyboard would, through its On...
		/// method.
		/// </summary>
		public static void Raise(Control control, string method, EventArgs e)
		{
			control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
		}

		public static MouseEventArgs Mouse(int x, int y)
		{
			return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
		}

		/// <summary>
		/// Presses the button of a message box or dialog that has the given text.
		/// </summary>
		public static void Press(Form form, string text)
		{
			foreach (Control c in form.Controls)
				if (c is Button && c.Text == text)
				{
					((Button)c).PerformClick();
					return;
				}
			throw new InvalidOperationException("no button " + text);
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
		/// Runs the action and answers every window it opens: each is handed to answer, which must
		/// close it, or closed when there is no answer.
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
					if (answer != null)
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
