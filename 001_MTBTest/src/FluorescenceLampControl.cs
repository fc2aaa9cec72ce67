/*
 * Drives one fluorescence lamp from a WinForms panel. SetMTBComponent casts the component and
 * fills the unit list. It then reads the level, both level positions, the warm-up state and the
 * lamp hours, enables controls by motorization, and subscribes to a continual and a lamp event
 * sink. User actions go through SetPosition, SetLevelPosition or SetLevel, which share the sync
 * and lock flag handling and do nothing for manual lamps. Device events come back into handlers
 * that look up each position hashtable by m_CurrentUnit, so a unit must be selected before events
 * arrive; DisposeMTB removes the subscriptions, and StressFunc moves the lamp at random on a
 * separate thread.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;

using ZENLELIO.MTB.Api;

namespace MTBTest
{
/// <summary>
/// UI to a MTB fluorescence lamp.
/// </summary>
public class FluorescenceLampControl : BaseControl
{
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private Container components = null;
    private Label labelPosition;
    private Button buttonGetPosition;
    private StatusBar statusBar;
    private StatusBarPanel statusBarPanelSettled;
    private Label labelStatus;
    private ComboBox comboBoxUnits;
    /// <summary>
    /// Stays null until SetMTBComponent runs; DisposeMTB checks for null to tell whether anything
    /// was attached.
    /// </summary>
    private IMTBFluorescenceLamp m_Lamp;
    /// <summary>
    /// Delivers position, target and settled events; the handlers read its hashtables by the
    /// current unit string.
    /// </summary>
    private MTBContinualEventSink m_ContinualEvents;
    /// <summary>
    /// Delivers level, level position and warm-up events.
    /// </summary>
    private MTBFluorescenceLampEventSink m_LampEvents;
    /// <summary>
    /// Mirrors the last level reported by the device or read during SetMTBComponent.
    /// </summary>
    private int m_CurrentLevel;
    private FloatTrackBar floatTrackBar;
    private Button buttonSetPosition;
    private TextBox textBoxDesiredPos;
    /// <summary>
    /// Key into every position hashtable and unit argument for every lamp call;
    /// comboBoxUnits_SelectedIndexChanged sets it.
    /// </summary>
    private string m_CurrentUnit;
    private Label labelLevel;
    private RadioButton radioButtonLevel1;
    private RadioButton radioButtonLevel2;
    private TextBox textBoxCurrentPosLevel1;
    private Button buttonGetPosLevel1;
    private Button buttonSetPosLevel1;
    private TextBox textBoxDesiredPosLevel1;
    private TextBox textBoxDesiredPosLevel2;
    private Button buttonSetPosLevel2;
    private Button buttonGetPosLevel2;
    private TextBox textBoxCurrentPosLevel2;
    private StatusBarPanel statusBarPanelReady;
    private Label labelHours;
    private Button buttonOperatingHours;
    private TextBox textBoxOperatingHours;
    private Label labelOperatingHours;
    /// <summary>
    /// Created on the first settled event and set back to null when it fires, so at most one
    /// countdown is pending.
    /// </summary>
    private System.Timers.Timer m_SettledTimer;

	/// <summary>
	/// Values index statusBar.Panels in the order AddRange added them: Settled is 0 and Ready is 1.
	/// </summary>
	protected enum StatusBarEnum {Settled, Ready}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="parent">Parent Window</param>
	public FluorescenceLampControl(MTBTestForm parent) : base(parent)
	{
		InitializeComponent();

        // The sinks are created without a lamp; they are bound to one later in SetMTBComponent.
        m_Lamp = null;
        // If creating either sink throws, the error is shown and the failed sink stays null.
        // SetMTBComponent then skips event registration.
        try
        {
            m_ContinualEvents = new MTBContinualEventSink();
            m_LampEvents = new MTBFluorescenceLampEventSink();
        }
        catch (System.Exception ex)
        {
            ErrorMessageBox.Show(ex);
        }
	}

	/// <summary>
	/// Disconnect all MTB event sinks.
	/// </summary>
	public override void DisposeMTB()
	{
		// Both guards cover a panel that never attached to a lamp, or whose continual sink could
		// not be created.
		base.DisposeMTB();
		if (m_ContinualEvents == null)
		{
			return;
		}
		if (m_Lamp == null)
		{
			return;
		}
        // Handlers are removed with new delegate instances, which works because delegate equality
        // compares target and method.
        m_ContinualEvents.Unadvise(m_Lamp);
        m_LampEvents.Unadvise(m_Lamp);
		m_ContinualEvents.MTBPositionChangedEvent -= new MTBContinualPositionChangedHandler(this.OnMTBPositionChanged);
		m_ContinualEvents.MTBTargetPositionChangedEvent -= new MTBContinualTargetPositionChangedHandler(this.OnMTBTargetPositionChanged);
		m_ContinualEvents.MTBPositionSettledEvent -= new MTBContinualPositionSettledHandler(this.OnMTBPositionSettled);
        m_LampEvents.MTBLevelChangedEvent -= new MTBFluorescenceLampLevelChangedHandler(this.OnMTBLevelChanged);
        m_LampEvents.MTBLevelPositionChangedEvent -= new MTBFluorescenceLampLevelPositionChangedHandler(this.OnMTBLevelPosChanged);
        m_LampEvents.MTBWarmingUpChangedEvent -= new MTBFluorescenceLampWarmingUpChangedHandler(this.OnMTBWarmingUpChanged);
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		// Managed components are released only on an explicit Dispose, not from a finalizer.
		if( disposing )
		{
			if (components != null) 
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FluorescenceLampControl));
            this.textBoxCurrentPosLevel1 = new System.Windows.Forms.TextBox();
            this.buttonGetPosLevel1 = new System.Windows.Forms.Button();
            this.buttonSetPosLevel1 = new System.Windows.Forms.Button();
            this.textBoxDesiredPosLevel1 = new System.Windows.Forms.TextBox();
            this.radioButtonLevel1 = new System.Windows.Forms.RadioButton();
            this.textBoxDesiredPos = new System.Windows.Forms.TextBox();
            this.floatTrackBar = new MTBTest.FloatTrackBar();
            this.comboBoxUnits = new System.Windows.Forms.ComboBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.statusBarPanelSettled = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelReady = new System.Windows.Forms.StatusBarPanel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonGetPosition = new System.Windows.Forms.Button();
            this.labelPosition = new System.Windows.Forms.Label();
            this.labelLevel = new System.Windows.Forms.Label();
            this.buttonSetPosition = new System.Windows.Forms.Button();
            this.radioButtonLevel2 = new System.Windows.Forms.RadioButton();
            this.textBoxDesiredPosLevel2 = new System.Windows.Forms.TextBox();
            this.buttonSetPosLevel2 = new System.Windows.Forms.Button();
            this.buttonGetPosLevel2 = new System.Windows.Forms.Button();
            this.textBoxCurrentPosLevel2 = new System.Windows.Forms.TextBox();
            this.buttonOperatingHours = new System.Windows.Forms.Button();
            this.textBoxOperatingHours = new System.Windows.Forms.TextBox();
            this.labelOperatingHours = new System.Windows.Forms.Label();
            this.labelHours = new System.Windows.Forms.Label();
            this.m_MainGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSettled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelReady)).BeginInit();
            this.SuspendLayout();
            // 
            // m_MainGroupBox
            // 
            this.m_MainGroupBox.Controls.Add(this.textBoxCurrentPosLevel1);
            this.m_MainGroupBox.Controls.Add(this.buttonGetPosLevel1);
            this.m_MainGroupBox.Controls.Add(this.buttonSetPosLevel1);
            this.m_MainGroupBox.Controls.Add(this.textBoxDesiredPosLevel1);
            this.m_MainGroupBox.Controls.Add(this.radioButtonLevel1);
            this.m_MainGroupBox.Controls.Add(this.textBoxDesiredPos);
            this.m_MainGroupBox.Controls.Add(this.floatTrackBar);
            this.m_MainGroupBox.Controls.Add(this.comboBoxUnits);
            this.m_MainGroupBox.Controls.Add(this.statusBar);
            this.m_MainGroupBox.Controls.Add(this.labelStatus);
            this.m_MainGroupBox.Controls.Add(this.buttonGetPosition);
            this.m_MainGroupBox.Controls.Add(this.labelPosition);
            this.m_MainGroupBox.Controls.Add(this.labelLevel);
            this.m_MainGroupBox.Controls.Add(this.buttonSetPosition);
            this.m_MainGroupBox.Controls.Add(this.radioButtonLevel2);
            this.m_MainGroupBox.Controls.Add(this.textBoxDesiredPosLevel2);
            this.m_MainGroupBox.Controls.Add(this.buttonSetPosLevel2);
            this.m_MainGroupBox.Controls.Add(this.buttonGetPosLevel2);
            this.m_MainGroupBox.Controls.Add(this.textBoxCurrentPosLevel2);
            this.m_MainGroupBox.Controls.Add(this.buttonOperatingHours);
            this.m_MainGroupBox.Controls.Add(this.textBoxOperatingHours);
            this.m_MainGroupBox.Controls.Add(this.labelOperatingHours);
            this.m_MainGroupBox.Controls.Add(this.labelHours);
            this.m_MainGroupBox.Size = new System.Drawing.Size(868, 176);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_CheckBoxEnableEventLogging, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_CaptionPicture, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelHours, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelOperatingHours, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxOperatingHours, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonOperatingHours, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxCurrentPosLevel2, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetPosLevel2, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonSetPosLevel2, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxDesiredPosLevel2, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.radioButtonLevel2, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonSetPosition, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelLevel, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelPosition, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetPosition, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelStatus, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.statusBar, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_MonitorLockControl, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.comboBoxUnits, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.floatTrackBar, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_CmdSetModeControl, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxDesiredPos, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.radioButtonLevel1, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxDesiredPosLevel1, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonSetPosLevel1, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetPosLevel1, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxCurrentPosLevel1, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_StressControl, 0);
            // 
            // m_StressControl
            // 
            this.m_StressControl.Location = new System.Drawing.Point(561, 72);
            this.m_StressControl.TabIndex = 30;
            // 
            // m_CmdSetModeControl
            // 
            this.m_CmdSetModeControl.TabIndex = 23;
            // 
            // textBoxCurrentPosLevel1
            // 
            this.textBoxCurrentPosLevel1.Location = new System.Drawing.Point(112, 80);
            this.textBoxCurrentPosLevel1.Name = "textBoxCurrentPosLevel1";
            this.textBoxCurrentPosLevel1.ReadOnly = true;
            this.textBoxCurrentPosLevel1.Size = new System.Drawing.Size(56, 20);
            this.textBoxCurrentPosLevel1.TabIndex = 26;
            // 
            // buttonGetPosLevel1
            // 
            this.buttonGetPosLevel1.Enabled = false;
            this.buttonGetPosLevel1.Location = new System.Drawing.Point(176, 80);
            this.buttonGetPosLevel1.Name = "buttonGetPosLevel1";
            this.buttonGetPosLevel1.Size = new System.Drawing.Size(32, 23);
            this.buttonGetPosLevel1.TabIndex = 27;
            this.buttonGetPosLevel1.Text = "Get";
            this.buttonGetPosLevel1.Click += new System.EventHandler(this.buttonGetPosLevel1_Click);
            // 
            // buttonSetPosLevel1
            // 
            this.buttonSetPosLevel1.Enabled = false;
            this.buttonSetPosLevel1.Location = new System.Drawing.Point(216, 80);
            this.buttonSetPosLevel1.Name = "buttonSetPosLevel1";
            this.buttonSetPosLevel1.Size = new System.Drawing.Size(32, 23);
            this.buttonSetPosLevel1.TabIndex = 28;
            this.buttonSetPosLevel1.Text = "Set";
            this.buttonSetPosLevel1.Click += new System.EventHandler(this.buttonSetPosLevel1_Click);
            // 
            // textBoxDesiredPosLevel1
            // 
            this.textBoxDesiredPosLevel1.Enabled = false;
            this.textBoxDesiredPosLevel1.Location = new System.Drawing.Point(256, 80);
            this.textBoxDesiredPosLevel1.Name = "textBoxDesiredPosLevel1";
            this.textBoxDesiredPosLevel1.Size = new System.Drawing.Size(56, 20);
            this.textBoxDesiredPosLevel1.TabIndex = 29;
            this.textBoxDesiredPosLevel1.Text = "1";
            // 
            // radioButtonLevel1
            // 
            this.radioButtonLevel1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonLevel1.Location = new System.Drawing.Point(112, 48);
            this.radioButtonLevel1.Name = "radioButtonLevel1";
            this.radioButtonLevel1.Size = new System.Drawing.Size(88, 24);
            this.radioButtonLevel1.TabIndex = 25;
            this.radioButtonLevel1.Text = "1";
            this.radioButtonLevel1.Click += new System.EventHandler(this.radioButtonLevel1_Click);
            // 
            // textBoxDesiredPos
            // 
            this.textBoxDesiredPos.Enabled = false;
            this.textBoxDesiredPos.Location = new System.Drawing.Point(387, 17);
            this.textBoxDesiredPos.Name = "textBoxDesiredPos";
            this.textBoxDesiredPos.Size = new System.Drawing.Size(56, 20);
            this.textBoxDesiredPos.TabIndex = 24;
            // 
            // floatTrackBar
            // 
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
            this.statusBar.Location = new System.Drawing.Point(112, 144);
            this.statusBar.Name = "statusBar";
            this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanelSettled,
            this.statusBarPanelReady});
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
            // statusBarPanelReady
            // 
            this.statusBarPanelReady.Name = "statusBarPanelReady";
            this.statusBarPanelReady.Text = "Ready";
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(8, 144);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(56, 21);
            this.labelStatus.TabIndex = 22;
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
            this.labelPosition.Size = new System.Drawing.Size(56, 21);
            this.labelPosition.TabIndex = 16;
            this.labelPosition.Text = "Position";
            this.labelPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLevel
            // 
            this.labelLevel.Location = new System.Drawing.Point(8, 48);
            this.labelLevel.Name = "labelLevel";
            this.labelLevel.Size = new System.Drawing.Size(56, 21);
            this.labelLevel.TabIndex = 16;
            this.labelLevel.Text = "Level";
            this.labelLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonSetPosition
            // 
            this.buttonSetPosition.Enabled = false;
            this.buttonSetPosition.Location = new System.Drawing.Point(350, 16);
            this.buttonSetPosition.Name = "buttonSetPosition";
            this.buttonSetPosition.Size = new System.Drawing.Size(35, 23);
            this.buttonSetPosition.TabIndex = 1;
            this.buttonSetPosition.Text = "Set";
            this.buttonSetPosition.Click += new System.EventHandler(this.buttonSetPosition_Click);
            // 
            // radioButtonLevel2
            // 
            this.radioButtonLevel2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonLevel2.Location = new System.Drawing.Point(352, 48);
            this.radioButtonLevel2.Name = "radioButtonLevel2";
            this.radioButtonLevel2.Size = new System.Drawing.Size(88, 24);
            this.radioButtonLevel2.TabIndex = 25;
            this.radioButtonLevel2.Text = "2";
            this.radioButtonLevel2.Click += new System.EventHandler(this.radioButtonLevel2_Click);
            // 
            // textBoxDesiredPosLevel2
            // 
            this.textBoxDesiredPosLevel2.Enabled = false;
            this.textBoxDesiredPosLevel2.Location = new System.Drawing.Point(496, 80);
            this.textBoxDesiredPosLevel2.Name = "textBoxDesiredPosLevel2";
            this.textBoxDesiredPosLevel2.Size = new System.Drawing.Size(56, 20);
            this.textBoxDesiredPosLevel2.TabIndex = 29;
            this.textBoxDesiredPosLevel2.Text = "1";
            // 
            // buttonSetPosLevel2
            // 
            this.buttonSetPosLevel2.Enabled = false;
            this.buttonSetPosLevel2.Location = new System.Drawing.Point(456, 80);
            this.buttonSetPosLevel2.Name = "buttonSetPosLevel2";
            this.buttonSetPosLevel2.Size = new System.Drawing.Size(32, 23);
            this.buttonSetPosLevel2.TabIndex = 28;
            this.buttonSetPosLevel2.Text = "Set";
            this.buttonSetPosLevel2.Click += new System.EventHandler(this.buttonSetPosLevel2_Click);
            // 
            // buttonGetPosLevel2
            // 
            this.buttonGetPosLevel2.Enabled = false;
            this.buttonGetPosLevel2.Location = new System.Drawing.Point(416, 80);
            this.buttonGetPosLevel2.Name = "buttonGetPosLevel2";
            this.buttonGetPosLevel2.Size = new System.Drawing.Size(32, 23);
            this.buttonGetPosLevel2.TabIndex = 27;
            this.buttonGetPosLevel2.Text = "Get";
            this.buttonGetPosLevel2.Click += new System.EventHandler(this.buttonGetPosLevel2_Click);
            // 
            // textBoxCurrentPosLevel2
            // 
            this.textBoxCurrentPosLevel2.Location = new System.Drawing.Point(352, 80);
            this.textBoxCurrentPosLevel2.Name = "textBoxCurrentPosLevel2";
            this.textBoxCurrentPosLevel2.ReadOnly = true;
            this.textBoxCurrentPosLevel2.Size = new System.Drawing.Size(56, 20);
            this.textBoxCurrentPosLevel2.TabIndex = 26;
            // 
            // buttonOperatingHours
            // 
            this.buttonOperatingHours.Location = new System.Drawing.Point(216, 112);
            this.buttonOperatingHours.Name = "buttonOperatingHours";
            this.buttonOperatingHours.Size = new System.Drawing.Size(32, 23);
            this.buttonOperatingHours.TabIndex = 27;
            this.buttonOperatingHours.Text = "Get";
            this.buttonOperatingHours.Click += new System.EventHandler(this.buttonOperatingHours_Click);
            // 
            // textBoxOperatingHours
            // 
            this.textBoxOperatingHours.Location = new System.Drawing.Point(112, 112);
            this.textBoxOperatingHours.Name = "textBoxOperatingHours";
            this.textBoxOperatingHours.ReadOnly = true;
            this.textBoxOperatingHours.Size = new System.Drawing.Size(56, 20);
            this.textBoxOperatingHours.TabIndex = 26;
            // 
            // labelOperatingHours
            // 
            this.labelOperatingHours.Location = new System.Drawing.Point(8, 112);
            this.labelOperatingHours.Name = "labelOperatingHours";
            this.labelOperatingHours.Size = new System.Drawing.Size(96, 21);
            this.labelOperatingHours.TabIndex = 16;
            this.labelOperatingHours.Text = "Operating hours";
            this.labelOperatingHours.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHours
            // 
            this.labelHours.Location = new System.Drawing.Point(176, 112);
            this.labelHours.Name = "labelHours";
            this.labelHours.Size = new System.Drawing.Size(24, 21);
            this.labelHours.TabIndex = 22;
            this.labelHours.Text = "h";
            this.labelHours.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FluorescenceLampControl
            // 
            this.Name = "FluorescenceLampControl";
            this.Size = new System.Drawing.Size(872, 184);
            this.m_MainGroupBox.ResumeLayout(false);
            this.m_MainGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSettled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelReady)).EndInit();
            this.ResumeLayout(false);

	}
	#endregion


	/// <summary>
	/// Initialize and attach to MTB fluorescence lamp.
	/// </summary>
	/// <param name="lamp">MTB fluorescence lamp.</param>
	public override void SetMTBComponent(IMTBComponent lamp, Image captionImage)
	{
		// The cast throws InvalidCastException if the component is not a fluorescence lamp.
		base.SetMTBComponent(lamp, captionImage);
		m_Lamp = (IMTBFluorescenceLamp)lamp;
		Text = m_Lamp.Name;
        // One entry is added per unit the lamp reports; with zero units, the SelectedIndex
        // assignment below throws ArgumentOutOfRangeException.
        for (int i = 0; i < m_Lamp.GetPositionUnitCount(); i++)
            comboBoxUnits.Items.Add(m_Lamp.GetPositionUnit(i));
        // Selecting index 0 raises comboBoxUnits_SelectedIndexChanged, which sets m_CurrentUnit
        // and the slider range. GetLevelPosition below needs that unit, so this line must come
        // first.
        comboBoxUnits.SelectedIndex = 0;
        // Called directly rather than waiting for an event, so the radio buttons show the current
        // level at once.
        OnMTBLevelChanged(m_Lamp.GetLevel());
        double pos1 = m_Lamp.GetLevelPosition(m_CurrentUnit, 1);
        double pos2 = m_Lamp.GetLevelPosition(m_CurrentUnit, 2);
        textBoxCurrentPosLevel1.Text = pos1.ToString();
        textBoxCurrentPosLevel2.Text = pos2.ToString();
        OnMTBWarmingUpChanged(m_Lamp.IsWarmingUp());
        textBoxOperatingHours.Text = m_Lamp.GetLampHours().ToString();
        // Manual lamps get only the Get buttons; motorized lamps also get the Set buttons and
        // desired-position boxes. Any other motorization value leaves the designer's disabled
        // state, and the operating-hours button is enabled in every case.
        switch (m_Lamp.Motorization)
        {
            case MTBMotorization.MTBMotorizationManual:
                buttonGetPosition.Enabled = true;
                buttonGetPosLevel1.Enabled = true;
                buttonGetPosLevel2.Enabled = true;
                break;

            case MTBMotorization.MTBMotorizationMotorized:
                buttonGetPosition.Enabled = true;
                buttonGetPosLevel1.Enabled = true;
                buttonGetPosLevel2.Enabled = true;
                buttonSetPosition.Enabled = true;
                buttonSetPosLevel1.Enabled = true;
                buttonSetPosLevel2.Enabled = true;
                textBoxDesiredPos.Enabled = true;
                textBoxDesiredPosLevel1.Enabled = true;
                textBoxDesiredPosLevel2.Enabled = true;
                break;

            default:
                break;
        }
        m_MonitorLockControl.SetComponent(m_Lamp, m_Parent.ID, false, m_Lamp.Motorization);

        // A sink that could not be created leaves the panel without events.
        if (m_LampEvents == null)
            return;
        //
        // register event sinks
        //
        m_ContinualEvents.ClientID = m_Parent.ID;
        // ClientID is set before Advise so the sinks are tagged with this client from their first
        // event.
        m_LampEvents.ClientID = m_Parent.ID;
		// Handlers are attached after Advise, so they see only events that arrive once this method
		// finishes, on top of the initial reads above.
		m_ContinualEvents.Advise(m_Lamp);
        m_LampEvents.Advise(m_Lamp);
		m_ContinualEvents.MTBPositionChangedEvent += new MTBContinualPositionChangedHandler(this.OnMTBPositionChanged);
		m_ContinualEvents.MTBTargetPositionChangedEvent += new MTBContinualTargetPositionChangedHandler(this.OnMTBTargetPositionChanged);
		m_ContinualEvents.MTBPositionSettledEvent += new MTBContinualPositionSettledHandler(this.OnMTBPositionSettled);
        m_LampEvents.MTBLevelChangedEvent += new MTBFluorescenceLampLevelChangedHandler(this.OnMTBLevelChanged);
        m_LampEvents.MTBLevelPositionChangedEvent += new MTBFluorescenceLampLevelPositionChangedHandler(this.OnMTBLevelPosChanged);
        m_LampEvents.MTBWarmingUpChangedEvent += new MTBFluorescenceLampWarmingUpChangedHandler(this.OnMTBWarmingUpChanged);
	}


	/// <summary>
	/// Move to the given position. 
	/// </summary>
	/// <param name="position">New position.</param>
	/// <param name="allowRelative">Consider relative checkbox.</param>
	private void SetPosition(double position, bool allowRelative)
	{
        // Manual lamps cannot be driven, so the call returns before any command or wait cursor.
        if (m_Lamp.Motorization == MTBMotorization.MTBMotorizationManual)
            return;

		Cursor.Current = Cursors.WaitCursor;
		// Starts from the enum's zero value. Sync replaces it, and Relative is ORed on only when
		// the caller allows it, so Sync plus Relative gives both flags.
		MTBCmdSetModes cmdModes = new MTBCmdSetModes();
		if (m_CmdSetModeControl.SyncChecked)
		{
			cmdModes = MTBCmdSetModes.MTBCmdSetMode_Sync;
		}
		if (allowRelative && m_CmdSetModeControl.RelativeChecked)
		{
			cmdModes |= MTBCmdSetModes.MTBCmdSetMode_Relative;
		}
		try
		{
			// The locked overload passes the parent's ID so the command is issued under that
			// client's lock.
			if (m_CmdSetModeControl.LockedChecked)
			{
				m_Lamp.SetPosition(m_Parent.ID, position, m_CurrentUnit, cmdModes);
			}
			else
			{
				m_Lamp.SetPosition(position, m_CurrentUnit, cmdModes);
			}
		}
		catch (System.Exception e)
		{
			ErrorMessageBox.Show(e);
		}
    }

    
    /// <summary>
    /// Move to the given position.
    /// </summary>
    /// <param name="position">New position.</param>
    /// <param name="level">Lamp level whose mirror position to set.</param>
    private void SetLevelPosition(double position, int level)
    {
        if (m_Lamp.Motorization == MTBMotorization.MTBMotorizationManual)
            return;

        Cursor.Current = Cursors.WaitCursor;
        // No Relative flag is ever added here; the level position is always absolute.
        MTBCmdSetModes cmdModes = new MTBCmdSetModes();
        if (m_CmdSetModeControl.SyncChecked)
        {
            cmdModes = MTBCmdSetModes.MTBCmdSetMode_Sync;
        }
        try
        {
            if (m_CmdSetModeControl.LockedChecked)
            {
                m_Lamp.SetLevelPosition(m_Parent.ID, position, m_CurrentUnit, level, cmdModes);
            }
            else
            {
                m_Lamp.SetLevelPosition(position, m_CurrentUnit, level, cmdModes);
            }
        }
        catch (System.Exception e)
        {
            ErrorMessageBox.Show(e);
        }
    }


    /// <summary>
    /// Move the mirror to level 1 or 2.
    /// </summary>
    /// <param name="level">Level 1 or 2.</param>
    private void SetLevel(int level)
    {
        if (m_Lamp.Motorization == MTBMotorization.MTBMotorizationManual)
            return;

        Cursor.Current = Cursors.WaitCursor;
        MTBCmdSetModes cmdModes = new MTBCmdSetModes();
        // Same mode rule as SetPosition: Sync if checked, otherwise the zero value.
        if (m_CmdSetModeControl.SyncChecked)
        {
            cmdModes = MTBCmdSetModes.MTBCmdSetMode_Sync;
        }
        try
        {
            if (m_CmdSetModeControl.LockedChecked)
            {
                m_Lamp.SetLevel(m_Parent.ID, level, cmdModes);
            }
            else
            {
                m_Lamp.SetLevel(level, cmdModes);
            }
        }
        catch (System.Exception e)
        {
            ErrorMessageBox.Show(e);
        }
    }


	/// <summary>
	/// MTB event hander,
	/// position changed,
	/// update GUI.
	/// </summary>
	/// <param name="positions">Hashtable position</param>
	private void OnMTBPositionChanged(Hashtable positions)
	{
		// The device supplies a position per unit, keyed by unit name; only the entry for the
		// selected unit is used.
		MonitorEvent("PositionChanged", positions[m_CurrentUnit]);
		try
		{
			// Unboxing throws if the key is missing or the boxed value is not a double; the error
			// is shown instead of updating the slider.
			floatTrackBar.Value = (double)positions[m_CurrentUnit];
		}
		catch (System.Exception e)
		{
			ErrorMessageBox.Show(e);
		}
	}


	/// <summary>
	/// MTB event hander,
	/// target position changed,
	/// update GUI.
	/// </summary>
	/// <param name="positions">Hashtable position</param>
	private void OnMTBTargetPositionChanged(Hashtable positions)
	{
		MonitorEvent("TargetPositionChanged", positions[m_CurrentUnit]);
		// There is no try block here, so a missing entry for the current unit makes ToString
		// throw.
		statusBar.Panels[(int)StatusBarEnum.Settled].Text = "Moving to " + positions[m_CurrentUnit].ToString();
	}


	/// <summary>
	/// MTB event hander,
	/// position settled,
	/// update GUI.
	/// </summary>
	/// <param name="positions">Hashtable position</param>
	private void OnMTBPositionSettled(Hashtable positions)
	{
		MonitorEvent("PositionSettled", positions[m_CurrentUnit]);
        // The 500 ms one-shot timer resets the icon later. A new timer is created only when none
        // is pending.
        if (m_SettledTimer == null)
        {
            m_SettledTimer = new System.Timers.Timer(500);
            m_SettledTimer.SynchronizingObject = this;	// Elapsed runs on the UI thread
            m_SettledTimer.Elapsed += new ElapsedEventHandler(this.OnSettledTimer);
            m_SettledTimer.AutoReset = false;
            m_SettledTimer.Enabled = true;
        }
        // Setting Interval on an enabled System.Timers.Timer restarts its countdown. Settled
        // events at 0 ms and 300 ms therefore reset the icon at about 800 ms.
        if (m_SettledTimer.Enabled == true)
            m_SettledTimer.Interval = 500;
		statusBar.Panels[(int)StatusBarEnum.Settled].Text = "Settled";
		statusBar.Panels[(int)StatusBarEnum.Settled].Icon = (System.Drawing.Icon)m_IconResources.GetObject("eventIcon");
	}


    /// <summary>
    /// MTB event hander,
    /// level changed,
    /// update GUI.
    /// </summary>
    /// <param name="level">New level.</param>
    private void OnMTBLevelChanged(int level)
    {
        MonitorEvent("LevelChanged", level);
        m_CurrentLevel = level;
        // Any level other than 1, such as 0 or 3, checks the level 2 button.
        if (level == 1)
            radioButtonLevel1.Checked = true;
        else
            radioButtonLevel2.Checked = true;
    }


    /// <summary>
    /// MTB event hander,
    /// position changed,
    /// update GUI.
    /// </summary>
    /// <param name="positions">Hashtable position</param>
    /// <param name="level">Level</param>
    private void OnMTBLevelPosChanged(Hashtable positions, int level)
    {
        // Like OnMTBPositionChanged, only the current unit's entry is shown; errors from the
        // lookup or cast go to a message box.
        MonitorEvent("LevelPosChanged", positions[m_CurrentUnit], level);
        try
        {
            double position = (double)positions[m_CurrentUnit];
            // Any level other than 1 updates the level 2 box.
            if (level == 1)
                textBoxCurrentPosLevel1.Text = position.ToString();
            else
                textBoxCurrentPosLevel2.Text = position.ToString();
        }
        catch (System.Exception e)
        {
            ErrorMessageBox.Show(e);
        }
    }


	/// <summary>
	///  Reset the icon after position settled event
	/// </summary>
	/// <param name="source">Timer object</param>
	/// <param name="e">Elapsed event args</param>
	private void OnSettledTimer(Object source, ElapsedEventArgs e)
	{
		// Switches the Settled panel from the event icon back to the ready icon after the 500 ms
		// quiet period.
		statusBar.Panels[(int)StatusBarEnum.Settled].Icon = (System.Drawing.Icon)m_IconResources.GetObject("readyIcon");
        // Dropping the timer lets the next settled event create a fresh one. This handler runs on
        // the UI thread, through the timer's SynchronizingObject.
        m_SettledTimer = null;

    }


    /// <summary>
    /// MTB event handler, warmup state changed.
    /// </summary>
    /// <param name="isWarmingUp">True if still warming up.</param>
    private void OnMTBWarmingUpChanged(bool isWarmingUp)
    {
        MonitorEvent("WarmingUpChanged", isWarmingUp);
        // Uses the Ready panel, which is separate from the Settled panel that the position events
        // write to.
        statusBar.Panels[(int)StatusBarEnum.Ready].Text = isWarmingUp ? "Warming up!" : "Ready";
    }


    /// <summary>
    /// Get button event.
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event object</param>
    private void buttonGetPosition_Click(object sender, System.EventArgs e)
    {
        // There is no try block here, so a device error from GetPosition goes unhandled by this
        // control.
        floatTrackBar.Value = m_Lamp.GetPosition(m_CurrentUnit);
    }


	/// <summary>
	/// Change unit dynamically.
	/// </summary>
	/// <param name="sender">Sender object</param>
	/// <param name="e">Event object</param>
	private void comboBoxUnits_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		// Runs once from SetMTBComponent and again on every user unit change.
		m_CurrentUnit = comboBoxUnits.SelectedItem.ToString();
		double	minPosition = m_Lamp.GetMinPosition(m_CurrentUnit);
		double maxPosition = m_Lamp.GetMaxPosition(m_CurrentUnit);
		m_Lamp.MaxDeviation(m_CurrentUnit);
		m_Lamp.TypicalDeviation(m_CurrentUnit);
		// The range is set before the value so that the position read below falls inside the new
		// bounds.
		floatTrackBar.SetRange(minPosition, maxPosition);
		// Ten tick intervals across the range; for 0 to 100 this gives a frequency of 10.
		floatTrackBar.TickFrequency = (maxPosition - minPosition) / 10;
		floatTrackBar.Value = m_Lamp.GetPosition(m_CurrentUnit);
	}


	/// <summary>
	/// Catch Slider change.
	/// </summary>
	/// <param name="sender">Sender object</param>
	/// <param name="e">Event object</param>
	private void floatTrackBar_Scroll(object sender, System.EventArgs e)
	{
		// Relative mode is never applied to the slider, because its value is always an absolute
		// position.
		SetPosition(floatTrackBar.Value, false);
	}


	/// <summary>
	/// Set position event.
	/// </summary>
	/// <param name="sender">Sender object</param>
	/// <param name="e">Event object</param>
	private void buttonSetPosition_Click(object sender, System.EventArgs e)
	{
		try
		{
			// double.Parse uses the current culture; bad input throws FormatException, shown here
			// as a plain message.
			SetPosition(double.Parse(textBoxDesiredPos.Text), true);
		}
		catch (System.Exception ex)
		{
			MessageBox.Show(this, ex.Message);
		}
	}

    
    /// <summary>
    /// Get button event for the operating hours.
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event object</param>
    private void buttonOperatingHours_Click(object sender, System.EventArgs e)
    {
        // The same read SetMTBComponent does at startup; a device error here is not caught.
        textBoxOperatingHours.Text = m_Lamp.GetLampHours().ToString();
    }


    /// <summary>
    /// Get button event for level 1.
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event object</param>
    private void buttonGetPosLevel1_Click(object sender, System.EventArgs e)
    {
        textBoxCurrentPosLevel1.Text = m_Lamp.GetLevelPosition(m_CurrentUnit, 1).ToString();
    }


    /// <summary>
    /// Set position event for level 1.
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event object</param>
    private void buttonSetPosLevel1_Click(object sender, System.EventArgs e)
    {
        try
        {
            // A parse error is caught here; device errors are caught inside SetLevelPosition.
            SetLevelPosition(double.Parse(this.textBoxDesiredPosLevel1.Text), 1);
        }
        catch (System.Exception ex)
        {
            MessageBox.Show(this, ex.Message);
        }
    }

    
    /// <summary>
    /// Get button event for level 2.
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event object</param>
    private void buttonGetPosLevel2_Click(object sender, System.EventArgs e)
    {
        textBoxCurrentPosLevel2.Text = m_Lamp.GetLevelPosition(m_CurrentUnit, 2).ToString();
    }


    /// <summary>
    /// Set position event for level 2.
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event object</param>
    private void buttonSetPosLevel2_Click(object sender, System.EventArgs e)
    {
        try
        {
            SetLevelPosition(double.Parse(this.textBoxDesiredPosLevel2.Text), 2);
        }
        catch (System.Exception ex)
        {
            MessageBox.Show(this, ex.Message);
        }
    }


    /// <summary>
    /// User requested to move mirror to level 1.
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event object</param>
    private void radioButtonLevel1_Click(object sender, System.EventArgs e)
    {
        // Fires on the user's click. A manual lamp ignores it, while the radio button stays
        // checked until the next level event.
        SetLevel(1);
    }


    /// <summary>
    /// User requested to move mirror to level 2.
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event object</param>
    private void radioButtonLevel2_Click(object sender, System.EventArgs e)
    {
        SetLevel(2);
    }


    /// <summary>
    /// Function for stress thread.
    /// </summary>
    protected override void StressFunc()
    {
        try
        {
            // The seed is the low 32 bits of the tick count, so each run moves differently.
            Random rand = new Random((int)System.DateTime.Now.Ticks);
            // Always uses unit index 0, not the selected unit, so the bounds and targets match
            // each other.
            string unit = m_Lamp.GetPositionUnit(0);
            double minPosition = m_Lamp.GetMinPosition(unit);
            double maxPosition = m_Lamp.GetMaxPosition(unit);
            while (true)
            {
                // Target is min plus a fraction of the span; for min 0, max 100 and NextDouble
                // 0.25 that is 25. Each call is synchronous and locked under the parent's ID.
                m_Lamp.SetPosition(m_Parent.ID, minPosition + rand.NextDouble() * (maxPosition - minPosition), unit, MTBCmdSetModes.MTBCmdSetMode_Sync);
                // The loop only ends by an exception, with a 10 ms pause between moves.
                System.Threading.Thread.Sleep(10);
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
        }
        catch (System.Exception e)
        {
            // Any other failure is shown and then stops stress mode; ThreadAbortException is
            // swallowed silently because aborting is how stress mode stops.
            MessageBox.Show(e.Message, "Stress function failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            m_StressControl.AbortStress();
        }           
    }
    }
}
