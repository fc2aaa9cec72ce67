/*
 * Hosts a WinForms panel that drives one motorized or manual lamp through the IMTBLamp interface
 * and mirrors the lamp's state back into its controls. SetMTBComponent must run first: it stores
 * the lamp and fills the unit list, which sets the current unit, trackbar range and initial
 * checkbox states, and then subscribes the two event sinks. User actions on the trackbar, Get/Set
 * buttons and checkboxes call the lamp, passing the parent's ID whenever the Locked option is
 * checked. Lamp events arrive on the sink handlers, which log them and update the slider,
 * checkboxes, enabled state and the Settled status panel. DisposeMTB undoes those subscriptions,
 * and StressFunc loops on random positions until its thread is aborted.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;
using System.Timers;
using System.Threading;

namespace MTBTest
{
    public class LampControl : MTBTest.BaseControl
    {
        /// <summary>
        /// Values index statusBar.Panels, so Settled (0) must stay in step with the single panel
        /// added in InitializeComponent.
        /// </summary>
        protected enum StatusBarEnum
        {
            Settled
        }

        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label labelPosition;
        private System.Windows.Forms.Button buttonGetPosition;
        private System.Windows.Forms.Label labelProperties;
        private System.Windows.Forms.CheckBox checkBox3200K;
        private System.Windows.Forms.CheckBox checkBoxOn;
        private System.Windows.Forms.CheckBox checkBoxRemote;
        protected System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.StatusBarPanel statusBarPanelSettled;
        protected System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.ComboBox comboBoxUnits;
        private IMTBLamp m_Lamp;
        /// <summary>
        /// Sink for position, target, settled and hardware-limit events; null if it could not be
        /// created in the constructor.
        /// </summary>
        private MTBContinualEventSink m_ContinualEvents;
        private MTBLampEventSink m_LampEvents;
        protected FloatTrackBar floatTrackBar;
        private System.Windows.Forms.Button buttonSetPosition;
        private System.Windows.Forms.TextBox textBoxDesiredPos;
        protected string m_CurrentUnit;
        /// <summary>
        /// Cached lamp activity; it gates every read of the current state from the lamp and the
        /// enabling of the whole group box.
        /// </summary>
        private bool m_IsActive;
        /// <summary>
        /// One-shot timer that switches the Settled icon back to the ready icon; null whenever no
        /// reset is pending.
        /// </summary>
        private System.Timers.Timer m_SettledTimer;

        /// <summary>
        /// Parameterless form, used where no parent form exists; no event sinks are created, so the
        /// lamp stays unsubscribed.
        /// </summary>
        public LampControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public LampControl(MTBTestForm parent)
            : base(parent)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_Lamp = null;

            // A failure here is reported and leaves both sinks null, which SetMTBComponent and
            // DisposeMTB check before touching events.
            try
            {
                m_ContinualEvents = new MTBContinualEventSink();
                m_LampEvents = new MTBLampEventSink();
            }
            catch (Exception e)
            {
                ErrorMessageBox.Show(e);
            }
        }

        public override void DisposeMTB()
        {
            base.DisposeMTB();

            if (m_ContinualEvents == null)
            {
                return;
            }

            // Without a lamp SetMTBComponent never advised the sinks, so there is nothing to
            // release.
            if (m_Lamp == null)
            {
                return;
            }

            // Unadvise uses the same lamp that was advised, and the handlers are removed
            // afterwards so no delegate outlives the subscription.
            m_ContinualEvents.Unadvise(m_Lamp);
            m_LampEvents.Unadvise(m_Lamp);

            m_ContinualEvents.MTBPositionChangedEvent -= new MTBContinualPositionChangedHandler(OnMTBPositionChanged);
            m_ContinualEvents.MTBTargetPositionChangedEvent -= new MTBContinualTargetPositionChangedHandler(OnMTBTargetPositionChanged);
            m_ContinualEvents.MTBPositionSettledEvent -= new MTBContinualPositionSettledHandler(OnMTBPositionSettled);
            m_ContinualEvents.MTBHWLimitReachedEvent -= new MTBContinualHWLimitReachedHandler(OnMTBHWLimitReached);
            m_LampEvents.MTB3200KChangedEvent -= new MTBLamp3200KChangedHandler(OnMTB3200KChanged);
            m_LampEvents.MTBOnOffChangedEvent -= new MTBLampOnOffChangedHandler(OnMTBOnOffChanged);
            m_LampEvents.MTBRemoteChangedEvent -= new MTBLampRemoteChangedHandler(OnMTBRemoteChanged);
            m_LampEvents.MTBActiveChangedEvent -= new MTBLampActiveChangedHandler(OnMTBActiveChanged);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LampControl));
            this.textBoxDesiredPos = new System.Windows.Forms.TextBox();
            this.floatTrackBar = new MTBTest.FloatTrackBar();
            this.comboBoxUnits = new System.Windows.Forms.ComboBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.statusBarPanelSettled = new System.Windows.Forms.StatusBarPanel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonGetPosition = new System.Windows.Forms.Button();
            this.labelPosition = new System.Windows.Forms.Label();
            this.labelProperties = new System.Windows.Forms.Label();
            this.checkBox3200K = new System.Windows.Forms.CheckBox();
            this.checkBoxOn = new System.Windows.Forms.CheckBox();
            this.checkBoxRemote = new System.Windows.Forms.CheckBox();
            this.buttonSetPosition = new System.Windows.Forms.Button();
            this.m_MainGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSettled)).BeginInit();
            this.SuspendLayout();
            // 
            // m_MainGroupBox
            // 
            this.m_MainGroupBox.Controls.Add(this.textBoxDesiredPos);
            this.m_MainGroupBox.Controls.Add(this.floatTrackBar);
            this.m_MainGroupBox.Controls.Add(this.comboBoxUnits);
            this.m_MainGroupBox.Controls.Add(this.statusBar);
            this.m_MainGroupBox.Controls.Add(this.labelStatus);
            this.m_MainGroupBox.Controls.Add(this.buttonGetPosition);
            this.m_MainGroupBox.Controls.Add(this.labelPosition);
            this.m_MainGroupBox.Controls.Add(this.labelProperties);
            this.m_MainGroupBox.Controls.Add(this.checkBox3200K);
            this.m_MainGroupBox.Controls.Add(this.checkBoxOn);
            this.m_MainGroupBox.Controls.Add(this.checkBoxRemote);
            this.m_MainGroupBox.Controls.Add(this.buttonSetPosition);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonSetPosition, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxRemote, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxOn, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.checkBox3200K, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelProperties, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelPosition, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetPosition, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelStatus, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.statusBar, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_MonitorLockControl, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.comboBoxUnits, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.floatTrackBar, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_CmdSetModeControl, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxDesiredPos, 0);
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
            this.floatTrackBar.Value = ((double)(0));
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
            this.labelStatus.Size = new System.Drawing.Size(56, 21);
            this.labelStatus.TabIndex = 22;
            this.labelStatus.Text = "Status";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonGetPosition
            // 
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
            // labelProperties
            // 
            this.labelProperties.Location = new System.Drawing.Point(8, 48);
            this.labelProperties.Name = "labelProperties";
            this.labelProperties.Size = new System.Drawing.Size(56, 21);
            this.labelProperties.TabIndex = 16;
            this.labelProperties.Text = "Properties";
            this.labelProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox3200K
            // 
            this.checkBox3200K.Enabled = false;
            this.checkBox3200K.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBox3200K.Location = new System.Drawing.Point(240, 48);
            this.checkBox3200K.Name = "checkBox3200K";
            this.checkBox3200K.Size = new System.Drawing.Size(64, 21);
            this.checkBox3200K.TabIndex = 5;
            this.checkBox3200K.Text = "3200K";
            this.checkBox3200K.Click += new System.EventHandler(this.checkBox3200K_Click);
            // 
            // checkBoxOn
            // 
            this.checkBoxOn.Enabled = false;
            this.checkBoxOn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxOn.Location = new System.Drawing.Point(176, 48);
            this.checkBoxOn.Name = "checkBoxOn";
            this.checkBoxOn.Size = new System.Drawing.Size(64, 21);
            this.checkBoxOn.TabIndex = 4;
            this.checkBoxOn.Text = "On";
            this.checkBoxOn.Click += new System.EventHandler(this.checkBoxOn_Click);
            // 
            // checkBoxRemote
            // 
            this.checkBoxRemote.Enabled = false;
            this.checkBoxRemote.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxRemote.Location = new System.Drawing.Point(112, 48);
            this.checkBoxRemote.Name = "checkBoxRemote";
            this.checkBoxRemote.Size = new System.Drawing.Size(64, 21);
            this.checkBoxRemote.TabIndex = 3;
            this.checkBoxRemote.Text = "Remote";
            this.checkBoxRemote.Click += new System.EventHandler(this.checkBoxRemote_Click);
            // 
            // buttonSetPosition
            // 
            this.buttonSetPosition.Location = new System.Drawing.Point(350, 16);
            this.buttonSetPosition.Name = "buttonSetPosition";
            this.buttonSetPosition.Size = new System.Drawing.Size(34, 23);
            this.buttonSetPosition.TabIndex = 1;
            this.buttonSetPosition.Text = "Set";
            this.buttonSetPosition.Click += new System.EventHandler(this.buttonSetPosition_Click);
            // 
            // LampControl
            // 
            this.Name = "LampControl";
            this.m_MainGroupBox.ResumeLayout(false);
            this.m_MainGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSettled)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Control functionality

        public override void SetMTBComponent(IMTBComponent lamp, Image captionImage)
        {
            base.SetMTBComponent(lamp, captionImage);
            m_Lamp = (IMTBLamp)lamp;

            // Read before the unit list is filled, because selecting a unit queries the lamp's
            // position only when it is active.
            m_IsActive = m_Lamp.IsActive;

            Text = m_Lamp.Name + " (" + m_Lamp.LightPathLocation.ToString() + ")";

            for (int i = 0; i < m_Lamp.GetPositionUnitCount(); ++i)
            {
                comboBoxUnits.Items.Add(m_Lamp.GetPositionUnit(i));
            }

            // Setting the index raises comboBoxUnits_SelectedIndexChanged, which sets
            // m_CurrentUnit and the slider range; event handlers rely on m_CurrentUnit, so this
            // runs before the sinks are advised.
            comboBoxUnits.SelectedIndex = 0;

            m_MonitorLockControl.SetComponent(m_Lamp, m_Parent.ID, false, m_Lamp.Motorization);

            if (m_Lamp.Has3200K)
            {
                checkBox3200K.Enabled = true;

                // An inactive lamp is not queried; its checkboxes keep their default unchecked
                // state.
                if (m_IsActive)
                {
                    checkBox3200K.Checked = m_Lamp.Get3200K() == MTBOnOff.MTBOnOffOn ? true : false;
                }
            }

            if (m_Lamp.HasOnOff)
            {
                checkBoxOn.Enabled = true;

                if (m_IsActive)
                {
                    checkBoxOn.Checked = m_Lamp.GetOnOff() == MTBOnOff.MTBOnOffOn ? true : false;
                }
            }

            if (m_Lamp.HasRemote)
            {
                checkBoxRemote.Enabled = true;

                if (m_IsActive)
                {
                    checkBoxRemote.Checked = m_Lamp.GetRemote() == MTBOnOff.MTBOnOffOn ? true : false;
                }
            }
            else
            {
                // The box stays disabled here because Enabled is only turned on for lamps that
                // report HasRemote.
                checkBoxRemote.Checked = true; // Lamps without a remote are always remote-controled.
            }
			
            // An inactive lamp greys out the whole group; OnMTBActiveChanged later switches it in
            // step with the lamp.
            m_MainGroupBox.Enabled = m_IsActive;


            // A sink that could not be created leaves the panel without events.
            if (m_LampEvents == null)
                return;
            // Both sinks carry the parent's ID as client ID before Advise.
            m_ContinualEvents.ClientID = m_Parent.ID;
            m_LampEvents.ClientID = m_Parent.ID;

            m_ContinualEvents.Advise(m_Lamp);
            m_LampEvents.Advise(m_Lamp);

            m_ContinualEvents.MTBPositionChangedEvent += new MTBContinualPositionChangedHandler(OnMTBPositionChanged);
            m_ContinualEvents.MTBTargetPositionChangedEvent += new MTBContinualTargetPositionChangedHandler(OnMTBTargetPositionChanged);
            m_ContinualEvents.MTBPositionSettledEvent += new MTBContinualPositionSettledHandler(OnMTBPositionSettled);
            m_ContinualEvents.MTBHWLimitReachedEvent += new MTBContinualHWLimitReachedHandler(OnMTBHWLimitReached);
            m_LampEvents.MTB3200KChangedEvent += new MTBLamp3200KChangedHandler(OnMTB3200KChanged);
            m_LampEvents.MTBOnOffChangedEvent += new MTBLampOnOffChangedHandler(OnMTBOnOffChanged);
            m_LampEvents.MTBRemoteChangedEvent += new MTBLampRemoteChangedHandler(OnMTBRemoteChanged);
            m_LampEvents.MTBActiveChangedEvent += new MTBLampActiveChangedHandler(OnMTBActiveChanged);
        }

        private void SetPosition(double position, bool allowRelative)
        {
			// Manual lamps return before the wait cursor is set, so slider moves and Set clicks
			// have no effect on them.
			if (m_Lamp.Motorization == MTBMotorization.MTBMotorizationManual)
			{
				// no setting for unmotorized components
				return;
			}

            Cursor.Current = Cursors.WaitCursor;

            // Zero means no flags. With both boxes checked the mode is Sync | Relative.
            MTBCmdSetModes modes = 0;

            if (m_CmdSetModeControl.SyncChecked)
            {
                modes = MTBCmdSetModes.MTBCmdSetMode_Sync;
            }

            // Trackbar moves pass allowRelative false because the slider value is absolute; with
            // Sync and Relative both checked the slider then sends Sync only.
            if (allowRelative && m_CmdSetModeControl.RelativeChecked)
            {
                modes |= MTBCmdSetModes.MTBCmdSetMode_Relative;
            }

            try
            {
                // The Locked option selects the overload that carries the parent's ID; the same
                // choice is made in each checkbox handler.
                if (m_CmdSetModeControl.LockedChecked)
                {
                    m_Lamp.SetPosition(m_Parent.ID, position, m_CurrentUnit, modes);
                }
                else
                {
                    m_Lamp.SetPosition(position, m_CurrentUnit, modes);
                }
            }
            catch (Exception e)
            {
                ErrorMessageBox.Show(e);
            }
        }

        /// <summary>
        /// positions maps each unit name to a boxed double; only the entry for the unit shown in
        /// the combo box is used.
        /// </summary>
        void OnMTBPositionChanged(System.Collections.Hashtable positions)
        {
            MonitorEvent("PositionChanged", positions[m_CurrentUnit]);

            try
            {
                // Unboxing a missing or non-double entry throws, and the error is shown instead of
                // stopping the event handler.
                floatTrackBar.Value = (double)positions[m_CurrentUnit];
            }
            catch (System.Exception e)
            {
                ErrorMessageBox.Show(e);
            }
        }

        void OnMTBTargetPositionChanged(System.Collections.Hashtable positions)
        {
            MonitorEvent("TargetPositionChanged", positions[m_CurrentUnit]);
            // The panel shows the new target, for example "Moving to 4.5", until the settled event
            // replaces it.
            statusBar.Panels[(int)StatusBarEnum.Settled].Text = "Moving to " +
                positions[m_CurrentUnit].ToString();
        }

        void OnMTBPositionSettled(System.Collections.Hashtable positions)
        {
            MonitorEvent("PositionSettled", positions[m_CurrentUnit]);

            // Each settle event shows the event icon and arranges for the ready icon 500 ms later;
            // a fresh timer is created only when none is pending.
            if (m_SettledTimer == null)
            {
                m_SettledTimer = new System.Timers.Timer(500);
                m_SettledTimer.SynchronizingObject = this;	// Elapsed runs on the UI thread
                m_SettledTimer.Elapsed += new ElapsedEventHandler(OnSettledTimer);
                m_SettledTimer.AutoReset = false;
                m_SettledTimer.Enabled = true;
            }

            // Assigning Interval to an enabled System.Timers.Timer restarts its count, so settle
            // events arriving 200 ms apart keep postponing the reset until 500 ms after the last
            // one.
            if (m_SettledTimer.Enabled)
            {
                m_SettledTimer.Interval = 500;
            }

            statusBar.Panels[(int)StatusBarEnum.Settled].Text = "Settled";
            statusBar.Panels[(int)StatusBarEnum.Settled].Icon = (System.Drawing.Icon)m_IconResources.GetObject("eventIcon");
        }

        void OnMTBHWLimitReached(bool state, MTBLimits limit)
        {
            MonitorEvent("HWLimitReached", state, limit);
        }

        void OnMTB3200KChanged(MTBOnOff on)
        {
            MonitorEvent("3200KChanged", on);
            checkBox3200K.Checked = on == MTBOnOff.MTBOnOffOn ? true : false;
        }

        void OnMTBOnOffChanged(MTBOnOff on)
        {
            MonitorEvent("OnOffChanged", on);
            checkBoxOn.Checked = on == MTBOnOff.MTBOnOffOn ? true : false;
        }

        void OnMTBRemoteChanged(MTBOnOff on)
        {
            MonitorEvent("RemoteChanged", on);
            checkBoxRemote.Checked = on == MTBOnOff.MTBOnOffOn ? true : false;
        }

        /// <summary>
        /// Only the flag and group-box state change; the checkbox values are not re-read when the
        /// lamp becomes active again.
        /// </summary>
        void OnMTBActiveChanged(bool active)
        {
            MonitorEvent("ActiveChanged", active);
            m_IsActive = active;
            m_MainGroupBox.Enabled = active;
        }

        void OnSettledTimer(Object source, ElapsedEventArgs e)
        {
            statusBar.Panels[(int)StatusBarEnum.Settled].Icon = (System.Drawing.Icon)m_IconResources.GetObject("readyIcon");
            // Dropping the reference lets the next settled event create a new timer, since
            // AutoReset is false and this one will not fire again.
            m_SettledTimer = null;
        }

        private void buttonGetPosition_Click(object sender, System.EventArgs e)
        {
            // Reads the position in the unit currently selected in the combo box.
            floatTrackBar.Value = m_Lamp.GetPosition(m_CurrentUnit);
        }

        private void checkBoxRemote_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                {
                    // The checkbox has already toggled when Click fires, so its new Checked state
                    // is the value sent.
                    m_Lamp.SetRemote(m_Parent.ID, checkBoxRemote.Checked == false ? MTBOnOff.MTBOnOffOff : MTBOnOff.MTBOnOffOn);
                }
                else
                {
                    m_Lamp.SetRemote(checkBoxRemote.Checked == false ? MTBOnOff.MTBOnOffOff : MTBOnOff.MTBOnOffOn);
                }
            }
            catch (Exception e1)
            {
                ErrorMessageBox.Show(e1);
            }
        }

        /// <summary>
        /// Unlike the position slider, the Relative option is always honoured here when it is
        /// checked.
        /// </summary>
        private void checkBox3200K_Click(object sender, System.EventArgs e)
        {
            MTBCmdSetModes modes = 0;

            if (m_CmdSetModeControl.SyncChecked)
            {
                modes = MTBCmdSetModes.MTBCmdSetMode_Sync;
            }

            if (m_CmdSetModeControl.RelativeChecked)
            {
                modes |= MTBCmdSetModes.MTBCmdSetMode_Relative;
            }

            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                {
                    m_Lamp.Set3200K(m_Parent.ID, checkBox3200K.Checked == false ? MTBOnOff.MTBOnOffOff : MTBOnOff.MTBOnOffOn, modes);
                }
                else
                {
                    m_Lamp.Set3200K(checkBox3200K.Checked == false ? MTBOnOff.MTBOnOffOff : MTBOnOff.MTBOnOffOn, modes);
                }
            }
            catch (Exception e1)
            {
                ErrorMessageBox.Show(e1);
            }
        }

        private void checkBoxOn_Click(object sender, System.EventArgs e)
        {
            // Only the Sync option is applied to on/off commands; Relative is not consulted.
            MTBCmdSetModes modes = 0;

            if (m_CmdSetModeControl.SyncChecked)
            {
                modes = MTBCmdSetModes.MTBCmdSetMode_Sync;
            }

            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                {
                    m_Lamp.SetOnOff(m_Parent.ID, checkBoxOn.Checked == false ? MTBOnOff.MTBOnOffOff : MTBOnOff.MTBOnOffOn, modes);
                }
                else
                {
                    m_Lamp.SetOnOff(checkBoxOn.Checked == false ? MTBOnOff.MTBOnOffOff : MTBOnOff.MTBOnOffOn, modes);
                }
            }
            catch (Exception e1)
            {
                ErrorMessageBox.Show(e1);
            }
        }


        private void comboBoxUnits_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The slider range and ticks are rebuilt per unit; for example min 0 and max 12 give a
            // tick every 1.2.
            m_CurrentUnit = comboBoxUnits.SelectedItem.ToString();
            double min = m_Lamp.GetMinPosition(m_CurrentUnit);
            double max = m_Lamp.GetMaxPosition(m_CurrentUnit);
            m_Lamp.MaxDeviation(m_CurrentUnit);
            m_Lamp.TypicalDeviation(m_CurrentUnit);

            floatTrackBar.SetRange(min, max);
            floatTrackBar.TickFrequency = (max - min) / 10;

            // When the lamp is inactive the slider keeps its previous value, clamped by the new
            // range only as far as FloatTrackBar does so.
            if (m_IsActive)
            {
                floatTrackBar.Value = m_Lamp.GetPosition(m_CurrentUnit);
            }
        }

        private void floatTrackBar_Scroll(object sender, System.EventArgs e)
        {
            // Each scroll step sends a command immediately, so dragging issues one SetPosition per
            // value change.
            SetPosition(floatTrackBar.Value, false);
        }

        private void buttonSetPosition_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Double.Parse follows the current culture; text that fails to parse is shown in a
                // message box and no command is sent.
                SetPosition(Double.Parse(textBoxDesiredPos.Text), true);
            }
            catch(Exception exc)
            {
                MessageBox.Show(this, exc.Message);
            }
        }

        protected override void StressFunc()
        {
            try
            {
                // The seed is the low 32 bits of the current tick count, so each stress run
                // follows a different sequence.
                Random rand = new Random((int)DateTime.Now.Ticks);

                // Stress always works in the lamp's first unit, regardless of the combo-box
                // selection.
                string unit = m_Lamp.GetPositionUnit(0);
                double min = m_Lamp.GetMinPosition(unit);
                double max = m_Lamp.GetMaxPosition(unit);


                while (true)
                {
                    // Targets are uniform in [min, max); for min 0, max 10 and NextDouble 0.25 the
                    // command is 2.5, always sent synchronously and under the parent's ID.
                    m_Lamp.SetPosition(m_Parent.ID, min + rand.NextDouble() * (max - min),
                        unit, MTBCmdSetModes.MTBCmdSetMode_Sync);
                    // The 10 ms pause between commands is the only delay in the loop; it ends only
                    // through an exception.
                    Thread.Sleep(10);
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Stress function failed",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Any other failure ends the stress run through the stress control after the user
                // has seen the error.
                m_StressControl.AbortStress();
            }
        }

        #endregion
    }
}
