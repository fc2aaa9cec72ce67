/*
 * Implements a Windows Forms client that logs into an MTB session, browses its devices and
 * components, and drives any component that is a changer. Connecting logs in, gets the root object
 * and fills the device list. Selecting a device fills the component list, and selecting a
 * component fills the element list. The chain of objects from root to device to component to
 * changer is kept in fields and replaced at each step. For the current changer, two event sinks
 * are advised with the session ID, and their callbacks update the position box and the locking
 * buttons. Disconnecting, or closing through the Close button, unadvises the sinks, logs out and
 * resets the form to its unconnected state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;

namespace MTBDemoNET
{
	/// <summary>
	/// Demo Application for the .NET Interface of ZEISS MTB 2009
	/// </summary>
	public class MTBDemoNetForm : System.Windows.Forms.Form
	{
		// private members
		private System.Windows.Forms.ComboBox ddlDevices;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnConnect;
		private System.Windows.Forms.Button btnDisconnect;
		private System.Windows.Forms.ComboBox ddlComponents;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnGetPosition;
		private System.Windows.Forms.TextBox txtCurrentPos;
		private System.Windows.Forms.Button btnStartMon;
		private System.Windows.Forms.ComboBox ddlElements;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnSetPosition;
		private System.Windows.Forms.TextBox txtDesiredPos;
		private System.Windows.Forms.Label VersionLabel;
		private System.Windows.Forms.Button btnStopMon;
		private System.Windows.Forms.Button btnStopLocking;
		private System.Windows.Forms.Button btnStartLocking;
		private System.Windows.Forms.CheckBox checkBoxLocked;
		private System.Windows.Forms.CheckBox checkBoxSync;
		private System.Windows.Forms.Button btnClose;

		/// <summary>
		/// Session ID returned by Login and passed to every per-client call. The empty string means
		/// no session is open, and btnDisconnect_Click relies on this to skip Logout.
		/// </summary>
		string m_ID;

		/// <summary>
		/// Each field below is narrowed from the one before it: the root from the connection, the
		/// device from the root, the component from the device, and the changer from the component.
		/// </summary>
		IMTBConnection m_MTBConnection;
		IMTBRoot m_MTBRoot;
		IMTBDevice m_MTBDevice;
		IMTBComponent m_MTBComponent;
		IMTBChanger m_MTBChanger;
		/// <summary>
		/// The two sinks are created once, and their handlers are wired once, in the constructor.
		/// They are then advised and unadvised each time the selected changer changes.
		/// </summary>
		MTBBaseEventSink baseEvents;
		MTBChangerEventSink changerEvents;

		private System.ComponentModel.Container components = null;

		public MTBDemoNetForm()
		{
			Control.CheckForIllegalCrossThreadCalls = false;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			try
			{
				m_MTBConnection = new MTBConnection();
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
			m_ID = "";

			baseEvents = new MTBBaseEventSink();
			// Subscriptions are made before any changer is advised, so no event can arrive while
			// it has no handler.
			baseEvents.MTBErrorEvent += new MTBBaseErrorHandler(OnMtbError);
			baseEvents.MTBLockingChangedEvent += new MTBBaseLockingChangedHandler(OnMtbLockingChanged);
			changerEvents = new MTBChangerEventSink();
			changerEvents.MTBPositionChangedEvent += new MTBChangerPositionChangedHandler(OnChangerPositionChanged);
			changerEvents.MTBPositionSettledEvent += new MTBChangerPositionSettledHandler(OnChangerPositionSettled);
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
				// Removing new delegate instances works because delegates compare equal when they
				// share the same target and method.
				baseEvents.MTBErrorEvent -= new MTBBaseErrorHandler(OnMtbError);
				baseEvents.MTBLockingChangedEvent -= new MTBBaseLockingChangedHandler(OnMtbLockingChanged);
				changerEvents.MTBPositionChangedEvent -= new MTBChangerPositionChangedHandler(OnChangerPositionChanged);
				changerEvents.MTBPositionSettledEvent -= new MTBChangerPositionSettledHandler(OnChangerPositionSettled);
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ddlDevices = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnConnect = new System.Windows.Forms.Button();
			this.btnDisconnect = new System.Windows.Forms.Button();
			this.ddlComponents = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxSync = new System.Windows.Forms.CheckBox();
			this.checkBoxLocked = new System.Windows.Forms.CheckBox();
			this.btnStartMon = new System.Windows.Forms.Button();
			this.txtCurrentPos = new System.Windows.Forms.TextBox();
			this.btnGetPosition = new System.Windows.Forms.Button();
			this.btnSetPosition = new System.Windows.Forms.Button();
			this.txtDesiredPos = new System.Windows.Forms.TextBox();
			this.btnStopMon = new System.Windows.Forms.Button();
			this.btnStopLocking = new System.Windows.Forms.Button();
			this.btnStartLocking = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.ddlElements = new System.Windows.Forms.ComboBox();
			this.VersionLabel = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ddlDevices
			// 
			this.ddlDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlDevices.Location = new System.Drawing.Point(8, 40);
			this.ddlDevices.Name = "ddlDevices";
			this.ddlDevices.Size = new System.Drawing.Size(168, 21);
			this.ddlDevices.TabIndex = 0;
			this.ddlDevices.SelectedIndexChanged += new System.EventHandler(this.ddlDevices_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Devices";
			// 
			// btnConnect
			// 
			this.btnConnect.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.btnConnect.Location = new System.Drawing.Point(8, 480);
			this.btnConnect.Name = "btnConnect";
			this.btnConnect.Size = new System.Drawing.Size(96, 23);
			this.btnConnect.TabIndex = 2;
			this.btnConnect.Text = "Connect to MTB";
			this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
			// 
			// btnDisconnect
			// 
			this.btnDisconnect.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.btnDisconnect.Enabled = false;
			this.btnDisconnect.Location = new System.Drawing.Point(112, 480);
			this.btnDisconnect.Name = "btnDisconnect";
			this.btnDisconnect.Size = new System.Drawing.Size(96, 23);
			this.btnDisconnect.TabIndex = 3;
			this.btnDisconnect.Text = "Disconnect";
			this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
			// 
			// ddlComponents
			// 
			this.ddlComponents.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlComponents.Location = new System.Drawing.Point(8, 112);
			this.ddlComponents.Name = "ddlComponents";
			this.ddlComponents.Size = new System.Drawing.Size(168, 21);
			this.ddlComponents.TabIndex = 4;
			this.ddlComponents.SelectedIndexChanged += new System.EventHandler(this.ddlComponents_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "Components";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.checkBoxSync,
																					this.checkBoxLocked,
																					this.btnStartMon,
																					this.txtCurrentPos,
																					this.btnGetPosition,
																					this.btnSetPosition,
																					this.txtDesiredPos,
																					this.btnStopMon,
																					this.btnStopLocking,
																					this.btnStartLocking,
																					this.label3,
																					this.ddlElements});
			this.groupBox1.Location = new System.Drawing.Point(8, 160);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(288, 304);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Changer control";
			// 
			// checkBoxSync
			// 
			this.checkBoxSync.Enabled = false;
			this.checkBoxSync.Location = new System.Drawing.Point(80, 120);
			this.checkBoxSync.Name = "checkBoxSync";
			this.checkBoxSync.Size = new System.Drawing.Size(104, 16);
			this.checkBoxSync.TabIndex = 4;
			this.checkBoxSync.Text = "Synchronous";
			// 
			// checkBoxLocked
			// 
			this.checkBoxLocked.Enabled = false;
			this.checkBoxLocked.Location = new System.Drawing.Point(16, 120);
			this.checkBoxLocked.Name = "checkBoxLocked";
			this.checkBoxLocked.Size = new System.Drawing.Size(64, 16);
			this.checkBoxLocked.TabIndex = 3;
			this.checkBoxLocked.Text = "Locked";
			// 
			// btnStartMon
			// 
			this.btnStartMon.Enabled = false;
			this.btnStartMon.Location = new System.Drawing.Point(32, 224);
			this.btnStartMon.Name = "btnStartMon";
			this.btnStartMon.Size = new System.Drawing.Size(100, 23);
			this.btnStartMon.TabIndex = 2;
			this.btnStartMon.Text = "Start Monitoring";
			this.btnStartMon.Click += new System.EventHandler(this.btnStartMon_Click);
			// 
			// txtCurrentPos
			// 
			this.txtCurrentPos.Location = new System.Drawing.Point(144, 160);
			this.txtCurrentPos.Name = "txtCurrentPos";
			this.txtCurrentPos.ReadOnly = true;
			this.txtCurrentPos.Size = new System.Drawing.Size(104, 20);
			this.txtCurrentPos.TabIndex = 1;
			this.txtCurrentPos.Text = "";
			// 
			// btnGetPosition
			// 
			this.btnGetPosition.Enabled = false;
			this.btnGetPosition.Location = new System.Drawing.Point(16, 160);
			this.btnGetPosition.Name = "btnGetPosition";
			this.btnGetPosition.Size = new System.Drawing.Size(100, 23);
			this.btnGetPosition.TabIndex = 0;
			this.btnGetPosition.Text = "Get position";
			this.btnGetPosition.Click += new System.EventHandler(this.btnGetPosition_Click);
			// 
			// btnSetPosition
			// 
			this.btnSetPosition.Enabled = false;
			this.btnSetPosition.Location = new System.Drawing.Point(16, 96);
			this.btnSetPosition.Name = "btnSetPosition";
			this.btnSetPosition.Size = new System.Drawing.Size(100, 23);
			this.btnSetPosition.TabIndex = 0;
			this.btnSetPosition.Text = "Set Position";
			this.btnSetPosition.Click += new System.EventHandler(this.btnSetPosition_Click);
			// 
			// txtDesiredPos
			// 
			this.txtDesiredPos.Enabled = false;
			this.txtDesiredPos.Location = new System.Drawing.Point(144, 96);
			this.txtDesiredPos.Name = "txtDesiredPos";
			this.txtDesiredPos.Size = new System.Drawing.Size(104, 20);
			this.txtDesiredPos.TabIndex = 1;
			this.txtDesiredPos.Text = "1";
			// 
			// btnStopMon
			// 
			this.btnStopMon.Enabled = false;
			this.btnStopMon.Location = new System.Drawing.Point(144, 224);
			this.btnStopMon.Name = "btnStopMon";
			this.btnStopMon.Size = new System.Drawing.Size(100, 23);
			this.btnStopMon.TabIndex = 2;
			this.btnStopMon.Text = "Stop Monitoring";
			this.btnStopMon.Click += new System.EventHandler(this.btnStopMon_Click);
			// 
			// btnStopLocking
			// 
			this.btnStopLocking.Enabled = false;
			this.btnStopLocking.Location = new System.Drawing.Point(144, 256);
			this.btnStopLocking.Name = "btnStopLocking";
			this.btnStopLocking.Size = new System.Drawing.Size(100, 23);
			this.btnStopLocking.TabIndex = 2;
			this.btnStopLocking.Text = "Unlock Changer";
			this.btnStopLocking.Click += new System.EventHandler(this.btnStopLocking_Click);
			// 
			// btnStartLocking
			// 
			this.btnStartLocking.Enabled = false;
			this.btnStartLocking.Location = new System.Drawing.Point(32, 256);
			this.btnStartLocking.Name = "btnStartLocking";
			this.btnStartLocking.Size = new System.Drawing.Size(100, 23);
			this.btnStartLocking.TabIndex = 2;
			this.btnStartLocking.Text = "Lock Changer";
			this.btnStartLocking.Click += new System.EventHandler(this.btnStartLocking_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Elements";
			// 
			// ddlElements
			// 
			this.ddlElements.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlElements.Enabled = false;
			this.ddlElements.Location = new System.Drawing.Point(16, 48);
			this.ddlElements.Name = "ddlElements";
			this.ddlElements.Size = new System.Drawing.Size(160, 21);
			this.ddlElements.TabIndex = 3;
			// 
			// VersionLabel
			// 
			this.VersionLabel.Location = new System.Drawing.Point(8, 64);
			this.VersionLabel.Name = "VersionLabel";
			this.VersionLabel.Size = new System.Drawing.Size(280, 24);
			this.VersionLabel.TabIndex = 7;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Location = new System.Drawing.Point(232, 480);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(64, 23);
			this.btnClose.TabIndex = 8;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// MTBDemoNetForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(304, 509);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnClose,
																		  this.VersionLabel,
																		  this.groupBox1,
																		  this.label2,
																		  this.ddlComponents,
																		  this.btnDisconnect,
																		  this.btnConnect,
																		  this.label1,
																		  this.ddlDevices});
			this.Location = new System.Drawing.Point(100, 100);
			this.Name = "MTBDemoNetForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "MTB Demo .NET";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Main is marked STAThread because Windows Forms requires a single-threaded apartment.
			Application.Run(new MTBDemoNetForm());
		}


		/// <summary>
		/// Enable/Disable all gui items in the group box for component/changer control
		/// </summary>
		/// <param name="enable">enable/disable all controls</param>
		private void EnableChangerFormItems(bool enable)
		{
			// Disabling also clears the element list, the position and checkbox state, and all
			// four monitoring and locking buttons. When enabling, the caller must set those
			// buttons itself from the changer's state.
			if(!enable)
			{
				ddlElements.Items.Clear();
				ddlElements.Text = "";
				txtCurrentPos.Text = "";
				checkBoxLocked.Checked = false;
				checkBoxSync.Checked = false;
				btnStartMon.Enabled = false;
				btnStopMon.Enabled = false;
				btnStartLocking.Enabled = false;
				btnStopLocking.Enabled = false;
			}

			ddlElements.Enabled = enable;
			txtDesiredPos.Enabled = enable;
			btnGetPosition.Enabled = enable;
			btnSetPosition.Enabled = enable;
			checkBoxLocked.Enabled = enable;
			checkBoxSync.Enabled = enable;
		}


		/// <summary>
		/// Logs in the client and fills the "Devices" dropdown list
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnConnect_Click(object sender, System.EventArgs e)
		{
			// Performing connect
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				string sLanguage = "de";
				// Login fills m_ID through its out parameter. Every later call for this session
				// uses that value.
				m_MTBConnection.Login(sLanguage, out m_ID);

				m_MTBRoot = m_MTBConnection.GetRoot(m_ID);

				ddlDevices.Items.Clear();

				int deviceCount = m_MTBRoot.GetDeviceCount();
				for(int i=0; i<deviceCount; i++)
				{
					IMTBDevice device = m_MTBRoot.GetDevice(i);
					string name = device.Name;
					ddlDevices.Items.Add(name);
				}
				// Selecting index 0 raises ddlDevices_SelectedIndexChanged, which in turn selects
				// the first component. With zero devices, this assignment throws
				// ArgumentOutOfRangeException, and the catch below handles it.
				ddlDevices.SelectedIndex = 0;
				btnDisconnect.Enabled = true;
				btnConnect.Enabled = false;
			}
			catch(Exception ex )
			{
				// Any failure, including one partway through Login, resets the form. Logout runs
				// only if m_ID was already set.
				btnDisconnect_Click(this, null);
				MessageBox.Show(ex.Message );
			}
		}

		/// <summary>
		/// Closes all active connections and invalidates the session
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDisconnect_Click(object sender, System.EventArgs e)
		{
			// The sinks are unadvised before Logout, while the session ID they were advised with
			// is still valid.
			if(m_MTBChanger != null)
			{
				baseEvents.Unadvise(m_MTBChanger);
				changerEvents.Unadvise(m_MTBChanger);
				m_MTBChanger = null;
			}

			try
			{
				if(m_ID.Length > 0)
				{
					m_MTBConnection.Logout(m_ID);
				}
			}
			catch(Exception e1)
			{
				MessageBox.Show(e1.Message );
			}
			finally
			{
				EnableChangerFormItems(false);
				btnConnect.Enabled = true;
				btnDisconnect.Enabled = false;
				m_MTBRoot = null;
				m_MTBDevice = null;
				m_MTBComponent = null;
				ddlDevices.Items.Clear();
				ddlDevices.Text = "";
				ddlComponents.Items.Clear();
				ddlComponents.Text = "";
				VersionLabel.Text = "";
				m_ID = "";
			}
		}
		

		
		/// <summary>
		/// Fill the component dropdown with the names of all components on the selected device
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlDevices_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Delete contents of component comboBox
			ddlComponents.Items.Clear();
			// Get the selected device
			m_MTBDevice = m_MTBRoot.GetDevice(ddlDevices.SelectedIndex);

			string appVersion = m_MTBDevice.GetApplicationVersion();  // get the 'version string' of the microscope software
			string appDate = m_MTBDevice.GetApplicationDate();        // get the 'date string' of the microscope software

			// show date and version
			VersionLabel.Text = "Version: " + appVersion + " (" + appDate + ")";

			// Setting SelectedIndex below raises ddlComponents_SelectedIndexChanged for the first
			// component. When the device has no components, only the text is cleared, and that
			// handler does not run.
			int componentCount = m_MTBDevice.GetComponentCount();
			for(int i=0; i<componentCount; i++)
			{
				IMTBComponent comp = m_MTBDevice.GetComponent(i);
				string name = comp.Name;
				ddlComponents.Items.Add(name);
			}

			if(ddlComponents.Items.Count>0)
				ddlComponents.SelectedIndex = 0;
			else
				ddlComponents.Text = "";
		}
		
		/// <summary>
		/// Fill the Changer elements dropdown with the names of all positions.
		/// Update Starting and stopping buttons for monitoring and locking.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlComponents_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The previous changer is unadvised first, so its events no longer reach this form
			// once another component is selected.
			if (m_MTBChanger != null)
			{
				baseEvents.Unadvise(m_MTBChanger);
				changerEvents.Unadvise(m_MTBChanger);
				m_MTBChanger = null;
			}

			// Get the selected component
			m_MTBComponent = m_MTBDevice.GetComponent(ddlComponents.SelectedIndex);

			// See if the component is a changer
			if(m_MTBComponent is IMTBChanger)
			{
				ddlElements.Items.Clear();
				// Query the changer interface for this component
				m_MTBChanger = m_MTBComponent as IMTBChanger;
			
				int elementCount = m_MTBChanger.GetElementCount();
				for(int i=0; i<elementCount; i++)
				{
					IMTBChangerElement element = m_MTBChanger.GetElement(i);
					string name = element.Name;
					ddlElements.Items.Add(name);
				}

				if(ddlElements.Items.Count>0)
					ddlElements.SelectedIndex = 0;
				else
					ddlElements.Text = "";

				// ClientID is set before Advise, so each sink is registered for this session.
				baseEvents.ClientID = m_ID;
				changerEvents.ClientID = m_ID;
				baseEvents.Advise(m_MTBChanger);
				changerEvents.Advise(m_MTBChanger);

				// Controls are enabled first, and the monitoring and locking buttons are then set
				// from the changer's actual state for this client.
				EnableChangerFormItems(true);
				if (m_MTBChanger.IsMonitoringForClient(m_ID))
				{
					btnStartMon.Enabled = false;
					btnStopMon.Enabled = true;
				}
				else
				{
					btnStartMon.Enabled = true;
					btnStopMon.Enabled = false;
				}

				// Lock is disabled while the changer is locked by any client. Unlock is enabled
				// only when this client holds the lock.
				if (m_MTBChanger.IsLocked)
				{
					btnStartLocking.Enabled = false;
				}
				else
				{
					btnStartLocking.Enabled = true;
				}
				btnStopLocking.Enabled = m_MTBChanger.IsLockedForClient(m_ID);

				txtCurrentPos.Text = m_MTBChanger.Position.ToString();
			}
			else
			{
				EnableChangerFormItems(false);
			}
		}

		/// <summary>
		/// Queries the current position of the selected Changer and outputs it to the "Current Position" box
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnGetPosition_Click(object sender, System.EventArgs e)
		{
			txtCurrentPos.Text = m_MTBChanger.Position.ToString();
		}

		/// <summary>
		/// Commands Changer to move to the desired position (entered in the "Desired Position" box)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSetPosition_Click(object sender, System.EventArgs e)
		{
			// The Locked checkbox chooses the overload that takes the session ID, and the
			// Synchronous checkbox chooses the eSynchron flag over eDefault. Text that is not a
			// number, or that lies outside the Int16 range (for example "40000"), makes
			// Int16.Parse throw. The catch below shows that error.
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				if(checkBoxLocked.Checked)
				{
					if(checkBoxSync.Checked)
						m_MTBChanger.SetPosition(m_ID, Int16.Parse(txtDesiredPos.Text), (MTBCmdSetModes)MTBCmdSetModesFlags.eSynchron);
					else
						m_MTBChanger.SetPosition(m_ID, Int16.Parse(txtDesiredPos.Text), (MTBCmdSetModes)MTBCmdSetModesFlags.eDefault);
				}
				else
				{
					if(checkBoxSync.Checked)
						m_MTBChanger.SetPosition(Int16.Parse(txtDesiredPos.Text), (MTBCmdSetModes)MTBCmdSetModesFlags.eSynchron);
					else
						m_MTBChanger.SetPosition(Int16.Parse(txtDesiredPos.Text), (MTBCmdSetModes)MTBCmdSetModesFlags.eDefault);
				}
			}
			catch(Exception ex )
			{
				MessageBox.Show(ex.Message );
			}
		}

		/// <summary>
		/// Starts monitoring the changer position
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnStartMon_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The buttons are swapped only after StartMonitoring returns without an exception,
				// so a failed call leaves them unchanged.
				m_MTBChanger.StartMonitoring(m_ID);

				btnStartMon.Enabled = false;
				btnStopMon.Enabled = true;
			}
			catch(Exception ex )
			{
				MessageBox.Show(ex.Message );
			}
		}

		
		/// <summary>
		/// Stops monitoring the changer position
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnStopMon_Click(object sender, System.EventArgs e)
		{
			try
			{
				// As with starting, the buttons change only if StopMonitoring succeeds.
				m_MTBChanger.StopMonitoring(m_ID);

				btnStartMon.Enabled = true;
				btnStopMon.Enabled = false;
			}
			catch(Exception ex )
			{
				MessageBox.Show(ex.Message );
			}
		}


		/// <summary>
		/// Display an error message box on MTBError
		/// </summary>
		/// <param name="code"></param>
		/// <param name="msg"></param>
		private void OnMtbError(int code, string msg)
		{
			// The error code is ignored. Only the message text is shown.
			MessageBox.Show(msg, "error");
		}

		/// <summary>
		/// Update the current position field for a position change event
		/// </summary>
		/// <param name="position"></param>
		private void OnChangerPositionChanged(short position)
		{
			// This handler runs for each position change reported to the advised changer sink.
			txtCurrentPos.Text = position.ToString();
		}


		/// <summary>
		/// Notify the user that a position was settled
		/// </summary>
		/// <param name="position"></param>
		private void OnChangerPositionSettled(short position)
		{
			// The message box is owned by this form. It reports the position passed with the
			// settled event.
			MessageBox.Show(this, "Position settled on " + position);
		}


		/// <summary>
		/// Update locking buttons for locking changed event
		/// </summary>
		/// <param name="started"></param>
		private void OnMtbLockingChanged(bool started)
		{
			// When a lock starts, only Lock is disabled, because btnStartLocking_Click has already
			// enabled Unlock. When a lock ends, both buttons return to their unlocked state.
			if(started)
			{
				btnStartLocking.Enabled = false;
			}
			else
			{
				btnStartLocking.Enabled = true;
				btnStopLocking.Enabled = false;
			}
		}

		/// <summary>
		/// Triggers the locking of the selected changer
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnStartLocking_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Only Unlock is enabled here. Disabling Lock is left to OnMtbLockingChanged when
				// the locking event arrives.
				m_MTBChanger.Lock(m_ID);
				btnStopLocking.Enabled = true;
			}
			catch(Exception ex )
			{
				MessageBox.Show(ex.Message );
			}
		}

		/// <summary>
		/// Triggers the unlocking of the selected changer
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnStopLocking_Click(object sender, System.EventArgs e)
		{
			try
			{
				// After Unlock succeeds, Lock is re-enabled at once. The locking-changed event
				// then disables Unlock.
				m_MTBChanger.Unlock(m_ID);
				btnStartLocking.Enabled = true;
			}
			catch(Exception ex )
			{
				MessageBox.Show(ex.Message );
			}
		}

		/// <summary>
		/// Exits the application
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Disconnecting first unadvises the sinks and logs out the session before the form
			// closes.
			btnDisconnect_Click(this, null);
			Close();
		}
	}
}
