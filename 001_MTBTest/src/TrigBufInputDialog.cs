/*
 * A small dialog for one trigger buffer entry whose brightness fields are made at run time, one
 * per LED, above the designed duration row and buttons. Either constructor builds the fields; the
 * second also fills them from given values. After the dialog closes, the caller reads Brightness
 * and Duration, which parse the current field text on each read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MTBTest
{
	/// <summary>
	/// Asks for one trigger buffer entry: a brightness per LED and a duration in ms. The values
	/// are read from the fields when asked for, so text that is no number throws there.
	/// </summary>
	public class TrigBufInputDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelDuration;
		private System.Windows.Forms.TextBox textBoxDuration;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TextBox[] m_BrightnessFields;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Construction

		public TrigBufInputDialog(int numberOfLEDs)
		{
			InitializeComponent();
			// Must follow InitializeComponent, since it moves the designed duration field and
			// buttons.
			AddBrightnessFields(numberOfLEDs);
		}

		public TrigBufInputDialog(double[] brightness, uint[] duration)
			: this(brightness.Length)
		{
			for (int i = 0; i < brightness.Length; i++)
				m_BrightnessFields[i].Text = brightness[i].ToString();
			// Only the first duration is shown, matching the one-element array that Duration
			// returns.
			textBoxDuration.Text = duration[0].ToString();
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

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelDuration = new System.Windows.Forms.Label();
			this.textBoxDuration = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelDuration
			// 
			this.labelDuration.Location = new System.Drawing.Point(8, 8);
			this.labelDuration.Name = "labelDuration";
			this.labelDuration.Size = new System.Drawing.Size(88, 20);
			this.labelDuration.TabIndex = 0;
			this.labelDuration.Text = "Duration [ms]";
			this.labelDuration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxDuration
			// 
			this.textBoxDuration.Location = new System.Drawing.Point(104, 8);
			this.textBoxDuration.Name = "textBoxDuration";
			this.textBoxDuration.Size = new System.Drawing.Size(64, 20);
			this.textBoxDuration.TabIndex = 1;
			this.textBoxDuration.Text = "0";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(8, 40);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(93, 40);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// TrigBufInputDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(176, 71);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBoxDuration);
			this.Controls.Add(this.labelDuration);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "TrigBufInputDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Trigger buffer entry";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// One labelled field per LED, above the duration; the dialog grows by their height.
		/// </summary>
		private void AddBrightnessFields(int numberOfLEDs)
		{
			m_BrightnessFields = new TextBox[numberOfLEDs];
			for (int i = 0; i < numberOfLEDs; i++)
			{
				Label label = new Label();
				label.Location = new Point(8, 8 + 28 * i);
				label.Size = new Size(88, 20);
				label.Text = "Brightness LED " + (i + 1);
				label.TextAlign = ContentAlignment.MiddleLeft;
				m_BrightnessFields[i] = new TextBox();
				m_BrightnessFields[i].Name = "textBoxBrightness" + (i + 1);
				m_BrightnessFields[i].Location = new Point(104, 8 + 28 * i);
				m_BrightnessFields[i].Size = new Size(64, 20);
				m_BrightnessFields[i].Text = "0";
				m_BrightnessFields[i].TabIndex = i;
				Controls.Add(label);
				Controls.Add(m_BrightnessFields[i]);
			}
			// Every row is 28 pixels high. For example, with 3 LEDs the fields sit at 8, 36 and
			// 64, the duration row moves from 8 to 92, and the dialog grows by 84.
			int height = 28 * numberOfLEDs;
			labelDuration.Top += height;
			textBoxDuration.Top += height;
			// Tab order runs through the LED fields 0 to n-1, then duration, OK and Cancel.
			textBoxDuration.TabIndex = numberOfLEDs;
			buttonOK.TabIndex = numberOfLEDs + 1;
			buttonCancel.TabIndex = numberOfLEDs + 2;
			ClientSize = new Size(ClientSize.Width, ClientSize.Height + height);
		}

		#region Properties

		public double[] Brightness
		{
			get
			{
				double[] brightness = new double[m_BrightnessFields.Length];
				for (int i = 0; i < brightness.Length; i++)
					brightness[i] = double.Parse(m_BrightnessFields[i].Text);
				return brightness;
			}
		}

		public uint[] Duration
		{
			// Throws on negative or non-numeric text.
			get { return new uint[] { uint.Parse(textBoxDuration.Text) }; }
		}

		#endregion
	}
}
