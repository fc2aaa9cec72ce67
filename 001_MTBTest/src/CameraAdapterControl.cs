/*
 * Shows a camera adapter's camera ID on top of the magnification port panel and keeps it current
 * through an event sink. The constructor creates the sink. SetMTBComponent stores the adapter,
 * shows its current ID, then advises the sink and subscribes to ID changes. DisposeMTB undoes that
 * subscription. If the sink cannot be created, the error is shown and the panel works without
 * events.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;

namespace MTBTest
{
	/// <summary>
	/// This UserControl handles MTB CameraAdapter events.
	/// </summary>
	public class CameraAdapterControl : MagnificationPortControl
	{
		private IMTBCameraAdapter m_CameraAdapter;
		private MTBCameraAdapterEventSink m_CameraAdapterEvents;
		private System.Windows.Forms.TextBox textBoxCameraID;
		public System.Windows.Forms.Label labelCameraID;

		public CameraAdapterControl() : this(null)
		{
		}
		public CameraAdapterControl(MTBTestForm parent) : base(parent)
		{
			InitializeComponent();

			m_CameraAdapter = null;

			try
			{
				// If this throws, the sink stays null, and SetMTBComponent and DisposeMTB then
				// skip all event work.
				m_CameraAdapterEvents = new MTBCameraAdapterEventSink();
			}
			catch(Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}
		public override void DisposeMTB()
		{
			base.DisposeMTB();
			// Returns early when no sink exists or no component was ever set, because nothing was
			// advised.
			if (m_CameraAdapterEvents == null)
				return;
			if (m_CameraAdapter == null)
				return;

			m_CameraAdapterEvents.Unadvise(m_CameraAdapter);
			m_CameraAdapterEvents.MTBCameraIDChangedEvent -= new MTBCameraAdapterCameraIDChangedHandler(OnMTBCameraIDChanged);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.textBoxCameraID = new System.Windows.Forms.TextBox();
			this.labelCameraID = new System.Windows.Forms.Label();
			this.m_MainGroupBox.SuspendLayout();
			// 
			// textBoxMagnification
			// 
			this.textBoxMagnification.Name = "textBoxMagnification";
			// 
			// textBoxTotalMagnification
			// 
			this.textBoxTotalMagnification.Name = "textBoxTotalMagnification";
			// 
			// m_MainGroupBox
			// 
			this.m_MainGroupBox.Controls.Add(this.textBoxCameraID);
			this.m_MainGroupBox.Controls.Add(this.labelCameraID);
			this.m_MainGroupBox.Name = "m_MainGroupBox";
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxTotalMagnification, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxMagnification, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_MonitorLockControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CmdSetModeControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_StressControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CheckBoxEnableEventLogging, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelCameraID, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxCameraID, 0);
			// 
			// m_MonitorLockControl
			// 
			this.m_MonitorLockControl.Name = "m_MonitorLockControl";
			// 
			// m_StressControl
			// 
			this.m_StressControl.Name = "m_StressControl";
			// 
			// m_CmdSetModeControl
			// 
			this.m_CmdSetModeControl.Name = "m_CmdSetModeControl";
			// 
			// m_CheckBoxEnableEventLogging
			// 
			this.m_CheckBoxEnableEventLogging.Name = "m_CheckBoxEnableEventLogging";
			this.m_CheckBoxEnableEventLogging.Visible = false;
			// 
			// textBoxCameraID
			// 
			this.textBoxCameraID.Location = new System.Drawing.Point(208, 48);
			this.textBoxCameraID.Name = "textBoxCameraID";
			this.textBoxCameraID.ReadOnly = true;
			this.textBoxCameraID.Size = new System.Drawing.Size(64, 20);
			this.textBoxCameraID.TabIndex = 95;
			this.textBoxCameraID.Text = "None";
			// 
			// labelCameraID
			// 
			this.labelCameraID.Location = new System.Drawing.Point(208, 16);
			this.labelCameraID.Name = "labelCameraID";
			this.labelCameraID.Size = new System.Drawing.Size(80, 21);
			this.labelCameraID.TabIndex = 94;
			this.labelCameraID.Text = "Camera ID";
			this.labelCameraID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CameraAdapterControl
			// 
			this.Name = "CameraAdapterControl";
			this.m_MainGroupBox.ResumeLayout(false);

		}
		#endregion

		public override void SetMTBComponent(IMTBComponent cameraAdapter, Image captionImage)
		{
			base.SetMTBComponent(cameraAdapter, captionImage);
			// The cast throws if the component is not a camera adapter.
			m_CameraAdapter = (IMTBCameraAdapter)cameraAdapter;

			textBoxCameraID.Text = m_CameraAdapter.CameraID;

			// A sink that could not be created leaves the panel without events.
			if (m_CameraAdapterEvents == null)
				return;
			// The client ID is set before Advise so that the sink carries the parent form's ID.
			m_CameraAdapterEvents.ClientID = m_Parent.ID;
			m_CameraAdapterEvents.Advise(cameraAdapter);
			m_CameraAdapterEvents.MTBCameraIDChangedEvent += new MTBCameraAdapterCameraIDChangedHandler(OnMTBCameraIDChanged);
		}

		private void OnMTBCameraIDChanged(string cameraID)
		{
			// The event is logged through the base panel before the ID box is updated.
			MonitorEvent("CameraIDChanged", new object[] { cameraID });

			textBoxCameraID.Text = cameraID;
		}
	}
}
