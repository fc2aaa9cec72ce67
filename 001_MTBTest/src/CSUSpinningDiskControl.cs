/*
 * A WinForms panel that shows and drives one spinning-disk unit through the MTB API. A
 * parent-taking constructor creates two event sinks, and SetMTBComponent must then be called to
 * bind the device, enable controls by motorization, fill the unit list and subscribe to device
 * events. User actions (trackbar scroll, Set, Adjust, Stop) build command modes from
 * m_CmdSetModeControl and call the device, while device events feed back into the trackbar and the
 * two status-bar panels. m_CurrentUnit is shared state: it picks the unit for every command and
 * the key read from each event's position table. DisposeMTB undoes the event wiring.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Timers;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;

namespace MTBTest
{
	public class CSUSpinningDiskControl : BaseControl
	{
		private IMTBCSUSpinningDisk m_CSUSpinningDisk;
		private MTBContinualEventSink m_ContinualEvents;
		private MTBCSUSpinningDiskEventSink m_CSUSpinningDiskEvents;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label labelRotationSpeed;
		private System.Windows.Forms.Button buttonGetRotationSpeed;
		protected System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel statusBarPanelSettled;
		protected System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.ComboBox comboBoxUnits;
		/// <summary>
		/// Values index statusBar.Panels and must match the AddRange order in InitializeComponent:
		/// Settled is panel 0, OnOffStatus is panel 1.
		/// </summary>
		protected enum StatusBarEnum
		{
			Settled,
			OnOffStatus,
		};
		protected FloatTrackBar floatTrackBar;
		private System.Windows.Forms.Button buttonSetRotationSpeed;
		private System.Windows.Forms.TextBox textBoxDesiredRotationSpeed;
		/// <summary>
		/// Set only by comboBoxUnits_SelectedIndexChanged, and null until SetMTBComponent selects
		/// the first unit.
		/// </summary>
		protected String m_CurrentUnit;
		private System.Windows.Forms.Button buttonAdjust;
		private System.Windows.Forms.Label labelAdjust1;
		private System.Windows.Forms.Button buttonStopRotation;
		private System.Windows.Forms.StatusBarPanel statusBarPanelOnOffStatus;
		private System.Windows.Forms.NumericUpDown numericUpDownExposureTime;
		private System.Windows.Forms.Label labelAdjust2;
		/// <summary>
		/// One-shot timer that switches the Settled icon back to ready; it is null whenever no
		/// countdown is pending.
		/// </summary>
		private System.Timers.Timer m_SettledTimer;
		
		public CSUSpinningDiskControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// If sink creation throws, the error is shown and the sinks stay null, so SetMTBComponent
		/// stops before subscribing and DisposeMTB returns early.
		/// </summary>
		public CSUSpinningDiskControl(MTBTestForm parent) : base(parent)
		{
			InitializeComponent();
			m_CSUSpinningDisk = null;
			try
			{
				m_ContinualEvents = new MTBContinualEventSink();
				m_CSUSpinningDiskEvents = new MTBCSUSpinningDiskEventSink();
			}
			catch(Exception e)
			{
				ErrorMessageBox.Show(e);
			}
		}

		/// <summary>
		/// Unhooking with newly built delegates works because delegate equality compares target and
		/// method. Nothing is undone when no device was ever bound.
		/// </summary>
		public override void DisposeMTB()
		{
			base.DisposeMTB();
			if(m_ContinualEvents == null)
			{
				return;
			}
			if(m_CSUSpinningDisk == null)
			{
				return;
			}
			// Stop the sinks receiving device callbacks before detaching the handlers they would
			// call.
			m_ContinualEvents.Unadvise(m_CSUSpinningDisk);
			m_CSUSpinningDiskEvents.Unadvise(m_CSUSpinningDisk);
			m_ContinualEvents.MTBPositionChangedEvent -= 
				new MTBContinualPositionChangedHandler(OnMTBPositionChanged);
			m_ContinualEvents.MTBTargetPositionChangedEvent -=
				new MTBContinualTargetPositionChangedHandler(OnMTBTargetPositionChanged);
			m_ContinualEvents.MTBPositionSettledEvent -=
				new MTBContinualPositionSettledHandler(OnMTBPositionSettled);
			m_ContinualEvents.MTBHWLimitReachedEvent -=
				new MTBContinualHWLimitReachedHandler(OnMTBHWLimitReached);
			m_CSUSpinningDiskEvents.MTBDiskRotationOnOffChangedEvent -=
				new MTBCSUDiskRotationOnOffChangedHandler(OnMTBDiskRotationOnOffChangedEvent);
		}

		#region Component Designer generated code
		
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CSUSpinningDiskControl));
			this.textBoxDesiredRotationSpeed = new System.Windows.Forms.TextBox();
			this.floatTrackBar = new FloatTrackBar();
			this.comboBoxUnits = new System.Windows.Forms.ComboBox();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanelSettled = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanelOnOffStatus = new System.Windows.Forms.StatusBarPanel();
			this.labelStatus = new System.Windows.Forms.Label();
			this.buttonGetRotationSpeed = new System.Windows.Forms.Button();
			this.labelRotationSpeed = new System.Windows.Forms.Label();
			this.buttonSetRotationSpeed = new System.Windows.Forms.Button();
			this.labelAdjust1 = new System.Windows.Forms.Label();
			this.buttonAdjust = new System.Windows.Forms.Button();
			this.labelAdjust2 = new System.Windows.Forms.Label();
			this.buttonStopRotation = new System.Windows.Forms.Button();
			this.numericUpDownExposureTime = new System.Windows.Forms.NumericUpDown();
			this.m_MainGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSettled)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelOnOffStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownExposureTime)).BeginInit();
			this.SuspendLayout();
			// 
			// m_MainGroupBox
			// 
			this.m_MainGroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) 
				| AnchorStyles.Right;
			this.m_MainGroupBox.Controls.Add(this.textBoxDesiredRotationSpeed);
			this.m_MainGroupBox.Controls.Add(this.numericUpDownExposureTime);
			this.m_MainGroupBox.Controls.Add(this.floatTrackBar);
			this.m_MainGroupBox.Controls.Add(this.comboBoxUnits);
			this.m_MainGroupBox.Controls.Add(this.statusBar);
			this.m_MainGroupBox.Controls.Add(this.labelStatus);
			this.m_MainGroupBox.Controls.Add(this.buttonGetRotationSpeed);
			this.m_MainGroupBox.Controls.Add(this.labelRotationSpeed);
			this.m_MainGroupBox.Controls.Add(this.buttonSetRotationSpeed);
			this.m_MainGroupBox.Controls.Add(this.labelAdjust1);
			this.m_MainGroupBox.Controls.Add(this.labelAdjust2);
			this.m_MainGroupBox.Controls.Add(this.buttonAdjust);
			this.m_MainGroupBox.Controls.Add(this.buttonStopRotation);
			this.m_MainGroupBox.Size = new Size(868, 144);
			this.m_MainGroupBox.Controls.SetChildIndex(this.buttonStopRotation, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.buttonAdjust, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelAdjust2, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelAdjust1, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.buttonSetRotationSpeed, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelRotationSpeed, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetRotationSpeed, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelStatus, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.statusBar, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_MonitorLockControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.comboBoxUnits, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CaptionPicture, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.floatTrackBar, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.numericUpDownExposureTime, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CmdSetModeControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxDesiredRotationSpeed, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_StressControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CheckBoxEnableEventLogging, 0);
			// 
			// m_StressControl
			// 
			this.m_StressControl.TabIndex = 25;
			// 
			// m_CmdSetModeControl
			// 
			this.m_CmdSetModeControl.TabIndex = 23;
			// 
			// textBoxDesiredRotationSpeed
			// 
			this.textBoxDesiredRotationSpeed.Enabled = false;
			this.textBoxDesiredRotationSpeed.Location = new System.Drawing.Point(387, 17);
			this.textBoxDesiredRotationSpeed.Name = "textBoxDesiredRotationSpeed";
			this.textBoxDesiredRotationSpeed.Size = new System.Drawing.Size(56, 20);
			this.textBoxDesiredRotationSpeed.TabIndex = 24;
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
			this.floatTrackBar.ScrollEvent += new EventHandler(floatTrackBar_Scroll);
			// 
			// comboBoxUnits
			// 
			this.comboBoxUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUnits.Location = new System.Drawing.Point(451, 16);
			this.comboBoxUnits.Name = "comboBoxUnits";
			this.comboBoxUnits.Size = new System.Drawing.Size(64, 21);
			this.comboBoxUnits.TabIndex = 2;
			this.comboBoxUnits.SelectedIndexChanged += new EventHandler(comboBoxUnits_SelectedIndexChanged);
			// 
			// statusBar
			// 
			this.statusBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.statusBar.Dock = System.Windows.Forms.DockStyle.None;
			this.statusBar.Location = new System.Drawing.Point(112, 112);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 this.statusBarPanelSettled,
																						 this.statusBarPanelOnOffStatus});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(200, 22);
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
			// statusBarPanelOnOffStatus
			// 
			this.statusBarPanelOnOffStatus.Name = "statusBarPanelOnOffStatus";
			// 
			// labelStatus
			// 
			this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelStatus.Location = new System.Drawing.Point(8, 112);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(56, 21);
			this.labelStatus.TabIndex = 22;
			this.labelStatus.Text = "Status";
			this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonGetRotationSpeed
			// 
			this.buttonGetRotationSpeed.Enabled = false;
			this.buttonGetRotationSpeed.Location = new System.Drawing.Point(315, 16);
			this.buttonGetRotationSpeed.Name = "buttonGetRotationSpeed";
			this.buttonGetRotationSpeed.Size = new System.Drawing.Size(35, 23);
			this.buttonGetRotationSpeed.TabIndex = 1;
			this.buttonGetRotationSpeed.Text = "Get";
			this.buttonGetRotationSpeed.Click += new EventHandler(buttonGetRotationSpeed_Click);
			// 
			// labelRotationSpeed
			// 
			this.labelRotationSpeed.Location = new System.Drawing.Point(8, 16);
			this.labelRotationSpeed.Name = "labelRotationSpeed";
			this.labelRotationSpeed.Size = new System.Drawing.Size(82, 21);
			this.labelRotationSpeed.TabIndex = 16;
			this.labelRotationSpeed.Text = "Rotation speed";
			this.labelRotationSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonSetRotationSpeed
			// 
			this.buttonSetRotationSpeed.Enabled = false;
			this.buttonSetRotationSpeed.Location = new System.Drawing.Point(350, 16);
			this.buttonSetRotationSpeed.Name = "buttonSetRotationSpeed";
			this.buttonSetRotationSpeed.Size = new System.Drawing.Size(34, 23);
			this.buttonSetRotationSpeed.TabIndex = 1;
			this.buttonSetRotationSpeed.Text = "Set";
			this.buttonSetRotationSpeed.Click += new EventHandler(buttonSetRotationSpeed_Click);
			// 
			// labelAdjust1
			// 
			this.labelAdjust1.Location = new System.Drawing.Point(239, 53);
			this.labelAdjust1.Name = "labelAdjust1";
			this.labelAdjust1.Size = new System.Drawing.Size(142, 21);
			this.labelAdjust1.TabIndex = 16;
			this.labelAdjust1.Text = "to camera exposure time of";
			this.labelAdjust1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonAdjust
			// 
			this.buttonAdjust.Enabled = false;
			this.buttonAdjust.Location = new System.Drawing.Point(112, 52);
			this.buttonAdjust.Name = "buttonAdjust";
			this.buttonAdjust.Size = new System.Drawing.Size(121, 23);
			this.buttonAdjust.TabIndex = 1;
			this.buttonAdjust.Text = "Adjust rotation speed";
			this.buttonAdjust.Click += new EventHandler(buttonAdjust_Click);
			// 
			// labelAdjust2
			// 
			this.labelAdjust2.Location = new System.Drawing.Point(447, 53);
			this.labelAdjust2.Name = "labelAdjust2";
			this.labelAdjust2.Size = new System.Drawing.Size(24, 21);
			this.labelAdjust2.TabIndex = 16;
			this.labelAdjust2.Text = "ms";
			this.labelAdjust2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonStopRotation
			// 
			this.buttonStopRotation.Enabled = false;
			this.buttonStopRotation.Location = new System.Drawing.Point(112, 79);
			this.buttonStopRotation.Name = "buttonStopRotation";
			this.buttonStopRotation.Size = new System.Drawing.Size(121, 23);
			this.buttonStopRotation.TabIndex = 1;
			this.buttonStopRotation.Text = "Stop rotation";
			this.buttonStopRotation.Click += new EventHandler(buttonStopRotation_Click);
			// 
			// numericUpDownExposureTime
			// 
			this.numericUpDownExposureTime.DecimalPlaces = 2;
			this.numericUpDownExposureTime.Enabled = false;
			this.numericUpDownExposureTime.Location = new System.Drawing.Point(387, 55);
			this.numericUpDownExposureTime.Maximum = new decimal(new int[] {
																			   1000,
																			   0,
																			   0,
																			   0});
			this.numericUpDownExposureTime.Minimum = new decimal(new int[] {
																			   5,
																			   0,
																			   0,
																			   65536});
			this.numericUpDownExposureTime.Name = "numericUpDownExposureTime";
			this.numericUpDownExposureTime.Size = new System.Drawing.Size(58, 20);
			this.numericUpDownExposureTime.TabIndex = 95;
			this.numericUpDownExposureTime.Value = new decimal(new int[] {
																			 10,
																			 0,
																			 0,
																			 0});
			// 
			// CSUSpinningDiskControl
			// 
			this.Name = "CSUSpinningDiskControl";
			this.Size = new System.Drawing.Size(872, 152);
			this.m_MainGroupBox.ResumeLayout(false);
			this.m_MainGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSettled)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelOnOffStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownExposureTime)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Protected Methods

		// @cmember Assigns a value to a MTB object and attachs an event handler
		public override void SetMTBComponent(IMTBComponent spinningDisc, Image captionImage)
		{
			base.SetMTBComponent(spinningDisc, captionImage);
			// Throws InvalidCastException if the component is not a spinning disk, after the base
			// class has already stored it.
			m_CSUSpinningDisk = (IMTBCSUSpinningDisk)spinningDisc;

			Text = m_CSUSpinningDisk.Name;
			// Actors can only be set, a manual unit can only be read, and a motorized unit gets
			// every control. Any other motorization value leaves the designer's disabled state.
			switch (m_CSUSpinningDisk.Motorization)
			{
				case MTBMotorization.Actors:
					buttonSetRotationSpeed.Enabled = true;
					textBoxDesiredRotationSpeed.Enabled = true;
					floatTrackBar.Enabled = true;
					break;
				case MTBMotorization.MTBMotorizationManual:
					buttonGetRotationSpeed.Enabled = true;
					break;
				case MTBMotorization.MTBMotorizationMotorized:
					buttonSetRotationSpeed.Enabled = true;
					textBoxDesiredRotationSpeed.Enabled = true;
					floatTrackBar.Enabled = true;
					buttonGetRotationSpeed.Enabled = true;
					buttonAdjust.Enabled = true;
					buttonStopRotation.Enabled = true;
					numericUpDownExposureTime.Enabled = true;
					m_StressControl.Enabled = true;
					break;
			}
			int i;
			for(i = 0; i < m_CSUSpinningDisk.GetPositionUnitCount(); ++i)
			{
				comboBoxUnits.Items.Add(m_CSUSpinningDisk.GetPositionUnit(i));
			}
			// Raises SelectedIndexChanged, which sets m_CurrentUnit and the trackbar range before
			// any device event can arrive. A device reporting zero units makes this assignment
			// throw.
			comboBoxUnits.SelectedIndex = 0;
			m_MonitorLockControl.SetComponent(m_CSUSpinningDisk, m_Parent.ID, false, m_CSUSpinningDisk.Motorization);
			MTBOnOff onOff = m_CSUSpinningDisk.GetDiskRotationOnOff();
			statusBar.Panels[(int)StatusBarEnum.OnOffStatus].Text = 
				(onOff == MTBOnOff.MTBOnOffOn)?"Disc rotating":"Disc stopped";
			if(m_CSUSpinningDisk.Motorization == MTBMotorization.MTBMotorizationMotorized)
			{
				// Stop is offered only while the disc is already rotating.
				// OnMTBDiskRotationOnOffChangedEvent keeps this in step afterwards.
				buttonStopRotation.Enabled = (onOff == MTBOnOff.MTBOnOffOn);
			}
			// A sink that could not be created leaves the panel without events.
			if (m_CSUSpinningDiskEvents == null)
				return;
			// The client ID is assigned before Advise so the sinks are tagged with this form's ID
			// when they connect.
			m_ContinualEvents.ClientID = m_Parent.ID;
			m_CSUSpinningDiskEvents.ClientID = m_Parent.ID;
			m_ContinualEvents.Advise(m_CSUSpinningDisk);
			m_CSUSpinningDiskEvents.Advise(m_CSUSpinningDisk);
			m_ContinualEvents.MTBPositionChangedEvent += 
				new MTBContinualPositionChangedHandler(OnMTBPositionChanged);
			m_ContinualEvents.MTBTargetPositionChangedEvent +=
				new MTBContinualTargetPositionChangedHandler(OnMTBTargetPositionChanged);
			m_ContinualEvents.MTBPositionSettledEvent +=
				new MTBContinualPositionSettledHandler(OnMTBPositionSettled);
			m_ContinualEvents.MTBHWLimitReachedEvent +=
				new MTBContinualHWLimitReachedHandler(OnMTBHWLimitReached);
			m_CSUSpinningDiskEvents.MTBDiskRotationOnOffChangedEvent += 
				new MTBCSUDiskRotationOnOffChangedHandler(OnMTBDiskRotationOnOffChangedEvent);
		}

		/// <summary>
		/// Builds the mode flags, then sends the position either with the parent's client ID when
		/// Locked is checked or without it. Example: Sync and Relative checked with allowRelative
		/// true gives Sync|Relative. With allowRelative false it gives Sync alone.
		/// </summary>
		private void SetRotationSpeed(double position, bool allowRelative)
		{
			// A manual unit only supports reading the speed, so no command is sent.
			if(m_CSUSpinningDisk.Motorization == MTBMotorization.MTBMotorizationManual)
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			MTBCmdSetModes cmdSetModes = MTBCmdSetModes.MTBCmdSetMode_None;
			if(m_CmdSetModeControl.SyncChecked)
			{
				cmdSetModes = MTBCmdSetModes.MTBCmdSetMode_Sync;
			}
			if(allowRelative && m_CmdSetModeControl.RelativeChecked)
			{
				cmdSetModes |= MTBCmdSetModes.MTBCmdSetMode_Relative;
			}
			try
			{
				if(m_CmdSetModeControl.LockedChecked)
					m_CSUSpinningDisk.SetPosition(m_Parent.ID, position, m_CurrentUnit, cmdSetModes);
				else
					m_CSUSpinningDisk.SetPosition(position, m_CurrentUnit, cmdSetModes);
			}
			catch(Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}

		/// <summary>
		/// The event table is keyed by unit name. A missing key unboxes null and throws, which is
		/// caught and shown instead of moving the trackbar.
		/// </summary>
		private void OnMTBPositionChanged(Hashtable positions)
		{
			MonitorEvent("PositionChanged", positions[m_CurrentUnit]);
			try
			{
				floatTrackBar.Value = (double)positions[m_CurrentUnit];
			}
			catch(Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}

		private void OnMTBTargetPositionChanged(Hashtable positions)
		{
			MonitorEvent("TargetPositionChanged", positions[m_CurrentUnit]);
			statusBar.Panels[(int)StatusBarEnum.Settled].Text = "Moving to " + positions[m_CurrentUnit].ToString();
		}

		/// <summary>
		/// Each settle shows the event icon, and a 500 ms one-shot timer later restores the ready
		/// icon. A settle during a pending countdown resets Interval, which restarts it. Example:
		/// settles at 0 ms and 300 ms bring the ready icon back at 800 ms.
		/// </summary>
		private void OnMTBPositionSettled(Hashtable positions)
		{
			MonitorEvent("PositionSettled", positions[m_CurrentUnit]);
			if(m_SettledTimer == null)
			{
				// Doesn't exist, so create it
				m_SettledTimer = new System.Timers.Timer(500);
				// Without this, Elapsed would run on a thread-pool thread and touch the status bar
				// off the UI thread.
				m_SettledTimer.SynchronizingObject = this;	// Elapsed runs on the UI thread
				// Hook up the Elapsed event for the timer.
				m_SettledTimer.Elapsed += new ElapsedEventHandler(OnSettledTimer);
				// AutoReset false fires Elapsed once per countdown, so OnSettledTimer runs one
				// time.
				m_SettledTimer.AutoReset = false;
				m_SettledTimer.Enabled = true;
			}
			if(m_SettledTimer.Enabled)
			{
				// Okay, start again
				m_SettledTimer.Interval = 500;
			}
			statusBar.Panels[(int)StatusBarEnum.Settled].Text = "Settled";
			statusBar.Panels[(int)StatusBarEnum.Settled].Icon = (Icon)m_IconResources.GetObject("eventIcon");
		}

		private void OnMTBHWLimitReached(bool state, MTBLimits limit)
		{
			MonitorEvent("HWLimitReached", state, limit);
		}

		private void OnMTBDiskRotationOnOffChangedEvent(MTBOnOff onOff)
		{
			MonitorEvent("DiskRotationOnOffChanged", onOff);
			statusBar.Panels[(int)StatusBarEnum.OnOffStatus].Text = 
				(onOff == MTBOnOff.MTBOnOffOn)?"Disc rotating":"Disc stopped";
			buttonStopRotation.Enabled = (onOff == MTBOnOff.MTBOnOffOn);
		}

		private void OnSettledTimer(object source, ElapsedEventArgs e)
		{
			statusBar.Panels[(int)StatusBarEnum.Settled].Icon = (Icon)m_IconResources.GetObject("readyIcon");
			// Clearing the field makes the next settle create a fresh timer rather than reuse this
			// one.
			m_SettledTimer = null;
		}

		private void buttonGetRotationSpeed_Click(object sender, System.EventArgs e)
		{
			// Reads in the unit chosen in the combo box, so the trackbar value and range agree.
			floatTrackBar.Value = m_CSUSpinningDisk.GetPosition(m_CurrentUnit);
		}

		private void comboBoxUnits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_CurrentUnit = comboBoxUnits.SelectedItem.ToString();
			double min = m_CSUSpinningDisk.GetMinPosition(m_CurrentUnit);
			double max = m_CSUSpinningDisk.GetMaxPosition(m_CurrentUnit);
			m_CSUSpinningDisk.MaxDeviation(m_CurrentUnit);
			m_CSUSpinningDisk.TypicalDeviation(m_CurrentUnit);
			// Range and ticks follow the selected unit. Example: min 0 and max 5000 give a tick
			// every 500.
			floatTrackBar.SetRange(min, max);
			floatTrackBar.TickFrequency = (max - min) / 10;
			// Snaps the trackbar to the device's present value in the new unit.
			floatTrackBar.Value = m_CSUSpinningDisk.GetPosition(m_CurrentUnit);
		}

		private void floatTrackBar_Scroll(object sender, EventArgs e)
		{
			// Trackbar values are absolute positions, so relative mode is never applied here.
			SetRotationSpeed(floatTrackBar.Value, false);
		}

		private void buttonSetRotationSpeed_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Parsed with the current culture. A parse failure or device error is shown as a
				// plain message, while SetRotationSpeed also shows device errors itself.
				double Position = double.Parse(textBoxDesiredRotationSpeed.Text);
				SetRotationSpeed(Position, true);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message);
			}
		}

		private void buttonAdjust_Click(object sender, EventArgs e)
		{
			// Unlike SetRotationSpeed, only the Sync flag is honoured here, and the exposure time
			// is passed as a double.
			MTBCmdSetModes cmdSetModes = MTBCmdSetModes.MTBCmdSetMode_None;
			if(m_CmdSetModeControl.SyncChecked)
			{
				cmdSetModes = MTBCmdSetModes.MTBCmdSetMode_Sync;
			}
			try
			{
				if(m_CmdSetModeControl.LockedChecked)
					m_CSUSpinningDisk.AdjustSpeedToExposureTime(m_Parent.ID, 
						(double)numericUpDownExposureTime.Value, cmdSetModes);
				else
					m_CSUSpinningDisk.AdjustSpeedToExposureTime(
						(double)numericUpDownExposureTime.Value, cmdSetModes);
			}
			catch(Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}

		private void buttonStopRotation_Click(object sender, EventArgs e)
		{
			// Builds Sync and Locked the same way as buttonAdjust_Click. The button is re-enabled
			// or disabled later by the on/off event, not here.
			MTBCmdSetModes cmdSetModes = MTBCmdSetModes.MTBCmdSetMode_None;
			if(m_CmdSetModeControl.SyncChecked)
			{
				cmdSetModes = MTBCmdSetModes.MTBCmdSetMode_Sync;
			}
			try
			{
				if(m_CmdSetModeControl.LockedChecked)
					m_CSUSpinningDisk.SetDiskRotationOff(m_Parent.ID, cmdSetModes);
				else
					m_CSUSpinningDisk.SetDiskRotationOff(cmdSetModes);
			}
			catch(Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}

		/// <summary>
		/// Runs on a stress thread and loops until aborted, sending random absolute positions in
		/// the first unit every 10 ms, always Sync and always with the parent's client ID. Example:
		/// min 1500, max 5000 and NextDouble 0.25 give 2375.
		/// </summary>
		protected override void StressFunc()
		{
			try
			{
				Random random = new Random((int)DateTime.Now.Ticks);
				string unit = m_CSUSpinningDisk.GetPositionUnit(0);
				double min = m_CSUSpinningDisk.GetMinPosition(unit);
				double max = m_CSUSpinningDisk.GetMaxPosition(unit);

				while(true)
				{
					double position = min + random.NextDouble() * (max - min);
					m_CSUSpinningDisk.SetPosition(m_Parent.ID, position, unit, MTBCmdSetModes.MTBCmdSetMode_Sync);
					System.Threading.Thread.Sleep(10);
				}
			}
			catch(System.Threading.ThreadAbortException)
			{
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Stress function failed", MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				// Any failure other than a thread abort ends the stress run after showing the
				// message. The abort itself is swallowed as the normal way to stop.
				m_StressControl.AbortStress();
			}
		}
		#endregion
	}
}
