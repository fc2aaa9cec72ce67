using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;
using System.Globalization;

namespace MTBTest
{
	/// <summary>
	/// A control similar to a trackbar with arbitrary float value range.
	/// </summary>
	public class FloatTrackBar : System.Windows.Forms.UserControl
	{
		#region Control member variables
		private System.Windows.Forms.TrackBar trackBar;
		private System.Windows.Forms.Label labelValue;
		private System.Windows.Forms.Label labelMin;
		private System.Windows.Forms.Label labelMax;
		#endregion

		#region Private member variables
		/// <summary>
		/// The inner TrackBar works on integer positions from 0 to m_MaxInt, which must match
		/// trackBar.Maximum set in InitializeComponent. m_ScaleFac is the value per position, so a
		/// range of 0 to 10 gives 0.001.
		/// </summary>
		private int m_MaxInt;
		private double m_ScaleFac;
		private double m_LargeChange;
		private double m_SmallChange;
		private double m_Maximum;
		private double m_Minimum;
		private double m_TickFrequency;
		private double m_Value;
		private bool m_ValueChanged;
		#endregion

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public event EventHandler ScrollEvent;

		public FloatTrackBar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_MaxInt = 10000;
			m_ScaleFac = 0.001;	// (m_Maximum - m_Minimum) / m_MaxInt for the default range 0 to 10
			m_LargeChange = 5.0;
			m_SmallChange = 1.0;
			m_Maximum = 10.0;
			m_Minimum = 0.0;
			m_TickFrequency = 1.0;
			m_Value = 0.0;
			m_ValueChanged = false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.trackBar = new System.Windows.Forms.TrackBar();
			this.labelValue = new System.Windows.Forms.Label();
			this.labelMin = new System.Windows.Forms.Label();
			this.labelMax = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// trackBar
			// 
			this.trackBar.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.trackBar.LargeChange = 5000;
			this.trackBar.Location = new System.Drawing.Point(31, 0);
			this.trackBar.Maximum = 10000;
			this.trackBar.Name = "trackBar";
			this.trackBar.Size = new System.Drawing.Size(193, 45);
			this.trackBar.SmallChange = 1000;
			this.trackBar.TabIndex = 1;
			this.trackBar.TickFrequency = 1000;
			this.trackBar.Scroll += new System.EventHandler(this.trackBar_Scroll);
			this.trackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBar_MouseUp);
			// 
			// labelValue
			// 
			this.labelValue.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
			this.labelValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelValue.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelValue.Location = new System.Drawing.Point(256, 8);
			this.labelValue.Name = "labelValue";
			this.labelValue.Size = new System.Drawing.Size(40, 16);
			this.labelValue.TabIndex = 1;
			this.labelValue.Text = "0";
			this.labelValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelMin
			// 
			this.labelMin.Location = new System.Drawing.Point(0, 16);
			this.labelMin.Name = "labelMin";
			this.labelMin.Size = new System.Drawing.Size(40, 16);
			this.labelMin.TabIndex = 1;
			this.labelMin.Text = "0";
			this.labelMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelMax
			// 
			this.labelMax.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
			this.labelMax.Location = new System.Drawing.Point(216, 16);
			this.labelMax.Name = "labelMax";
			this.labelMax.Size = new System.Drawing.Size(40, 16);
			this.labelMax.TabIndex = 1;
			this.labelMax.Text = "10";
			this.labelMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FloatTrackBar
			// 
			this.Controls.Add(this.labelValue);
			this.Controls.Add(this.labelMin);
			this.Controls.Add(this.labelMax);
			this.Controls.Add(this.trackBar);
			this.Name = "FloatTrackBar";
			this.Size = new System.Drawing.Size(296, 32);
			((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Amount to change the value when the user passes over a large range of the slider.
		/// </summary>
		public double LargeChange
		{
			get
			{
				return m_LargeChange;
			}

			set
			{
				m_LargeChange = value;
				double dx = m_Maximum - m_Minimum;
				if (dx == 0.0)
					dx = 1.0;
				// Converts value units to positions: for a range of 0 to 10, a LargeChange of 5
				// gives 10000 / 10 * 5 = 5000. A zero range uses 1 to avoid dividing by zero.
				trackBar.LargeChange = (int)(m_MaxInt / dx * m_LargeChange);
			}
		}
		/// <summary>
		/// Amount to change the value when the user presses an arrow key on the keyboard.
		/// </summary>
		public double SmallChange
		{
			get
			{
				return m_SmallChange;
			}

			set
			{
				m_SmallChange = value;
				double dx = m_Maximum - m_Minimum;
				if (dx == 0.0)
					dx = 1.0;
				trackBar.SmallChange = (int)(m_MaxInt / dx * m_SmallChange);
			}
		}
		/// <summary>
		/// Lower limit of range.
		/// </summary>
		public double Minimum
		{
			get
			{
				return m_Minimum;
			}

			set
			{
				m_Minimum = value;
				// Raising Minimum above Maximum drags Maximum along, so the range is never
				// negative.
				if (m_Maximum < m_Minimum)
					m_Maximum = m_Minimum;

				m_ScaleFac = (m_Maximum - m_Minimum) / m_MaxInt;
				// The step sizes are kept in value units and reapplied here because their position
				// counts depend on the range.
				TickFrequency = m_TickFrequency;
				SmallChange = m_SmallChange;
				LargeChange = m_LargeChange;
				labelMin.Text = m_Minimum.ToString("G", NumberFormatInfo.InvariantInfo);
			}
		}
		/// <summary>
		/// Upper limit of range.
		/// </summary>
		public double Maximum
		{
			get
			{
				return m_Maximum;
			}

			set
			{
				m_Maximum = value;
				// Lowering Maximum below Minimum drags Minimum along. The step sizes are then
				// reapplied for the new range.
				if (m_Maximum < m_Minimum)
					m_Minimum = m_Maximum;

				m_ScaleFac = (m_Maximum - m_Minimum) / m_MaxInt;
				TickFrequency = m_TickFrequency;
				SmallChange = m_SmallChange;
				LargeChange = m_LargeChange;
				labelMax.Text = m_Maximum.ToString("G", NumberFormatInfo.InvariantInfo);
		}
		}
		/// <summary>
		/// Amount to change the value before the next tick.
		/// </summary>
		public double TickFrequency
		{
			get
			{
				return m_TickFrequency;
			}

			set
			{
				m_TickFrequency = value;
				double dx = m_Maximum - m_Minimum;
				if (dx == 0.0)
					dx = 1.0;
				trackBar.TickFrequency = (int)(m_MaxInt / dx * m_TickFrequency);
			}
		}
		/// <summary>
		/// Value indicating how to draw tick marks.
		/// </summary>
		public TickStyle TickStyle
		{
			get
			{
				return trackBar.TickStyle;
			}

			set
			{
				trackBar.TickStyle = value;
			}
		}
		/// <summary>
		/// Current value.
		/// </summary>
		public double Value
		{
			get
			{
				return m_Value;
			}

			set
			{
				if (value < m_Minimum)
					value = m_Minimum;
				else if (value > m_Maximum)
					value = m_Maximum;
				m_Value = value;

				double fac = m_ScaleFac;
				// With an empty range the scale is zero. The value was already clamped to
				// m_Minimum, so the position becomes 0.
				if (fac == 0.0)
					fac = 1.0;

				// For a range of 0 to 10, a value of 2.5 gives position 2500.
				trackBar.Value = (int)((m_Value - m_Minimum) / fac);
				labelValue.Text = Math.Round(m_Value, 2).ToString();
			}
		}

		public void SetRange(double minValue, double maxValue)
		{
			// Swapping lets callers pass the bounds in either order.
			if (minValue > maxValue)
			{
				double temp = minValue;
				minValue = maxValue;
				maxValue = temp;
			}
			Minimum = minValue;
			Maximum = maxValue;
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// Calling the base class OnPaint
			base.OnPaint(pe);
		}

		private void trackBar_Scroll(object sender, System.EventArgs e)
		{
			// This reverses the Value setter: position 2500 in a range of 0 to 10 gives 2.5.
			m_Value = m_Minimum + trackBar.Value * m_ScaleFac;
			labelValue.Text = Math.Round(m_Value, 2).ToString();
			// While a mouse button is held only the flag is set, so subscribers get one event on
			// release instead of one per drag step. Keyboard changes raise it at once.
			if (Control.MouseButtons == MouseButtons.Left ||
				Control.MouseButtons == MouseButtons.Right)
				// Don't fire scroll event while dragging
				m_ValueChanged = true;
			else
				OnScroll(this, new EventArgs());
		}

		private void trackBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The trackBar doesn't fire a scroll-event if you just click somewhere.
			if (e.Button == MouseButtons.Left ||
				e.Button == MouseButtons.Right)
				// Fire scroll-event if button is released after dragging
				if (m_ValueChanged)
				{
					OnScroll(this, new EventArgs());
					// Cleared so the next release raises the event only if another drag changed
					// the value.
					m_ValueChanged = false;
				}
		}

		private void OnScroll(object sender, System.EventArgs e)
		{
			// The delegate is null when nothing has subscribed.
			if (ScrollEvent != null)
				ScrollEvent(sender, e);
		}
	}
}
