/*
 * A base panel for one MTB component: a group box holding a caption icon, stress, command-mode and
 * monitor-lock subcontrols, and an event-logging checkbox. The constructor builds the layout,
 * links the monitor-lock control back to this panel, loads the icon resources and hands the
 * overridable StressFunc to the stress control. SetMTBComponent supplies the ID that prefixes
 * logged events and allows stress only for motorized components. MonitorEvent formats an event and
 * passes it to the parent form only while logging is on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using ZENLELIO.MTB.Api;

namespace MTBTest
{
	public class BaseControl : System.Windows.Forms.UserControl, IEventMonitor, IDisposeMTB
	{
		protected string m_ComponentID = string.Empty;
		protected bool m_EventMonitoringEnabled = false;

		private System.ComponentModel.Container components;
		protected System.Windows.Forms.GroupBox m_MainGroupBox;
		protected MTBTestForm m_Parent = null;
		protected MonitorLockControl m_MonitorLockControl;
		protected StressControl m_StressControl;
		protected CmdSetModeControl m_CmdSetModeControl;
		protected System.Windows.Forms.CheckBox m_CheckBoxEnableEventLogging;
		protected System.Windows.Forms.PictureBox m_CaptionPicture;
		protected System.Resources.ResourceManager m_IconResources;

		public BaseControl() : this(null){}

		public BaseControl(MTBTestForm parent)
		{
			InitializeComponent();
			// MonitorParent is set only after InitializeComponent, because that method creates the
			// control with MonitorParent null.
			m_MonitorLockControl.MonitorParent = this;

			m_Parent = parent;

			try
			{
				m_IconResources =
					new System.Resources.ResourceManager("MTBTest.Icons",
					System.Reflection.Assembly.GetExecutingAssembly());

				// Stress is shown only when a parent exists with ProfiModeEnabled; derived panels
				// override StressFunc to supply the work it runs.
				m_StressControl.SetStressFunc(new StressFuncDelegate(StressFunc), 
					(m_Parent != null) ? m_Parent.ProfiModeEnabled : false);
			}
			catch (Exception exc)
			{
				ErrorMessageBox.Show(exc);
			}
		}

		/// <summary>
		/// The base releases only what the monitor-lock control holds; overrides can add their own.
		/// </summary>
		public virtual void DisposeMTB()
		{
			m_MonitorLockControl.DisposeMTB();
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
				m_IconResources.ReleaseAllResources();
			}
			base.Dispose(disposing);
		}

		#region Properties

		public MTBTestForm MTBParent 
		{ 
			get{ return m_Parent; } 

			set 
			{ 
				m_Parent = value; 
				m_StressControl.StressVisible = (m_Parent != null) ? m_Parent.ProfiModeEnabled : false;
			} 
		}

		public bool EventMonitoringEnabled
		{
			get{ return m_EventMonitoringEnabled; } 
			set 
			{ 
				m_EventMonitoringEnabled = value; 
				// Setting Checked from code does not raise Click, so the parent is told only when
				// the user clicks the box.
				m_CheckBoxEnableEventLogging.Checked = value;
			} 
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_MainGroupBox = new System.Windows.Forms.GroupBox();
			this.m_CaptionPicture = new System.Windows.Forms.PictureBox();
			this.m_CheckBoxEnableEventLogging = new System.Windows.Forms.CheckBox();
			this.m_StressControl = new MTBTest.StressControl();
			this.m_CmdSetModeControl = new MTBTest.CmdSetModeControl();
			this.m_MonitorLockControl = new MTBTest.MonitorLockControl();
			this.m_MainGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).BeginInit();
			this.SuspendLayout();
			// 
			// m_MainGroupBox
			// 
			this.m_MainGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_MainGroupBox.Controls.Add(this.m_CaptionPicture);
			this.m_MainGroupBox.Controls.Add(this.m_CheckBoxEnableEventLogging);
			this.m_MainGroupBox.Controls.Add(this.m_StressControl);
			this.m_MainGroupBox.Controls.Add(this.m_CmdSetModeControl);
			this.m_MainGroupBox.Controls.Add(this.m_MonitorLockControl);
			this.m_MainGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_MainGroupBox.Location = new System.Drawing.Point(0, 0);
			this.m_MainGroupBox.Name = "m_MainGroupBox";
			this.m_MainGroupBox.Size = new System.Drawing.Size(868, 112);
			this.m_MainGroupBox.TabIndex = 0;
			this.m_MainGroupBox.TabStop = false;
			// 
			// m_CaptionPicture
			// 
			this.m_CaptionPicture.Location = new System.Drawing.Point(8, 0);
			this.m_CaptionPicture.Name = "m_CaptionPicture";
			this.m_CaptionPicture.Size = new System.Drawing.Size(16, 16);
			this.m_CaptionPicture.TabIndex = 94;
			this.m_CaptionPicture.TabStop = false;
			// 
			// m_CheckBoxEnableEventLogging
			// 
			this.m_CheckBoxEnableEventLogging.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_CheckBoxEnableEventLogging.Location = new System.Drawing.Point(632, 80);
			this.m_CheckBoxEnableEventLogging.Name = "m_CheckBoxEnableEventLogging";
			this.m_CheckBoxEnableEventLogging.Size = new System.Drawing.Size(160, 24);
			this.m_CheckBoxEnableEventLogging.TabIndex = 93;
			this.m_CheckBoxEnableEventLogging.Text = "Enable event logging";
			this.m_CheckBoxEnableEventLogging.Click += new System.EventHandler(this.CheckBoxEnableEventMonitoring_Click);
			// 
			// m_StressControl
			// 
			this.m_StressControl.Location = new System.Drawing.Point(520, 64);
			this.m_StressControl.Name = "m_StressControl";
			this.m_StressControl.Size = new System.Drawing.Size(64, 40);
			this.m_StressControl.StressVisible = false;
			this.m_StressControl.TabIndex = 92;
			// 
			// m_CmdSetModeControl
			// 
			this.m_CmdSetModeControl.Location = new System.Drawing.Point(528, 16);
			this.m_CmdSetModeControl.Name = "m_CmdSetModeControl";
			this.m_CmdSetModeControl.RelativeChecked = false;
			this.m_CmdSetModeControl.Size = new System.Drawing.Size(80, 48);
			this.m_CmdSetModeControl.TabIndex = 21;
			// 
			// m_MonitorLockControl
			// 
			this.m_MonitorLockControl.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_MonitorLockControl.Location = new System.Drawing.Point(628, 16);
			this.m_MonitorLockControl.MonitorParent = null;
			this.m_MonitorLockControl.Name = "m_MonitorLockControl";
			this.m_MonitorLockControl.Size = new System.Drawing.Size(232, 56);
			this.m_MonitorLockControl.TabIndex = 7;
			// 
			// BaseControl
			// 
			this.Controls.Add(this.m_MainGroupBox);
			this.Name = "BaseControl";
			this.Size = new System.Drawing.Size(872, 120);
			this.m_MainGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handler	

		private void CheckBoxEnableEventMonitoring_Click(object sender, System.EventArgs e)
		{
			m_EventMonitoringEnabled = m_CheckBoxEnableEventLogging.Checked;
			m_Parent.EnableEventMonitoring(this, m_EventMonitoringEnabled);
		}
	
		#endregion

		#region IEventMonitor Members

		/// <summary>
		/// Example: ID "Z", event "Moved" and values 1 and 2 give "Z Moved: 1|2".
		/// </summary>
		public void MonitorEvent(string eventName, params object[] values)
		{
			if (m_EventMonitoringEnabled == false)
				return;

			System.Text.StringBuilder temp = new System.Text.StringBuilder();
			temp.Append(string.Format("{0} ", m_ComponentID));
			temp.Append(string.Format("{0}: ", eventName));

			// The loop joins all but the last value with "|"; the last is added alone, so no
			// separator trails.
			if (values.Length > 0)
			{
				for (int i=0; i<values.Length - 1; i++)
				{
					temp.Append(string.Format("{0}|", values[i].ToString()));
				}
				temp.Append(string.Format("{0}", values[values.Length-1].ToString()));
			}

			m_Parent.MonitorEvent(temp.ToString());
		}

		#endregion
	
		#region Set Device

		public virtual void SetMTBComponent(IMTBComponent comp, Image captionImage)
		{
			// Every "MTB" in the ID is removed, so "MTBZDrive" becomes "ZDrive".
			m_ComponentID = comp.ID.Replace("MTB", "");
			m_CaptionPicture.Image = captionImage;
			m_StressControl.StressEnabled = (comp.Motorization == MTBMotorization.MTBMotorizationMotorized);
		}
		
		#endregion

		#region Stress Test

		protected virtual void StressFunc()
		{ 
		}
		
		#endregion

		/// <summary>
		/// With an icon, the caption is padded by six spaces so its text clears the 16x16 picture,
		/// and the getter trims this away. The icon is checked at set time, so Text set before
		/// SetMTBComponent stays unpadded.
		/// </summary>
		public override string Text 
		{ 
			get 
			{
				return m_MainGroupBox.Text.Trim();
			} 
		
			set 
			{
				if (m_CaptionPicture.Image != null)
				{
					m_CaptionPicture.Visible = true;
					m_MainGroupBox.Text = ("      " + value);
				}
				else
				{
					m_CaptionPicture.Visible = false;
					m_MainGroupBox.Text = value;
				}
			} 
		}
	}
}
