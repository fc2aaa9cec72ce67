/*
 * Provides a panel that drives one servo through IMTBServo. SetMTBComponent stores the servo and
 * enables only the controls its motorization supports. It then fills both unit combos and
 * subscribes this control to the continual and move event sinks, which DisposeMTB later detaches.
 * Position commands go from the trackbar or the Set box through SetPosition to the servo, and
 * position events come back to update the trackbar and status bar. Every call and every event
 * lookup uses the current position and speed units, which the combo handlers set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using ZENLELIO.MTB.Api;

namespace MTBTest
{
	/// <summary>
	/// Summary description for ServoControl.
	/// </summary>
	public class ServoControl : BaseControl
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Label labelPosition;
		private System.Windows.Forms.Button buttonGetPosition;
		private System.Windows.Forms.Button radioButtonServoStop;
		private System.Windows.Forms.Button radioButtonServoForward;
		private System.Windows.Forms.Button radioButtonServoBack;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel statusBarPanelSettled;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.ComboBox comboBoxUnits;
		/// <summary>
		/// Indexes into statusBar.Panels; Settled = 0 matches the only panel that
		/// InitializeComponent adds.
		/// </summary>
		protected enum StatusBarEnum
		{
			Settled		= 0,
		};

		/// <summary>
		/// Stays null until SetMTBComponent runs; the handlers dereference it without checks, so
		/// they rely on that call having happened first.
		/// </summary>
		private IMTBServo				m_Servo;
		/// <summary>
		/// If creation fails in the constructor, m_MoveEvents is null whichever sink threw, because
		/// it is created second; SetMTBComponent tests that field before advising.
		/// </summary>
		private MTBContinualEventSink	m_ContinualEvents;
		private MTBMoveEventSink		m_MoveEvents;
		private FloatTrackBar			floatTrackBar;
		private System.Windows.Forms.Label labelMove;
		private System.Windows.Forms.TextBox textBoxDesiredPos;
		private System.Windows.Forms.Button buttonSetPosition;

		/// <summary>
		/// Position unit chosen in comboBoxUnits; it is passed to every get/set call and is the key
		/// read from the positions Hashtable in each event.
		/// </summary>
		private string					m_CurrentUnit;
		/// <summary>
		/// Speed unit chosen in comboBoxMoveUnits, used by Move and the speed range label.
		/// </summary>
		private string					m_CurrentMoveUnit;
		private System.Windows.Forms.Label labelMoveRange;
		private System.Windows.Forms.ComboBox comboBoxMoveUnits;
		private System.Windows.Forms.TextBox textBoxMoveSpeed;
		private System.Windows.Forms.Label labelSpeed;
		/// <summary>
		/// Non-null only while the "event" icon is waiting to revert; OnSettledTimer sets it back
		/// to null.
		/// </summary>
		private System.Timers.Timer m_SettledTimer;

		public ServoControl() : this(null)
		{
		}

		public ServoControl(MTBTestForm parent) : base (parent)
		{
			InitializeComponent();

			m_Servo	= null;
			try
			{
				m_ContinualEvents = new MTBContinualEventSink();
				m_MoveEvents = new MTBMoveEventSink();
			}
			catch (Exception excep)
			{
				ErrorMessageBox.Show(excep);
			}
		}

		public override void DisposeMTB()
		{
			base.DisposeMTB();

			if (m_ContinualEvents != null)
			{
				if (m_Servo != null)
				{
					m_ContinualEvents.Unadvise(m_Servo);
					m_MoveEvents.Unadvise(m_Servo);

					// Removing a newly created delegate works because delegates compare equal when
					// they share target and method.
					m_ContinualEvents.MTBPositionChangedEvent -=
						new MTBContinualPositionChangedHandler(this.OnMTBPositionChanged);
					m_ContinualEvents.MTBTargetPositionChangedEvent -=
						new MTBContinualTargetPositionChangedHandler(this.OnMTBTargetPositionChanged);
					m_ContinualEvents.MTBPositionSettledEvent -=
						new MTBContinualPositionSettledHandler(this.OnMTBPositionSettled);
					m_ContinualEvents.MTBHWLimitReachedEvent -=
						new MTBContinualHWLimitReachedHandler(this.OnMTBHWLimitReached);
				}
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
			}
			base.Dispose( disposing );
		}

		public string Unit
		{
			get { return m_CurrentUnit; }
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServoControl));
            this.labelMoveRange = new System.Windows.Forms.Label();
            this.comboBoxMoveUnits = new System.Windows.Forms.ComboBox();
            this.textBoxMoveSpeed = new System.Windows.Forms.TextBox();
            this.labelSpeed = new System.Windows.Forms.Label();
            this.textBoxDesiredPos = new System.Windows.Forms.TextBox();
            this.buttonSetPosition = new System.Windows.Forms.Button();
            this.comboBoxUnits = new System.Windows.Forms.ComboBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.statusBarPanelSettled = new System.Windows.Forms.StatusBarPanel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonGetPosition = new System.Windows.Forms.Button();
            this.labelPosition = new System.Windows.Forms.Label();
            this.labelMove = new System.Windows.Forms.Label();
            this.radioButtonServoStop = new System.Windows.Forms.Button();
            this.radioButtonServoForward = new System.Windows.Forms.Button();
            this.radioButtonServoBack = new System.Windows.Forms.Button();
            this.floatTrackBar = new MTBTest.FloatTrackBar();
            this.m_MainGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSettled)).BeginInit();
            this.SuspendLayout();
            // 
            // m_MainGroupBox
            // 
            this.m_MainGroupBox.Controls.Add(this.labelMoveRange);
            this.m_MainGroupBox.Controls.Add(this.comboBoxMoveUnits);
            this.m_MainGroupBox.Controls.Add(this.textBoxMoveSpeed);
            this.m_MainGroupBox.Controls.Add(this.labelSpeed);
            this.m_MainGroupBox.Controls.Add(this.textBoxDesiredPos);
            this.m_MainGroupBox.Controls.Add(this.buttonSetPosition);
            this.m_MainGroupBox.Controls.Add(this.comboBoxUnits);
            this.m_MainGroupBox.Controls.Add(this.statusBar);
            this.m_MainGroupBox.Controls.Add(this.labelStatus);
            this.m_MainGroupBox.Controls.Add(this.buttonGetPosition);
            this.m_MainGroupBox.Controls.Add(this.labelPosition);
            this.m_MainGroupBox.Controls.Add(this.labelMove);
            this.m_MainGroupBox.Controls.Add(this.radioButtonServoStop);
            this.m_MainGroupBox.Controls.Add(this.radioButtonServoForward);
            this.m_MainGroupBox.Controls.Add(this.radioButtonServoBack);
            this.m_MainGroupBox.Controls.Add(this.floatTrackBar);
            this.m_MainGroupBox.Controls.SetChildIndex(this.floatTrackBar, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.radioButtonServoBack, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.radioButtonServoForward, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.radioButtonServoStop, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelMove, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelPosition, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetPosition, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelStatus, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.statusBar, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.comboBoxUnits, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonSetPosition, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxDesiredPos, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelSpeed, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxMoveSpeed, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.comboBoxMoveUnits, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelMoveRange, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_MonitorLockControl, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_CmdSetModeControl, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_StressControl, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_CheckBoxEnableEventLogging, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_CaptionPicture, 0);
            // 
            // m_StressControl
            // 
            this.m_StressControl.Enabled = false;
            // 
            // labelMoveRange
            // 
            this.labelMoveRange.Location = new System.Drawing.Point(320, 49);
            this.labelMoveRange.Name = "labelMoveRange";
            this.labelMoveRange.Size = new System.Drawing.Size(128, 21);
            this.labelMoveRange.TabIndex = 90;
            this.labelMoveRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxMoveUnits
            // 
            this.comboBoxMoveUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMoveUnits.ItemHeight = 13;
            this.comboBoxMoveUnits.Location = new System.Drawing.Point(451, 49);
            this.comboBoxMoveUnits.Name = "comboBoxMoveUnits";
            this.comboBoxMoveUnits.Size = new System.Drawing.Size(64, 21);
            this.comboBoxMoveUnits.TabIndex = 88;
            this.comboBoxMoveUnits.SelectedIndexChanged += new System.EventHandler(this.comboBoxMoveUnits_SelectedIndexChanged);
            // 
            // textBoxMoveSpeed
            // 
            this.textBoxMoveSpeed.Enabled = false;
            this.textBoxMoveSpeed.Location = new System.Drawing.Point(264, 49);
            this.textBoxMoveSpeed.Name = "textBoxMoveSpeed";
            this.textBoxMoveSpeed.Size = new System.Drawing.Size(56, 20);
            this.textBoxMoveSpeed.TabIndex = 89;
            this.textBoxMoveSpeed.Text = "100";
            // 
            // labelSpeed
            // 
            this.labelSpeed.Location = new System.Drawing.Point(224, 49);
            this.labelSpeed.Name = "labelSpeed";
            this.labelSpeed.Size = new System.Drawing.Size(40, 21);
            this.labelSpeed.TabIndex = 91;
            this.labelSpeed.Text = "Speed";
            this.labelSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxDesiredPos
            // 
            this.textBoxDesiredPos.Enabled = false;
            this.textBoxDesiredPos.Location = new System.Drawing.Point(387, 17);
            this.textBoxDesiredPos.Name = "textBoxDesiredPos";
            this.textBoxDesiredPos.Size = new System.Drawing.Size(56, 20);
            this.textBoxDesiredPos.TabIndex = 26;
            // 
            // buttonSetPosition
            // 
            this.buttonSetPosition.Enabled = false;
            this.buttonSetPosition.Location = new System.Drawing.Point(350, 16);
            this.buttonSetPosition.Name = "buttonSetPosition";
            this.buttonSetPosition.Size = new System.Drawing.Size(35, 23);
            this.buttonSetPosition.TabIndex = 25;
            this.buttonSetPosition.Text = "Set";
            this.buttonSetPosition.Click += new System.EventHandler(this.buttonSetPosition_Click);
            // 
            // comboBoxUnits
            // 
            this.comboBoxUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnits.Location = new System.Drawing.Point(451, 16);
            this.comboBoxUnits.Name = "comboBoxUnits";
            this.comboBoxUnits.Size = new System.Drawing.Size(64, 21);
            this.comboBoxUnits.TabIndex = 2;
            this.comboBoxUnits.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnits_SelectedIndexChanged);
            // 
            // statusBar
            // 
            this.statusBar.Dock = System.Windows.Forms.DockStyle.None;
            this.statusBar.Location = new System.Drawing.Point(112, 80);
            this.statusBar.Name = "statusBar";
            this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanelSettled});
            this.statusBar.ShowPanels = true;
            this.statusBar.Size = new System.Drawing.Size(100, 22);
            this.statusBar.SizingGrip = false;
            this.statusBar.TabIndex = 6;
            this.statusBar.Text = "statusBar";
            // 
            // statusBarPanelSettled
            // 
            this.statusBarPanelSettled.Icon = ((System.Drawing.Icon)(resources.GetObject("statusBarPanelSettled.Icon")));
            this.statusBarPanelSettled.Name = "statusBarPanelSettled";
            this.statusBarPanelSettled.Text = "Settled";
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(8, 80);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(48, 21);
            this.labelStatus.TabIndex = 20;
            this.labelStatus.Text = "Status";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonGetPosition
            // 
            this.buttonGetPosition.Enabled = false;
            this.buttonGetPosition.Location = new System.Drawing.Point(315, 16);
            this.buttonGetPosition.Name = "buttonGetPosition";
            this.buttonGetPosition.Size = new System.Drawing.Size(35, 23);
            this.buttonGetPosition.TabIndex = 1;
            this.buttonGetPosition.Text = "Get";
            this.buttonGetPosition.Click += new System.EventHandler(this.buttonGetPosition_Click);
            // 
            // labelPosition
            // 
            this.labelPosition.Location = new System.Drawing.Point(8, 16);
            this.labelPosition.Name = "labelPosition";
            this.labelPosition.Size = new System.Drawing.Size(48, 21);
            this.labelPosition.TabIndex = 16;
            this.labelPosition.Text = "Position";
            this.labelPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMove
            // 
            this.labelMove.Location = new System.Drawing.Point(8, 48);
            this.labelMove.Name = "labelMove";
            this.labelMove.Size = new System.Drawing.Size(48, 21);
            this.labelMove.TabIndex = 16;
            this.labelMove.Text = "Move";
            this.labelMove.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // radioButtonServoStop
            // 
            this.radioButtonServoStop.Enabled = false;
            this.radioButtonServoStop.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonServoStop.Image")));
            this.radioButtonServoStop.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.radioButtonServoStop.Location = new System.Drawing.Point(144, 48);
            this.radioButtonServoStop.Name = "radioButtonServoStop";
            this.radioButtonServoStop.Size = new System.Drawing.Size(24, 24);
            this.radioButtonServoStop.TabIndex = 4;
            this.radioButtonServoStop.Click += new System.EventHandler(this.radioButtonServoStop_Click);
            // 
            // radioButtonServoForward
            // 
            this.radioButtonServoForward.Enabled = false;
            this.radioButtonServoForward.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonServoForward.Image")));
            this.radioButtonServoForward.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.radioButtonServoForward.Location = new System.Drawing.Point(176, 48);
            this.radioButtonServoForward.Name = "radioButtonServoForward";
            this.radioButtonServoForward.Size = new System.Drawing.Size(24, 24);
            this.radioButtonServoForward.TabIndex = 5;
            this.radioButtonServoForward.Click += new System.EventHandler(this.radioButtonServoForward_Click);
            // 
            // radioButtonServoBack
            // 
            this.radioButtonServoBack.Enabled = false;
            this.radioButtonServoBack.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonServoBack.Image")));
            this.radioButtonServoBack.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.radioButtonServoBack.Location = new System.Drawing.Point(112, 48);
            this.radioButtonServoBack.Name = "radioButtonServoBack";
            this.radioButtonServoBack.Size = new System.Drawing.Size(24, 24);
            this.radioButtonServoBack.TabIndex = 3;
            this.radioButtonServoBack.Click += new System.EventHandler(this.radioButtonServoBack_Click);
            // 
            // floatTrackBar
            // 
            this.floatTrackBar.Enabled = false;
            this.floatTrackBar.LargeChange = 5;
            this.floatTrackBar.Location = new System.Drawing.Point(96, 12);
            this.floatTrackBar.Maximum = 10;
            this.floatTrackBar.Minimum = 0;
            this.floatTrackBar.Name = "floatTrackBar";
            this.floatTrackBar.Size = new System.Drawing.Size(216, 32);
            this.floatTrackBar.SmallChange = 1;
            this.floatTrackBar.TabIndex = 0;
            this.floatTrackBar.TickFrequency = 1;
            this.floatTrackBar.TickStyle = System.Windows.Forms.TickStyle.BottomRight;
            this.floatTrackBar.Value = 0;
            this.floatTrackBar.ScrollEvent += new System.EventHandler(this.floatTrackBar_Scroll);
            // 
            // ServoControl
            // 
            this.Name = "ServoControl";
            this.m_MainGroupBox.ResumeLayout(false);
            this.m_MainGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSettled)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Binds this panel to a servo; the steps run in order, because filling and selecting the
		/// combos sets the unit fields that later lines and event handlers read.
		/// </summary>
		public override void SetMTBComponent(IMTBComponent servo, System.Drawing.Image captionImage)
		{
			base.SetMTBComponent(servo, captionImage);

			// The cast throws if the component is not an IMTBServo.
			m_Servo = (IMTBServo) servo;
			Text = m_Servo.Name;

			// Actors enables setting without Get, Manual enables only Get, and Motorized enables
			// everything including move, speed and stress; any other value leaves all of them
			// disabled.
			switch (m_Servo.Motorization)
			{
				case MTBMotorization.Actors:
				{
					buttonSetPosition.Enabled	= true;
					textBoxDesiredPos.Enabled	= true;
					floatTrackBar.Enabled		= true;
					break;
				}
				case MTBMotorization.MTBMotorizationManual:
				{
					buttonGetPosition.Enabled	= true;
					break;
				}
				case MTBMotorization.MTBMotorizationMotorized:
				{
					buttonSetPosition.Enabled	= true;
					textBoxDesiredPos.Enabled	= true;
					floatTrackBar.Enabled		= true;
					buttonGetPosition.Enabled	= true;
					textBoxMoveSpeed.Enabled	= true;
					radioButtonServoBack.Enabled = true;
					radioButtonServoStop.Enabled = true;
					radioButtonServoForward.Enabled = true;
					m_StressControl.Enabled		= true;
					break;
				}
			}

			// query the unit strings of the scope
			for(int i = 0; i < m_Servo.GetPositionUnitCount(); i++)
			{
				comboBoxUnits.Items.Add(m_Servo.GetPositionUnit(i));
			}
			// Setting SelectedIndex raises comboBoxUnits_SelectedIndexChanged, which sets
			// m_CurrentUnit and the trackbar range; with zero units this throws.
			comboBoxUnits.SelectedIndex = 0;

			for(int i = 0; i < m_Servo.GetSpeedUnitCount(); i++)
			{
				comboBoxMoveUnits.Items.Add(m_Servo.GetSpeedUnit(i));
			}
			// This selection sets m_CurrentMoveUnit, which the next line needs before it can query
			// the maximum speed.
			comboBoxMoveUnits.SelectedIndex = 0;
			textBoxMoveSpeed.Text = m_Servo.GetMaxMoveSpeed(m_CurrentMoveUnit).ToString();

		
			// Disables the direction that would drive further into a limit the servo already
			// reports; OnMTBHWLimitReached keeps this in step afterwards.
			switch (m_Servo.IsOnHWLimit)
			{
				case MTBLimits.MTBL_LW:
					radioButtonServoForward.Enabled = false;
					break;
				case MTBLimits.MTBL_UP:
					radioButtonServoBack.Enabled = false;
					break;
			}

			this.m_MonitorLockControl.SetComponent(m_Servo,
									m_Parent.ID,
									false,
									m_Servo.Motorization);

			// A sink that could not be created leaves the panel without events.
			if (m_MoveEvents == null)
				return;
			// The client ID is assigned before Advise so the sinks are registered under this
			// form's ID.
			m_ContinualEvents.ClientID = m_Parent.ID;
			m_MoveEvents.ClientID = m_Parent.ID;

			m_ContinualEvents.Advise(m_Servo);
			m_MoveEvents.Advise(m_Servo);

			m_ContinualEvents.MTBPositionChangedEvent += new MTBContinualPositionChangedHandler(this.OnMTBPositionChanged);
			m_ContinualEvents.MTBTargetPositionChangedEvent += new MTBContinualTargetPositionChangedHandler(this.OnMTBTargetPositionChanged);
			m_ContinualEvents.MTBPositionSettledEvent += new MTBContinualPositionSettledHandler(this.OnMTBPositionSettled);
			m_ContinualEvents.MTBHWLimitReachedEvent += new MTBContinualHWLimitReachedHandler(this.OnMTBHWLimitReached);
		}

		/// <summary>
		/// Sends an absolute or relative position command; allowRelative is false for the trackbar
		/// because its value is always absolute. Example: with Sync and Relative checked, the Set
		/// button sends Sync|Relative and the trackbar sends Sync only.
		/// </summary>
		private void SetPosition(double position, bool allowRelative)
		{
			// A manual servo cannot be positioned, so the request is dropped silently.
			if (m_Servo.Motorization == MTBMotorization.MTBMotorizationManual)
				return;

			Cursor.Current = Cursors.WaitCursor;
			MTBCmdSetModes md = MTBCmdSetModes.MTBCmdSetMode_None;
			if (m_CmdSetModeControl.SyncChecked)
				md = MTBCmdSetModes.MTBCmdSetMode_Sync;

			if (allowRelative && m_CmdSetModeControl.RelativeChecked)
				md |= MTBCmdSetModes.MTBCmdSetMode_Relative;

			try
			{
				// Locked mode passes the client ID so the command counts as coming from the lock
				// holder.
				if (m_CmdSetModeControl.LockedChecked)
					m_Servo.SetPosition(m_Parent.ID, position, m_CurrentUnit, md);
				else
					m_Servo.SetPosition(position, m_CurrentUnit, md);
			}
			catch(Exception excep)
			{
				ErrorMessageBox.Show(excep);
				// After a failure, re-reads the real position so the trackbar does not keep
				// showing the rejected value.
				buttonGetPosition_Click(this, new System.EventArgs());
			}
		}

		/// <summary>
		/// The event carries positions in every unit; only the current unit is shown. A missing key
		/// makes the double cast throw, which lands in the catch.
		/// </summary>
		private void OnMTBPositionChanged(Hashtable positions)
		{
			MonitorEvent("PositionChanged", new object[] {
				positions[m_CurrentUnit] } );

			try
			{
				floatTrackBar.Value = (double) positions[m_CurrentUnit];
			}
			catch (Exception excep)
			{
				ErrorMessageBox.Show(excep);
			}
		}

		private void OnMTBTargetPositionChanged(Hashtable positions)
		{
			MonitorEvent("TargetPositionChanged", new object[] {
				positions[m_CurrentUnit] } );

			statusBar.Panels[(int) StatusBarEnum.Settled].Text = "Moving to " +
				positions[ m_CurrentUnit ].ToString();
		}

		/// <summary>
		/// Shows the "event" icon at once and schedules its return to "ready" 500 ms later.
		/// </summary>
		private void OnMTBPositionSettled(Hashtable positions)
		{
			MonitorEvent("PositionSettled", new object[] {
				positions[ m_CurrentUnit ] } );

			// AutoReset is false, so the timer fires once and is then discarded by OnSettledTimer.
			if (m_SettledTimer == null)
			{
				m_SettledTimer = new System.Timers.Timer(500);
				m_SettledTimer.SynchronizingObject = this;	// Elapsed runs on the UI thread
				m_SettledTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnSettledTimer);
				m_SettledTimer.AutoReset = false;
				m_SettledTimer.Enabled = true;
			}

			// Setting Interval on a running System.Timers.Timer restarts its count, so a burst of
			// settled events keeps the icon until 500 ms after the last one.
			if (m_SettledTimer.Enabled == true)
				m_SettledTimer.Interval = 500;

			statusBar.Panels[(int) StatusBarEnum.Settled].Icon = (Icon) m_IconResources.GetObject("eventIcon");
			statusBar.Panels[(int) StatusBarEnum.Settled].Text = "Settled";

		}

		/// <summary>
		/// Runs on the UI thread via SynchronizingObject; clearing the field lets the next settled
		/// event create a new timer.
		/// </summary>
		private void OnSettledTimer(Object source, System.Timers.ElapsedEventArgs e) 
		{
			statusBar.Panels[(int) StatusBarEnum.Settled].Icon = (Icon) m_IconResources.GetObject("readyIcon");
			m_SettledTimer = null;
		}

		/// <summary>
		/// state is true when the limit is reached. Example: MTBL_LW with true disables Forward and
		/// enables Back; MTBL_LW with false enables both.
		/// </summary>
		private void OnMTBHWLimitReached(bool state, MTBLimits limit)
		{
			MonitorEvent("HWLimitReached", new object[] {
				state, limit } );

			// Only a motorized servo has the move buttons; SetMTBComponent left them off otherwise.
			if (m_Servo.Motorization != MTBMotorization.MTBMotorizationMotorized)
				return;

			switch(limit)
			{
				case	MTBLimits.MTBL_LW:
					radioButtonServoForward.Enabled = !state;
					radioButtonServoBack.Enabled = true;
					break;

				case	MTBLimits.MTBL_UP:
					radioButtonServoForward.Enabled = true;
					radioButtonServoBack.Enabled = !state;
					break;

				case	MTBLimits.BOTH:
				default:
					radioButtonServoBack.Enabled = true;
					radioButtonServoForward.Enabled = true;
					break;
			}
		}

		private void buttonGetPosition_Click(object sender, System.EventArgs e)
		{
			floatTrackBar.Value = m_Servo.GetPosition(m_CurrentUnit);
		}

		private void comboBoxUnits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_CurrentUnit = comboBoxUnits.SelectedItem.ToString();

			double fMin = m_Servo.GetMinPosition(m_CurrentUnit);
			double fMax = m_Servo.GetMaxPosition(m_CurrentUnit);

			m_Servo.MaxDeviation(m_CurrentUnit);
			m_Servo.TypicalDeviation(m_CurrentUnit);

			floatTrackBar.SetRange(fMin, fMax);
			// Ten ticks across the range: 0..50 gives a tick every 5.
			floatTrackBar.TickFrequency = (fMax - fMin) / 10;
			floatTrackBar.Value = m_Servo.GetPosition(m_CurrentUnit);
		}

		private void floatTrackBar_Scroll(object sender, System.EventArgs e)
		{
			SetPosition(floatTrackBar.Value, false);
		}

		private void radioButtonServoBack_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Back is a move at the negated speed: the text "100" is sent as -100 in the
				// current speed unit; text that cannot be parsed is reported by the catch.
				if (m_CmdSetModeControl.LockedChecked)
					m_Servo.Move(m_Parent.ID,
						-double.Parse(textBoxMoveSpeed.Text),
						m_CurrentMoveUnit);
				else
					m_Servo.Move(-double.Parse(textBoxMoveSpeed.Text),
						m_CurrentMoveUnit);
			}
			catch(Exception excep)
			{
				ErrorMessageBox.Show(excep);
			}
		}

		private void radioButtonServoStop_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (m_CmdSetModeControl.LockedChecked)
					m_Servo.Stop(m_Parent.ID);
				else
					m_Servo.Stop();
			}
			catch(Exception excep)
			{
				ErrorMessageBox.Show(excep);
			}
		}

		/// <summary>
		/// Forward sends the parsed speed unchanged; Move and Stop here ignore the Sync and
		/// Relative checkboxes.
		/// </summary>
		private void radioButtonServoForward_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (m_CmdSetModeControl.LockedChecked)
					m_Servo.Move(m_Parent.ID,
						double.Parse(textBoxMoveSpeed.Text),
						m_CurrentMoveUnit);
				else
					m_Servo.Move(double.Parse(textBoxMoveSpeed.Text),
						m_CurrentMoveUnit);
			}
			catch(Exception excep)
			{
				ErrorMessageBox.Show(excep);
			}
		}

		private void buttonSetPosition_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A FormatException from parsing the text is caught and shown like a servo error.
				SetPosition(double.Parse(textBoxDesiredPos.Text), true);
			}
			catch(Exception excep)
			{
				ErrorMessageBox.Show(excep);
			}
		}

		private void comboBoxMoveUnits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_CurrentMoveUnit = comboBoxMoveUnits.SelectedItem.ToString();
			double fMin = m_Servo.GetMinMoveSpeed(m_CurrentMoveUnit);
			double fMax = m_Servo.GetMaxMoveSpeed(m_CurrentMoveUnit);

			// Shows the allowed speed range, e.g. "0..100", for the chosen unit.
			labelMoveRange.Text = fMin + ".." + fMax;
		}

		#region Stress Function
		/// <summary>
		/// Sweeps the servo back and forth across its full range in the first position unit until
		/// the stress thread is aborted.
		/// </summary>
		protected override void StressFunc()
		{
			try
			{
				string unit = m_Servo.GetPositionUnit(0);
				double min, max;
				min = m_Servo.GetMinPosition(unit);
				max = m_Servo.GetMaxPosition(unit);

				int numpositions = 20;
				double[] positions = new double[numpositions];
				// first position is min, middle position is max
				// positions outward between and mirroring
				positions[0] = min;
				positions[numpositions/2] = max;
				int idx;
				for(idx = 1; idx < numpositions/2;idx++)
					positions[idx] = min + ((max-min) / (numpositions/2)) * idx;
				for(idx = (numpositions/2)+1;idx < numpositions;idx++)
					positions[idx] = positions[numpositions-idx];

				// now set all the positions
				int posidx = 0;
				// The loop ends only by exception: a ThreadAbortException is swallowed, and any
				// other exception shows a message and calls AbortStress.
				while(true)
				{
					// Always uses the client ID and the Sync mode, whatever the mode controls show.
					m_Servo.SetPosition(m_Parent.ID, positions[posidx], unit, MTBCmdSetModes.MTBCmdSetMode_Sync);
					if (posidx < numpositions-1)
						posidx ++;
					else
						posidx = 0;
					// Waits 10 ms between commands before the next position.
					System.Threading.Thread.Sleep (10);
				}
			}
			catch (System.Threading.ThreadAbortException)
			{
			}
			catch (Exception excep)
			{
				MessageBox.Show(excep.Message, "Stress function failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
				m_StressControl.AbortStress();
			}
		}
		#endregion
	}
}
