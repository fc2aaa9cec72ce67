/*
 * Base panel for a magnification port: it shows the port's name as its caption, its magnification
 * and its total magnification, and keeps the total up to date through an event sink. The sink is
 * created in the constructor. It is connected and subscribed in SetMTBComponent after the base
 * class binds the component, and disconnected in DisposeMTB after the base teardown. Derived
 * panels such as EyepieceControl call these overrides first and then add their own sinks and
 * fields.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;

namespace MTBTest
{
	/// <summary>
	/// Summary description for MagnificationPortControl.
	/// </summary>
	public class MagnificationPortControl : BaseControl
	{
		protected System.ComponentModel.Container components = null;
		private IMTBMagnificationPort m_MagnificationPort;
		private MTBMagnificationPortEventSink m_MagnificationPortEvents = null;
		private System.Windows.Forms.Label labelOverallProperties;
		private System.Windows.Forms.Label labelMagnification;
		/// <summary>
		/// Protected so derived panels can place it in their own layout, as EyepieceControl does
		/// when ordering child controls.
		/// </summary>
		protected System.Windows.Forms.TextBox textBoxMagnification;
		private System.Windows.Forms.Label labelProperties;
		protected System.Windows.Forms.TextBox textBoxTotalMagnification;

		/// <summary>
		/// Chains to the parent-taking constructor with null, so the Windows Forms designer can
		/// create the control without a form.
		/// </summary>
		public MagnificationPortControl() : this(null)
		{
		}

		public MagnificationPortControl(MTBTestForm parent) : base(parent)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_MagnificationPort = null;
			try {
				m_MagnificationPortEvents = new MTBMagnificationPortEventSink();
			} catch (Exception exc) {
				ErrorMessageBox.Show(exc);
			}
		}

		public override void DisposeMTB()
		{
			base.DisposeMTB();
			if (m_MagnificationPortEvents != null && m_MagnificationPort != null) {
				m_MagnificationPortEvents.Unadvise(m_MagnificationPort);
				m_MagnificationPortEvents.MTBTotalMagnificationChangedEvent -= new MTBPortTotalMagnificationChangedHandler(OnMTBTotalMagnificationChanged);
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
					components.Dispose();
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
			this.textBoxMagnification = new System.Windows.Forms.TextBox();
			this.labelProperties = new System.Windows.Forms.Label();
			this.labelOverallProperties = new System.Windows.Forms.Label();
			this.labelMagnification = new System.Windows.Forms.Label();
			this.textBoxTotalMagnification = new System.Windows.Forms.TextBox();
			this.m_MainGroupBox.SuspendLayout();
			// 
			// m_MainGroupBox
			// 
			this.m_MainGroupBox.Controls.Add(this.textBoxMagnification);
			this.m_MainGroupBox.Controls.Add(this.labelProperties);
			this.m_MainGroupBox.Controls.Add(this.labelOverallProperties);
			this.m_MainGroupBox.Controls.Add(this.labelMagnification);
			this.m_MainGroupBox.Controls.Add(this.textBoxTotalMagnification);
			this.m_MainGroupBox.Name = "m_MainGroupBox";
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxTotalMagnification, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelMagnification, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelOverallProperties, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelProperties, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxMagnification, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_MonitorLockControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CmdSetModeControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_StressControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CheckBoxEnableEventLogging, 0);
			this.m_MonitorLockControl.Name = "m_MonitorLockControl";
			this.m_MonitorLockControl.Visible = false;
			this.m_StressControl.Name = "m_StressControl";
			this.m_StressControl.Visible = false;
			this.m_CmdSetModeControl.Name = "m_CmdSetModeControl";
			this.m_CmdSetModeControl.Visible = false;
			this.m_CheckBoxEnableEventLogging.Name = "m_CheckBoxEnableEventLogging";
			// 
			// textBoxMagnification
			// 
			this.textBoxMagnification.Location = new System.Drawing.Point(120, 48);
			this.textBoxMagnification.Name = "textBoxMagnification";
			this.textBoxMagnification.ReadOnly = true;
			this.textBoxMagnification.Size = new System.Drawing.Size(64, 20);
			this.textBoxMagnification.TabIndex = 17;
			this.textBoxMagnification.Text = "1";
			// 
			// labelProperties
			// 
			this.labelProperties.Location = new System.Drawing.Point(8, 48);
			this.labelProperties.Name = "labelProperties";
			this.labelProperties.Size = new System.Drawing.Size(100, 21);
			this.labelProperties.TabIndex = 16;
			this.labelProperties.Text = "Properties";
			this.labelProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelOverallProperties
			// 
			this.labelOverallProperties.Location = new System.Drawing.Point(8, 80);
			this.labelOverallProperties.Name = "labelOverallProperties";
			this.labelOverallProperties.Size = new System.Drawing.Size(100, 21);
			this.labelOverallProperties.TabIndex = 16;
			this.labelOverallProperties.Text = "Overall properties";
			this.labelOverallProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelMagnification
			// 
			this.labelMagnification.Location = new System.Drawing.Point(120, 16);
			this.labelMagnification.Name = "labelMagnification";
			this.labelMagnification.Size = new System.Drawing.Size(80, 21);
			this.labelMagnification.TabIndex = 16;
			this.labelMagnification.Text = "Magnification";
			this.labelMagnification.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxTotalMagnification
			// 
			this.textBoxTotalMagnification.Location = new System.Drawing.Point(120, 80);
			this.textBoxTotalMagnification.Name = "textBoxTotalMagnification";
			this.textBoxTotalMagnification.ReadOnly = true;
			this.textBoxTotalMagnification.Size = new System.Drawing.Size(64, 20);
			this.textBoxTotalMagnification.TabIndex = 17;
			this.textBoxTotalMagnification.Text = "1";
			// 
			// MagnificationPortControl
			// 
			this.Name = "MagnificationPortControl";
			this.m_MainGroupBox.ResumeLayout(false);
		}
		#endregion

		public override void SetMTBComponent(IMTBComponent magnificationPort, Image captionImage)
		{
			base.SetMTBComponent(magnificationPort, captionImage);
			m_MagnificationPort = (IMTBMagnificationPort)magnificationPort;
			Text = m_MagnificationPort.Name;
			// Magnification is read only here; unlike the total, no event refreshes it.
			textBoxMagnification.Text = m_MagnificationPort.Magnification.ToString();
			textBoxTotalMagnification.Text = m_MagnificationPort.TotalMagnification.ToString();
			// A sink that could not be created leaves the panel without events.
			if (m_MagnificationPortEvents == null)
				return;
			m_MagnificationPortEvents.ClientID = m_Parent.ID;
			m_MagnificationPortEvents.Advise(m_MagnificationPort);
			m_MagnificationPortEvents.MTBTotalMagnificationChangedEvent += new MTBPortTotalMagnificationChangedHandler(OnMTBTotalMagnificationChanged);
		}

		/// <summary>
		/// Updates the total shown and logs the change through MonitorEvent from the base control.
		/// </summary>
		private void OnMTBTotalMagnificationChanged(double magnification)
		{
			MonitorEvent("TotalMagnificationChanged", magnification);
			textBoxTotalMagnification.Text = magnification.ToString();
		}
	}
}
