/*
 * A Windows Forms panel that lets a user start and stop monitoring and locking of one MTB
 * component under a client ID, shows whether the component is busy with a red or green image, and
 * can wait for it to become ready. SetComponent must run before any button is used. It stores the
 * component, ID and motorization, sets the buttons from the component's current state and
 * subscribes to an event sink. Each sink callback forwards its event to an optional monitor parent
 * and then refreshes the buttons or the busy image. DisposeMTB removes those subscriptions again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;



namespace MTBTest
{
	/// <summary>
	/// Controls monitoring and locking of an MTB component.
	/// </summary>
	public class MonitorLockControl : System.Windows.Forms.UserControl, IDisposeMTB
	{
		

		/// <summary>
		/// Null until SetComponent runs. The click handlers and the non-forced paths of both Enable
		/// methods dereference it.
		/// </summary>
		private IMTBBase m_MTBBase;
		private IEventMonitor m_MonitorParent = null;
		private string m_ID;
		private MTBMotorization m_Motorization;
		private MTBBaseEventSink m_BaseEvents;
		private System.Windows.Forms.Button buttonStartMon;
		private System.Windows.Forms.Button buttonStopMon;
		private System.Windows.Forms.Button buttonStopLocking;
		private System.Windows.Forms.Button buttonStartLocking;
		private System.Windows.Forms.Label labelMonitoring;
		private System.Windows.Forms.Label labelLocking;
		private System.Windows.Forms.Button buttonWaitReady;
		private System.Windows.Forms.Label labelWaitReady;
		private System.Windows.Forms.PictureBox pictureBoxBusy;
		private System.Drawing.Image m_BusyImage;
		private System.Drawing.Image m_NotBusyImage;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MonitorLockControl()
		{
			m_MTBBase = null;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// If creating the sink or the images throws, the error is shown and construction still
			// completes. m_BaseEvents may then stay null, which SetComponent and DisposeMTB check.
			try
			{
				// initialize events
				m_BaseEvents = new MTBBaseEventSink();
				m_BusyImage = Icons.LED_red;
				m_NotBusyImage = Icons.LED_green;
			}
			catch (Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}

		/// <summary>
		/// Does nothing if there is no sink or SetComponent never ran. The new delegates compare
		/// equal to the ones added in SetComponent, so the same handlers are detached.
		/// </summary>
		public virtual void DisposeMTB()
		{
			if (m_BaseEvents == null) return;
			if (m_MTBBase == null) return;

			m_BaseEvents.Unadvise(m_MTBBase);
			m_BaseEvents.MTBErrorEvent -= new MTBBaseErrorHandler(OnMTBError);
			m_BaseEvents.MTBLockingChangedEvent -= new MTBBaseLockingChangedHandler(OnMTBLockingChanged);
			m_BaseEvents.MTBMonitoringChangedEvent -= new MTBBaseMonitoringChangedHandler(OnMTBMonitoringChanged);
			m_BaseEvents.MTBBusyChangedEvent -= new MTBBaseBusyChangedHandler(OnMTBBusyChanged);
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

		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				// Buttons without a colour of their own take the parent's colour. The old value is
				// therefore read first and set explicitly on the four start/stop buttons, so they
				// keep it after the change.
				Color buttonback = buttonStartMon.BackColor;

				base.BackColor = value;

				buttonStartMon.BackColor = buttonback;
				buttonStopMon.BackColor = buttonback;
				buttonStopLocking.BackColor = buttonback;
				buttonStartLocking.BackColor = buttonback;
			}
		}

		public IEventMonitor MonitorParent
		{
			set
			{
				m_MonitorParent = value;
			}
			get
			{
				return m_MonitorParent;
			}
		}

		/// <summary>
		/// With forceEnableControls true, both button pairs are enabled without checking the
		/// component. With false, they follow its monitoring and lock state for this ID.
		/// </summary>
		public void SetComponent(IMTBBase mtbComponent, string id, bool forceEnableControls, MTBMotorization motorization)
		{
			m_MTBBase = mtbComponent;
			m_ID = id;
			m_Motorization = motorization;

			EnableMonitoringControls(true, forceEnableControls);
			EnableLockingControls(true, forceEnableControls);
			
			// The busy event reports only changes, so the current state is shown here once.
			pictureBoxBusy.Image = m_MTBBase.IsBusy ? m_BusyImage : m_NotBusyImage;

			// A sink that could not be created leaves the panel without events.
			if (m_BaseEvents == null)
				return;
			// The client ID is set on the sink before Advise connects it to the component.
			m_BaseEvents.ClientID = m_ID;
			m_BaseEvents.Advise(m_MTBBase);
			m_BaseEvents.MTBErrorEvent += new MTBBaseErrorHandler(OnMTBError);
			m_BaseEvents.MTBLockingChangedEvent += new MTBBaseLockingChangedHandler(OnMTBLockingChanged);
			m_BaseEvents.MTBMonitoringChangedEvent += new MTBBaseMonitoringChangedHandler(OnMTBMonitoringChanged);
			m_BaseEvents.MTBBusyChangedEvent += new MTBBaseBusyChangedHandler(OnMTBBusyChanged);
		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonitorLockControl));
			this.buttonStartMon = new System.Windows.Forms.Button();
			this.buttonStopMon = new System.Windows.Forms.Button();
			this.buttonStopLocking = new System.Windows.Forms.Button();
			this.buttonStartLocking = new System.Windows.Forms.Button();
			this.labelMonitoring = new System.Windows.Forms.Label();
			this.labelLocking = new System.Windows.Forms.Label();
			this.buttonWaitReady = new System.Windows.Forms.Button();
			this.labelWaitReady = new System.Windows.Forms.Label();
			this.pictureBoxBusy = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxBusy)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonStartMon
			// 
			this.buttonStartMon.Enabled = false;
			this.buttonStartMon.Image = ((System.Drawing.Image)(resources.GetObject("buttonStartMon.Image")));
			this.buttonStartMon.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.buttonStartMon.Location = new System.Drawing.Point(64, 0);
			this.buttonStartMon.Name = "buttonStartMon";
			this.buttonStartMon.Size = new System.Drawing.Size(26, 24);
			this.buttonStartMon.TabIndex = 0;
			this.buttonStartMon.Click += new System.EventHandler(this.buttonStartMon_Click);
			// 
			// buttonStopMon
			// 
			this.buttonStopMon.Enabled = false;
			this.buttonStopMon.Image = ((System.Drawing.Image)(resources.GetObject("buttonStopMon.Image")));
			this.buttonStopMon.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.buttonStopMon.Location = new System.Drawing.Point(94, 0);
			this.buttonStopMon.Name = "buttonStopMon";
			this.buttonStopMon.Size = new System.Drawing.Size(26, 24);
			this.buttonStopMon.TabIndex = 1;
			this.buttonStopMon.Click += new System.EventHandler(this.buttonStopMon_Click);
			// 
			// buttonStopLocking
			// 
			this.buttonStopLocking.Enabled = false;
			this.buttonStopLocking.Image = ((System.Drawing.Image)(resources.GetObject("buttonStopLocking.Image")));
			this.buttonStopLocking.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.buttonStopLocking.Location = new System.Drawing.Point(206, 0);
			this.buttonStopLocking.Name = "buttonStopLocking";
			this.buttonStopLocking.Size = new System.Drawing.Size(26, 24);
			this.buttonStopLocking.TabIndex = 3;
			this.buttonStopLocking.Click += new System.EventHandler(this.buttonStopLocking_Click);
			// 
			// buttonStartLocking
			// 
			this.buttonStartLocking.Image = ((System.Drawing.Image)(resources.GetObject("buttonStartLocking.Image")));
			this.buttonStartLocking.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.buttonStartLocking.Location = new System.Drawing.Point(176, 0);
			this.buttonStartLocking.Name = "buttonStartLocking";
			this.buttonStartLocking.Size = new System.Drawing.Size(26, 24);
			this.buttonStartLocking.TabIndex = 2;
			this.buttonStartLocking.Click += new System.EventHandler(this.buttonStartLocking_Click);
			// 
			// labelMonitoring
			// 
			this.labelMonitoring.Location = new System.Drawing.Point(0, 0);
			this.labelMonitoring.Name = "labelMonitoring";
			this.labelMonitoring.Size = new System.Drawing.Size(64, 21);
			this.labelMonitoring.TabIndex = 22;
			this.labelMonitoring.Text = "Monitoring";
			this.labelMonitoring.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelLocking
			// 
			this.labelLocking.Location = new System.Drawing.Point(128, 0);
			this.labelLocking.Name = "labelLocking";
			this.labelLocking.Size = new System.Drawing.Size(48, 21);
			this.labelLocking.TabIndex = 21;
			this.labelLocking.Text = "Locking";
			this.labelLocking.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonWaitReady
			// 
			this.buttonWaitReady.AutoSize = true;
			this.buttonWaitReady.BackColor = System.Drawing.SystemColors.Control;
			this.buttonWaitReady.Image = ((System.Drawing.Image)(resources.GetObject("buttonWaitReady.Image")));
			this.buttonWaitReady.Location = new System.Drawing.Point(64, 27);
			this.buttonWaitReady.Name = "buttonWaitReady";
			this.buttonWaitReady.Size = new System.Drawing.Size(30, 30);
			this.buttonWaitReady.TabIndex = 23;
			this.buttonWaitReady.UseVisualStyleBackColor = false;
			this.buttonWaitReady.Click += new System.EventHandler(this.buttonWaitReady_Click);
			// 
			// labelWaitReady
			// 
			this.labelWaitReady.Location = new System.Drawing.Point(0, 32);
			this.labelWaitReady.Name = "labelWaitReady";
			this.labelWaitReady.Size = new System.Drawing.Size(64, 21);
			this.labelWaitReady.TabIndex = 22;
			this.labelWaitReady.Text = "Wait ready";
			this.labelWaitReady.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pictureBoxBusy
			// 
			this.pictureBoxBusy.Location = new System.Drawing.Point(208, 32);
			this.pictureBoxBusy.Name = "pictureBoxBusy";
			this.pictureBoxBusy.Size = new System.Drawing.Size(16, 16);
			this.pictureBoxBusy.TabIndex = 24;
			this.pictureBoxBusy.TabStop = false;
			// 
			// MonitorLockControl
			// 
			this.Controls.Add(this.pictureBoxBusy);
			this.Controls.Add(this.buttonWaitReady);
			this.Controls.Add(this.buttonStartMon);
			this.Controls.Add(this.buttonStopMon);
			this.Controls.Add(this.buttonStopLocking);
			this.Controls.Add(this.buttonStartLocking);
			this.Controls.Add(this.labelMonitoring);
			this.Controls.Add(this.labelLocking);
			this.Controls.Add(this.labelWaitReady);
			this.Name = "MonitorLockControl";
			this.Size = new System.Drawing.Size(232, 56);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxBusy)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		void OnMTBError(int code, string msg)
		{
			// The code is shown as eight hex digits, e.g. 255 becomes "000000FF" and -1 becomes
			// "FFFFFFFF".
			MonitorEvent("Error", new object[]{code.ToString("X8"), msg});
		}


		void OnMTBLockingChanged(bool started)
		{
			MonitorEvent("LockingChanged", new object[]{started});
			// Locking state is shared by all clients, so the buttons are refreshed on every
			// change.
			EnableLockingControls(true, false);
		}

		void OnMTBMonitoringChanged(bool started, string clientID)
		{
			MonitorEvent("MonitoringChanged", new object[]{started, clientID});
			// Monitoring is per client, so only changes for this panel's ID refresh its buttons.
			// Other clients' events are still forwarded to the monitor.
			if (clientID == m_ID)
			{
				EnableMonitoringControls(true, false);
			}
		}

		void OnMTBBusyChanged(bool busy)
		{
			MonitorEvent("BusyChanged", new object[]{busy});
			pictureBoxBusy.Image = busy ? m_BusyImage : m_NotBusyImage;
		}

		private void buttonStartMon_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_MTBBase.StartMonitoring(m_ID);
				// Only the opposite button is enabled here. Disabling the pressed one is left to
				// the refresh in the monitoring-changed callback.
				this.buttonStopMon.Enabled = true;
			}
			catch(Exception ex) {ErrorMessageBox.Show(ex);}
		}


	
		private void buttonStopMon_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_MTBBase.StopMonitoring(m_ID);
				this.buttonStartMon.Enabled = true;
			}
			catch(Exception ex) {ErrorMessageBox.Show(ex);}
		}

		private void buttonStartLocking_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_MTBBase.Lock(m_ID);
				this.buttonStopLocking.Enabled = true;
			}
			catch(Exception ex) {ErrorMessageBox.Show(ex);}
		}

		private void buttonStopLocking_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_MTBBase.Unlock(m_ID);
				this.buttonStartLocking.Enabled = true;
			}
			catch(Exception ex) {ErrorMessageBox.Show(ex);}

		}

		public void EnableMonitoringControls(bool enable, bool force)
		{
			if (force)
			{
				this.buttonStartMon.Enabled = enable;
				this.buttonStopMon.Enabled = enable;
				return;
			}

			// A component with NotSupported motorization keeps both monitoring buttons disabled
			// unless forced.
			if (enable && m_Motorization!=MTBMotorization.NotSupported)
			{
				if (m_MTBBase.IsMonitoringForClient(m_ID))
				{
					this.buttonStartMon.Enabled = false;
					this.buttonStopMon.Enabled = true;
				}
				else
				{
					this.buttonStartMon.Enabled = true;
					this.buttonStopMon.Enabled = false;
				}
			}
            else
			{
				this.buttonStartMon.Enabled = false;
				this.buttonStopMon.Enabled = false;
			}
		}

		public void EnableLockingControls(bool enable, bool force)
		{
			if (force)
			{
				this.buttonStartLocking.Enabled = enable;
				this.buttonStopLocking.Enabled = enable;
				return;
			}

			if (enable)
			{
				// Start is enabled only while nobody holds the lock, and stop only while this ID
				// holds it. E.g. if another client holds the lock, both are disabled.
				this.buttonStartLocking.Enabled = !m_MTBBase.IsLocked;					
				this.buttonStopLocking.Enabled = m_MTBBase.IsLockedForClient(m_ID);
			}
			else
			{
				this.buttonStartLocking.Enabled = false;					
				this.buttonStopLocking.Enabled = false;
			}
		}

		private void buttonWaitReady_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			// The call runs on the UI thread with 5000 as its timeout argument, so the wait cursor
			// shows while it blocks.
			m_MTBBase.WaitReady(5000);
		}

		protected void MonitorEvent(string eventName, params object[] values)
		{
			// Events are dropped when no parent is set or the parent has event monitoring turned
			// off.
			if (m_MonitorParent==null) return;
			if (!m_MonitorParent.EventMonitoringEnabled) return;
			m_MonitorParent.MonitorEvent(eventName, values);
		}
		

	}
}
