/*
 * Binds a coupled zoom device to a panel. A checkbox shows and sets whether the zooms are coupled,
 * and two servo panels drive the observation and illumination zooms. SetMTBComponent must run
 * before the panel is usable: it reads the current coupling, wires both servo panels and
 * subscribes to coupling-change events. DisposeMTB later undoes that subscription. Device events
 * and user clicks both update the same checkbox.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZENLELIO.MTB.Api;

namespace MTBTest {
	/// <summary>
	/// Control for a coupled zoom component.
	/// </summary>
	public class CoupledZoomControl : MTBTest.BaseControl {
		private System.ComponentModel.Container components = null;
		private MTBTest.ServoControl servoControlObservationZoom;
		private System.Windows.Forms.CheckBox checkBoxCoupled;
		private System.Windows.Forms.Label labelCoupling;
		private MTBTest.ServoControl servoControlIlluminationZoom;
		/// <summary>
		/// Set only by SetMTBComponent and null until then; DisposeMTB skips its cleanup while it
		/// is null.
		/// </summary>
		private IMTBCoupledZoom m_CoupledZoom = null;
		/// <summary>
		/// Created once in the constructor and advised on the zoom in SetMTBComponent, so it
		/// delivers that zoom's coupling-change events to this panel.
		/// </summary>
		private	MTBCoupledZoomEventSink		m_CoupledZoomEvents = null;

		public CoupledZoomControl(MTBTestForm parent) : base(parent) {
			InitializeComponent();

			m_CoupledZoom = null;
			try {
				m_CoupledZoomEvents = new MTBCoupledZoomEventSink();
			}
			catch (System.Exception e) {
				ErrorMessageBox.Show(e);
			}
		}

		public override void DisposeMTB() {
			base.DisposeMTB();

			// Cleanup needs both the sink and a bound zoom; if either is missing, the servo panels
			// are not released here either.
			if(null==m_CoupledZoomEvents || null==m_CoupledZoom)
				return;
			// Event delivery is stopped for the zoom before the handler is detached.
			m_CoupledZoomEvents.Unadvise(m_CoupledZoom);
			m_CoupledZoomEvents.MTBZoomCouplingChangedEvent -= new MTBCoupledZoomCouplingChangedHandler(OnMTBCouplingChanged);
			servoControlObservationZoom.DisposeMTB();
			servoControlIlluminationZoom.DisposeMTB();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.checkBoxCoupled = new System.Windows.Forms.CheckBox();
            this.servoControlObservationZoom = new MTBTest.ServoControl();
            this.labelCoupling = new System.Windows.Forms.Label();
            this.servoControlIlluminationZoom = new MTBTest.ServoControl();
            this.m_MainGroupBox.SuspendLayout();
            this.m_MainGroupBox.Controls.Add(this.servoControlObservationZoom);
            this.m_MainGroupBox.Controls.Add(this.checkBoxCoupled);
            this.m_MainGroupBox.Controls.Add(this.labelCoupling);
            this.m_MainGroupBox.Controls.Add(this.servoControlIlluminationZoom);

            this.m_MainGroupBox.Name = "m_MainGroupBox";
            this.m_MainGroupBox.Size = new System.Drawing.Size(868, 322);
            this.m_MainGroupBox.Controls.SetChildIndex(this.servoControlIlluminationZoom, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelCoupling, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_MonitorLockControl, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxCoupled, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_CmdSetModeControl, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_StressControl, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.servoControlObservationZoom, 0);
            // m_MonitorLockControl
            //
            this.m_MonitorLockControl.Name = "m_MonitorLockControl";
            this.m_MonitorLockControl.TabIndex = 21;
            // m_StressControl
            //
            this.m_StressControl.Name = "m_StressControl";
            this.m_StressControl.Visible = false;
            // m_CmdSetModeControl
            //
            this.m_CmdSetModeControl.Name = "m_CmdSetModeControl";
            this.m_CmdSetModeControl.TabIndex = 39;
			// 
			// checkBoxCoupled
			// 
            this.checkBoxCoupled.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxCoupled.Location = new System.Drawing.Point(112, 16);
            this.checkBoxCoupled.Name = "checkBoxCoupled";
			this.checkBoxCoupled.TabIndex = 38;
            this.checkBoxCoupled.Click += new System.EventHandler(this.checkBoxCoupled_Click);

            //
            // servoControlObservationZoom
            //
            this.servoControlObservationZoom.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.servoControlObservationZoom.Location = new System.Drawing.Point(8, 80);
            this.servoControlObservationZoom.MTBParent = null;
            this.servoControlObservationZoom.Name = "servoControlObservationZoom";
            this.servoControlObservationZoom.Size = new System.Drawing.Size(856, 120);
            this.servoControlObservationZoom.TabIndex = 17;

            // labelCoupling
            //
            this.labelCoupling.Location = new System.Drawing.Point(8, 16);
            this.labelCoupling.Name = "labelCoupling";
            this.labelCoupling.Size = new System.Drawing.Size(100, 21);
            this.labelCoupling.TabIndex = 16;
            this.labelCoupling.Text = "Couple Zooms";
            this.labelCoupling.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // servoControlIlluminationZoom
            //
            this.servoControlIlluminationZoom.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.servoControlIlluminationZoom.Location = new System.Drawing.Point(8, 200);
            this.servoControlIlluminationZoom.MTBParent = null;
            this.servoControlIlluminationZoom.Name = "servoControlIlluminationZoom";
            this.servoControlIlluminationZoom.Size = new System.Drawing.Size(856, 120);
            this.servoControlIlluminationZoom.TabIndex = 17;
			// 
			// CoupledZoomControl
			//
			this.Name = "CoupledZoomControl";
            this.Size = new System.Drawing.Size(872, 328);
            this.m_MainGroupBox.ResumeLayout(false);
		}
#endregion

		public override void SetMTBComponent(IMTBComponent coupledZoom, System.Drawing.Image captionImage) {
			base.SetMTBComponent(coupledZoom, captionImage);
			m_CoupledZoom = (IMTBCoupledZoom)coupledZoom;

			// The panel caption comes from the component's identity name, so the bound component
			// must also implement IMTBIdent.
			this.Text = (m_CoupledZoom as IMTBIdent).Name;

            m_MonitorLockControl.SetComponent(m_CoupledZoom, m_Parent.ID, false, MTBMotorization.MTBMotorizationAny);

            // The initial state is read from the device. Setting Checked in code raises no Click,
            // so no coupling command is sent here.
            checkBoxCoupled.Checked = (m_CoupledZoom.GetZoomCoupling() == MTBOnOff.MTBOnOffOn);

             servoControlObservationZoom.MTBParent = m_Parent;
             servoControlObservationZoom.SetMTBComponent(m_CoupledZoom.ObservationZoom, null);

             servoControlIlluminationZoom.MTBParent = m_Parent;
             servoControlIlluminationZoom.SetMTBComponent(m_CoupledZoom.IlluminationZoom, null);

			// A sink that could not be created leaves the panel without events.
			if (m_CoupledZoomEvents == null)
				return;
			// ClientID is assigned before Advise and is the same parent ID that locked commands
			// pass in checkBoxCoupled_Click.
			m_CoupledZoomEvents.ClientID = m_Parent.ID;
			m_CoupledZoomEvents.Advise(m_CoupledZoom);

			m_CoupledZoomEvents.MTBZoomCouplingChangedEvent+=new MTBCoupledZoomCouplingChangedHandler(OnMTBCouplingChanged);
		}

		private void OnMTBCouplingChanged(MTBOnOff onOff) {
			MonitorEvent("CouplingChanged", new object[1]{onOff});
			// Assigning Checked raises no Click, so a coupling change made on the device is not
			// sent back as a new SetZoomCoupling call.
			checkBoxCoupled.Checked = (onOff == MTBOnOff.MTBOnOffOn);
		}

        private void checkBoxCoupled_Click(object sender, System.EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			// Sync mode is passed only when the command-mode panel asks for it; otherwise no mode
			// is passed.
			MTBCmdSetModes setModes = MTBCmdSetModes.MTBCmdSetMode_None;
			if (m_CmdSetModeControl.SyncChecked)
				setModes = MTBCmdSetModes.MTBCmdSetMode_Sync;
			try {
				// By the time Click fires, the checkbox already shows the new state, so onOff
				// keeps the old one for rollback. For example, going from unchecked to checked
				// leaves onOff false.
				bool onOff = !checkBoxCoupled.Checked;
				// In locked mode the parent's ID goes with the command; a false return from either
				// call puts the checkbox back to onOff.
				if (m_CmdSetModeControl.LockedChecked) {
					if (!m_CoupledZoom.SetZoomCoupling(m_Parent.ID, checkBoxCoupled.Checked ? MTBOnOff.MTBOnOffOn : MTBOnOff.MTBOnOffOff, setModes))
						checkBoxCoupled.Checked = onOff;
				}
				else {
					if (!m_CoupledZoom.SetZoomCoupling(checkBoxCoupled.Checked ? MTBOnOff.MTBOnOffOn : MTBOnOff.MTBOnOffOff, setModes))
						checkBoxCoupled.Checked = onOff;
				}
			}
			catch (System.Exception ex) {
				// A refused change is undone here as well.
				checkBoxCoupled.Checked = !checkBoxCoupled.Checked;
				ErrorMessageBox.Show(ex);
			}
		}
	}
}
