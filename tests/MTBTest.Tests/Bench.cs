using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MTBTest.Tests
{
	/// <summary>
	/// The test bench's main window, shown and, where a test asks, connected and built through
	/// its own buttons. Closing it logs out, so no lock outlives a test.
	/// </summary>
	public abstract class Bench : IDisposable
	{
		protected readonly MTBTestForm m_Form;

		/// <summary>
		/// The test's thread is the window's thread, with the synchronization context that
		/// Application.Run gives the program's.
		/// </summary>
		protected Bench()
		{
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			m_Form = new MTBTestForm();
			m_Form.Show();
		}

		public void Dispose()
		{
			if (!m_Form.IsDisposed)
				m_Form.Close();
			m_Form.Dispose();
		}

		protected T Find<T>(string name) where T : Control
		{
			return Ui.Find<T>(m_Form, name);
		}

		protected void Click(string name)
		{
			Ui.Click(m_Form, name);
		}

		protected void Connect()
		{
			Click("buttonConnect");
		}

		protected void Build()
		{
			Click("buttonConnect");
			Click("buttonBuildUIRel");
		}

		/// <summary>
		/// The panel of the given type whose caption is the component's name.
		/// </summary>
		protected T Panel<T>(string caption) where T : Control
		{
			foreach (Control c in Find<Panel>("panelDevice").Controls)
				if (c is T && c.Text == caption)
					return (T)c;
			throw new InvalidOperationException("no panel " + caption);
		}

		/// <summary>
		/// Lets the window process what other threads asked of it until the condition holds.
		/// </summary>
		protected static void WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(1);
			}
			Assert.True(condition());
		}

		/// <summary>
		/// With the panel's event logging on, a set position is logged; the stress run, once
		/// confirmed, moves from its own thread, logging as it goes, until it is stopped.
		/// </summary>
		protected void StressRunsAndStops(BaseControl panel, string box, string position, string button)
		{
			Ui.Click(panel, "m_CheckBoxEnableEventLogging");
			Ui.Find<TextBox>(panel, box).Text = position;
			Ui.Click(panel, button);
			Assert.Contains(EventList.Items.Cast(), line => line.Contains("PositionSettled"));
			int logged = EventList.Items.Count;

			Ui.Modal(() => Ui.Click(panel, "buttonStress"), question => Ui.Press(question, "Yes"));
			WaitFor(() => EventList.Items.Count > logged + 5);
			Ui.Click(panel, "buttonStress");
			Assert.False(Ui.Find<CheckBox>(panel, "buttonStress").Checked);
			Ui.Click(panel, "m_CheckBoxEnableEventLogging");
		}

		protected static string Text(Control panel, string name)
		{
			return Ui.Find<Control>(panel, name).Text;
		}

		/// <summary>
		/// Types the text into the box and clicks the button.
		/// </summary>
		protected static void Set(Control panel, string box, string text, string button)
		{
			Ui.Find<TextBox>(panel, box).Text = text;
			Ui.Click(panel, button);
		}

		/// <summary>
		/// Drags the slider of a float track bar to the given share of its range.
		/// </summary>
		protected static void Scroll(FloatTrackBar bar, double share)
		{
			TrackBar track = Ui.Find<TrackBar>(bar, "trackBar");
			track.Value = (int)(track.Maximum * share);
			Ui.Raise(track, "OnScroll", EventArgs.Empty);
		}

		/// <summary>
		/// Types the value into a value dialog and presses OK; other boxes are closed.
		/// </summary>
		protected static Action<Form> Answer(string value)
		{
			return form =>
			{
				if (form is ValueInputDialog)
				{
					Ui.Find<TextBox>(form, "textBoxValue").Text = value;
					Ui.Click(form, "buttonOK");
				}
				else
					form.Close();
			};
		}

		protected ListBox EventList
		{
			get { return Find<ListBox>("eventsListBox"); }
		}

		/// <summary>
		/// A field of the form that is not a control, such as a file dialog.
		/// </summary>
		protected T Field<T>(string name)
		{
			return (T)typeof(MTBTestForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_Form);
		}
	}
}
