/*
 * A WinForms panel that binds to one incubation sensor from the MTB API. It shows the sensor's
 * actual and target position in a unit the user picks, and it lets the user move a motorized
 * sensor. It also shows availability, channel on/off, CO2 saturation and circulator status and
 * error. SetMTBComponent must run first: it casts the component, fills the unit list (whose
 * selection handler sets m_CurrentUnit and the track bar range), collapses status panels that
 * don't apply, and advises an event sink for each interface the sensor implements. The sink
 * handlers then push values into the controls, and DisposeMTB unadvises the same sinks.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;


using ZENLELIO.MTB.Api;

namespace MTBTest
{
	/// <summary>
	/// Summary description for IncubationControl.
	/// </summary>
	public class IncubationControl : BaseControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		private Label labelPosition;
		private Button buttonGetPosition;
		private Label labelTargetPosition;
		private StatusBar statusBar;
		private Label labelStatus;
		private ComboBox comboBoxUnits;
		private Button buttonSetPosition;
		private TextBox textBoxDesiredPos;
		private TextBox textBoxTargetPos;
		private Button buttonGetTargetPos;
		private StatusBarPanel statusBarPanelSensorAvail;
		private CheckBox checkBoxChannelOn;
		private StatusBarPanel statusBarPanelCO2Saturation;

		/// <summary>
		/// Stays null until SetMTBComponent; DisposeMTB returns early while it is null, and every
		/// button and event handler dereferences it.
		/// </summary>
		private IMTBIncubationSensor m_IncubationSensor = null; 
		/// <summary>
		/// The continual and sensor sinks are always created in SetMTBComponent, the channel sinks
		/// only when the sensor implements the matching interface; any sink left null is skipped by
		/// DisposeMTB.
		/// </summary>
		private MTBContinualEventSink m_ContinualEvents;
	    private MTBIncubationSensorEventSink m_IncubationSensorEvents;
	    private MTBIncubationChannelEventSink m_IncubationChannelEvents;
	    private MTBIncubationCO2ChannelEventSink m_IncubationCO2ChannelEvents;
	    private MTBIncubationCirculatorChannelEventSink m_IncubationCirculatorChannelEvents;
	    private Panel panelGetSetControls;
		private FloatTrackBar floatTrackBar;
		/// <summary>
		/// Set by comboBoxUnits_SelectedIndexChanged; it is the unit argument of every get/set call
		/// and the key into the position hashtables the events deliver.
		/// </summary>
		private string m_CurrentUnit;
		private StatusBarPanel statusBarPanelCirculatorStatus;
		private StatusBarPanel statusBarPanelCirculatorError;
	    /// <summary>
	    /// Cached availability, refreshed by OnMTBSensorAvailableChanged; it enables the get/set
	    /// panel and decides whether initial position reads are made.
	    /// </summary>
	    private bool                       m_SensorIsAvailable;

		public IncubationControl(MTBTestForm parent)
			: base(parent)
		{
			InitializeComponent();

			m_IncubationSensor = null; 
		}

		public override void DisposeMTB()
		{
			// Each sink below is unadvised from the same sensor it was advised on, then its
			// handlers are removed.
			base.DisposeMTB ();

			if (null == m_IncubationSensor)
				return;

			if (null != m_ContinualEvents) {
				m_ContinualEvents.Unadvise (m_IncubationSensor);
				m_ContinualEvents.MTBPositionChangedEvent -= OnMTBPositionChanged;
				m_ContinualEvents.MTBTargetPositionChangedEvent -= OnMTBTargetPositionChanged;
				m_ContinualEvents.MTBPositionSettledEvent -= OnMTBPositionSettled;
			}

			if( null != m_IncubationSensorEvents)
	        {
				m_IncubationSensorEvents.Unadvise(m_IncubationSensor);
				m_IncubationSensorEvents.MTBSensorAvailableChangedEvent   -= OnMTBSensorAvailableChanged;
			}

			if( null != m_IncubationChannelEvents)
	        {
				m_IncubationChannelEvents.Unadvise(m_IncubationSensor);
				m_IncubationChannelEvents.MTBOnOffChangedEvent            -= OnMTBOnOffChanged;
				m_IncubationChannelEvents.MTBNameChangedEvent             -= OnMTBNameChanged;
			}

			if( null != m_IncubationCO2ChannelEvents)
	        {
				m_IncubationCO2ChannelEvents.Unadvise(m_IncubationSensor);
				m_IncubationCO2ChannelEvents.MTBSaturationChangedEvent    -= OnMTBSaturationChanged;
			}
			if( null != m_IncubationCirculatorChannelEvents)
	        {
				m_IncubationCirculatorChannelEvents.Unadvise(m_IncubationSensor);
				m_IncubationCirculatorChannelEvents.MTBStatusChangedEvent -= OnMTBStatusChangedEvent;
				m_IncubationCirculatorChannelEvents.MTBErrorChangedEvent -= OnMTBErrorChangedEvent;
			}

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only designer components are released here; the MTB sinks are released in
			// DisposeMTB.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			this.textBoxDesiredPos = new TextBox();
			this.floatTrackBar = new FloatTrackBar();
			this.comboBoxUnits = new ComboBox();
			this.statusBar = new StatusBar();
			this.statusBarPanelSensorAvail = new StatusBarPanel();
			this.statusBarPanelCO2Saturation = new StatusBarPanel();
			this.statusBarPanelCirculatorStatus = new StatusBarPanel();
			this.statusBarPanelCirculatorError = new StatusBarPanel();
			this.labelStatus = new Label();
			this.buttonGetPosition = new Button();
			this.labelPosition = new Label();
			this.labelTargetPosition = new Label();
			this.buttonSetPosition = new Button();
			this.textBoxTargetPos = new TextBox();
			this.buttonGetTargetPos = new Button();
			this.checkBoxChannelOn = new CheckBox();
			this.panelGetSetControls = new Panel();
			this.m_MainGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSensorAvail)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCO2Saturation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCirculatorStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCirculatorError)).BeginInit();
			this.panelGetSetControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_MainGroupBox
			// 
			this.m_MainGroupBox.Controls.Add(this.statusBar);
			this.m_MainGroupBox.Controls.Add(this.labelStatus);
			this.m_MainGroupBox.Controls.Add(this.panelGetSetControls);
			this.m_MainGroupBox.Controls.SetChildIndex(this.panelGetSetControls, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelStatus, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.statusBar, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_MonitorLockControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CmdSetModeControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_StressControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CheckBoxEnableEventLogging, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CaptionPicture, 0);
			// 
			// m_StressControl
			// 
			this.m_StressControl.TabIndex = 25;
			// 
			// m_CmdSetModeControl
			// 
			this.m_CmdSetModeControl.TabIndex = 23;
			// 
			// textBoxDesiredPos
			// 
			this.textBoxDesiredPos.Enabled = false;
			this.textBoxDesiredPos.Location = new System.Drawing.Point(386, 4);
			this.textBoxDesiredPos.Name = "textBoxDesiredPos";
			this.textBoxDesiredPos.Size = new System.Drawing.Size(56, 20);
			this.textBoxDesiredPos.TabIndex = 24;
			// 
			// floatTrackBar
			// 
			this.floatTrackBar.Enabled = false;
			this.floatTrackBar.LargeChange = 5;
			this.floatTrackBar.Location = new System.Drawing.Point(94, -1);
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
			// comboBoxUnits
			// 
			this.comboBoxUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUnits.Location = new System.Drawing.Point(450, 3);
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
            this.statusBarPanelSensorAvail,
            this.statusBarPanelCO2Saturation,
            this.statusBarPanelCirculatorStatus,
            this.statusBarPanelCirculatorError});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(440, 22);
			this.statusBar.SizingGrip = false;
			this.statusBar.TabIndex = 6;
			this.statusBar.Text = "statusBar";
			// 
			// statusBarPanelSensorAvail
			// 
			this.statusBarPanelSensorAvail.MinWidth = 0;
			this.statusBarPanelSensorAvail.Name = "statusBarPanelSensorAvail";
			this.statusBarPanelSensorAvail.Text = "Sensor: Not Available";
			this.statusBarPanelSensorAvail.Width = 110;
			// 
			// statusBarPanelCO2Saturation
			// 
			this.statusBarPanelCO2Saturation.MinWidth = 0;
			this.statusBarPanelCO2Saturation.Name = "statusBarPanelCO2Saturation";
			this.statusBarPanelCO2Saturation.Text = "CO2 Saturation: No";
			this.statusBarPanelCO2Saturation.Width = 110;
            // 
            // statusBarPanelCirculatorStatus
            // 
			this.statusBarPanelCirculatorStatus.MinWidth = 0;
            this.statusBarPanelCirculatorStatus.Name = "statusBarPanelCirculatorStatus";
            this.statusBarPanelCirculatorStatus.Text = "Status:";
            this.statusBarPanelCirculatorStatus.ToolTipText = "The current status.";
            this.statusBarPanelCirculatorStatus.Width = 110;
            // 
            // statusBarPanelCirculatorError
            // 
			this.statusBarPanelCirculatorError.MinWidth = 0;
            this.statusBarPanelCirculatorError.Name = "statusBarPanelCirculatorError";
            this.statusBarPanelCirculatorError.Text = "Error:";
            this.statusBarPanelCirculatorError.ToolTipText = "The last error.";
            this.statusBarPanelCirculatorError.Width = 110;
			// 
			// labelStatus
			// 
			this.labelStatus.Location = new System.Drawing.Point(8, 80);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(93, 21);
			this.labelStatus.TabIndex = 22;
			this.labelStatus.Text = "Status";
			this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonGetPosition
			// 
			this.buttonGetPosition.Location = new System.Drawing.Point(314, 3);
			this.buttonGetPosition.Name = "buttonGetPosition";
			this.buttonGetPosition.Size = new System.Drawing.Size(35, 23);
			this.buttonGetPosition.TabIndex = 1;
			this.buttonGetPosition.Text = "Get";
			this.buttonGetPosition.Click += new System.EventHandler(this.buttonGetPosition_Click);
			// 
			// labelPosition
			// 
			this.labelPosition.Location = new System.Drawing.Point(6, 3);
			this.labelPosition.Name = "labelPosition";
			this.labelPosition.Size = new System.Drawing.Size(93, 21);
			this.labelPosition.TabIndex = 16;
			this.labelPosition.Text = "Actual Position";
			this.labelPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelTargetPosition
			// 
			this.labelTargetPosition.Location = new System.Drawing.Point(6, 35);
			this.labelTargetPosition.Name = "labelTargetPosition";
			this.labelTargetPosition.Size = new System.Drawing.Size(93, 21);
			this.labelTargetPosition.TabIndex = 16;
			this.labelTargetPosition.Text = "Target Position";
			this.labelTargetPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonSetPosition
			// 
			this.buttonSetPosition.Enabled = false;
			this.buttonSetPosition.Location = new System.Drawing.Point(349, 3);
			this.buttonSetPosition.Name = "buttonSetPosition";
			this.buttonSetPosition.Size = new System.Drawing.Size(35, 23);
			this.buttonSetPosition.TabIndex = 1;
			this.buttonSetPosition.Text = "Set";
			this.buttonSetPosition.Click += new System.EventHandler(this.buttonSetPosition_Click);
			// 
			// textBoxTargetPos
			// 
			this.textBoxTargetPos.Enabled = false;
			this.textBoxTargetPos.Location = new System.Drawing.Point(110, 35);
			this.textBoxTargetPos.Name = "textBoxTargetPos";
			this.textBoxTargetPos.Size = new System.Drawing.Size(56, 20);
			this.textBoxTargetPos.TabIndex = 24;
			// 
			// buttonGetTargetPos
			// 
			this.buttonGetTargetPos.Enabled = false;
			this.buttonGetTargetPos.Location = new System.Drawing.Point(172, 34);
			this.buttonGetTargetPos.Name = "buttonGetTargetPos";
			this.buttonGetTargetPos.Size = new System.Drawing.Size(32, 23);
			this.buttonGetTargetPos.TabIndex = 1;
			this.buttonGetTargetPos.Text = "Get";
			this.buttonGetTargetPos.Click += new System.EventHandler(this.buttonGetTargetPos_Click);
			// 
			// checkBoxChannelOn
			// 
			this.checkBoxChannelOn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxChannelOn.Location = new System.Drawing.Point(271, 36);
			this.checkBoxChannelOn.Name = "checkBoxChannelOn";
			this.checkBoxChannelOn.Size = new System.Drawing.Size(109, 21);
			this.checkBoxChannelOn.TabIndex = 95;
			this.checkBoxChannelOn.Text = "Channel On";
			this.checkBoxChannelOn.Visible = false;
			this.checkBoxChannelOn.Click += new System.EventHandler(this.checkBoxOn_Click);
			// 
			// panelGetSetControls
			// 
			this.panelGetSetControls.Controls.Add(this.checkBoxChannelOn);
			this.panelGetSetControls.Controls.Add(this.textBoxDesiredPos);
			this.panelGetSetControls.Controls.Add(this.floatTrackBar);
			this.panelGetSetControls.Controls.Add(this.textBoxTargetPos);
			this.panelGetSetControls.Controls.Add(this.comboBoxUnits);
			this.panelGetSetControls.Controls.Add(this.buttonGetPosition);
			this.panelGetSetControls.Controls.Add(this.labelPosition);
			this.panelGetSetControls.Controls.Add(this.labelTargetPosition);
			this.panelGetSetControls.Controls.Add(this.buttonSetPosition);
			this.panelGetSetControls.Controls.Add(this.buttonGetTargetPos);
			this.panelGetSetControls.Location = new System.Drawing.Point(1, 13);
			this.panelGetSetControls.Name = "panelGetSetControls";
			this.panelGetSetControls.Size = new System.Drawing.Size(521, 57);
			this.panelGetSetControls.TabIndex = 96;
			// 
			// IncubationControl
			// 
			this.Name = "IncubationControl";
			this.m_MainGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSensorAvail)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCO2Saturation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCirculatorStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCirculatorError)).EndInit();
			this.panelGetSetControls.ResumeLayout(false);
			this.panelGetSetControls.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		public override void SetMTBComponent(IMTBComponent sensor, Image captionImage)
		{
			base.SetMTBComponent( sensor, captionImage);

			m_IncubationSensor = (IMTBIncubationSensor) sensor;
			// Availability must be cached before the unit list is filled, because setting
			// SelectedIndex at the end of that loop runs comboBoxUnits_SelectedIndexChanged, which
			// reads this flag.
			m_SensorIsAvailable = m_IncubationSensor.SensorIsAvailable;
			this.Text = ((IMTBIdent)m_IncubationSensor).Name;

			IMTBComponent mtbComponent =  (IMTBComponent) m_IncubationSensor;
			MTBMotorization motorization = mtbComponent.Motorization;
			// Only the Motorized mode enables the set controls; any other mode leaves them
			// disabled as the designer created them.
			if( MTBMotorization.MTBMotorizationMotorized == motorization )
			{
				this.buttonSetPosition.Enabled = true;
				this.textBoxDesiredPos.Enabled = true;
				this.buttonGetTargetPos.Enabled = true;
				this.textBoxTargetPos.Enabled = true;
				this.floatTrackBar.Enabled	= true;
			}

			for( int i = 0; i < m_IncubationSensor.GetPositionUnitCount(); i++)
			{
				comboBoxUnits.Items.Add( m_IncubationSensor.GetPositionUnit( i));
			}
			// Raises SelectedIndexChanged, which sets m_CurrentUnit and the track bar range; with
			// zero units this assignment throws.
			comboBoxUnits.SelectedIndex = 0;

			m_MonitorLockControl.SetComponent(m_IncubationSensor, m_Parent.ID, false, motorization);

			statusBarPanelSensorAvail.Text = m_SensorIsAvailable ? "Sensor: Available" : "Sensor: Not Available";
            if (m_IncubationSensor is IMTBIncubationChannel)
            {
			    checkBoxChannelOn.Visible = true;
			    if (m_SensorIsAvailable)
			    {
			    	// The on/off state is read only while the sensor is available.
			    	checkBoxChannelOn.Checked = (((IMTBIncubationChannel)m_IncubationSensor).GetOnOff() == MTBOnOff.MTBOnOffOn);
			    }
			}
            if( m_IncubationSensor is IMTBIncubationCO2Channel)
            {
			    // There is no default case, so any other saturation value keeps the designer text.
			    switch(((IMTBIncubationCO2Channel)m_IncubationSensor).Saturation)
			    {
				    case MTBSaturationType.MTBSaturationTypeHigh:
					    statusBarPanelCO2Saturation.Text = "CO2 Saturation: High";
					    break;
				    case MTBSaturationType.MTBSaturationTypeLow:
					    statusBarPanelCO2Saturation.Text = "CO2 Saturation: Low";
					    break;
				    case MTBSaturationType.MTBSaturationTypeNone:
					    statusBarPanelCO2Saturation.Text = "CO2 Saturation: None";
					    break;
			    }
            }
            else
            {
            	// The bar shrinks by the panel width before that width is zeroed; reversed, it
            	// would subtract 0. Example: 440 becomes 330.
            	statusBar.Width -= statusBarPanelCO2Saturation.Width;
				statusBarPanelCO2Saturation.Width = 0;
			}
            if( m_IncubationSensor is IMTBIncubationCirculatorChannel)
            {
			    String text = String.Format("Status: {0}",((IMTBIncubationCirculatorChannel)m_IncubationSensor).Status );
			    statusBarPanelCirculatorStatus.Text      = text;
			    statusBarPanelCirculatorStatus.ToolTipText = text;

			    text = String.Format("Error: {0}",  ((IMTBIncubationCirculatorChannel)m_IncubationSensor).Error );
			    statusBarPanelCirculatorError.Text = text;
			    statusBarPanelCirculatorError.ToolTipText = text;
            }
            else
            {
            	// Both circulator panels collapse together: 440 becomes 220, or 110 when the CO2
            	// panel was also removed.
            	statusBar.Width -= statusBarPanelCirculatorStatus.Width + statusBarPanelCirculatorError.Width;
				statusBarPanelCirculatorStatus.Width = 0;
			    statusBarPanelCirculatorError.Width = 0;
			}

			panelGetSetControls.Enabled = m_SensorIsAvailable;
			
			// A failure here shows the error, and any sink not yet created stays null, which
			// DisposeMTB tolerates.
			try
			{
				m_ContinualEvents = new MTBContinualEventSink();
				m_ContinualEvents.ClientID = m_Parent.ID;
				// Advise runs before the handlers are attached.
				m_ContinualEvents.Advise( m_IncubationSensor);
				m_ContinualEvents.MTBPositionChangedEvent += OnMTBPositionChanged;
				m_ContinualEvents.MTBTargetPositionChangedEvent += OnMTBTargetPositionChanged;
				m_ContinualEvents.MTBPositionSettledEvent +=new MTBContinualPositionSettledHandler(OnMTBPositionSettled);

				m_IncubationSensorEvents = new MTBIncubationSensorEventSink();
		        m_IncubationSensorEvents.ClientID = m_Parent.ID;
		        m_IncubationSensorEvents.Advise(m_IncubationSensor);
	            m_IncubationSensorEvents.MTBSensorAvailableChangedEvent += new MTBIncubationSensorAvailableChangedHandler(OnMTBSensorAvailableChanged);

	            if( m_IncubationSensor is IMTBIncubationChannel)
	            {
				    m_IncubationChannelEvents = new MTBIncubationChannelEventSink();
				    m_IncubationChannelEvents.ClientID = m_Parent.ID;
				    m_IncubationChannelEvents.Advise( (IMTBIncubationChannel) m_IncubationSensor);
				    m_IncubationChannelEvents.MTBOnOffChangedEvent += new MTBIncubationChannelOnOffChangedHandler(OnMTBOnOffChanged);
				    m_IncubationChannelEvents.MTBNameChangedEvent += new MTBIncubationChannelNameChangedHandler(OnMTBNameChanged);
				}
	            if( m_IncubationSensor is IMTBIncubationCO2Channel)
	            {
			   	    m_IncubationCO2ChannelEvents = new MTBIncubationCO2ChannelEventSink();
		            m_IncubationCO2ChannelEvents.ClientID = m_Parent.ID;
		            m_IncubationCO2ChannelEvents.Advise((IMTBIncubationCO2Channel)m_IncubationSensor);
		            m_IncubationCO2ChannelEvents.MTBSaturationChangedEvent += new MTBIncubationCO2SaturationChangedHandler(OnMTBSaturationChanged);	            	
			   	}
	            if( m_IncubationSensor is IMTBIncubationCirculatorChannel)
	            {
				    m_IncubationCirculatorChannelEvents = new MTBIncubationCirculatorChannelEventSink();
		            m_IncubationCirculatorChannelEvents.ClientID = m_Parent.ID;
		            m_IncubationCirculatorChannelEvents.Advise((IMTBIncubationCirculatorChannel)m_IncubationSensor);
		            m_IncubationCirculatorChannelEvents.MTBStatusChangedEvent += new MTBIncubationCirculatorStatusChangedHandler(OnMTBStatusChangedEvent);
		            m_IncubationCirculatorChannelEvents.MTBErrorChangedEvent += new MTBIncubationCirculatorErrorChangedHandler(OnMTBErrorChangedEvent);
		        }
			}
  	        catch (System.Exception ex)
			{
				ErrorMessageBox.Show( ex);
			}
		}

		/// <summary>
		/// Builds the command mode from the mode control. Example: Sync and Relative both checked
		/// with allowRelative gives Sync|Relative; Relative alone gives Relative; allowRelative
		/// false drops Relative. A manual sensor returns before any command is sent.
		/// </summary>
		private void SetPosition( double position, bool allowRelative)
		{
			IMTBComponent mtbComponent =  (IMTBComponent) m_IncubationSensor;
			MTBMotorization motorization = mtbComponent.Motorization;
			if( MTBMotorization.MTBMotorizationManual == motorization)
				return;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			MTBCmdSetModes mode = MTBCmdSetModes.MTBCmdSetMode_None;
			if( m_CmdSetModeControl.SyncChecked)
				mode = MTBCmdSetModes.MTBCmdSetMode_Sync;
			if( allowRelative && m_CmdSetModeControl.RelativeChecked)
				mode |= MTBCmdSetModes.MTBCmdSetMode_Relative;

			try
			{
				// Locked mode passes the parent's client ID with the command.
				if( m_CmdSetModeControl.LockedChecked)
					m_IncubationSensor.SetPosition( m_Parent.ID, position, m_CurrentUnit, mode);
				else
					m_IncubationSensor.SetPosition( position, m_CurrentUnit, mode);
			}
			catch (System.Exception ex)
			{
				ErrorMessageBox.Show( ex);
			}
		}

		private void OnMTBPositionSettled(Hashtable positions)
		{
			// The event carries one position per unit name; only the value for the selected unit
			// is logged.
			MonitorEvent("PositionSettled", positions[m_CurrentUnit]);
		}

		private void OnMTBPositionChanged(Hashtable positions)
		{
			MonitorEvent("PositionChanged", positions[m_CurrentUnit]);
			try
			{
				// The unboxing cast throws if the entry is missing or not a double; the error is
				// shown rather than propagated.
				this.floatTrackBar.Value = (double)positions[m_CurrentUnit];
			}
			catch(System.Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}

		private void OnMTBTargetPositionChanged(Hashtable positions)
		{
			MonitorEvent("TargetPositionChanged", positions[m_CurrentUnit]);
			// Assumes the hashtable holds an entry for the selected unit.
			this.textBoxTargetPos.Text = positions[m_CurrentUnit].ToString();
		}

		private void OnMTBOnOffChanged( MTBOnOff on)
		{
			MonitorEvent("OnOffChanged", on);
			// Setting Checked in code does not raise Click, so this update does not send a
			// SetOnOff back to the device.
			checkBoxChannelOn.Checked = (on==MTBOnOff.MTBOnOffOn);
		}

		private void OnMTBNameChanged( string name)
		{
			// Only the caption changes; this event is not logged.
			this.Text = name;
		}

		private void OnMTBSaturationChanged( MTBSaturationType saturationType)
		{
			MonitorEvent("SaturationChanged", saturationType);
			switch(saturationType)
			{
				case  MTBSaturationType.MTBSaturationTypeHigh:
					statusBarPanelCO2Saturation.Text = "CO2 Saturation: High";
					break;
				case  MTBSaturationType.MTBSaturationTypeLow:
					statusBarPanelCO2Saturation.Text = "CO2 Saturation: Low";
					break;
				case  MTBSaturationType.MTBSaturationTypeNone:
					statusBarPanelCO2Saturation.Text = "CO2 Saturation: None";
					break;
				// Unknown values leave the previous text in place.
				default:
					break;
			}
		}
		
        private void OnMTBSensorAvailableChanged( bool available)
        {
            MonitorEvent("AvailableChanged", available);
            m_SensorIsAvailable = available;
            // Only enables or disables the panel; positions are not re-read when the sensor
            // becomes available.
            panelGetSetControls.Enabled = available;
            statusBarPanelSensorAvail.Text = m_SensorIsAvailable ? "Sensor: Available" : "Sensor: Not Available";
        }

		private void OnMTBStatusChangedEvent(string status)
		{
			MonitorEvent("StatusChanged", status);
			String text = String.Format("Status: {0}", status );
			statusBarPanelCirculatorStatus.Text      = text;
			statusBarPanelCirculatorStatus.ToolTipText = text;
		}

		private void OnMTBErrorChangedEvent(string error)
		{
			MonitorEvent("ErrorChanged", error);
			String text = String.Format("Error: {0}", error );
			statusBarPanelCirculatorError.Text      = text;
			statusBarPanelCirculatorError.ToolTipText = text;
		}

		private void buttonGetPosition_Click(object sender, System.EventArgs e)
		{
			// Reads the position in the selected unit directly, not through an event.
			this.floatTrackBar.Value = m_IncubationSensor.GetPosition(m_CurrentUnit);
		}

		private void checkBoxOn_Click(object sender, System.EventArgs e)
		{
			// Only Sync can be set here; on/off has no relative mode.
			MTBCmdSetModes mode = MTBCmdSetModes.MTBCmdSetMode_None;
			if( m_CmdSetModeControl.SyncChecked)
				mode = MTBCmdSetModes.MTBCmdSetMode_Sync;

			try
			{
				// Click fires after the check box toggles, so Checked already holds the state the
				// user asked for.
				if( m_CmdSetModeControl.LockedChecked)
					((IMTBIncubationChannel)m_IncubationSensor).SetOnOff(m_Parent.ID, checkBoxChannelOn.Checked ? MTBOnOff.MTBOnOffOn : MTBOnOff.MTBOnOffOff, mode);
				else
					((IMTBIncubationChannel)m_IncubationSensor).SetOnOff(checkBoxChannelOn.Checked ? MTBOnOff.MTBOnOffOn : MTBOnOff.MTBOnOffOff, mode );
			}
			catch (System.Exception ex)
			{
				ErrorMessageBox.Show( ex);
			}
		}

		private void comboBoxUnits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the unit re-ranges the track bar and, when the sensor is available,
			// refreshes both position readouts in that unit.
			m_CurrentUnit = comboBoxUnits.SelectedItem.ToString();
			double min = m_IncubationSensor.GetMinPosition( m_CurrentUnit);
			double max = m_IncubationSensor.GetMaxPosition( m_CurrentUnit);
			m_IncubationSensor.MaxDeviation( m_CurrentUnit);
			m_IncubationSensor.TypicalDeviation( m_CurrentUnit);

			this.floatTrackBar.SetRange( min, max);
			// Ten ticks across the range, for example min 0 and max 50 give a tick every 5.
			this.floatTrackBar.TickFrequency = (max-min)/10;
			if( m_SensorIsAvailable)
			{
				this.floatTrackBar.Value = m_IncubationSensor.GetPosition( m_CurrentUnit);
				this.textBoxTargetPos.Text = m_IncubationSensor.GetTargetPosition( m_CurrentUnit).ToString();
			}
		}

		private void floatTrackBar_Scroll(object sender, System.EventArgs e)
		{
			// The track bar value is absolute, so relative mode is never applied here.
			SetPosition( floatTrackBar.Value, false);
		}


		private void buttonSetPosition_Click(object sender, System.EventArgs e)
		{
			try
			{
				// double.Parse uses the current culture; a parse error is shown by its message,
				// while device errors are caught inside SetPosition.
				SetPosition( double.Parse(textBoxDesiredPos.Text), true);
			}
			catch(System.Exception ex)
			{
				MessageBox.Show( this, ex.Message);
			}
		}

		private void buttonGetTargetPos_Click(object sender, System.EventArgs e)
		{
			// Reads the target position in the selected unit.
			this.textBoxTargetPos.Text = m_IncubationSensor.GetTargetPosition( m_CurrentUnit).ToString();
		}
	}
}
