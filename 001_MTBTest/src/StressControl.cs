using System;
using System.Drawing;
using System.Windows;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace MTBTest
{
	public class StressControl : System.Windows.Forms.UserControl
	{		
		private System.Windows.Forms.CheckBox buttonStress;
		private System.ComponentModel.Container components = null;
		private StressFuncDelegate m_StressFunc;
		private bool m_StressVisible;   // layout only
		private bool m_StressEnabled;   // state, e.g. during motion of related axes
		private Thread m_StressThread;  // Thread to perform stress test function

		public StressControl()
		{
			InitializeComponent();
			m_StressFunc = null;
			m_StressVisible = false;
		}
		public StressControl(StressFuncDelegate stressFunc, bool stressVisible)
		{
			InitializeComponent();
			m_StressFunc = stressFunc;
			m_StressVisible = stressVisible;
		}
		public void SetStressFunc(StressFuncDelegate stressFunc, bool stressVisible)
		{
			m_StressFunc = stressFunc;
			m_StressVisible = stressVisible;
		}
		public bool StressVisible
		{
			get
			{ 
				return m_StressVisible; 
			}
			set
			{
				m_StressVisible = value; 
				buttonStress.Visible = m_StressVisible;
			}
		}
		public bool StressEnabled
		{
			get
			{ 
				return m_StressEnabled; 
			}
			set
			{
				m_StressEnabled = value; 
				buttonStress.Enabled = value;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				if (m_StressThread != null)
				{
					m_StressThread.Abort();
					m_StressThread.Join(5000);
					m_StressThread = null;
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
			this.buttonStress = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// buttonStress
			// 
			this.buttonStress.Appearance = System.Windows.Forms.Appearance.Button;
			this.buttonStress.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonStress.Location = new System.Drawing.Point(8, 8);
			this.buttonStress.Name = "buttonStress";
			this.buttonStress.Size = new System.Drawing.Size(48, 23);
			this.buttonStress.TabIndex = 40;
			this.buttonStress.Text = "Stress";
			this.buttonStress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonStress.Click += new System.EventHandler(this.buttonStress_Click);
			// 
			// StressControl
			// 
			this.Controls.Add(this.buttonStress);
			this.Name = "StressControl";
			this.Size = new System.Drawing.Size(64, 40);
			this.Load += new System.EventHandler(this.StressControl_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void buttonStress_Click(object sender, System.EventArgs e)
		{
			if (buttonStress.Checked)
			{	// Start stress test
				// Button2 makes No the default, so pressing Enter declines the stress run.
				DialogResult res = MessageBox.Show(this, 
					"The component will now be moved randomly in all directions.\n\r" +
					"This may cause serious damage to any probes currently under investigation.\n\r"+
					"Also objectives may be destroyed if the focus is stressed.\n\r" +
					"\n\rDo you really want to continue?", 
					"MTBTest", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
				if (res == DialogResult.No)
				{	// release button without stress
					buttonStress.Checked = false;
					return;
				}
				try
				{	// Start a background thread to handle all communication
					if (m_StressThread == null)
						m_StressThread = new Thread(new ThreadStart(m_StressFunc));
					m_StressThread.Start();
				}
				catch (Exception ex)
				{	// release button in case of failed thread
					MessageBox.Show(this, ex.Message,"Starting stress function failed", MessageBoxButtons.OK,MessageBoxIcon.Error);
					buttonStress.Checked = false;
				}

			}
			else
			{	// Abort stress test
				AbortStress();
			}
		}

		public void AbortStress()
		{
			// Abort stress test
			if (m_StressThread != null)
			{
				// Abort only a thread that is running; an unstarted or finished thread is just
				// dropped.
				if ((m_StressThread.ThreadState & (ThreadState.Unstarted|ThreadState.Stopped)) == 0)
				{	// Thread has already been started
					m_StressThread.Abort();	// request thread termination
					// Waits at most 5 seconds; the field is cleared even if the routine has not
					// ended by then.
					m_StressThread.Join(5000);	// wait for thread termination
				}	// else thread is not yet active or already terminated
				// Clearing the field makes the next toggle create a fresh thread.
				m_StressThread = null;	// Finished with this this thread
			}
			// Also called from outside, so the button is released to match the stopped routine.
			buttonStress.Checked = false;
		}

		private void StressControl_Load(object sender, System.EventArgs e)
		{
			buttonStress.Visible = m_StressVisible;
		}
	}
}
