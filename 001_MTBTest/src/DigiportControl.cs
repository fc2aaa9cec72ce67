/*
 * Adds a read-only focal length field to the camera adapter panel. The base class shows the camera
 * ID and handles events, and this class fills the focal length once when a component is set.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;

namespace MTBTest
{
	/// <summary>
	/// This UserControl handles digital port camera events.
	/// </summary>
	public class DigiportControl : CameraAdapterControl
	{
		private System.Windows.Forms.TextBox textBoxFocalLength;
		public System.Windows.Forms.Label labelFocalLength;

		public DigiportControl(MTBTestForm parent) : base(parent)
		{
			InitializeComponent();
		}

		public override void DisposeMTB()
		{
			base.DisposeMTB();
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
			this.textBoxFocalLength = new System.Windows.Forms.TextBox();
			this.labelFocalLength = new System.Windows.Forms.Label();
			this.m_MainGroupBox.SuspendLayout();
			// 
			// labelCameraID
			// 
			this.labelCameraID.Name = "labelCameraID";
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
			this.m_MainGroupBox.Controls.Add(this.textBoxFocalLength);
			this.m_MainGroupBox.Controls.Add(this.labelFocalLength);
			this.m_MainGroupBox.Name = "m_MainGroupBox";
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelCameraID, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_MonitorLockControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CmdSetModeControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_StressControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CheckBoxEnableEventLogging, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelFocalLength, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxTotalMagnification, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxMagnification, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxFocalLength, 0);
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
			// 
			// textBoxFocalLength
			// 
			this.textBoxFocalLength.Location = new System.Drawing.Point(296, 48);
			this.textBoxFocalLength.Name = "textBoxFocalLength";
			this.textBoxFocalLength.ReadOnly = true;
			this.textBoxFocalLength.Size = new System.Drawing.Size(64, 20);
			this.textBoxFocalLength.TabIndex = 17;
			this.textBoxFocalLength.Text = "1";
			// 
			// labelFocalLength
			// 
			this.labelFocalLength.Location = new System.Drawing.Point(296, 16);
			this.labelFocalLength.Name = "labelFocalLength";
			this.labelFocalLength.Size = new System.Drawing.Size(80, 21);
			this.labelFocalLength.TabIndex = 16;
			this.labelFocalLength.Text = "Focal length";
			this.labelFocalLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// DigiportControl
			// 
			this.Name = "DigiportControl";
			this.m_MainGroupBox.ResumeLayout(false);

		}
		#endregion

		public override void SetMTBComponent(IMTBComponent digiPort, Image captionImage)
		{
			base.SetMTBComponent(digiPort, captionImage);

			// The component must be both a camera adapter, for the base cast, and a digiport.
			IMTBDigiport dp = (IMTBDigiport)digiPort;
			// This value is read only here, so no event in this class refreshes it.
			textBoxFocalLength.Text = dp.FocalLength.ToString();
		}
	}
}
