using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MTBTest
{
	/// <summary>
	/// A stick to drag with the mouse. While it is dragged, MovedEvent tells the deflection in
	/// percent, -100..100 on each axis (right and up are positive); releasing it centres the stick
	/// and tells (0, 0).
	/// </summary>
	public class Joystick : System.Windows.Forms.UserControl
	{
		private const int KnobRadius = 10;

		private System.Windows.Forms.Panel panelStick;
		private System.Windows.Forms.CheckBox checkBoxIndependentCommands;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private Point m_Knob;
		private bool m_Dragging;

		public event JoystickMovedDelegate MovedEvent;

		public Joystick()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_Knob = Center;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelStick = new System.Windows.Forms.Panel();
			this.checkBoxIndependentCommands = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// panelStick
			// 
			this.panelStick.BackColor = System.Drawing.SystemColors.Window;
			this.panelStick.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelStick.Location = new System.Drawing.Point(4, 4);
			this.panelStick.Name = "panelStick";
			this.panelStick.Size = new System.Drawing.Size(150, 150);
			this.panelStick.TabIndex = 0;
			this.panelStick.Paint += new System.Windows.Forms.PaintEventHandler(this.panelStick_Paint);
			this.panelStick.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelStick_MouseDown);
			this.panelStick.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelStick_MouseMove);
			this.panelStick.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelStick_MouseUp);
			// 
			// checkBoxIndependentCommands
			// 
			this.checkBoxIndependentCommands.Location = new System.Drawing.Point(4, 160);
			this.checkBoxIndependentCommands.Name = "checkBoxIndependentCommands";
			this.checkBoxIndependentCommands.Size = new System.Drawing.Size(150, 32);
			this.checkBoxIndependentCommands.TabIndex = 1;
			this.checkBoxIndependentCommands.Text = "Independent commands per axis";
			// 
			// Joystick
			// 
			this.Controls.Add(this.checkBoxIndependentCommands);
			this.Controls.Add(this.panelStick);
			this.Name = "Joystick";
			this.Size = new System.Drawing.Size(160, 324);
			this.ResumeLayout(false);
		}
		#endregion

		#region Properties

		/// <summary>
		/// True: one move command per axis; false: one command for both.
		/// </summary>
		public bool UseIndependentCommands
		{
			get { return checkBoxIndependentCommands.Checked; }
		}

		private Point Center
		{
			get { return new Point(panelStick.ClientSize.Width / 2, panelStick.ClientSize.Height / 2); }
		}

		#endregion

		#region Event Handler

		private void panelStick_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_Dragging = true;
			MoveKnob(e.Location);
		}

		private void panelStick_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_Dragging)
				MoveKnob(e.Location);
		}

		private void panelStick_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_Dragging = false;
			m_Knob = Center;
			panelStick.Invalidate();
			if (MovedEvent != null)
				MovedEvent(0, 0);
		}

		private void panelStick_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Point c = Center;
			e.Graphics.DrawLine(SystemPens.ControlDark, c.X, 0, c.X, panelStick.ClientSize.Height);
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, c.Y, panelStick.ClientSize.Width, c.Y);
			e.Graphics.FillEllipse(SystemBrushes.Highlight, m_Knob.X - KnobRadius, m_Knob.Y - KnobRadius, 2 * KnobRadius, 2 * KnobRadius);
		}

		#endregion

		/// <summary>
		/// Puts the knob at the mouse, kept inside the panel, and tells the deflection. The full
		/// deflection is reached where the knob touches the border.
		/// </summary>
		private void MoveKnob(Point mouse)
		{
			Point c = Center;
			int range = c.X - KnobRadius;
			int dx = Math.Max(-range, Math.Min(range, mouse.X - c.X));
			int dy = Math.Max(-range, Math.Min(range, mouse.Y - c.Y));
			m_Knob = new Point(c.X + dx, c.Y + dy);
			panelStick.Invalidate();
			if (MovedEvent != null)
				MovedEvent(dx * 100f / range, -dy * 100f / range);
		}
	}
}
