/*
 * Shows an eyepiece's field of view, total field of view and depth of field next to the
 * magnification values inherited from MagnificationPortControl. SetMTBComponent lets the base
 * panel bind first, then reads the three values once and subscribes to change events through its
 * own sink. DisposeMTB undoes the base binding first and then disconnects this sink. Events
 * refresh only total field of view and depth of field; field of view keeps the value read at
 * binding.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;

namespace MTBTest
{
	/// <summary>
	/// Summary description for EyepieceControl.
	/// </summary>
	public class EyepieceControl : MagnificationPortControl
	{
		/// <summary>
		/// Stays null until SetMTBComponent binds a component, so DisposeMTB skips unadvising a
		/// panel that was never bound.
		/// </summary>
		private IMTBEyepiece m_Eyepiece = null;
		private System.Windows.Forms.Label labelFieldOfView;
		private System.Windows.Forms.TextBox textBoxFieldOfView;
		private System.Windows.Forms.TextBox textBoxTotalFieldOfView;
		private System.Windows.Forms.Label labelDepthOfField;
		private System.Windows.Forms.TextBox textBoxDepthOfField;
		private MTBEyepieceEventSink m_EyepieceEvents = null;

		public EyepieceControl(MTBTestForm parent) : base(parent)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_Eyepiece = null;
			try {
				m_EyepieceEvents = new MTBEyepieceEventSink();
			} catch (Exception exc) {
				ErrorMessageBox.Show(exc);
			}
		}

		public override void DisposeMTB()
		{
			base.DisposeMTB();
			// Both must be set: a missing sink or a never-bound eyepiece means nothing was advised
			// or subscribed.
			if (m_EyepieceEvents != null && m_Eyepiece != null) {
				m_EyepieceEvents.Unadvise(m_Eyepiece);
				// A fresh delegate removes the earlier subscription because delegates with the
				// same target and method compare equal.
				m_EyepieceEvents.MTBTotalFieldOfViewChangedEvent -= new MTBPortTotalFieldOfViewChangedHandler(OnMTBTotalFieldOfViewChanged);
				m_EyepieceEvents.MTBDepthOfFieldChangedEvent -= new MTBPortDepthOfFieldChangedHandler(OnMTBDepthOfFieldChanged);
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
			this.labelFieldOfView = new System.Windows.Forms.Label();
			this.textBoxFieldOfView = new System.Windows.Forms.TextBox();
			this.textBoxTotalFieldOfView = new System.Windows.Forms.TextBox();
			this.labelDepthOfField = new System.Windows.Forms.Label();
			this.textBoxDepthOfField = new System.Windows.Forms.TextBox();
			this.m_MainGroupBox.SuspendLayout();
			// 
			// m_MainGroupBox
			// 
			this.m_MainGroupBox.Controls.Add(this.labelFieldOfView);
			this.m_MainGroupBox.Controls.Add(this.textBoxFieldOfView);
			this.m_MainGroupBox.Controls.Add(this.textBoxTotalFieldOfView);
			this.m_MainGroupBox.Controls.Add(this.labelDepthOfField);
			this.m_MainGroupBox.Controls.Add(this.textBoxDepthOfField);
			this.m_MainGroupBox.Name = "m_MainGroupBox";
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxDepthOfField, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelDepthOfField, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxTotalMagnification, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxMagnification, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxTotalFieldOfView, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxFieldOfView, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelFieldOfView, 0);
			// 
			// textBoxMagnification
			// 
			this.textBoxMagnification.Name = "textBoxMagnification";
			// 
			// textBoxTotalMagnification
			// 
			this.textBoxTotalMagnification.Name = "textBoxTotalMagnification";
			// 
			// labelFieldOfView
			// 
			this.labelFieldOfView.Location = new System.Drawing.Point(200, 16);
			this.labelFieldOfView.Name = "labelFieldOfView";
			this.labelFieldOfView.Size = new System.Drawing.Size(80, 21);
			this.labelFieldOfView.TabIndex = 21;
			this.labelFieldOfView.Text = "Field of view";
			this.labelFieldOfView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxFieldOfView
			// 
			this.textBoxFieldOfView.Location = new System.Drawing.Point(200, 48);
			this.textBoxFieldOfView.Name = "textBoxFieldOfView";
			this.textBoxFieldOfView.ReadOnly = true;
			this.textBoxFieldOfView.Size = new System.Drawing.Size(64, 20);
			this.textBoxFieldOfView.TabIndex = 23;
			this.textBoxFieldOfView.Text = "1";
			// 
			// textBoxTotalFieldOfView
			// 
			this.textBoxTotalFieldOfView.Location = new System.Drawing.Point(200, 80);
			this.textBoxTotalFieldOfView.Name = "textBoxTotalFieldOfView";
			this.textBoxTotalFieldOfView.ReadOnly = true;
			this.textBoxTotalFieldOfView.Size = new System.Drawing.Size(64, 20);
			this.textBoxTotalFieldOfView.TabIndex = 22;
			this.textBoxTotalFieldOfView.Text = "1";
			// 
			// labelDepthOfField
			// 
			this.labelDepthOfField.Location = new System.Drawing.Point(280, 16);
			this.labelDepthOfField.Name = "labelDepthOfField";
			this.labelDepthOfField.Size = new System.Drawing.Size(80, 21);
			this.labelDepthOfField.TabIndex = 21;
			this.labelDepthOfField.Text = "Depth of field";
			this.labelDepthOfField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxDepthOfField
			// 
			this.textBoxDepthOfField.Location = new System.Drawing.Point(280, 80);
			this.textBoxDepthOfField.Name = "textBoxDepthOfField";
			this.textBoxDepthOfField.ReadOnly = true;
			this.textBoxDepthOfField.Size = new System.Drawing.Size(64, 20);
			this.textBoxDepthOfField.TabIndex = 23;
			this.textBoxDepthOfField.Text = "1";
			// 
			// EyepieceControl
			// 
			this.Name = "EyepieceControl";
			this.m_MainGroupBox.ResumeLayout(false);
		}
		#endregion

		public override void SetMTBComponent(IMTBComponent eyepiece, Image captionImage)
		{
			base.SetMTBComponent(eyepiece, captionImage);
			// The cast throws InvalidCastException when the component is not an eyepiece, after
			// the base panel has already bound it as a magnification port.
			m_Eyepiece = (IMTBEyepiece)eyepiece;
			textBoxFieldOfView.Text = m_Eyepiece.FieldOfView.ToString();
			textBoxTotalFieldOfView.Text = m_Eyepiece.TotalFieldOfView.ToString();
			textBoxDepthOfField.Text = m_Eyepiece.DepthOfField.ToString();
			// A sink that could not be created leaves the panel without events.
			if (m_EyepieceEvents == null)
				return;
			m_EyepieceEvents.ClientID = m_Parent.ID;
			m_EyepieceEvents.Advise(m_Eyepiece);
			m_EyepieceEvents.MTBTotalFieldOfViewChangedEvent += new MTBPortTotalFieldOfViewChangedHandler(OnMTBTotalFieldOfViewChanged);
			m_EyepieceEvents.MTBDepthOfFieldChangedEvent += new MTBPortDepthOfFieldChangedHandler(OnMTBDepthOfFieldChanged);
		}

		private void OnMTBTotalFieldOfViewChanged(double fieldOfView)
		{
			MonitorEvent("TotalFieldOfViewChanged", fieldOfView);
			textBoxTotalFieldOfView.Text = fieldOfView.ToString();
		}

		private void OnMTBDepthOfFieldChanged(double depthOfField)
		{
			MonitorEvent("DepthOfFieldChanged", depthOfField);
			textBoxDepthOfField.Text = depthOfField.ToString();
		}
	}
}
