/*
 * Drives a single axis through the IMTBAxis interface and mirrors its state into text boxes, a
 * status bar and a trigger panel. SetMTBComponent is the entry point. It enables only the controls
 * the axis supports and fills the unit combo boxes; their SelectedIndexChanged handlers set the
 * current units that every later read and command uses. It then reads the initial values and
 * finally advises five event sinks and subscribes the On* handlers. After that, button, text-box
 * and menu handlers send commands to the axis or its trigger, while the event handlers write back
 * the reported values, picked out of unit-keyed hash tables by the current unit. DisposeMTB
 * reverses the advise and subscriptions.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Timers;

using ZENLELIO.MTB.Api;

namespace MTBTest
{
	/// <summary>
	/// Several members used below are not declared in this class and come from BaseControl:
	/// m_Parent, m_CmdSetModeControl, m_MonitorLockControl, m_StressControl, m_IconResources,
	/// m_MainGroupBox and MonitorEvent.
	/// </summary>
	public class AxisControl : BaseControl
	{
	    // member variables
        protected enum StatusBarEnum {Settled, LoadWork, SWLimit, Calibrated, Speed};

        /// <summary>
        /// Stays null until SetMTBComponent casts the component passed to it. The handlers
        /// dereference it directly, so none of them may run before that call.
        /// </summary>
        private IMTBAxis m_Axis = null;

        // event sinks
        private MTBContinualEventSink           m_ContinualEvents = null;
        private MTBMoveEventSink                m_MoveEvents = null;
        private MTBAxisEventSink                m_AxisEvents = null;
        private MTBContinualSpeedEventSink      m_ContinualSpeedEvents = null;
        /// <summary>
        /// This sink is advised on m_Trigger rather than on m_Axis, and only when the axis exposes
        /// a trigger.
        /// </summary>
        private MTBAxisTriggerEventSink         m_AxisTriggerEvents = null;

        // Information about the current position
        private string m_CurrentPosUnit;

        // Information about move speed range
        private string m_CurrentMoveUnit;
        /// <summary>
        /// Last position read or reported, in m_CurrentPosUnit. It is written by the position
        /// event, the Get button and the Position property, and read every tick by timerSpeed_Tick.
        /// </summary>
        private double m_CurrentPosition;
        /// <summary>
        /// Maximum move speed in m_CurrentMoveUnit, refreshed whenever that unit changes. It sets
        /// the span of the track-bar speed and the starting value of the move-speed box.
        /// </summary>
        private double m_CurrentMaxMoveSpeed;

        private DateTime m_LastPositionTime;
        /// <summary>
        /// Position sampled at the previous speed tick. Its difference to m_CurrentPosition over
        /// one timer interval is the speed shown in the status bar.
        /// </summary>
        private double m_LastPosition;

        /// <summary>
        /// Screen point of the last right-click in the trigger list, used as the location of the
        /// value dialogs. The constructor starts it at half the control's designed width and
        /// height.
        /// </summary>
        private Point m_ClickPos;
        /// <summary>
        /// Together with m_MaxPos, this is the position range for the current position unit, set by
        /// comboBoxPosUnits_SelectedIndexChanged. Trigger list entries outside that closed range
        /// are refused.
        /// </summary>
        private double m_MinPos;
        private double m_MaxPos;

        /// <summary>
        /// The axis trigger, or null when the axis has none. In that case SetMTBComponent disables
        /// the whole trigger panel, so no trigger handler is reachable from the UI.
        /// </summary>
        private IMTBAxisTrigger m_Trigger;
        /// <summary>
        /// Capacity of the hardware trigger position list. The add menu caps the number of list box
        /// entries it creates at this value.
        /// </summary>
        private int m_MaxEntriesTrigList;
	    
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.TextBox textBoxCurrentPos;
        private System.Windows.Forms.Button buttonGetPosition;
        private System.Windows.Forms.Button buttonSetPosition;
        private System.Windows.Forms.TextBox textBoxDesiredPos;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelPosRange;
        private System.Windows.Forms.ComboBox comboBoxPosUnits;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.StatusBarPanel statusBarPanelSettled;
        private System.Windows.Forms.StatusBarPanel statusBarPanelLoadWork;
        private System.Windows.Forms.StatusBarPanel statusBarPanelSpeed;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Label labelMove;
        private System.Windows.Forms.Button radioButtonAxisStop;
        private System.Windows.Forms.Button radioButtonAxisForward;
        private System.Windows.Forms.Button radioButtonAxisBack;
        private System.Windows.Forms.Label labelMoveRange;
        private System.Windows.Forms.ComboBox comboBoxMoveUnits;
        private System.Windows.Forms.TextBox textBoxMoveSpeed;
        private System.Windows.Forms.Label labelActions;
        private System.Windows.Forms.Button buttonCalibrate;
        private System.Windows.Forms.Button buttonLoad;
        private System.Windows.Forms.Button buttonWork;
        private System.Windows.Forms.TextBox textBoxMeasOrigin;
        private System.Windows.Forms.TextBox textBoxMeasPosition;
        private System.Windows.Forms.Label labelMeasOrigin;
        private System.Windows.Forms.Label labelMeasPosition;
        private System.Windows.Forms.Label labelMeasurement;
        private System.Windows.Forms.Button buttonSetMeasOrigin;
        private System.Windows.Forms.Button buttonGetMeasOrigin;
        private System.Windows.Forms.Button buttonGetMeasPosition;
        private System.Windows.Forms.Button buttonSetMeasPosition;
        private System.Windows.Forms.Label labelSpeed;
        private System.Windows.Forms.Label labelContSpeedRange;
        private System.Windows.Forms.ComboBox comboBoxContSpeedUnits;
        private System.Windows.Forms.TextBox textBoxContSpeed;
        private System.Windows.Forms.Label labelContSpeed;
        private System.Windows.Forms.Label labelContAccelRange;
        private System.Windows.Forms.ComboBox comboBoxContAccelUnits;
        private System.Windows.Forms.TextBox textBoxContAccel;
        private System.Windows.Forms.Label labelContAccel;
        private System.Windows.Forms.Label labelContStartSpeedRange;
        private System.Windows.Forms.ComboBox comboBoxContStartSpeedUnits;
        private System.Windows.Forms.TextBox textBoxContStartSpeed;
        private System.Windows.Forms.Label labelContStartSpeed;
        private System.Windows.Forms.Label labelSWLimits;
        private System.Windows.Forms.TextBox textBoxSWLimitUpper;
        private System.Windows.Forms.TextBox textBoxSWLimitLower;
        private System.Windows.Forms.Label labelSWLimitLower;
        private System.Windows.Forms.Label labelSWLimitUpper;
        private System.Windows.Forms.Button buttonSetSWLimitUpper;
        private System.Windows.Forms.Button buttonGetSWLimitUpper;
        private System.Windows.Forms.Button buttonGetSWLimitLower;
        private System.Windows.Forms.Button buttonSetSWLimitLower;
        private System.Windows.Forms.StatusBarPanel statusBarPanelSWLimit;
        private System.Windows.Forms.StatusBarPanel statusBarPanelCalibrated;
        private System.Windows.Forms.CheckBox checkBoxEnableLowerSWLimit;
        private System.Windows.Forms.CheckBox checkBoxEnableUpperSWLimit;
        private System.Windows.Forms.ComboBox comboBoxCalibrationMode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxStepWidth;
        private System.Windows.Forms.TextBox textBoxTypDeviation;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxMaxDeviation;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Its range is -100..100. The sign picks the direction and the magnitude picks a share of
        /// the speed span chosen by the Slow/Fast buttons; see trackBarVelMove_Scroll.
        /// </summary>
        private System.Windows.Forms.TrackBar trackBarVelMove;
        private System.Windows.Forms.RadioButton radioButtonFastVelMove;
        /// <summary>
        /// Fires every 500 ms once SetMTBComponent enables it. The interval value enters the speed
        /// formula directly, so changing it keeps the displayed units per second correct.
        /// </summary>
        private System.Windows.Forms.Timer timerSpeed;
        private System.Windows.Forms.TextBox textBoxClosedLoop;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelTrigger;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButtonTriggerOutPos;
        private System.Windows.Forms.RadioButton radioButtonTriggerIn;
        private System.Windows.Forms.RadioButton radioButtonTriggerOff;
        private System.Windows.Forms.RadioButton radioButtonTriggerOutStep;
        private System.Windows.Forms.Button buttonGetTriggerMode;
        /// <summary>
        /// Holds the locally edited trigger positions. Entries are strings after an edit and boxed
        /// doubles after add or Get, so every reader converts them with ToString and double.Parse.
        /// </summary>
        private System.Windows.Forms.ListBox listBoxTrigger;
        private System.Windows.Forms.Button buttonSetTrigList;
        private System.Windows.Forms.Button buttonGetTrigList;
        private System.Windows.Forms.Label labelTriggerList;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTriggerList;
        private System.Windows.Forms.ToolStripMenuItem editEntryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addEntryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeEntriesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cloneEntryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setPointerToolStripMenuItem;
        private System.Windows.Forms.Button buttonGetPointer;
        private System.Windows.Forms.RadioButton radioButtonSlowVelMove;
        private Panel panelTrigger;
        private Button buttonClearList;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem storeEntryToHWToolStripMenuItem;
        private ToolTip toolTip1;
        
        private Label label7;
        private Label label6;
        private TextBox textBoxTriggerStartPosition;
        private Label label9;
        private Label label8;
        private TextBox textBoxTriggerNumOfSteps;
        private TextBox textBoxTriggerStepSize;
        private Label labelSteps;
        private Button buttonSetTrigSteps;
        private Button buttonGetTrigSteps;
        private Label label10;
        private Button buttonSetTrigStepNumber;
        private Button buttonGetTrigStepNumber;
        private TextBox textBoxTriggerStepNumber;

        /// <summary>
        /// One-shot timer that keeps the settled icon shown. It is non-null only between a settled
        /// event and 500 ms of quiet, which is how OnMTBPositionSettled tells a burst of events
        /// from a new one.
        /// </summary>
        private System.Timers.Timer m_SettledTimer = null;
 
		/// <summary>
		/// Parameterless form used by the designer; it chains to the main constructor with a null
		/// parent.
		/// </summary>
		public AxisControl() : this(null)
		{}
		
        /// <summary>
        /// InitializeComponent runs first so that Size already holds the designed 872 by 452 when
        /// m_ClickPos is derived from it, giving 436, 226.
        /// </summary>
        public AxisControl(MTBTestForm parent) : base(parent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            m_Axis = null;
            m_CurrentPosition = 0.0;
            m_LastPositionTime = DateTime.Now;

            m_ClickPos.X = this.Size.Width / 2;
            m_ClickPos.Y = this.Size.Height / 2;

            // The sinks are created in this order. If one constructor throws, the error is shown
            // and that sink and every later one remain null. The null checks in DisposeMTB and
            // SetMTBComponent look at this.
            try
            {
                m_ContinualEvents = new MTBContinualEventSink();
                m_MoveEvents = new MTBMoveEventSink();
                m_AxisEvents = new MTBAxisEventSink();
                m_ContinualSpeedEvents = new MTBContinualSpeedEventSink();
                m_AxisTriggerEvents = new MTBAxisTriggerEventSink();
            }
            catch (Exception ex)
            {
                ErrorMessageBox.Show(ex);
            }
			
		}

        /// <summary>
        /// Detaches the panel from the axis: each sink is unadvised, then the handlers added by
        /// SetMTBComponent are removed. Removing with a newly created delegate works because
        /// delegates compare equal by target and method.
        /// </summary>
        public override void DisposeMTB()
        {
            base.DisposeMTB();

            if (m_AxisEvents == null) return;           // events not initialized
            if (m_Axis == null) return;                 // axis not initialized

            m_ContinualEvents.Unadvise(m_Axis);
            m_MoveEvents.Unadvise(m_Axis);
            m_AxisEvents.Unadvise(m_Axis);
            m_ContinualSpeedEvents.Unadvise(m_Axis);
            // The trigger sink was advised on the trigger object, so it is unadvised there and
            // only when a trigger was found.
            if(m_Trigger != null)
                m_AxisTriggerEvents.Unadvise(m_Trigger);

            m_ContinualEvents.MTBPositionChangedEvent -= new MTBContinualPositionChangedHandler(OnMTBPositionChanged);
            m_ContinualEvents.MTBTargetPositionChangedEvent -= new MTBContinualTargetPositionChangedHandler(OnMTBTargetPositionChanged);
            m_ContinualEvents.MTBPositionSettledEvent -= new MTBContinualPositionSettledHandler(OnMTBPositionSettled);
            m_ContinualEvents.MTBHWLimitReachedEvent -= new MTBContinualHWLimitReachedHandler(OnMTBHWLimitReached);
            m_MoveEvents.MTBMoveSpeedSettledEvent -= new MTBMoveSpeedSettledHandler(OnMTBMoveSpeedSettledEvent);
            m_AxisEvents.MTBLoadWorkChangedEvent -= new MTBAxisLoadWorkChangedHandler(OnMTBLoadWorkChanged);
            m_AxisEvents.MTBMeasurementOriginChangedEvent -= new MTBAxisMeasurementOriginChangedHandler(OnMTBMeasurementOriginChanged);
            m_AxisEvents.MTBMeasurementPositionChangedEvent -= new MTBAxisMeasurementPositionChangedHandler(OnMTBMeasurementPositionChanged);
            m_AxisEvents.MTBSWLimitChangedEvent -= new MTBAxisSWLimitChangedHandler(OnMTBSWLimitChanged);
            m_AxisEvents.MTBSWLimitReachedEvent -= new MTBAxisSWLimitReachedHandler(OnMTBSWLimitReached);
            m_AxisEvents.MTBCalibrationChangedEvent -= new MTBAxisCalibrationChangedHandler(OnMTBCalibChanged);
            m_AxisEvents.MTBSWLimitEnabledEvent -= new MTBAxisSWLimitEnabledHandler(OnMTBSWLimitEnabled);
            m_AxisEvents.MTBClosedLoopChangedEvent -= new MTBClosedLoopChangedHandler(OnMTBClosedLoopChangedEvent);
            m_ContinualSpeedEvents.MTBContinualSpeedChangedEvent -= new MTBContinualSpeedChangedHandler(OnMTBContinualSpeedChanged);
            m_ContinualSpeedEvents.MTBContinualStartSpeedChangedEvent -= new MTBContinualSpeedStartSpeedChangedHandler(OnMTBContinualStartSpeedChanged);
            m_ContinualSpeedEvents.MTBContinualAccelerationChangedEvent -= new MTBContinualSpeedAccelerationChangedHandler(OnMTBContinualAccelChanged);
            m_AxisTriggerEvents.MTBAxisTriggerModeChangedEvent -= new MTBAxisTriggerModeChangedHandler(OnMTBAxisTriggerModeChanged);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components created on the components container, such as timerSpeed, the
            // tool tip and the context menu, are released with it. base.Dispose runs whether or
            // not disposing is set.
            if( disposing ) 
            {
                if( components != null ) 
                {
                    components.Dispose();
                }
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxisControl));
            this.textBoxMaxDeviation = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxTypDeviation = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxStepWidth = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxCalibrationMode = new System.Windows.Forms.ComboBox();
            this.checkBoxEnableLowerSWLimit = new System.Windows.Forms.CheckBox();
            this.textBoxCurrentPos = new System.Windows.Forms.TextBox();
            this.buttonGetPosition = new System.Windows.Forms.Button();
            this.buttonSetPosition = new System.Windows.Forms.Button();
            this.textBoxDesiredPos = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelPosRange = new System.Windows.Forms.Label();
            this.comboBoxPosUnits = new System.Windows.Forms.ComboBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.statusBarPanelSettled = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelLoadWork = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelSWLimit = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelCalibrated = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelSpeed = new System.Windows.Forms.StatusBarPanel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelMove = new System.Windows.Forms.Label();
            this.radioButtonAxisStop = new System.Windows.Forms.Button();
            this.radioButtonAxisForward = new System.Windows.Forms.Button();
            this.radioButtonAxisBack = new System.Windows.Forms.Button();
            this.labelMoveRange = new System.Windows.Forms.Label();
            this.comboBoxMoveUnits = new System.Windows.Forms.ComboBox();
            this.textBoxMoveSpeed = new System.Windows.Forms.TextBox();
            this.labelActions = new System.Windows.Forms.Label();
            this.buttonCalibrate = new System.Windows.Forms.Button();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.buttonWork = new System.Windows.Forms.Button();
            this.textBoxMeasOrigin = new System.Windows.Forms.TextBox();
            this.textBoxMeasPosition = new System.Windows.Forms.TextBox();
            this.labelMeasOrigin = new System.Windows.Forms.Label();
            this.labelMeasPosition = new System.Windows.Forms.Label();
            this.labelMeasurement = new System.Windows.Forms.Label();
            this.buttonSetMeasOrigin = new System.Windows.Forms.Button();
            this.buttonGetMeasOrigin = new System.Windows.Forms.Button();
            this.buttonGetMeasPosition = new System.Windows.Forms.Button();
            this.buttonSetMeasPosition = new System.Windows.Forms.Button();
            this.labelSpeed = new System.Windows.Forms.Label();
            this.labelContSpeedRange = new System.Windows.Forms.Label();
            this.comboBoxContSpeedUnits = new System.Windows.Forms.ComboBox();
            this.textBoxContSpeed = new System.Windows.Forms.TextBox();
            this.labelContSpeed = new System.Windows.Forms.Label();
            this.labelContAccelRange = new System.Windows.Forms.Label();
            this.comboBoxContAccelUnits = new System.Windows.Forms.ComboBox();
            this.textBoxContAccel = new System.Windows.Forms.TextBox();
            this.labelContAccel = new System.Windows.Forms.Label();
            this.labelContStartSpeedRange = new System.Windows.Forms.Label();
            this.comboBoxContStartSpeedUnits = new System.Windows.Forms.ComboBox();
            this.textBoxContStartSpeed = new System.Windows.Forms.TextBox();
            this.labelContStartSpeed = new System.Windows.Forms.Label();
            this.labelSWLimits = new System.Windows.Forms.Label();
            this.textBoxSWLimitUpper = new System.Windows.Forms.TextBox();
            this.textBoxSWLimitLower = new System.Windows.Forms.TextBox();
            this.labelSWLimitLower = new System.Windows.Forms.Label();
            this.labelSWLimitUpper = new System.Windows.Forms.Label();
            this.buttonSetSWLimitUpper = new System.Windows.Forms.Button();
            this.buttonGetSWLimitUpper = new System.Windows.Forms.Button();
            this.buttonGetSWLimitLower = new System.Windows.Forms.Button();
            this.buttonSetSWLimitLower = new System.Windows.Forms.Button();
            this.checkBoxEnableUpperSWLimit = new System.Windows.Forms.CheckBox();
            this.trackBarVelMove = new System.Windows.Forms.TrackBar();
            this.radioButtonSlowVelMove = new System.Windows.Forms.RadioButton();
            this.radioButtonFastVelMove = new System.Windows.Forms.RadioButton();
            this.timerSpeed = new System.Windows.Forms.Timer(this.components);
            this.textBoxClosedLoop = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.labelTrigger = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonTriggerOutStep = new System.Windows.Forms.RadioButton();
            this.radioButtonTriggerOutPos = new System.Windows.Forms.RadioButton();
            this.radioButtonTriggerIn = new System.Windows.Forms.RadioButton();
            this.radioButtonTriggerOff = new System.Windows.Forms.RadioButton();
            this.buttonGetTriggerMode = new System.Windows.Forms.Button();
            this.listBoxTrigger = new System.Windows.Forms.ListBox();
            this.contextMenuStripTriggerList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editEntryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addEntryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeEntriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cloneEntryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.setPointerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.storeEntryToHWToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonGetTrigList = new System.Windows.Forms.Button();
            this.labelTriggerList = new System.Windows.Forms.Label();
            this.buttonSetTrigList = new System.Windows.Forms.Button();
            this.buttonGetPointer = new System.Windows.Forms.Button();
            this.panelTrigger = new System.Windows.Forms.Panel();
            this.buttonClearList = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.labelSteps = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonSetTrigStepNumber = new System.Windows.Forms.Button();
            this.buttonSetTrigSteps = new System.Windows.Forms.Button();
            this.buttonGetTrigStepNumber = new System.Windows.Forms.Button();
            this.buttonGetTrigSteps = new System.Windows.Forms.Button();
            this.textBoxTriggerStepNumber = new System.Windows.Forms.TextBox();
            this.textBoxTriggerNumOfSteps = new System.Windows.Forms.TextBox();
            this.textBoxTriggerStepSize = new System.Windows.Forms.TextBox();
            this.textBoxTriggerStartPosition = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.m_MainGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSettled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelLoadWork)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSWLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCalibrated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVelMove)).BeginInit();
            this.panel1.SuspendLayout();
            this.contextMenuStripTriggerList.SuspendLayout();
            this.panelTrigger.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_MainGroupBox
            // 
            this.m_MainGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_MainGroupBox.Controls.Add(this.panelTrigger);
            this.m_MainGroupBox.Controls.Add(this.textBoxClosedLoop);
            this.m_MainGroupBox.Controls.Add(this.label5);
            this.m_MainGroupBox.Controls.Add(this.radioButtonSlowVelMove);
            this.m_MainGroupBox.Controls.Add(this.textBoxMaxDeviation);
            this.m_MainGroupBox.Controls.Add(this.radioButtonFastVelMove);
            this.m_MainGroupBox.Controls.Add(this.label4);
            this.m_MainGroupBox.Controls.Add(this.textBoxTypDeviation);
            this.m_MainGroupBox.Controls.Add(this.label3);
            this.m_MainGroupBox.Controls.Add(this.textBoxStepWidth);
            this.m_MainGroupBox.Controls.Add(this.label2);
            this.m_MainGroupBox.Controls.Add(this.comboBoxCalibrationMode);
            this.m_MainGroupBox.Controls.Add(this.checkBoxEnableLowerSWLimit);
            this.m_MainGroupBox.Controls.Add(this.textBoxCurrentPos);
            this.m_MainGroupBox.Controls.Add(this.buttonGetPosition);
            this.m_MainGroupBox.Controls.Add(this.buttonSetPosition);
            this.m_MainGroupBox.Controls.Add(this.textBoxDesiredPos);
            this.m_MainGroupBox.Controls.Add(this.label1);
            this.m_MainGroupBox.Controls.Add(this.labelPosRange);
            this.m_MainGroupBox.Controls.Add(this.comboBoxPosUnits);
            this.m_MainGroupBox.Controls.Add(this.statusBar);
            this.m_MainGroupBox.Controls.Add(this.labelStatus);
            this.m_MainGroupBox.Controls.Add(this.labelMove);
            this.m_MainGroupBox.Controls.Add(this.radioButtonAxisStop);
            this.m_MainGroupBox.Controls.Add(this.radioButtonAxisForward);
            this.m_MainGroupBox.Controls.Add(this.radioButtonAxisBack);
            this.m_MainGroupBox.Controls.Add(this.labelMoveRange);
            this.m_MainGroupBox.Controls.Add(this.comboBoxMoveUnits);
            this.m_MainGroupBox.Controls.Add(this.textBoxMoveSpeed);
            this.m_MainGroupBox.Controls.Add(this.labelActions);
            this.m_MainGroupBox.Controls.Add(this.buttonCalibrate);
            this.m_MainGroupBox.Controls.Add(this.buttonLoad);
            this.m_MainGroupBox.Controls.Add(this.buttonWork);
            this.m_MainGroupBox.Controls.Add(this.textBoxMeasOrigin);
            this.m_MainGroupBox.Controls.Add(this.textBoxMeasPosition);
            this.m_MainGroupBox.Controls.Add(this.labelMeasOrigin);
            this.m_MainGroupBox.Controls.Add(this.labelMeasPosition);
            this.m_MainGroupBox.Controls.Add(this.labelMeasurement);
            this.m_MainGroupBox.Controls.Add(this.buttonSetMeasOrigin);
            this.m_MainGroupBox.Controls.Add(this.buttonGetMeasOrigin);
            this.m_MainGroupBox.Controls.Add(this.buttonGetMeasPosition);
            this.m_MainGroupBox.Controls.Add(this.buttonSetMeasPosition);
            this.m_MainGroupBox.Controls.Add(this.labelSpeed);
            this.m_MainGroupBox.Controls.Add(this.labelContSpeedRange);
            this.m_MainGroupBox.Controls.Add(this.comboBoxContSpeedUnits);
            this.m_MainGroupBox.Controls.Add(this.textBoxContSpeed);
            this.m_MainGroupBox.Controls.Add(this.labelContSpeed);
            this.m_MainGroupBox.Controls.Add(this.labelContAccelRange);
            this.m_MainGroupBox.Controls.Add(this.comboBoxContAccelUnits);
            this.m_MainGroupBox.Controls.Add(this.textBoxContAccel);
            this.m_MainGroupBox.Controls.Add(this.labelContAccel);
            this.m_MainGroupBox.Controls.Add(this.labelContStartSpeedRange);
            this.m_MainGroupBox.Controls.Add(this.comboBoxContStartSpeedUnits);
            this.m_MainGroupBox.Controls.Add(this.textBoxContStartSpeed);
            this.m_MainGroupBox.Controls.Add(this.labelContStartSpeed);
            this.m_MainGroupBox.Controls.Add(this.labelSWLimits);
            this.m_MainGroupBox.Controls.Add(this.textBoxSWLimitUpper);
            this.m_MainGroupBox.Controls.Add(this.textBoxSWLimitLower);
            this.m_MainGroupBox.Controls.Add(this.labelSWLimitLower);
            this.m_MainGroupBox.Controls.Add(this.labelSWLimitUpper);
            this.m_MainGroupBox.Controls.Add(this.buttonSetSWLimitUpper);
            this.m_MainGroupBox.Controls.Add(this.buttonGetSWLimitUpper);
            this.m_MainGroupBox.Controls.Add(this.buttonGetSWLimitLower);
            this.m_MainGroupBox.Controls.Add(this.buttonSetSWLimitLower);
            this.m_MainGroupBox.Controls.Add(this.checkBoxEnableUpperSWLimit);
            this.m_MainGroupBox.Controls.Add(this.trackBarVelMove);
            this.m_MainGroupBox.Size = new System.Drawing.Size(868, 444);
            this.m_MainGroupBox.Controls.SetChildIndex(this.trackBarVelMove, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_CaptionPicture, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_CheckBoxEnableEventLogging, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxEnableUpperSWLimit, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonSetSWLimitLower, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetSWLimitLower, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetSWLimitUpper, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonSetSWLimitUpper, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelSWLimitUpper, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelSWLimitLower, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxSWLimitLower, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxSWLimitUpper, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelSWLimits, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelContStartSpeed, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxContStartSpeed, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.comboBoxContStartSpeedUnits, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelContStartSpeedRange, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelContAccel, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxContAccel, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.comboBoxContAccelUnits, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelContAccelRange, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelContSpeed, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxContSpeed, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.comboBoxContSpeedUnits, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelContSpeedRange, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelSpeed, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonSetMeasPosition, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetMeasPosition, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetMeasOrigin, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonSetMeasOrigin, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelMeasurement, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelMeasPosition, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelMeasOrigin, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxMeasPosition, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxMeasOrigin, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonWork, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonLoad, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonCalibrate, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelActions, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxMoveSpeed, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.comboBoxMoveUnits, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelMoveRange, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.radioButtonAxisBack, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.radioButtonAxisForward, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.radioButtonAxisStop, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelMove, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelStatus, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.statusBar, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_MonitorLockControl, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.comboBoxPosUnits, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelPosRange, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.label1, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxDesiredPos, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonSetPosition, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetPosition, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxCurrentPos, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_CmdSetModeControl, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxEnableLowerSWLimit, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.comboBoxCalibrationMode, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.label2, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxStepWidth, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.label3, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxTypDeviation, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.label4, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.radioButtonFastVelMove, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxMaxDeviation, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.radioButtonSlowVelMove, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_StressControl, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.label5, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxClosedLoop, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.panelTrigger, 0);
            // 
            // m_MonitorLockControl
            // 
            this.m_MonitorLockControl.TabIndex = 35;
            // 
            // m_StressControl
            // 
            this.m_StressControl.TabIndex = 93;
            // 
            // m_CmdSetModeControl
            // 
            this.m_CmdSetModeControl.TabIndex = 34;
            // 
            // m_CheckBoxEnableEventLogging
            // 
            this.m_CheckBoxEnableEventLogging.TabIndex = 36;
            // 
            // textBoxMaxDeviation
            // 
            this.textBoxMaxDeviation.Location = new System.Drawing.Point(664, 240);
            this.textBoxMaxDeviation.Name = "textBoxMaxDeviation";
            this.textBoxMaxDeviation.ReadOnly = true;
            this.textBoxMaxDeviation.Size = new System.Drawing.Size(48, 20);
            this.textBoxMaxDeviation.TabIndex = 100;
            this.textBoxMaxDeviation.Text = "-";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(576, 240);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 23);
            this.label4.TabIndex = 99;
            this.label4.Text = "Max. Deviation";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxTypDeviation
            // 
            this.textBoxTypDeviation.Location = new System.Drawing.Point(664, 208);
            this.textBoxTypDeviation.Name = "textBoxTypDeviation";
            this.textBoxTypDeviation.ReadOnly = true;
            this.textBoxTypDeviation.Size = new System.Drawing.Size(48, 20);
            this.textBoxTypDeviation.TabIndex = 98;
            this.textBoxTypDeviation.Text = "-";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(576, 208);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 23);
            this.label3.TabIndex = 97;
            this.label3.Text = "Typ. Deviation";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxStepWidth
            // 
            this.textBoxStepWidth.Location = new System.Drawing.Point(664, 176);
            this.textBoxStepWidth.Name = "textBoxStepWidth";
            this.textBoxStepWidth.ReadOnly = true;
            this.textBoxStepWidth.Size = new System.Drawing.Size(48, 20);
            this.textBoxStepWidth.TabIndex = 96;
            this.textBoxStepWidth.Text = "-";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(576, 176);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 23);
            this.label2.TabIndex = 95;
            this.label2.Text = "Step Width";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxCalibrationMode
            // 
            this.comboBoxCalibrationMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCalibrationMode.Enabled = false;
            this.comboBoxCalibrationMode.Location = new System.Drawing.Point(384, 240);
            this.comboBoxCalibrationMode.Name = "comboBoxCalibrationMode";
            this.comboBoxCalibrationMode.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCalibrationMode.TabIndex = 33;
            // 
            // checkBoxEnableLowerSWLimit
            // 
            this.checkBoxEnableLowerSWLimit.Enabled = false;
            this.checkBoxEnableLowerSWLimit.Location = new System.Drawing.Point(160, 208);
            this.checkBoxEnableLowerSWLimit.Name = "checkBoxEnableLowerSWLimit";
            this.checkBoxEnableLowerSWLimit.Size = new System.Drawing.Size(16, 24);
            this.checkBoxEnableLowerSWLimit.TabIndex = 22;
            this.checkBoxEnableLowerSWLimit.Click += new System.EventHandler(this.checkBoxEnableLowerSWLimit_Click);
            // 
            // textBoxCurrentPos
            // 
            this.textBoxCurrentPos.Location = new System.Drawing.Point(112, 16);
            this.textBoxCurrentPos.Name = "textBoxCurrentPos";
            this.textBoxCurrentPos.ReadOnly = true;
            this.textBoxCurrentPos.Size = new System.Drawing.Size(56, 20);
            this.textBoxCurrentPos.TabIndex = 70;
            // 
            // buttonGetPosition
            // 
            this.buttonGetPosition.Enabled = false;
            this.buttonGetPosition.Location = new System.Drawing.Point(176, 16);
            this.buttonGetPosition.Name = "buttonGetPosition";
            this.buttonGetPosition.Size = new System.Drawing.Size(32, 23);
            this.buttonGetPosition.TabIndex = 0;
            this.buttonGetPosition.Text = "Get";
            this.buttonGetPosition.Click += new System.EventHandler(this.buttonGetPosition_Click);
            // 
            // buttonSetPosition
            // 
            this.buttonSetPosition.Enabled = false;
            this.buttonSetPosition.Location = new System.Drawing.Point(216, 16);
            this.buttonSetPosition.Name = "buttonSetPosition";
            this.buttonSetPosition.Size = new System.Drawing.Size(32, 23);
            this.buttonSetPosition.TabIndex = 1;
            this.buttonSetPosition.Text = "Set";
            this.buttonSetPosition.Click += new System.EventHandler(this.buttonSetPosition_Click);
            // 
            // textBoxDesiredPos
            // 
            this.textBoxDesiredPos.Enabled = false;
            this.textBoxDesiredPos.Location = new System.Drawing.Point(256, 16);
            this.textBoxDesiredPos.Name = "textBoxDesiredPos";
            this.textBoxDesiredPos.Size = new System.Drawing.Size(56, 20);
            this.textBoxDesiredPos.TabIndex = 2;
            this.textBoxDesiredPos.Text = "0";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 21);
            this.label1.TabIndex = 86;
            this.label1.Text = "Position";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPosRange
            // 
            this.labelPosRange.Location = new System.Drawing.Point(312, 16);
            this.labelPosRange.Name = "labelPosRange";
            this.labelPosRange.Size = new System.Drawing.Size(128, 21);
            this.labelPosRange.TabIndex = 85;
            this.labelPosRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxPosUnits
            // 
            this.comboBoxPosUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPosUnits.ItemHeight = 13;
            this.comboBoxPosUnits.Location = new System.Drawing.Point(440, 16);
            this.comboBoxPosUnits.Name = "comboBoxPosUnits";
            this.comboBoxPosUnits.Size = new System.Drawing.Size(64, 21);
            this.comboBoxPosUnits.TabIndex = 3;
            this.comboBoxPosUnits.SelectedIndexChanged += new System.EventHandler(this.comboBoxPosUnits_SelectedIndexChanged);
            // 
            // statusBar
            // 
            this.statusBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.statusBar.Dock = System.Windows.Forms.DockStyle.None;
            this.statusBar.Location = new System.Drawing.Point(112, 412);
            this.statusBar.Name = "statusBar";
            this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanelSettled,
            this.statusBarPanelLoadWork,
            this.statusBarPanelSWLimit,
            this.statusBarPanelCalibrated,
            this.statusBarPanelSpeed});
            this.statusBar.ShowPanels = true;
            this.statusBar.Size = new System.Drawing.Size(600, 22);
            this.statusBar.SizingGrip = false;
            this.statusBar.TabIndex = 65;
            this.statusBar.Text = "statusBar";
            // 
            // statusBarPanelSettled
            // 
            this.statusBarPanelSettled.Icon = ((System.Drawing.Icon)(resources.GetObject("statusBarPanelSettled.Icon")));
            this.statusBarPanelSettled.Name = "statusBarPanelSettled";
            this.statusBarPanelSettled.Text = "Settled";
            // 
            // statusBarPanelLoadWork
            // 
            this.statusBarPanelLoadWork.Name = "statusBarPanelLoadWork";
            this.statusBarPanelLoadWork.Text = "Intermediate";
            // 
            // statusBarPanelSWLimit
            // 
            this.statusBarPanelSWLimit.Name = "statusBarPanelSWLimit";
            this.statusBarPanelSWLimit.Text = "SW limit: None";
            // 
            // statusBarPanelCalibrated
            // 
            this.statusBarPanelCalibrated.Name = "statusBarPanelCalibrated";
            this.statusBarPanelCalibrated.Text = "Not calibrated";
            this.statusBarPanelCalibrated.Width = 200;
            // 
            // statusBarPanelSpeed
            // 
            this.statusBarPanelSpeed.Name = "statusBarPanelSpeed";
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelStatus.Location = new System.Drawing.Point(8, 412);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(48, 21);
            this.labelStatus.TabIndex = 69;
            this.labelStatus.Text = "Status";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMove
            // 
            this.labelMove.Location = new System.Drawing.Point(8, 144);
            this.labelMove.Name = "labelMove";
            this.labelMove.Size = new System.Drawing.Size(48, 21);
            this.labelMove.TabIndex = 68;
            this.labelMove.Text = "Move";
            this.labelMove.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // radioButtonAxisStop
            // 
            this.radioButtonAxisStop.Enabled = false;
            this.radioButtonAxisStop.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonAxisStop.Image")));
            this.radioButtonAxisStop.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.radioButtonAxisStop.Location = new System.Drawing.Point(144, 144);
            this.radioButtonAxisStop.Name = "radioButtonAxisStop";
            this.radioButtonAxisStop.Size = new System.Drawing.Size(24, 24);
            this.radioButtonAxisStop.TabIndex = 11;
            this.radioButtonAxisStop.Click += new System.EventHandler(this.radioButtonAxisStop_Click);
            // 
            // radioButtonAxisForward
            // 
            this.radioButtonAxisForward.Enabled = false;
            this.radioButtonAxisForward.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonAxisForward.Image")));
            this.radioButtonAxisForward.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.radioButtonAxisForward.Location = new System.Drawing.Point(176, 144);
            this.radioButtonAxisForward.Name = "radioButtonAxisForward";
            this.radioButtonAxisForward.Size = new System.Drawing.Size(24, 24);
            this.radioButtonAxisForward.TabIndex = 12;
            this.radioButtonAxisForward.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButtonAxisForward_MouseDown);
            this.radioButtonAxisForward.MouseUp += new System.Windows.Forms.MouseEventHandler(this.radioButtonAxisForward_MouseUp);
            // 
            // radioButtonAxisBack
            // 
            this.radioButtonAxisBack.Enabled = false;
            this.radioButtonAxisBack.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonAxisBack.Image")));
            this.radioButtonAxisBack.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.radioButtonAxisBack.Location = new System.Drawing.Point(112, 144);
            this.radioButtonAxisBack.Name = "radioButtonAxisBack";
            this.radioButtonAxisBack.Size = new System.Drawing.Size(24, 24);
            this.radioButtonAxisBack.TabIndex = 10;
            this.radioButtonAxisBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButtonAxisBack_MouseDown);
            this.radioButtonAxisBack.MouseUp += new System.Windows.Forms.MouseEventHandler(this.radioButtonAxisBack_MouseUp);
            // 
            // labelMoveRange
            // 
            this.labelMoveRange.Location = new System.Drawing.Point(312, 144);
            this.labelMoveRange.Name = "labelMoveRange";
            this.labelMoveRange.Size = new System.Drawing.Size(128, 21);
            this.labelMoveRange.TabIndex = 84;
            this.labelMoveRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxMoveUnits
            // 
            this.comboBoxMoveUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMoveUnits.Enabled = false;
            this.comboBoxMoveUnits.ItemHeight = 13;
            this.comboBoxMoveUnits.Location = new System.Drawing.Point(440, 144);
            this.comboBoxMoveUnits.Name = "comboBoxMoveUnits";
            this.comboBoxMoveUnits.Size = new System.Drawing.Size(64, 21);
            this.comboBoxMoveUnits.TabIndex = 14;
            this.comboBoxMoveUnits.SelectedIndexChanged += new System.EventHandler(this.comboBoxMoveUnits_SelectedIndexChanged);
            // 
            // textBoxMoveSpeed
            // 
            this.textBoxMoveSpeed.Enabled = false;
            this.textBoxMoveSpeed.Location = new System.Drawing.Point(256, 144);
            this.textBoxMoveSpeed.Name = "textBoxMoveSpeed";
            this.textBoxMoveSpeed.Size = new System.Drawing.Size(56, 20);
            this.textBoxMoveSpeed.TabIndex = 13;
            this.textBoxMoveSpeed.Text = "100";
            // 
            // labelActions
            // 
            this.labelActions.Location = new System.Drawing.Point(8, 240);
            this.labelActions.Name = "labelActions";
            this.labelActions.Size = new System.Drawing.Size(48, 21);
            this.labelActions.TabIndex = 67;
            this.labelActions.Text = "Actions";
            this.labelActions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonCalibrate
            // 
            this.buttonCalibrate.Enabled = false;
            this.buttonCalibrate.Location = new System.Drawing.Point(312, 240);
            this.buttonCalibrate.Name = "buttonCalibrate";
            this.buttonCalibrate.Size = new System.Drawing.Size(64, 23);
            this.buttonCalibrate.TabIndex = 32;
            this.buttonCalibrate.Text = "Calibrate";
            this.buttonCalibrate.Click += new System.EventHandler(this.buttonCalibrate_Click);
            // 
            // buttonLoad
            // 
            this.buttonLoad.Enabled = false;
            this.buttonLoad.Location = new System.Drawing.Point(112, 240);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(64, 23);
            this.buttonLoad.TabIndex = 30;
            this.buttonLoad.Text = "Load";
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // buttonWork
            // 
            this.buttonWork.Enabled = false;
            this.buttonWork.Location = new System.Drawing.Point(184, 240);
            this.buttonWork.Name = "buttonWork";
            this.buttonWork.Size = new System.Drawing.Size(64, 23);
            this.buttonWork.TabIndex = 31;
            this.buttonWork.Text = "Work";
            this.buttonWork.Click += new System.EventHandler(this.buttonWork_Click);
            // 
            // textBoxMeasOrigin
            // 
            this.textBoxMeasOrigin.Location = new System.Drawing.Point(184, 176);
            this.textBoxMeasOrigin.Name = "textBoxMeasOrigin";
            this.textBoxMeasOrigin.Size = new System.Drawing.Size(56, 20);
            this.textBoxMeasOrigin.TabIndex = 16;
            this.textBoxMeasOrigin.Text = "0";
            // 
            // textBoxMeasPosition
            // 
            this.textBoxMeasPosition.Location = new System.Drawing.Point(408, 176);
            this.textBoxMeasPosition.Name = "textBoxMeasPosition";
            this.textBoxMeasPosition.Size = new System.Drawing.Size(56, 20);
            this.textBoxMeasPosition.TabIndex = 19;
            this.textBoxMeasPosition.Text = "0";
            // 
            // labelMeasOrigin
            // 
            this.labelMeasOrigin.Location = new System.Drawing.Point(112, 176);
            this.labelMeasOrigin.Name = "labelMeasOrigin";
            this.labelMeasOrigin.Size = new System.Drawing.Size(40, 21);
            this.labelMeasOrigin.TabIndex = 88;
            this.labelMeasOrigin.Text = "Origin";
            this.labelMeasOrigin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMeasPosition
            // 
            this.labelMeasPosition.Location = new System.Drawing.Point(336, 176);
            this.labelMeasPosition.Name = "labelMeasPosition";
            this.labelMeasPosition.Size = new System.Drawing.Size(48, 21);
            this.labelMeasPosition.TabIndex = 90;
            this.labelMeasPosition.Text = "Position";
            this.labelMeasPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMeasurement
            // 
            this.labelMeasurement.Location = new System.Drawing.Point(8, 176);
            this.labelMeasurement.Name = "labelMeasurement";
            this.labelMeasurement.Size = new System.Drawing.Size(100, 21);
            this.labelMeasurement.TabIndex = 89;
            this.labelMeasurement.Text = "Measurement";
            this.labelMeasurement.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonSetMeasOrigin
            // 
            this.buttonSetMeasOrigin.Location = new System.Drawing.Point(288, 176);
            this.buttonSetMeasOrigin.Name = "buttonSetMeasOrigin";
            this.buttonSetMeasOrigin.Size = new System.Drawing.Size(32, 23);
            this.buttonSetMeasOrigin.TabIndex = 18;
            this.buttonSetMeasOrigin.Text = "Set";
            this.buttonSetMeasOrigin.Click += new System.EventHandler(this.buttonSetMeasOrigin_Click);
            // 
            // buttonGetMeasOrigin
            // 
            this.buttonGetMeasOrigin.Location = new System.Drawing.Point(248, 176);
            this.buttonGetMeasOrigin.Name = "buttonGetMeasOrigin";
            this.buttonGetMeasOrigin.Size = new System.Drawing.Size(32, 23);
            this.buttonGetMeasOrigin.TabIndex = 17;
            this.buttonGetMeasOrigin.Text = "Get";
            this.buttonGetMeasOrigin.Click += new System.EventHandler(this.buttonGetMeasOrigin_Click);
            // 
            // buttonGetMeasPosition
            // 
            this.buttonGetMeasPosition.Location = new System.Drawing.Point(472, 176);
            this.buttonGetMeasPosition.Name = "buttonGetMeasPosition";
            this.buttonGetMeasPosition.Size = new System.Drawing.Size(32, 23);
            this.buttonGetMeasPosition.TabIndex = 20;
            this.buttonGetMeasPosition.Text = "Get";
            this.buttonGetMeasPosition.Click += new System.EventHandler(this.buttonGetMeasPosition_Click);
            // 
            // buttonSetMeasPosition
            // 
            this.buttonSetMeasPosition.Location = new System.Drawing.Point(512, 176);
            this.buttonSetMeasPosition.Name = "buttonSetMeasPosition";
            this.buttonSetMeasPosition.Size = new System.Drawing.Size(32, 23);
            this.buttonSetMeasPosition.TabIndex = 21;
            this.buttonSetMeasPosition.Text = "Set";
            this.buttonSetMeasPosition.Click += new System.EventHandler(this.buttonSetMeasPosition_Click);
            // 
            // labelSpeed
            // 
            this.labelSpeed.Location = new System.Drawing.Point(216, 144);
            this.labelSpeed.Name = "labelSpeed";
            this.labelSpeed.Size = new System.Drawing.Size(40, 21);
            this.labelSpeed.TabIndex = 87;
            this.labelSpeed.Text = "Speed";
            this.labelSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelContSpeedRange
            // 
            this.labelContSpeedRange.Location = new System.Drawing.Point(312, 48);
            this.labelContSpeedRange.Name = "labelContSpeedRange";
            this.labelContSpeedRange.Size = new System.Drawing.Size(128, 21);
            this.labelContSpeedRange.TabIndex = 84;
            this.labelContSpeedRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxContSpeedUnits
            // 
            this.comboBoxContSpeedUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxContSpeedUnits.Enabled = false;
            this.comboBoxContSpeedUnits.ItemHeight = 13;
            this.comboBoxContSpeedUnits.Location = new System.Drawing.Point(440, 48);
            this.comboBoxContSpeedUnits.Name = "comboBoxContSpeedUnits";
            this.comboBoxContSpeedUnits.Size = new System.Drawing.Size(64, 21);
            this.comboBoxContSpeedUnits.TabIndex = 5;
            this.comboBoxContSpeedUnits.SelectedIndexChanged += new System.EventHandler(this.comboBoxContSpeedUnits_SelectedIndexChanged);
            // 
            // textBoxContSpeed
            // 
            this.textBoxContSpeed.Enabled = false;
            this.textBoxContSpeed.Location = new System.Drawing.Point(256, 48);
            this.textBoxContSpeed.Name = "textBoxContSpeed";
            this.textBoxContSpeed.Size = new System.Drawing.Size(56, 20);
            this.textBoxContSpeed.TabIndex = 4;
            this.textBoxContSpeed.Text = "100";
            this.textBoxContSpeed.Leave += new System.EventHandler(this.textBoxContSpeed_Leave);
            // 
            // labelContSpeed
            // 
            this.labelContSpeed.Location = new System.Drawing.Point(216, 48);
            this.labelContSpeed.Name = "labelContSpeed";
            this.labelContSpeed.Size = new System.Drawing.Size(40, 21);
            this.labelContSpeed.TabIndex = 87;
            this.labelContSpeed.Text = "Speed";
            this.labelContSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelContAccelRange
            // 
            this.labelContAccelRange.Location = new System.Drawing.Point(312, 112);
            this.labelContAccelRange.Name = "labelContAccelRange";
            this.labelContAccelRange.Size = new System.Drawing.Size(128, 21);
            this.labelContAccelRange.TabIndex = 84;
            this.labelContAccelRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxContAccelUnits
            // 
            this.comboBoxContAccelUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxContAccelUnits.Enabled = false;
            this.comboBoxContAccelUnits.ItemHeight = 13;
            this.comboBoxContAccelUnits.Location = new System.Drawing.Point(440, 112);
            this.comboBoxContAccelUnits.Name = "comboBoxContAccelUnits";
            this.comboBoxContAccelUnits.Size = new System.Drawing.Size(64, 21);
            this.comboBoxContAccelUnits.TabIndex = 9;
            this.comboBoxContAccelUnits.SelectedIndexChanged += new System.EventHandler(this.comboBoxContAccelUnits_SelectedIndexChanged);
            // 
            // textBoxContAccel
            // 
            this.textBoxContAccel.Enabled = false;
            this.textBoxContAccel.Location = new System.Drawing.Point(256, 112);
            this.textBoxContAccel.Name = "textBoxContAccel";
            this.textBoxContAccel.Size = new System.Drawing.Size(56, 20);
            this.textBoxContAccel.TabIndex = 8;
            this.textBoxContAccel.Text = "100";
            this.textBoxContAccel.Leave += new System.EventHandler(this.textBoxContAccel_Leave);
            // 
            // labelContAccel
            // 
            this.labelContAccel.Location = new System.Drawing.Point(184, 112);
            this.labelContAccel.Name = "labelContAccel";
            this.labelContAccel.Size = new System.Drawing.Size(72, 21);
            this.labelContAccel.TabIndex = 87;
            this.labelContAccel.Text = "Acceleration";
            this.labelContAccel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelContStartSpeedRange
            // 
            this.labelContStartSpeedRange.Location = new System.Drawing.Point(312, 80);
            this.labelContStartSpeedRange.Name = "labelContStartSpeedRange";
            this.labelContStartSpeedRange.Size = new System.Drawing.Size(128, 21);
            this.labelContStartSpeedRange.TabIndex = 84;
            this.labelContStartSpeedRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxContStartSpeedUnits
            // 
            this.comboBoxContStartSpeedUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxContStartSpeedUnits.Enabled = false;
            this.comboBoxContStartSpeedUnits.ItemHeight = 13;
            this.comboBoxContStartSpeedUnits.Location = new System.Drawing.Point(440, 80);
            this.comboBoxContStartSpeedUnits.Name = "comboBoxContStartSpeedUnits";
            this.comboBoxContStartSpeedUnits.Size = new System.Drawing.Size(64, 21);
            this.comboBoxContStartSpeedUnits.TabIndex = 7;
            this.comboBoxContStartSpeedUnits.SelectedIndexChanged += new System.EventHandler(this.comboBoxContStartSpeedUnits_SelectedIndexChanged);
            // 
            // textBoxContStartSpeed
            // 
            this.textBoxContStartSpeed.Enabled = false;
            this.textBoxContStartSpeed.Location = new System.Drawing.Point(256, 80);
            this.textBoxContStartSpeed.Name = "textBoxContStartSpeed";
            this.textBoxContStartSpeed.Size = new System.Drawing.Size(56, 20);
            this.textBoxContStartSpeed.TabIndex = 6;
            this.textBoxContStartSpeed.Text = "100";
            this.textBoxContStartSpeed.Leave += new System.EventHandler(this.textBoxContStartSpeed_Leave);
            // 
            // labelContStartSpeed
            // 
            this.labelContStartSpeed.Location = new System.Drawing.Point(192, 80);
            this.labelContStartSpeed.Name = "labelContStartSpeed";
            this.labelContStartSpeed.Size = new System.Drawing.Size(64, 21);
            this.labelContStartSpeed.TabIndex = 87;
            this.labelContStartSpeed.Text = "Startspeed";
            this.labelContStartSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSWLimits
            // 
            this.labelSWLimits.Location = new System.Drawing.Point(8, 208);
            this.labelSWLimits.Name = "labelSWLimits";
            this.labelSWLimits.Size = new System.Drawing.Size(100, 21);
            this.labelSWLimits.TabIndex = 89;
            this.labelSWLimits.Text = "Software limits";
            this.labelSWLimits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxSWLimitUpper
            // 
            this.textBoxSWLimitUpper.Enabled = false;
            this.textBoxSWLimitUpper.Location = new System.Drawing.Point(408, 208);
            this.textBoxSWLimitUpper.Name = "textBoxSWLimitUpper";
            this.textBoxSWLimitUpper.Size = new System.Drawing.Size(56, 20);
            this.textBoxSWLimitUpper.TabIndex = 27;
            this.textBoxSWLimitUpper.Text = "0";
            // 
            // textBoxSWLimitLower
            // 
            this.textBoxSWLimitLower.Enabled = false;
            this.textBoxSWLimitLower.Location = new System.Drawing.Point(184, 208);
            this.textBoxSWLimitLower.Name = "textBoxSWLimitLower";
            this.textBoxSWLimitLower.Size = new System.Drawing.Size(56, 20);
            this.textBoxSWLimitLower.TabIndex = 23;
            this.textBoxSWLimitLower.Text = "0";
            // 
            // labelSWLimitLower
            // 
            this.labelSWLimitLower.Location = new System.Drawing.Point(112, 208);
            this.labelSWLimitLower.Name = "labelSWLimitLower";
            this.labelSWLimitLower.Size = new System.Drawing.Size(40, 21);
            this.labelSWLimitLower.TabIndex = 88;
            this.labelSWLimitLower.Text = "Lower";
            this.labelSWLimitLower.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSWLimitUpper
            // 
            this.labelSWLimitUpper.Location = new System.Drawing.Point(336, 208);
            this.labelSWLimitUpper.Name = "labelSWLimitUpper";
            this.labelSWLimitUpper.Size = new System.Drawing.Size(48, 21);
            this.labelSWLimitUpper.TabIndex = 90;
            this.labelSWLimitUpper.Text = "Upper";
            this.labelSWLimitUpper.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonSetSWLimitUpper
            // 
            this.buttonSetSWLimitUpper.Enabled = false;
            this.buttonSetSWLimitUpper.Location = new System.Drawing.Point(512, 208);
            this.buttonSetSWLimitUpper.Name = "buttonSetSWLimitUpper";
            this.buttonSetSWLimitUpper.Size = new System.Drawing.Size(32, 23);
            this.buttonSetSWLimitUpper.TabIndex = 29;
            this.buttonSetSWLimitUpper.Text = "Set";
            this.buttonSetSWLimitUpper.Click += new System.EventHandler(this.buttonSetSWLimitUpper_Click);
            // 
            // buttonGetSWLimitUpper
            // 
            this.buttonGetSWLimitUpper.Enabled = false;
            this.buttonGetSWLimitUpper.Location = new System.Drawing.Point(472, 208);
            this.buttonGetSWLimitUpper.Name = "buttonGetSWLimitUpper";
            this.buttonGetSWLimitUpper.Size = new System.Drawing.Size(32, 23);
            this.buttonGetSWLimitUpper.TabIndex = 28;
            this.buttonGetSWLimitUpper.Text = "Get";
            this.buttonGetSWLimitUpper.Click += new System.EventHandler(this.buttonGetSWLimitUpper_Click);
            // 
            // buttonGetSWLimitLower
            // 
            this.buttonGetSWLimitLower.Enabled = false;
            this.buttonGetSWLimitLower.Location = new System.Drawing.Point(248, 208);
            this.buttonGetSWLimitLower.Name = "buttonGetSWLimitLower";
            this.buttonGetSWLimitLower.Size = new System.Drawing.Size(32, 23);
            this.buttonGetSWLimitLower.TabIndex = 24;
            this.buttonGetSWLimitLower.Text = "Get";
            this.buttonGetSWLimitLower.Click += new System.EventHandler(this.buttonGetSWLimitLower_Click);
            // 
            // buttonSetSWLimitLower
            // 
            this.buttonSetSWLimitLower.Enabled = false;
            this.buttonSetSWLimitLower.Location = new System.Drawing.Point(288, 208);
            this.buttonSetSWLimitLower.Name = "buttonSetSWLimitLower";
            this.buttonSetSWLimitLower.Size = new System.Drawing.Size(32, 23);
            this.buttonSetSWLimitLower.TabIndex = 25;
            this.buttonSetSWLimitLower.Text = "Set";
            this.buttonSetSWLimitLower.Click += new System.EventHandler(this.buttonSetSWLimitLower_Click);
            // 
            // checkBoxEnableUpperSWLimit
            // 
            this.checkBoxEnableUpperSWLimit.Enabled = false;
            this.checkBoxEnableUpperSWLimit.Location = new System.Drawing.Point(384, 208);
            this.checkBoxEnableUpperSWLimit.Name = "checkBoxEnableUpperSWLimit";
            this.checkBoxEnableUpperSWLimit.Size = new System.Drawing.Size(16, 24);
            this.checkBoxEnableUpperSWLimit.TabIndex = 26;
            this.checkBoxEnableUpperSWLimit.Click += new System.EventHandler(this.checkBoxEnableUpperSWLimit_Click);
            // 
            // trackBarVelMove
            // 
            this.trackBarVelMove.AutoSize = false;
            this.trackBarVelMove.Enabled = false;
            this.trackBarVelMove.LargeChange = 50;
            this.trackBarVelMove.Location = new System.Drawing.Point(568, 144);
            this.trackBarVelMove.Maximum = 100;
            this.trackBarVelMove.Minimum = -100;
            this.trackBarVelMove.Name = "trackBarVelMove";
            this.trackBarVelMove.Size = new System.Drawing.Size(152, 26);
            this.trackBarVelMove.SmallChange = 10;
            this.trackBarVelMove.TabIndex = 15;
            this.trackBarVelMove.TickFrequency = 10;
            this.trackBarVelMove.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarVelMove.Scroll += new System.EventHandler(this.trackBarVelMove_Scroll);
            this.trackBarVelMove.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBarVelMove_MouseUp);
            // 
            // radioButtonSlowVelMove
            // 
            this.radioButtonSlowVelMove.AutoSize = true;
            this.radioButtonSlowVelMove.Checked = true;
            this.radioButtonSlowVelMove.Enabled = false;
            this.radioButtonSlowVelMove.Location = new System.Drawing.Point(726, 148);
            this.radioButtonSlowVelMove.Name = "radioButtonSlowVelMove";
            this.radioButtonSlowVelMove.Size = new System.Drawing.Size(48, 17);
            this.radioButtonSlowVelMove.TabIndex = 102;
            this.radioButtonSlowVelMove.TabStop = true;
            this.radioButtonSlowVelMove.Text = "Slow";
            this.radioButtonSlowVelMove.UseVisualStyleBackColor = true;
            // 
            // radioButtonFastVelMove
            // 
            this.radioButtonFastVelMove.AutoSize = true;
            this.radioButtonFastVelMove.Enabled = false;
            this.radioButtonFastVelMove.Location = new System.Drawing.Point(780, 148);
            this.radioButtonFastVelMove.Name = "radioButtonFastVelMove";
            this.radioButtonFastVelMove.Size = new System.Drawing.Size(45, 17);
            this.radioButtonFastVelMove.TabIndex = 102;
            this.radioButtonFastVelMove.Text = "Fast";
            this.radioButtonFastVelMove.UseVisualStyleBackColor = true;
            // 
            // timerSpeed
            // 
            this.timerSpeed.Interval = 500;
            this.timerSpeed.Tick += new System.EventHandler(this.timerSpeed_Tick);
            // 
            // textBoxClosedLoop
            // 
            this.textBoxClosedLoop.Location = new System.Drawing.Point(802, 177);
            this.textBoxClosedLoop.Name = "textBoxClosedLoop";
            this.textBoxClosedLoop.ReadOnly = true;
            this.textBoxClosedLoop.Size = new System.Drawing.Size(48, 20);
            this.textBoxClosedLoop.TabIndex = 104;
            this.textBoxClosedLoop.Text = "-";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(723, 175);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(84, 23);
            this.label5.TabIndex = 103;
            this.label5.Text = "Closed Loop";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTrigger
            // 
            this.labelTrigger.Location = new System.Drawing.Point(5, 5);
            this.labelTrigger.Name = "labelTrigger";
            this.labelTrigger.Size = new System.Drawing.Size(48, 21);
            this.labelTrigger.TabIndex = 67;
            this.labelTrigger.Text = "Trigger";
            this.labelTrigger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonTriggerOutStep);
            this.panel1.Controls.Add(this.radioButtonTriggerOutPos);
            this.panel1.Controls.Add(this.radioButtonTriggerIn);
            this.panel1.Controls.Add(this.radioButtonTriggerOff);
            this.panel1.Controls.Add(this.buttonGetTriggerMode);
            this.panel1.Location = new System.Drawing.Point(109, -1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 29);
            this.panel1.TabIndex = 105;
            // 
            // radioButtonTriggerOutStep
            // 
            this.radioButtonTriggerOutStep.AutoSize = true;
            this.radioButtonTriggerOutStep.Location = new System.Drawing.Point(220, 7);
            this.radioButtonTriggerOutStep.Name = "radioButtonTriggerOutStep";
            this.radioButtonTriggerOutStep.Size = new System.Drawing.Size(80, 17);
            this.radioButtonTriggerOutStep.TabIndex = 3;
            this.radioButtonTriggerOutStep.TabStop = true;
            this.radioButtonTriggerOutStep.Tag = "4";
            this.radioButtonTriggerOutStep.Text = "Out on step";
            this.radioButtonTriggerOutStep.UseVisualStyleBackColor = true;
            this.radioButtonTriggerOutStep.Click += new System.EventHandler(this.radioButtonTrigger_Click);
            // 
            // radioButtonTriggerOutPos
            // 
            this.radioButtonTriggerOutPos.AutoSize = true;
            this.radioButtonTriggerOutPos.Location = new System.Drawing.Point(98, 7);
            this.radioButtonTriggerOutPos.Name = "radioButtonTriggerOutPos";
            this.radioButtonTriggerOutPos.Size = new System.Drawing.Size(111, 17);
            this.radioButtonTriggerOutPos.TabIndex = 2;
            this.radioButtonTriggerOutPos.TabStop = true;
            this.radioButtonTriggerOutPos.Tag = "2";
            this.radioButtonTriggerOutPos.Text = "Out on list position";
            this.radioButtonTriggerOutPos.UseVisualStyleBackColor = true;
            this.radioButtonTriggerOutPos.Click += new System.EventHandler(this.radioButtonTrigger_Click);
            // 
            // radioButtonTriggerIn
            // 
            this.radioButtonTriggerIn.AutoSize = true;
            this.radioButtonTriggerIn.Location = new System.Drawing.Point(53, 7);
            this.radioButtonTriggerIn.Name = "radioButtonTriggerIn";
            this.radioButtonTriggerIn.Size = new System.Drawing.Size(34, 17);
            this.radioButtonTriggerIn.TabIndex = 1;
            this.radioButtonTriggerIn.TabStop = true;
            this.radioButtonTriggerIn.Tag = "1";
            this.radioButtonTriggerIn.Text = "In";
            this.radioButtonTriggerIn.UseVisualStyleBackColor = true;
            this.radioButtonTriggerIn.Click += new System.EventHandler(this.radioButtonTrigger_Click);
            // 
            // radioButtonTriggerOff
            // 
            this.radioButtonTriggerOff.AutoSize = true;
            this.radioButtonTriggerOff.Location = new System.Drawing.Point(3, 7);
            this.radioButtonTriggerOff.Name = "radioButtonTriggerOff";
            this.radioButtonTriggerOff.Size = new System.Drawing.Size(39, 17);
            this.radioButtonTriggerOff.TabIndex = 0;
            this.radioButtonTriggerOff.TabStop = true;
            this.radioButtonTriggerOff.Tag = "0";
            this.radioButtonTriggerOff.Text = "Off";
            this.radioButtonTriggerOff.UseVisualStyleBackColor = true;
            this.radioButtonTriggerOff.Click += new System.EventHandler(this.radioButtonTrigger_Click);
            // 
            // buttonGetTriggerMode
            // 
            this.buttonGetTriggerMode.Location = new System.Drawing.Point(320, 4);
            this.buttonGetTriggerMode.Name = "buttonGetTriggerMode";
            this.buttonGetTriggerMode.Size = new System.Drawing.Size(32, 23);
            this.buttonGetTriggerMode.TabIndex = 4;
            this.buttonGetTriggerMode.Text = "Get";
            this.buttonGetTriggerMode.Click += new System.EventHandler(this.buttonGetTriggerMode_Click);
            // 
            // listBoxTrigger
            // 
            this.listBoxTrigger.ContextMenuStrip = this.contextMenuStripTriggerList;
            this.listBoxTrigger.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.listBoxTrigger.Location = new System.Drawing.Point(157, 34);
            this.listBoxTrigger.Name = "listBoxTrigger";
            this.listBoxTrigger.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxTrigger.Size = new System.Drawing.Size(141, 95);
            this.listBoxTrigger.TabIndex = 0;
            this.listBoxTrigger.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBoxTrigger_MouseDown);
            this.listBoxTrigger.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBoxTrigger_KeyDown);
            // 
            // contextMenuStripTriggerList
            // 
            this.contextMenuStripTriggerList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editEntryToolStripMenuItem,
            this.addEntryToolStripMenuItem,
            this.removeEntriesToolStripMenuItem,
            this.cloneEntryToolStripMenuItem,
            this.toolStripSeparator1,
            this.setPointerToolStripMenuItem,
            this.storeEntryToHWToolStripMenuItem});
            this.contextMenuStripTriggerList.Name = "contextMenuStripTriggerBuffer";
            this.contextMenuStripTriggerList.Size = new System.Drawing.Size(174, 164);
            // 
            // editEntryToolStripMenuItem
            // 
            this.editEntryToolStripMenuItem.Name = "editEntryToolStripMenuItem";
            this.editEntryToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.editEntryToolStripMenuItem.Text = "&Edit entry";
            this.editEntryToolStripMenuItem.Click += new System.EventHandler(this.editEntryToolStripMenuItem_Click);
            // 
            // addEntryToolStripMenuItem
            // 
            this.addEntryToolStripMenuItem.Name = "addEntryToolStripMenuItem";
            this.addEntryToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.addEntryToolStripMenuItem.Text = "&Add entry";
            this.addEntryToolStripMenuItem.Click += new System.EventHandler(this.addEntryToolStripMenuItem_Click);
            // 
            // removeEntriesToolStripMenuItem
            // 
            this.removeEntriesToolStripMenuItem.Name = "removeEntriesToolStripMenuItem";
            this.removeEntriesToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.removeEntriesToolStripMenuItem.Text = "&Remove entries";
            this.removeEntriesToolStripMenuItem.Click += new System.EventHandler(this.removeEntriesToolStripMenuItem_Click);
            // 
            // cloneEntryToolStripMenuItem
            // 
            this.cloneEntryToolStripMenuItem.Name = "cloneEntryToolStripMenuItem";
            this.cloneEntryToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.cloneEntryToolStripMenuItem.Text = "&Clone entry";
            this.cloneEntryToolStripMenuItem.Click += new System.EventHandler(this.cloneEntryToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(170, 6);
            // 
            // setPointerToolStripMenuItem
            // 
            this.setPointerToolStripMenuItem.Name = "setPointerToolStripMenuItem";
            this.setPointerToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.setPointerToolStripMenuItem.Text = "&Set pointer";
            this.setPointerToolStripMenuItem.Click += new System.EventHandler(this.setPointerToolStripMenuItem_Click);
            // 
            // storeEntryToHWToolStripMenuItem
            // 
            this.storeEntryToHWToolStripMenuItem.Name = "storeEntryToHWToolStripMenuItem";
            this.storeEntryToHWToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.storeEntryToHWToolStripMenuItem.Text = "S&tore entry to HW";
            this.storeEntryToHWToolStripMenuItem.Click += new System.EventHandler(this.storeEntryToHWToolStripMenuItem_Click);
            // 
            // buttonGetTrigList
            // 
            this.buttonGetTrigList.Location = new System.Drawing.Point(309, 34);
            this.buttonGetTrigList.Name = "buttonGetTrigList";
            this.buttonGetTrigList.Size = new System.Drawing.Size(32, 23);
            this.buttonGetTrigList.TabIndex = 1;
            this.buttonGetTrigList.Text = "Get";
            this.toolTip1.SetToolTip(this.buttonGetTrigList, "Press \'Ctrl\' to use separate commands for each entry.");
            this.buttonGetTrigList.Click += new System.EventHandler(this.buttonGetTrigList_Click);
            // 
            // labelTriggerList
            // 
            this.labelTriggerList.Location = new System.Drawing.Point(109, 34);
            this.labelTriggerList.Name = "labelTriggerList";
            this.labelTriggerList.Size = new System.Drawing.Size(40, 21);
            this.labelTriggerList.TabIndex = 88;
            this.labelTriggerList.Text = "List";
            this.labelTriggerList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonSetTrigList
            // 
            this.buttonSetTrigList.Location = new System.Drawing.Point(347, 34);
            this.buttonSetTrigList.Name = "buttonSetTrigList";
            this.buttonSetTrigList.Size = new System.Drawing.Size(32, 23);
            this.buttonSetTrigList.TabIndex = 2;
            this.buttonSetTrigList.Text = "Set";
            this.buttonSetTrigList.Click += new System.EventHandler(this.buttonSetTrigList_Click);
            // 
            // buttonGetPointer
            // 
            this.buttonGetPointer.Location = new System.Drawing.Point(308, 92);
            this.buttonGetPointer.Name = "buttonGetPointer";
            this.buttonGetPointer.Size = new System.Drawing.Size(71, 23);
            this.buttonGetPointer.TabIndex = 4;
            this.buttonGetPointer.Text = "Get pointer";
            this.buttonGetPointer.UseVisualStyleBackColor = true;
            this.buttonGetPointer.Click += new System.EventHandler(this.buttonGetPointer_Click);
            // 
            // panelTrigger
            // 
            this.panelTrigger.Controls.Add(this.listBoxTrigger);
            this.panelTrigger.Controls.Add(this.buttonClearList);
            this.panelTrigger.Controls.Add(this.buttonGetPointer);
            this.panelTrigger.Controls.Add(this.label10);
            this.panelTrigger.Controls.Add(this.label9);
            this.panelTrigger.Controls.Add(this.label8);
            this.panelTrigger.Controls.Add(this.label7);
            this.panelTrigger.Controls.Add(this.labelSteps);
            this.panelTrigger.Controls.Add(this.label6);
            this.panelTrigger.Controls.Add(this.labelTriggerList);
            this.panelTrigger.Controls.Add(this.labelTrigger);
            this.panelTrigger.Controls.Add(this.buttonSetTrigStepNumber);
            this.panelTrigger.Controls.Add(this.buttonSetTrigSteps);
            this.panelTrigger.Controls.Add(this.buttonGetTrigStepNumber);
            this.panelTrigger.Controls.Add(this.buttonSetTrigList);
            this.panelTrigger.Controls.Add(this.buttonGetTrigSteps);
            this.panelTrigger.Controls.Add(this.panel1);
            this.panelTrigger.Controls.Add(this.textBoxTriggerStepNumber);
            this.panelTrigger.Controls.Add(this.buttonGetTrigList);
            this.panelTrigger.Controls.Add(this.textBoxTriggerNumOfSteps);
            this.panelTrigger.Controls.Add(this.textBoxTriggerStepSize);
            this.panelTrigger.Controls.Add(this.textBoxTriggerStartPosition);
            this.panelTrigger.Location = new System.Drawing.Point(3, 267);
            this.panelTrigger.Name = "panelTrigger";
            this.panelTrigger.Size = new System.Drawing.Size(847, 139);
            this.panelTrigger.TabIndex = 109;
            // 
            // buttonClearList
            // 
            this.buttonClearList.Location = new System.Drawing.Point(308, 63);
            this.buttonClearList.Name = "buttonClearList";
            this.buttonClearList.Size = new System.Drawing.Size(71, 23);
            this.buttonClearList.TabIndex = 3;
            this.buttonClearList.Text = "Clear";
            this.buttonClearList.UseVisualStyleBackColor = true;
            this.buttonClearList.Click += new System.EventHandler(this.buttonClearList_Click);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(472, 112);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(87, 21);
            this.label10.TabIndex = 88;
            this.label10.Text = "Step number";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(472, 86);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(87, 21);
            this.label9.TabIndex = 88;
            this.label9.Text = "Number of steps";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(472, 60);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(87, 21);
            this.label8.TabIndex = 88;
            this.label8.Text = "Step size";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(472, 34);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(87, 21);
            this.label7.TabIndex = 88;
            this.label7.Text = "Start position";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSteps
            // 
            this.labelSteps.Location = new System.Drawing.Point(658, 63);
            this.labelSteps.Name = "labelSteps";
            this.labelSteps.Size = new System.Drawing.Size(189, 44);
            this.labelSteps.TabIndex = 88;
            this.labelSteps.Text = "0, 100, 200, ..., 800, 900\r\n\r\n";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(426, 34);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(40, 21);
            this.label6.TabIndex = 88;
            this.label6.Text = "Steps";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonSetTrigStepNumber
            // 
            this.buttonSetTrigStepNumber.Location = new System.Drawing.Point(696, 111);
            this.buttonSetTrigStepNumber.Name = "buttonSetTrigStepNumber";
            this.buttonSetTrigStepNumber.Size = new System.Drawing.Size(32, 23);
            this.buttonSetTrigStepNumber.TabIndex = 12;
            this.buttonSetTrigStepNumber.Text = "Set";
            this.buttonSetTrigStepNumber.Click += new System.EventHandler(this.buttonSetTrigStepNumber_Click);
            // 
            // buttonSetTrigSteps
            // 
            this.buttonSetTrigSteps.Location = new System.Drawing.Point(696, 33);
            this.buttonSetTrigSteps.Name = "buttonSetTrigSteps";
            this.buttonSetTrigSteps.Size = new System.Drawing.Size(32, 23);
            this.buttonSetTrigSteps.TabIndex = 7;
            this.buttonSetTrigSteps.Text = "Set";
            this.buttonSetTrigSteps.Click += new System.EventHandler(this.buttonSetTrigSteps_Click);
            // 
            // buttonGetTrigStepNumber
            // 
            this.buttonGetTrigStepNumber.Location = new System.Drawing.Point(658, 111);
            this.buttonGetTrigStepNumber.Name = "buttonGetTrigStepNumber";
            this.buttonGetTrigStepNumber.Size = new System.Drawing.Size(32, 23);
            this.buttonGetTrigStepNumber.TabIndex = 11;
            this.buttonGetTrigStepNumber.Text = "Get";
            this.buttonGetTrigStepNumber.Click += new System.EventHandler(this.buttonGetTrigStepNumber_Click);
            // 
            // buttonGetTrigSteps
            // 
            this.buttonGetTrigSteps.Location = new System.Drawing.Point(658, 33);
            this.buttonGetTrigSteps.Name = "buttonGetTrigSteps";
            this.buttonGetTrigSteps.Size = new System.Drawing.Size(32, 23);
            this.buttonGetTrigSteps.TabIndex = 6;
            this.buttonGetTrigSteps.Text = "Get";
            this.buttonGetTrigSteps.Click += new System.EventHandler(this.buttonGetTrigSteps_Click);
            // 
            // textBoxTriggerStepNumber
            // 
            this.textBoxTriggerStepNumber.Location = new System.Drawing.Point(565, 112);
            this.textBoxTriggerStepNumber.Name = "textBoxTriggerStepNumber";
            this.textBoxTriggerStepNumber.Size = new System.Drawing.Size(87, 20);
            this.textBoxTriggerStepNumber.TabIndex = 10;
            this.textBoxTriggerStepNumber.Text = "10";
            this.textBoxTriggerStepNumber.TextChanged += new System.EventHandler(this.triggerStepDefinitions_TextChanged);
            // 
            // textBoxTriggerNumOfSteps
            // 
            this.textBoxTriggerNumOfSteps.Location = new System.Drawing.Point(565, 86);
            this.textBoxTriggerNumOfSteps.Name = "textBoxTriggerNumOfSteps";
            this.textBoxTriggerNumOfSteps.Size = new System.Drawing.Size(87, 20);
            this.textBoxTriggerNumOfSteps.TabIndex = 9;
            this.textBoxTriggerNumOfSteps.Text = "10";
            this.textBoxTriggerNumOfSteps.TextChanged += new System.EventHandler(this.triggerStepDefinitions_TextChanged);
            // 
            // textBoxTriggerStepSize
            // 
            this.textBoxTriggerStepSize.Location = new System.Drawing.Point(565, 60);
            this.textBoxTriggerStepSize.Name = "textBoxTriggerStepSize";
            this.textBoxTriggerStepSize.Size = new System.Drawing.Size(87, 20);
            this.textBoxTriggerStepSize.TabIndex = 8;
            this.textBoxTriggerStepSize.Text = "100";
            this.textBoxTriggerStepSize.TextChanged += new System.EventHandler(this.triggerStepDefinitions_TextChanged);
            // 
            // textBoxTriggerStartPosition
            // 
            this.textBoxTriggerStartPosition.Location = new System.Drawing.Point(565, 34);
            this.textBoxTriggerStartPosition.Name = "textBoxTriggerStartPosition";
            this.textBoxTriggerStartPosition.Size = new System.Drawing.Size(87, 20);
            this.textBoxTriggerStartPosition.TabIndex = 5;
            this.textBoxTriggerStartPosition.Text = "0";
            this.textBoxTriggerStartPosition.TextChanged += new System.EventHandler(this.triggerStepDefinitions_TextChanged);
            // 
            // AxisControl
            // 
            this.Name = "AxisControl";
            this.Size = new System.Drawing.Size(872, 452);
            this.Controls.SetChildIndex(this.m_MainGroupBox, 0);
            this.m_MainGroupBox.ResumeLayout(false);
            this.m_MainGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSettled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelLoadWork)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSWLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCalibrated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVelMove)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.contextMenuStripTriggerList.ResumeLayout(false);
            this.panelTrigger.ResumeLayout(false);
            this.panelTrigger.PerformLayout();
            this.ResumeLayout(false);

        }
 		#endregion

        #region Communication and getting the data
        /// <summary>
        /// Binds an axis and fills the panel in a fixed order. First the supported controls are
        /// enabled. Then each unit combo gets its units and index 0, which sets the current unit
        /// through its change handler. Next the initial values are read in those units. The event
        /// sinks are advised last. Each unit list must contain at least one entry, because
        /// selecting index 0 of an empty combo box throws.
        /// </summary>
        public override void SetMTBComponent(IMTBComponent axis, Image captionImage)
        {
            base.SetMTBComponent(axis, captionImage);

            m_Axis = (IMTBAxis) axis;
            Text = m_Axis.Name;

            // Get supported features
            switch(m_Axis.Motorization)
            {
                // A manual axis can only be read, so only the Get button is enabled. A
                // motorization value not listed here leaves every command control disabled.
                case MTBMotorization.MTBMotorizationManual:
                    buttonGetPosition.Enabled = true;
                    break;
                // A motorized axis gets position setting, the move buttons, the track bar and the
                // speed boxes. Start speed and acceleration are enabled further down, each by its
                // own capability flag.
                case MTBMotorization.MTBMotorizationMotorized:
                    buttonGetPosition.Enabled = true;
                    buttonSetPosition.Enabled = true;
                    textBoxDesiredPos.Enabled = true;
                    textBoxMoveSpeed.Enabled = true;
                    textBoxContSpeed.Enabled = true;
                    comboBoxContSpeedUnits.Enabled = true;
                    comboBoxMoveUnits.Enabled = true;
                    radioButtonAxisBack.Enabled = true;
                    radioButtonAxisForward.Enabled = true;
                    radioButtonAxisStop.Enabled = true;
                    trackBarVelMove.Enabled = true;
                    radioButtonFastVelMove.Enabled = true;
                    radioButtonSlowVelMove.Enabled = true;
                    break;
                default:
                    break;
            }

            for (int i=0; i<m_Axis.GetPositionUnitCount(); i++)
            {
                comboBoxPosUnits.Items.Add(m_Axis.GetPositionUnit(i));
            }
            // Selecting index 0 runs comboBoxPosUnits_SelectedIndexChanged. That handler sets
            // m_CurrentPosUnit, m_MinPos and m_MaxPos and fills the deviation and step-width boxes
            // before anything below reads them.
            comboBoxPosUnits.SelectedIndex = 0;

            for (int i=0; i<m_Axis.GetSpeedUnitCount(); i++)
            {
                comboBoxMoveUnits.Items.Add(m_Axis.GetSpeedUnit(i));
            }
            // Likewise runs comboBoxMoveUnits_SelectedIndexChanged, which sets m_CurrentMoveUnit;
            // the next line needs it.
            comboBoxMoveUnits.SelectedIndex = 0;

            // Read again here so the move-speed box starts at the maximum speed of the first move
            // unit.
            m_CurrentMaxMoveSpeed = m_Axis.GetMaxMoveSpeed(m_CurrentMoveUnit);
            textBoxMoveSpeed.Text = m_CurrentMaxMoveSpeed.ToString();

            for (int i=0; i<m_Axis.GetContinualSpeedUnitCount(); i++)
            {
                comboBoxContSpeedUnits.Items.Add(m_Axis.GetContinualSpeedUnit(i));
            }
            comboBoxContSpeedUnits.SelectedIndex = 0;

            // Selecting the first continual speed unit has already filled the range label; this
            // line writes the current continual speed in that unit.
            textBoxContSpeed.Text = m_Axis.GetContinualSpeed(comboBoxContSpeedUnits.SelectedItem.ToString()).ToString();

            // A limit already reached at binding time disables one move button: the lower limit
            // disables forward and the upper limit disables back. This is the same mapping
            // OnMTBHWLimitReached uses when limits change later.
            switch (m_Axis.IsOnHWLimit)
            {
                case MTBLimits.MTBL_LW: // lower limit is reached
                    radioButtonAxisForward.Enabled = false;
                    break;
                case MTBLimits.MTBL_UP: // upper limit is reached
                    radioButtonAxisBack.Enabled = false;
                    break;
                default:
                    break;
            }

            // Hands the axis, the parent's ID and the motorization to the lock control.
            m_MonitorLockControl.SetComponent(m_Axis, m_Parent.ID, false, m_Axis.Motorization);

            // Each supported calibration mode is added under its enum name, and
            // buttonCalibrate_Click turns the selected name back into the enum with Enum.Parse.
            // For example, if the flags contain MTBC_LOWER and MTBC_UPPER, the list holds those
            // two names and MTBC_LOWER is preselected.
            if ((m_Axis.CalibrationModes & MTBCalibrationModes.MTBC_CURRENT) != 0)
                comboBoxCalibrationMode.Items.Add(MTBCalibrationModes.MTBC_CURRENT.ToString());
            if ((m_Axis.CalibrationModes & MTBCalibrationModes.MTBC_LOWER) != 0)
                comboBoxCalibrationMode.Items.Add(MTBCalibrationModes.MTBC_LOWER.ToString());
            if ((m_Axis.CalibrationModes & MTBCalibrationModes.MTBC_UPPER) != 0)
                comboBoxCalibrationMode.Items.Add(MTBCalibrationModes.MTBC_UPPER.ToString());
            // With no supported mode, the combo box and the Calibrate button stay disabled as the
            // designer left them.
            if (comboBoxCalibrationMode.Items.Count > 0)
            {
                comboBoxCalibrationMode.Enabled = true;
                comboBoxCalibrationMode.SelectedIndex = 0;
                buttonCalibrate.Enabled = true;
            }
            // Called directly with the current mode so the Calibrated panel is correct before any
            // calibration event arrives. This also logs the value through MonitorEvent.
            OnMTBCalibChanged(m_Axis.CalibrationMode);

            // Load and Work positions exist only on some axes. When they do, both buttons are
            // enabled and the status panel shows the current position's enum name.
            if (m_Axis.HasLoadWork)
            {
                buttonLoad.Enabled = true;
                buttonWork.Enabled = true;
                statusBar.Panels[(int)StatusBarEnum.LoadWork].Text = m_Axis.GetLoadWork().ToString();
            }

            // Start speed has its own unit list. Selecting index 0 fills the start-speed range
            // label through comboBoxContStartSpeedUnits_SelectedIndexChanged before the current
            // value is written.
            if (m_Axis.HasContinualStartSpeed)
            {
                textBoxContStartSpeed.Enabled = true;
                comboBoxContStartSpeedUnits.Enabled = true;

                for (int i=0; i<m_Axis.GetContinualStartSpeedUnitCount(); i++)
                {
                    comboBoxContStartSpeedUnits.Items.Add(m_Axis.GetContinualStartSpeedUnit(i));
                }
                comboBoxContStartSpeedUnits.SelectedIndex = 0;

                textBoxContStartSpeed.Text = m_Axis.GetContinualStartSpeed(comboBoxContStartSpeedUnits.SelectedItem.ToString()).ToString();
            }

            // Acceleration is handled exactly like start speed, with its own capability flag, unit
            // list and range label.
            if (m_Axis.HasContinualAcceleration)
            {
                textBoxContAccel.Enabled = true;
                comboBoxContAccelUnits.Enabled = true;

                for (int i=0; i<m_Axis.GetContinualAccelerationUnitCount(); i++)
                {
                    comboBoxContAccelUnits.Items.Add(m_Axis.GetContinualAccelerationUnit(i));
                }
                comboBoxContAccelUnits.SelectedIndex = 0;

                textBoxContAccel.Text = m_Axis.GetContinualAcceleration(comboBoxContAccelUnits.SelectedItem.ToString()).ToString();
            }

            // HasSWLimit is a set of flags, so upper and lower are tested separately. For each
            // supported side, the enable box shows the axis state and the Get handler is called
            // directly to fill the limit box in the current position unit.
            if ((m_Axis.HasSWLimit & MTBHasLimit.MTBL_UP) != 0)
            {
                checkBoxEnableUpperSWLimit.Enabled = true;
                checkBoxEnableUpperSWLimit.Checked = m_Axis.IsSWLimitEnabled(true);
                textBoxSWLimitUpper.Enabled = true;
                buttonSetSWLimitUpper.Enabled = true;
                buttonGetSWLimitUpper.Enabled = true;
                buttonGetSWLimitUpper_Click(null, new EventArgs());
            }

            if ((m_Axis.HasSWLimit & MTBHasLimit.MTBL_LW) != 0)
            {
                checkBoxEnableLowerSWLimit.Enabled = true;
                checkBoxEnableLowerSWLimit.Checked = m_Axis.IsSWLimitEnabled(false);
                textBoxSWLimitLower.Enabled = true;
                buttonSetSWLimitLower.Enabled = true;
                buttonGetSWLimitLower.Enabled = true;
                buttonGetSWLimitLower_Click(null, new EventArgs());
            }

            // Measurement origin and position are read for every axis. These handlers catch their
            // own exceptions, so a failed read shows an error box but binding continues.
            buttonGetMeasOrigin_Click(null, new EventArgs());
            buttonGetMeasPosition_Click(null, new EventArgs());

            // Seeds m_CurrentPosition and then starts the speed timer, which reads that field on
            // every tick.
            m_CurrentPosition = m_Axis.GetPosition(m_CurrentPosUnit);
            timerSpeed.Enabled = true;
            textBoxClosedLoop.Text = m_Axis.ClosedLoop.ToString();

            // The assignment inside the condition stores the trigger for all later trigger
            // handlers. Without a trigger, the whole trigger panel is disabled.
            if ((m_Trigger = m_Axis.Trigger) == null)
            {
                panelTrigger.Enabled = false;
            }
            else
            {
                // Stored once, because addEntryToolStripMenuItem_Click compares the list box size
                // with it on every add.
                m_MaxEntriesTrigList = m_Trigger.MaxTriggerPositionListLength;

                MTBAxisTriggerMode availableModes = m_Trigger.AvailableTriggerModes;

                // Each mode whose bit is missing from the available set has its radio button
                // disabled. The Off button is never disabled here.
                if ((availableModes & MTBAxisTriggerMode.MTBATM_IN) != MTBAxisTriggerMode.MTBATM_IN)
                    radioButtonTriggerIn.Enabled = false;
                if ((availableModes & MTBAxisTriggerMode.MTBATM_OUT) != MTBAxisTriggerMode.MTBATM_OUT)
                    radioButtonTriggerOutPos.Enabled = false;
                if ((availableModes & MTBAxisTriggerMode.MTBATM_OUTW) != MTBAxisTriggerMode.MTBATM_OUTW)
                    radioButtonTriggerOutStep.Enabled = false;

                // These Get handlers fill the trigger panel from the hardware and are called
                // directly. buttonGetTrigList_Click checks Control.ModifierKeys, so holding Ctrl
                // while binding makes it read the list entry by entry.
                buttonGetTriggerMode_Click(this, null);
                buttonGetTrigList_Click(this, null);
                buttonGetTrigSteps_Click(this, null);
                buttonGetTrigStepNumber_Click(this, null);
            }

            // A sink that could not be created leaves the panel without events.
            if (m_AxisTriggerEvents == null)
                return;
            // The trigger sink is the last one the constructor creates, so having passed the null
            // check above means all five sinks exist. Each sink gets the parent's ID before it is
            // advised.
            m_ContinualEvents.ClientID = m_Parent.ID;
            m_MoveEvents.ClientID = m_Parent.ID;
            m_AxisEvents.ClientID = m_Parent.ID;
            m_ContinualSpeedEvents.ClientID = m_Parent.ID;
            m_AxisTriggerEvents.ClientID = m_Parent.ID;

            // Four sinks are advised on the axis itself. The trigger sink is advised on the
            // trigger only when one exists, matching the Unadvise calls in DisposeMTB.
            m_ContinualEvents.Advise(m_Axis);
            m_MoveEvents.Advise(m_Axis);
            m_AxisEvents.Advise(m_Axis);
            m_ContinualSpeedEvents.Advise(m_Axis);
            if (m_Trigger != null)
                m_AxisTriggerEvents.Advise(m_Trigger);

            // These subscriptions mirror the removals in DisposeMTB one for one. A handler added
            // here must also be removed there, or it stays attached after disposal.
            m_ContinualEvents.MTBPositionChangedEvent += new MTBContinualPositionChangedHandler(OnMTBPositionChanged);
            m_ContinualEvents.MTBTargetPositionChangedEvent += new MTBContinualTargetPositionChangedHandler(OnMTBTargetPositionChanged);
            m_ContinualEvents.MTBPositionSettledEvent += new MTBContinualPositionSettledHandler(OnMTBPositionSettled);
            m_ContinualEvents.MTBHWLimitReachedEvent += new MTBContinualHWLimitReachedHandler(OnMTBHWLimitReached);
            m_MoveEvents.MTBMoveSpeedSettledEvent += new MTBMoveSpeedSettledHandler(OnMTBMoveSpeedSettledEvent);
            m_AxisEvents.MTBLoadWorkChangedEvent += new MTBAxisLoadWorkChangedHandler(OnMTBLoadWorkChanged);
            m_AxisEvents.MTBMeasurementOriginChangedEvent += new MTBAxisMeasurementOriginChangedHandler(OnMTBMeasurementOriginChanged);
            m_AxisEvents.MTBMeasurementPositionChangedEvent += new MTBAxisMeasurementPositionChangedHandler(OnMTBMeasurementPositionChanged);
            m_AxisEvents.MTBSWLimitChangedEvent += new MTBAxisSWLimitChangedHandler(OnMTBSWLimitChanged);
            m_AxisEvents.MTBSWLimitReachedEvent += new MTBAxisSWLimitReachedHandler(OnMTBSWLimitReached);
            m_AxisEvents.MTBCalibrationChangedEvent += new MTBAxisCalibrationChangedHandler(OnMTBCalibChanged);
            m_AxisEvents.MTBSWLimitEnabledEvent += new MTBAxisSWLimitEnabledHandler(OnMTBSWLimitEnabled);
            m_AxisEvents.MTBClosedLoopChangedEvent += new MTBClosedLoopChangedHandler(OnMTBClosedLoopChangedEvent);
            m_ContinualSpeedEvents.MTBContinualSpeedChangedEvent += new MTBContinualSpeedChangedHandler(OnMTBContinualSpeedChanged);
            m_ContinualSpeedEvents.MTBContinualStartSpeedChangedEvent += new MTBContinualSpeedStartSpeedChangedHandler(OnMTBContinualStartSpeedChanged);
            m_ContinualSpeedEvents.MTBContinualAccelerationChangedEvent += new MTBContinualSpeedAccelerationChangedHandler(OnMTBContinualAccelChanged);
            m_AxisTriggerEvents.MTBAxisTriggerModeChangedEvent += new MTBAxisTriggerModeChangedHandler(OnMTBAxisTriggerModeChanged);
        }
        #endregion

        #region Event Handler

        /// <summary>
        /// Positions arrive as a Hashtable keyed by unit name, and only the entry for
        /// m_CurrentPosUnit is used. For example, with "mm" selected and entries mm=12.5 and
        /// um=12500, the box shows 12.5. The unboxing cast throws if that key is missing or not a
        /// double, and the catch turns this into an error box.
        /// </summary>
        private void OnMTBPositionChanged(Hashtable positions)
        {
            try
            {
                double newPosition = (double)positions[m_CurrentPosUnit];
                MonitorEvent("PositionChanged", newPosition);
                textBoxCurrentPos.Text = newPosition.ToString();
                m_CurrentPosition = newPosition;
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// While moving, the Settled panel shows the target in the current unit.
        /// OnMTBPositionSettled later overwrites it with "Settled".
        /// </summary>
        private void OnMTBTargetPositionChanged(Hashtable positions)
        {
            MonitorEvent("TargetPositionChanged", positions[m_CurrentPosUnit]);
            statusBar.Panels[(int)StatusBarEnum.Settled].Text = "Moving to " + positions[m_CurrentPosUnit].ToString();
        }

        /// <summary>
        /// Settled events can come in bursts. A 500 ms one-shot timer keeps the event icon until
        /// the burst has been quiet that long. For example, events at 0, 200 and 400 ms create the
        /// timer once and restart it twice, so the ready icon returns at about 900 ms.
        /// </summary>
        private void OnMTBPositionSettled(Hashtable positions)
        {
            MonitorEvent("PositionSettled", positions[m_CurrentPosUnit]);

            if (m_SettledTimer == null)
            {
                // first "Settled" event of a sequence - represent it
                m_SettledTimer = new System.Timers.Timer(500);
                m_SettledTimer.SynchronizingObject = this;	// Elapsed runs on the UI thread
                m_SettledTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnSettledTimer);
                // AutoReset false makes it fire only once, after which OnSettledTimer drops the
                // reference.
                m_SettledTimer.AutoReset = false;
                m_SettledTimer.Enabled = true;
            }
            // Assigning Interval on a running System.Timers.Timer restarts its countdown, which
            // extends the wait. On the first event this runs right after creation and changes
            // nothing.
            if (m_SettledTimer.Enabled)
            {
                // settled event occured shortly after last waited -> restart timer
                m_SettledTimer.Interval=500;
            }

            statusBar.Panels[(int)StatusBarEnum.Settled].Text = "Settled";
            // StatusBarEnum must list the panels in the same order they are added to statusBar in
            // InitializeComponent, because every panel lookup casts the enum to an index.
            statusBar.Panels[(int)StatusBarEnum.Settled].Icon = (Icon)m_IconResources.GetObject("eventIcon");
        }

        /// <summary>
        /// Runs on the UI thread through SynchronizingObject, which lets it change the status bar.
        /// The panel text stays "Settled"; only the icon switches back to the ready icon.
        /// </summary>
        private void OnSettledTimer(object source, System.Timers.ElapsedEventArgs e)
        {
            statusBar.Panels[(int)StatusBarEnum.Settled].Icon = (Icon)m_IconResources.GetObject("readyIcon");
            m_SettledTimer = null;                  // communicate stop
        }

        /// <summary>
        /// state true means the limit was reached and false means it was left. For example, MTBL_UP
        /// with true enables forward and disables back, while MTBL_UP with false leaves both
        /// enabled.
        /// </summary>
        private void OnMTBHWLimitReached(bool state, MTBLimits limit)
        {
            MonitorEvent("HWLimitReached", state, limit);

            // Only a motorized axis has the move buttons; SetMTBComponent left them off otherwise.
            if (m_Axis.Motorization != MTBMotorization.MTBMotorizationMotorized)
                return;

            switch (limit)
            {
                case MTBLimits.MTBL_LW:
                    radioButtonAxisForward.Enabled = !state;
                    radioButtonAxisBack.Enabled = true;
                    break;
                case MTBLimits.MTBL_UP:
                    radioButtonAxisForward.Enabled = true;
                    radioButtonAxisBack.Enabled = !state;
                    break;
                case MTBLimits.MTBL_NONE: // octobtn may not send this event, but we are very careful 
                    radioButtonAxisForward.Enabled = true;
                    radioButtonAxisBack.Enabled = true;
                    break;
                // Any other limit value returns without touching either button.
                default: 
                    return;
            }
        }

        /// <summary>
        /// The LoadWork panel shows the enum name of the reported position.
        /// </summary>
        private void OnMTBLoadWorkChanged(MTBLoadWorkPosition type)
        {
            MonitorEvent("LoadWorkChanged", type);
            statusBar.Panels[(int)StatusBarEnum.LoadWork].Text = type.ToString();
        }

        /// <summary>
        /// Like the position event, only the current unit's entry is shown. This handler and the
        /// following hash table handlers have no try/catch, unlike OnMTBPositionChanged.
        /// </summary>
        private void OnMTBMeasurementOriginChanged(Hashtable newOrigins)
        {
            MonitorEvent("MeasurementOriginChanged", newOrigins[m_CurrentPosUnit]);
            textBoxMeasOrigin.Text = newOrigins[m_CurrentPosUnit].ToString();
        }

        private void OnMTBMeasurementPositionChanged(Hashtable newPositions)
        {
            MonitorEvent("MeasurementPositionChanged", newPositions[m_CurrentPosUnit]);
            textBoxMeasPosition.Text = newPositions[m_CurrentPosUnit].ToString();
        }

        /// <summary>
        /// Continual speeds are keyed by the unit shown in comboBoxContSpeedUnits, not by the
        /// position unit, so the box follows whichever speed unit is selected.
        /// </summary>
        private void OnMTBContinualSpeedChanged(Hashtable speeds)
        {
            MonitorEvent("ContinualSpeedChanged", speeds[comboBoxContSpeedUnits.SelectedItem.ToString()]);
            textBoxContSpeed.Text = speeds[comboBoxContSpeedUnits.SelectedItem.ToString()].ToString();
        }

        /// <summary>
        /// The same lookup, using the start-speed unit combo.
        /// </summary>
        private void OnMTBContinualStartSpeedChanged(Hashtable speeds)
        {
            MonitorEvent("ContinualStartSpeedChanged", speeds[comboBoxContStartSpeedUnits.SelectedItem.ToString()]);
            textBoxContStartSpeed.Text = speeds[comboBoxContStartSpeedUnits.SelectedItem.ToString()].ToString();
        }

        /// <summary>
        /// The same lookup, using the acceleration unit combo.
        /// </summary>
        private void OnMTBContinualAccelChanged(Hashtable accelerations)
        {
            MonitorEvent("ContinualAccelChanged", accelerations[comboBoxContAccelUnits.SelectedItem.ToString()]);
            textBoxContAccel.Text = accelerations[comboBoxContAccelUnits.SelectedItem.ToString()].ToString();
        }

        /// <summary>
        /// upper chooses which box gets the new limit, taken from the current position unit's
        /// entry.
        /// </summary>
        private void OnMTBSWLimitChanged(bool upper, Hashtable limits)
        {
            MonitorEvent("SWLimitChanged", upper, limits[m_CurrentPosUnit]);
            if (upper)
                textBoxSWLimitUpper.Text = limits[m_CurrentPosUnit].ToString();
            else
                textBoxSWLimitLower.Text = limits[m_CurrentPosUnit].ToString();
        }

        /// <summary>
        /// The text uses the enum name. For example, state true with MTBL_UP gives "SW limit:
        /// MTBL_UP", and any state false resets it to "SW limit: None".
        /// </summary>
        private void OnMTBSWLimitReached(bool state, MTBLimits limit)
        {
            MonitorEvent("SWLimitReached", state, limit);
            if (state)
                statusBar.Panels[(int)StatusBarEnum.SWLimit].Text = "SW limit: " + limit.ToString();
            else
                statusBar.Panels[(int)StatusBarEnum.SWLimit].Text = "SW limit: None";
        }

        /// <summary>
        /// Setting Checked from code does not raise Click, so the checkBox*_Click handlers do not
        /// send this value back to the axis.
        /// </summary>
        private void OnMTBSWLimitEnabled(bool upper, bool enable)
        {
            MonitorEvent("SWLimitEnabled", upper, enable);
            if (upper)
                checkBoxEnableUpperSWLimit.Checked = enable;
            else
                checkBoxEnableLowerSWLimit.Checked = enable;
        }

        /// <summary>
        /// Maps the mode to panel text. Any value not in the four cases, such as a combination of
        /// flags, shows "??????".
        /// </summary>
        private void OnMTBCalibChanged(MTBCalibrationModes mode)
        {
            MonitorEvent("CalibChanged", mode);

            switch (mode)
            {
                case MTBCalibrationModes.MTBC_NONE:
                    statusBar.Panels[(int)StatusBarEnum.Calibrated].Text = "Not calibrated";
                    break;
                case MTBCalibrationModes.MTBC_CURRENT:
                    statusBar.Panels[(int)StatusBarEnum.Calibrated].Text = "Calibrated on Current Position";
                    break;
                case MTBCalibrationModes.MTBC_LOWER:
                    statusBar.Panels[(int)StatusBarEnum.Calibrated].Text = "Calibrated on Lower Limit";
                    break;
                case MTBCalibrationModes.MTBC_UPPER:
                    statusBar.Panels[(int)StatusBarEnum.Calibrated].Text = "Calibrated on Upper Limit";
                    break;
                default:
                    statusBar.Panels[(int)StatusBarEnum.Calibrated].Text = "??????";
                    break;
            }
        }

        /// <summary>
        /// Only logged; no control changes.
        /// </summary>
        private void OnMTBMoveSpeedSettledEvent()
        {
            MonitorEvent("MoveSpeedSettled");
        }

        /// <summary>
        /// The closed-loop box shows the enum name of the reported state.
        /// </summary>
        private void OnMTBClosedLoopChangedEvent(MTBOnOff onOff)
        {
            MonitorEvent("ClosedLoopChanged", onOff);
            textBoxClosedLoop.Text = onOff.ToString();
        }
        #endregion

        #region Button Handlers

        /// <summary>
        /// Reads in the current unit and also updates m_CurrentPosition, so the next speed tick
        /// measures against this value.
        /// </summary>
        private void buttonGetPosition_Click(object sender, System.EventArgs e)
        {
            m_CurrentPosition = m_Axis.GetPosition(m_CurrentPosUnit);
            textBoxCurrentPos.Text = m_CurrentPosition.ToString();
        }

        private void buttonSetPosition_Click(object sender, System.EventArgs e)
        {
            // additional button disabled sonsitivity -> monitor has no effect on an axis
            if(m_Axis.Motorization == MTBMotorization.MTBMotorizationManual)
                return;                    // only motorized axes supports this

            // Set Wait cusor to indicate action is in progress
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // Sync is chosen when checked, then Relative is OR-ed on, so with both boxes checked
            // the mode is Sync combined with Relative.
            MTBCmdSetModes cmdMode = MTBCmdSetModes.MTBCmdSetMode_None;
            if (m_CmdSetModeControl.SyncChecked)
                cmdMode = MTBCmdSetModes.MTBCmdSetMode_Sync;
            if(m_CmdSetModeControl.RelativeChecked)
                cmdMode |= MTBCmdSetModes.MTBCmdSetMode_Relative;

            try
            {
                // The locked variant passes the parent's ID first. A non-numeric target makes
                // Double.Parse throw inside the try, and an error box is shown.
                if (m_CmdSetModeControl.LockedChecked)
                    m_Axis.SetPosition(m_Parent.ID, Double.Parse(textBoxDesiredPos.Text), m_CurrentPosUnit, cmdMode);
                else
                    m_Axis.SetPosition(Double.Parse(textBoxDesiredPos.Text), m_CurrentPosUnit, cmdMode);
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// When the position unit changes, the range, deviation, step width and displayed position
        /// are re-read in it. For example, a range of 0 and 25000 shows "0..25000". The
        /// measurement, software-limit and trigger boxes are not re-read here; they keep their
        /// values until their Get buttons or events refresh them.
        /// </summary>
        private void comboBoxPosUnits_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            m_CurrentPosUnit = comboBoxPosUnits.SelectedItem.ToString();
            m_MinPos = m_Axis.GetMinPosition(m_CurrentPosUnit);
            m_MaxPos = m_Axis.GetMaxPosition(m_CurrentPosUnit);
            labelPosRange.Text = m_MinPos + ".." + m_MaxPos;
            double maxDeviation = m_Axis.MaxDeviation(m_CurrentPosUnit);
            textBoxMaxDeviation.Text = maxDeviation.ToString();
            double typicalDeviation =  m_Axis.TypicalDeviation(m_CurrentPosUnit);
            textBoxTypDeviation.Text = typicalDeviation.ToString();
            double stepWidth = m_Axis.StepWidth(m_CurrentPosUnit);
            textBoxStepWidth.Text = stepWidth.ToString();
            textBoxCurrentPos.Text = m_Axis.GetPosition(m_CurrentPosUnit).ToString();
        }

        /// <summary>
        /// Back is a move with the negated speed. For example, 100 in the box sends Move(-100,
        /// unit).
        /// </summary>
        private void radioButtonAxisBack_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                    m_Axis.Move(m_Parent.ID, -Double.Parse(textBoxMoveSpeed.Text), m_CurrentMoveUnit);
                else
                    m_Axis.Move(-Double.Parse(textBoxMoveSpeed.Text), m_CurrentMoveUnit);
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Stops the axis, using the locked form when the lock box is checked.
        /// </summary>
        private void radioButtonAxisStop_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                    m_Axis.Stop(m_Parent.ID);
                else
                    m_Axis.Stop();
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Forward sends the box's speed unchanged in the current move unit.
        /// </summary>
        private void radioButtonAxisForward_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                    m_Axis.Move(m_Parent.ID, Double.Parse(textBoxMoveSpeed.Text), m_CurrentMoveUnit);
                else
                    m_Axis.Move(Double.Parse(textBoxMoveSpeed.Text), m_CurrentMoveUnit);
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Updates the move unit, its maximum and the range label. The speed box is not changed, so
        /// the number typed there is now read in the new unit.
        /// </summary>
        private void comboBoxMoveUnits_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            m_CurrentMoveUnit = comboBoxMoveUnits.SelectedItem.ToString();
            double min = m_Axis.GetMinMoveSpeed(m_CurrentMoveUnit);
            m_CurrentMaxMoveSpeed = m_Axis.GetMaxMoveSpeed(m_CurrentMoveUnit);
            labelMoveRange.Text = min + ".." + m_CurrentMaxMoveSpeed;
        }

        /// <summary>
        /// The mode comes from the combo text, which holds an enum name added in SetMTBComponent.
        /// The Locked and Sync boxes select one of four calls.
        /// </summary>
        private void buttonCalibrate_Click(object sender, System.EventArgs e)
        {
            // Set Wait cursor to indicate action is in progress
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            try
            {
                MTBCalibrationModes mode = (MTBCalibrationModes) Enum.Parse(typeof(MTBCalibrationModes), comboBoxCalibrationMode.Text);
                if (m_CmdSetModeControl.LockedChecked)
                {
                    if (m_CmdSetModeControl.SyncChecked)
                        m_Axis.Calibrate(m_Parent.ID, mode, MTBCmdSetModes.MTBCmdSetMode_Sync);
                    else
                        m_Axis.Calibrate(m_Parent.ID, mode, MTBCmdSetModes.MTBCmdSetMode_None);
                }
                else
                {
                    if (m_CmdSetModeControl.SyncChecked)
                        m_Axis.Calibrate(mode, MTBCmdSetModes.MTBCmdSetMode_Sync);
                    else
                        m_Axis.Calibrate(mode, MTBCmdSetModes.MTBCmdSetMode_None);
                }
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Moves to the load position. The Locked and Sync boxes pick the overload and mode, as in
        /// calibration.
        /// </summary>
        private void buttonLoad_Click(object sender, System.EventArgs e)
        {
            // Set Wait cursor to indicate action is in progress
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                {
                    if (m_CmdSetModeControl.SyncChecked)
                        m_Axis.SetLoadWork(m_Parent.ID, MTBLoadWorkPosition.MTBLW_LOAD, MTBCmdSetModes.MTBCmdSetMode_Sync);
                    else
                        m_Axis.SetLoadWork(m_Parent.ID, MTBLoadWorkPosition.MTBLW_LOAD, MTBCmdSetModes.MTBCmdSetMode_None);
                }
                else
                {
                    if (m_CmdSetModeControl.SyncChecked)
                        m_Axis.SetLoadWork(MTBLoadWorkPosition.MTBLW_LOAD, MTBCmdSetModes.MTBCmdSetMode_Sync);
                    else
                        m_Axis.SetLoadWork(MTBLoadWorkPosition.MTBLW_LOAD, MTBCmdSetModes.MTBCmdSetMode_None);
                }
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// The same as buttonLoad_Click, but with the work position.
        /// </summary>
        private void buttonWork_Click(object sender, System.EventArgs e)
        {
            // Set Wait cursor to indicate action is in progress
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            try
            {

                if (m_CmdSetModeControl.LockedChecked)
                {
                    if (m_CmdSetModeControl.SyncChecked)
                        m_Axis.SetLoadWork(m_Parent.ID, MTBLoadWorkPosition.MTBLW_WORK, MTBCmdSetModes.MTBCmdSetMode_Sync);
                    else
                        m_Axis.SetLoadWork(m_Parent.ID, MTBLoadWorkPosition.MTBLW_WORK, MTBCmdSetModes.MTBCmdSetMode_None);
                }
                else
                {
                    if (m_CmdSetModeControl.SyncChecked)
                        m_Axis.SetLoadWork(MTBLoadWorkPosition.MTBLW_WORK, MTBCmdSetModes.MTBCmdSetMode_Sync);
                    else
                        m_Axis.SetLoadWork(MTBLoadWorkPosition.MTBLW_WORK, MTBCmdSetModes.MTBCmdSetMode_None);
                }
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Reads the measurement origin in the current position unit.
        /// </summary>
        private void buttonGetMeasOrigin_Click(object sender, System.EventArgs e)
        {
            try
            {
                double val = m_Axis.GetMeasurementOrigin(m_CurrentPosUnit);
                textBoxMeasOrigin.Text = val.ToString();
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Sends the typed origin in the current position unit; a parse error is shown like a
        /// command error.
        /// </summary>
        private void buttonSetMeasOrigin_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                    m_Axis.SetMeasurementOrigin(m_Parent.ID, Double.Parse(textBoxMeasOrigin.Text), m_CurrentPosUnit);
                else
                    m_Axis.SetMeasurementOrigin(Double.Parse(textBoxMeasOrigin.Text), m_CurrentPosUnit);
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Reads the measurement position in the current position unit.
        /// </summary>
        private void buttonGetMeasPosition_Click(object sender, System.EventArgs e)
        {
            try
            {
                double val = m_Axis.GetMeasurementPosition(m_CurrentPosUnit);
                textBoxMeasPosition.Text = val.ToString();
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Sends the typed measurement position in the current position unit.
        /// </summary>
        private void buttonSetMeasPosition_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                    m_Axis.SetMeasurementPosition(m_Parent.ID, Double.Parse(textBoxMeasPosition.Text), m_CurrentPosUnit);
                else
                    m_Axis.SetMeasurementPosition(Double.Parse(textBoxMeasPosition.Text), m_CurrentPosUnit);
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Shows the range of the newly selected continual speed unit and the current speed
        /// converted into it.
        /// </summary>
        private void comboBoxContSpeedUnits_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string unit = comboBoxContSpeedUnits.SelectedItem.ToString();
            double min = m_Axis.GetMinContinualSpeed(unit);
            double max = m_Axis.GetMaxContinualSpeed(unit);
            labelContSpeedRange.Text = min + ".." + max;
            textBoxContSpeed.Text = m_Axis.GetContinualSpeed(unit).ToString();
        }

        /// <summary>
        /// The same for start speed.
        /// </summary>
        private void comboBoxContStartSpeedUnits_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string unit = comboBoxContStartSpeedUnits.SelectedItem.ToString();
            double min = m_Axis.GetMinContinualStartSpeed(unit);
            double max = m_Axis.GetMaxContinualStartSpeed(unit);
            labelContStartSpeedRange.Text = min + ".." + max;
            textBoxContStartSpeed.Text = m_Axis.GetContinualStartSpeed(unit).ToString();
        }

        /// <summary>
        /// The same for acceleration.
        /// </summary>
        private void comboBoxContAccelUnits_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string unit = comboBoxContAccelUnits.SelectedItem.ToString();
            double min = m_Axis.GetMinContinualAcceleration(unit);
            double max = m_Axis.GetMaxContinualAcceleration(unit);
            labelContAccelRange.Text = min + ".." + max;
            textBoxContAccel.Text = m_Axis.GetContinualAcceleration(unit).ToString();
        }

        /// <summary>
        /// Sent on Leave, so the value reaches the axis when focus leaves the box, not on each
        /// keystroke. Leaving without a change sends the same value again.
        /// </summary>
        private void textBoxContSpeed_Leave(object sender, System.EventArgs e)
        {
            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                    m_Axis.SetContinualSpeed(m_Parent.ID, Double.Parse(textBoxContSpeed.Text), comboBoxContSpeedUnits.SelectedItem.ToString());
                else
                    m_Axis.SetContinualSpeed(Double.Parse(textBoxContSpeed.Text), comboBoxContSpeedUnits.SelectedItem.ToString());
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// The start-speed value is sent on Leave, in the same way.
        /// </summary>
        private void textBoxContStartSpeed_Leave(object sender, System.EventArgs e)
        {
            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                    m_Axis.SetContinualStartSpeed(m_Parent.ID, Double.Parse(textBoxContStartSpeed.Text), comboBoxContStartSpeedUnits.SelectedItem.ToString());
                else
                    m_Axis.SetContinualStartSpeed(Double.Parse(textBoxContStartSpeed.Text), comboBoxContStartSpeedUnits.SelectedItem.ToString());
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// The acceleration value is sent on Leave, in the same way.
        /// </summary>
        private void textBoxContAccel_Leave(object sender, System.EventArgs e)
        {
            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                    m_Axis.SetContinualAcceleration(m_Parent.ID, Double.Parse(textBoxContAccel.Text), comboBoxContAccelUnits.SelectedItem.ToString());
                else
                    m_Axis.SetContinualAcceleration(Double.Parse(textBoxContAccel.Text), comboBoxContAccelUnits.SelectedItem.ToString());
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// true selects the upper limit. SetMTBComponent also calls this directly to fill the box.
        /// </summary>
        private void buttonGetSWLimitUpper_Click(object sender, System.EventArgs e)
        {
            try
            {
                double val = m_Axis.GetSWLimit(true, m_CurrentPosUnit);
                textBoxSWLimitUpper.Text = val.ToString();
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Sends the typed upper limit in the current position unit.
        /// </summary>
        private void buttonSetSWLimitUpper_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                    m_Axis.SetSWLimit(m_Parent.ID, true, Double.Parse(textBoxSWLimitUpper.Text), m_CurrentPosUnit);
                else
                    m_Axis.SetSWLimit(true, Double.Parse(textBoxSWLimitUpper.Text), m_CurrentPosUnit);
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// false selects the lower limit.
        /// </summary>
        private void buttonGetSWLimitLower_Click(object sender, System.EventArgs e)
        {
            try
            {
                double val = m_Axis.GetSWLimit(false, m_CurrentPosUnit);
                textBoxSWLimitLower.Text = val.ToString();
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Sends the typed lower limit in the current position unit.
        /// </summary>
        private void buttonSetSWLimitLower_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                    m_Axis.SetSWLimit(m_Parent.ID, false, Double.Parse(textBoxSWLimitLower.Text), m_CurrentPosUnit);
                else
                    m_Axis.SetSWLimit(false, Double.Parse(textBoxSWLimitLower.Text), m_CurrentPosUnit);
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Click is raised after the box has toggled, so Checked already holds the new state to
        /// send. If the call fails, the box keeps the toggled state and the error is shown.
        /// </summary>
        private void checkBoxEnableLowerSWLimit_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                    m_Axis.EnableSWLimit(m_Parent.ID, false, checkBoxEnableLowerSWLimit.Checked);
                else
                    m_Axis.EnableSWLimit(false, checkBoxEnableLowerSWLimit.Checked);
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Same as the lower box, with true selecting the upper limit.
        /// </summary>
        private void checkBoxEnableUpperSWLimit_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                    m_Axis.EnableSWLimit(m_Parent.ID, true, checkBoxEnableUpperSWLimit.Checked);
                else
                    m_Axis.EnableSWLimit(true, checkBoxEnableUpperSWLimit.Checked);
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }
        #endregion

        #region Auxiliary Methods

        /// <summary>
        /// Read-only access to the unit and speed state that the combo handlers keep current.
        /// </summary>
        public string CurrentPosUnit
        {
            get {return m_CurrentPosUnit;}
        }

        public double CurrentMaxMoveSpeed
        {
            get {return m_CurrentMaxMoveSpeed;}
        }

        public string CurrentMoveUnit
        {
            get {return m_CurrentMoveUnit;}
        }

        /// <summary>
        /// The getter parses the box text each time and throws on non-numeric text.
        /// </summary>
        public double DesiredPosition
        {
            get {return Double.Parse(textBoxDesiredPos.Text);}
            set {textBoxDesiredPos.Text = value.ToString();}
        }

        /// <summary>
        /// The setter updates the field and the box together, so the speed display sees the new
        /// value.
        /// </summary>
        public double Position
        {
            get {return m_CurrentPosition;}
            set 
            {
                m_CurrentPosition = value;
                textBoxCurrentPos.Text = value.ToString();
            }
        }

        /// <summary>
        /// Read from and written to the move-speed box as text.
        /// </summary>
        public double Speed
        {
            get {return Double.Parse(textBoxMoveSpeed.Text);}
            set {textBoxMoveSpeed.Text = value.ToString();}
        }
        #endregion

        #region Stress Mode

        /// <summary>
        /// Runs until aborted. Each pass commands a synchronous move to a random point between the
        /// lower and upper software limits in the first position unit, then sleeps 10 ms. For
        /// example, limits 0 and 100 with NextDouble 0.25 give a target of 25. A thread abort ends
        /// it quietly. Any other error is shown and stops stress mode.
        /// </summary>
        protected override void StressFunc()
        {
            try
            {
                // Create random number generator
                Random rand = new Random((int)DateTime.Now.Ticks);
                
                string unit = m_Axis.GetPositionUnit(0);
                double min = m_Axis.GetSWLimit(false, unit);
                double max = m_Axis.GetSWLimit(true, unit);
                

                for (;;)    // endless loop
                {
                    m_Axis.SetPosition(m_Parent.ID, min + rand.NextDouble() * (max-min), unit,
                        MTBCmdSetModes.MTBCmdSetMode_Sync);
                    System.Threading.Thread.Sleep(10);
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Stress function failed", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_StressControl.AbortStress();
            }         
        }
        #endregion

        #region UI Events

        /// <summary>
        /// Press and hold: pressing starts the forward move and releasing the button stops it.
        /// </summary>
        private void radioButtonAxisForward_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            radioButtonAxisForward_Click(sender, null);
        }

        private void radioButtonAxisForward_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            radioButtonAxisStop_Click(sender, null);
        }

        /// <summary>
        /// The same press-and-hold behaviour for the back direction.
        /// </summary>
        private void radioButtonAxisBack_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            radioButtonAxisBack_Click(sender, null);
        }

        private void radioButtonAxisBack_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            radioButtonAxisStop_Click(sender, null);
        }

        /// <summary>
        /// On release, the track bar snaps back to zero and the axis stops. These calls are not
        /// wrapped in try/catch.
        /// </summary>
        private void trackBarVelMove_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            trackBarVelMove.Value = 0;
            if (m_CmdSetModeControl.LockedChecked)
                m_Axis.Stop(m_Parent.ID);
            else
                m_Axis.Stop();
        }


        private void trackBarVelMove_Scroll(object sender, System.EventArgs e)
        {
            // Compute speed
            double offset, range;
            // Slow covers 0 to 1% of the maximum speed. Fast starts at 10% of the maximum and adds
            // up to the whole maximum at full deflection.
            if (radioButtonSlowVelMove.Checked)
            {
                offset = 0;
                range = m_CurrentMaxMoveSpeed * 0.01;
            }
            else
            {
                offset = m_CurrentMaxMoveSpeed * 0.1;
                range = m_CurrentMaxMoveSpeed;
            }
            // Worked example with a maximum of 1000 in Fast mode and the bar at 35: 100 + 35 ×
            // 1000 / 100 = 450. At -35 the result is -450.
            double moveSpeed = Math.Sign(trackBarVelMove.Value) * 
                (offset + Math.Abs(trackBarVelMove.Value) * range / 100.0);

            // Round speed to the next 10% step 
            // (prevents that the octobtn does not not accept the speed value)
            moveSpeed = ((int) ((moveSpeed / range) * 10.0)) * range / 10.0;

            // After the rounding above, 450 becomes int(4.5) = 4, which is 400; the cast truncates
            // toward zero, so -450 becomes -400. In Slow mode, 35 gives 3.5 with a span of 10,
            // which rounds to 3. Fast at 5 gives 150, which becomes 100, while Slow at 5 gives
            // 0.5, which becomes 0, so no command is sent.
            if(moveSpeed == 0)
                return;

            // Each Scroll event sends a new Move with the new speed; releasing the bar is handled
            // by trackBarVelMove_MouseUp.
            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                    m_Axis.Move(m_Parent.ID, moveSpeed, m_CurrentMoveUnit);
                else
                    m_Axis.Move(moveSpeed, m_CurrentMoveUnit);
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Speed is the position difference × 1000 / interval in ms. At 500 ms that is twice the
        /// difference, so a move from 10 to 15 shows "Speed: 10.00" followed by the unit and "/s".
        /// </summary>
        private void timerSpeed_Tick(object sender, System.EventArgs e)
        {
            double speed = (m_CurrentPosition - m_LastPosition) * 1000.0 / timerSpeed.Interval;
            statusBar.Panels[(int)StatusBarEnum.Speed].Text = "Speed: " + speed.ToString("F2") + 
                m_CurrentPosUnit + "/s";
            m_LastPosition = m_CurrentPosition;
        }
        #endregion

        #region Trigger

        /// <summary>
        /// Logs the new mode and updates the radio buttons to match it.
        /// </summary>
        private void OnMTBAxisTriggerModeChanged(MTBAxisTriggerMode triggerMode)
        {
            MonitorEvent("TriggerModeChanged", triggerMode);

            SelectTriggerModeRadioButton(triggerMode);
        }

        /// <summary>
        /// Setting Checked from code does not raise Click, so this does not send the mode back to
        /// the trigger. An unlisted mode leaves the current selection.
        /// </summary>
        private void SelectTriggerModeRadioButton(MTBAxisTriggerMode mode)
        {
            switch(mode)
            {
                case MTBAxisTriggerMode.MTBATM_OFF:
                    radioButtonTriggerOff.Checked = true;
                    break;
                case MTBAxisTriggerMode.MTBATM_IN:
                    radioButtonTriggerIn.Checked = true;
                    break;
                case MTBAxisTriggerMode.MTBATM_OUT:
                    radioButtonTriggerOutPos.Checked = true;
                    break;
                case MTBAxisTriggerMode.MTBATM_OUTW:
                    radioButtonTriggerOutStep.Checked = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads the mode from the hardware; it is called at binding time too.
        /// </summary>
        private void buttonGetTriggerMode_Click(object sender, System.EventArgs e)
        {
            SelectTriggerModeRadioButton(m_Trigger.GetTriggerMode());
        }

        /// <summary>
        /// Each radio button's Tag holds a number ("0", "1", "2" or "4") that is parsed and cast to
        /// MTBAxisTriggerMode, so the tags must equal the enum's numeric values. The Locked and
        /// Sync boxes pick one of four calls.
        /// </summary>
        private void radioButtonTrigger_Click(object sender, System.EventArgs e)
        {
            try
            {
                MTBAxisTriggerMode mode = (MTBAxisTriggerMode)int.Parse((string)((RadioButton)sender).Tag);
                if (m_CmdSetModeControl.LockedChecked)
                {
                    if (m_CmdSetModeControl.SyncChecked)
                        m_Trigger.SetTriggerMode(m_Parent.ID, mode, MTBCmdSetModes.MTBCmdSetMode_Sync);
                    else
                        m_Trigger.SetTriggerMode(m_Parent.ID, mode, MTBCmdSetModes.MTBCmdSetMode_None);
                }
                else
                {
                    if (m_CmdSetModeControl.SyncChecked)
                        m_Trigger.SetTriggerMode(mode, MTBCmdSetModes.MTBCmdSetMode_Sync);
                    else
                        m_Trigger.SetTriggerMode(mode, MTBCmdSetModes.MTBCmdSetMode_None);
                }
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Right-click only. If several items are selected, the selection is kept so that remove
        /// acts on all of them. A single selection is replaced by the item under the pointer.
        /// Clicking empty space leaves nothing selected, and the edit and clone menu items then
        /// return early.
        /// </summary>
        private void listBoxTrigger_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Right)
                return;

            m_ClickPos = listBoxTrigger.PointToScreen(new Point(e.X, e.Y));
            int selectionCount = listBoxTrigger.SelectedIndices.Count;
            if (selectionCount > 1)
                return;
            else if (selectionCount == 1)
                listBoxTrigger.SetSelected(listBoxTrigger.SelectedIndex, false);

            for (int i = 0; i < listBoxTrigger.Items.Count; i++)
                if (listBoxTrigger.GetItemRectangle(i).Contains(e.X, e.Y))
                {
                    listBoxTrigger.SelectedIndex = i;
                    break;
                }
         }

        /// <summary>
        /// Edits the first selected entry through a dialog placed at the last right-click. The new
        /// value is stored as text only if it lies within the current position range. Unparseable
        /// input is dropped without a message.
        /// </summary>
        private void editEntryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listBoxTrigger.SelectedIndex < 0)
                return;

            double val = double.Parse(listBoxTrigger.Items[listBoxTrigger.SelectedIndex].ToString());
            ValueInputDialog infoDialog = new ValueInputDialog(val.ToString());

            infoDialog.Location = m_ClickPos;
            infoDialog.Text = "Edit value";
            infoDialog.ShowDialog();
            if (infoDialog.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    val = double.Parse(infoDialog.Value);
                    if (val >= m_MinPos && val <= m_MaxPos)
                        listBoxTrigger.Items[listBoxTrigger.SelectedIndex] = val.ToString();
                    else
                        MessageBox.Show("Value exceeds range.", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch
                {
                }
            }
            infoDialog.Dispose();
        }

        /// <summary>
        /// Adds one or more values, but never past m_MaxEntriesTrigList. The dialog suggests the
        /// last entry plus one; for example, a last entry of 200 suggests 201.
        /// </summary>
        private void addEntryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listBoxTrigger.Items.Count >= m_MaxEntriesTrigList)
                return;

            ValueInputDialog infoDialog;

            // Suggest a valid value
            if (listBoxTrigger.Items.Count > 0)
            {
                double val = double.Parse(listBoxTrigger.Items[listBoxTrigger.Items.Count - 1].ToString()) + 1;
                infoDialog = new ValueInputDialog(val.ToString());
            }
            else
                infoDialog = new ValueInputDialog();

            infoDialog.Location = m_ClickPos;
            infoDialog.Text = "Add value(s) (separated by , or ;)";
            infoDialog.ShowDialog();
            
            bool valueOutOfRangeExceptionOccured = false;

            if (infoDialog.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    string[] strVals = infoDialog.Value.Split(new char[] { ',', ';' });
                    // Only as many pieces as there is room for are read. With capacity 10, 8
                    // entries and input "1;2;3", only 1 and 2 are considered.
                    int maxEntry = Math.Min(strVals.Length, m_MaxEntriesTrigList - listBoxTrigger.Items.Count);
                    ArrayList vals = new ArrayList();

                    for (int i = 0; i < maxEntry; i++)
                    {
                        double val = double.Parse(strVals[i]);
                        if (val < m_MinPos || val > m_MaxPos)
                            valueOutOfRangeExceptionOccured = true;
                        else 
                            vals.Add(val);
                    }
                    
                    // The list is extended only after the whole loop. A piece that fails to parse
                    // aborts the add, and values already parsed before it are dropped as well.
                    listBoxTrigger.Items.AddRange(vals.ToArray());
                }
                catch
                {
                }
            }

            // Out-of-range values were skipped individually; one message covers them all.
            if(valueOutOfRangeExceptionOccured)
                MessageBox.Show("At least one value has exceeded the range and was omitted.", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            infoDialog.Dispose();
        }

        /// <summary>
        /// SelectedItems is a live view of the selection, so items are removed from the end to keep
        /// the remaining indices valid while the collection shrinks.
        /// </summary>
        private void removeEntriesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listBoxTrigger.Items.Count <= 0)
                return; 

            ListBox.SelectedObjectCollection items = listBoxTrigger.SelectedItems;
            for (int i = items.Count - 1; i >= 0; i--)
                listBoxTrigger.Items.Remove(items[i]); 
        }

        /// <summary>
        /// Appends a copy of the first selected entry to the end of the list.
        /// </summary>
        private void cloneEntryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listBoxTrigger.SelectedIndex < 0)
                return;

            listBoxTrigger.Items.Add(listBoxTrigger.Items[listBoxTrigger.SelectedIndex]);
        }

        /// <summary>
        /// Sets the hardware list pointer to the selected index. With no valid selection, 0 is sent
        /// instead.
        /// </summary>
        private void setPointerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int index = listBoxTrigger.SelectedIndex;
                if (m_CmdSetModeControl.LockedChecked)
                    m_Trigger.SetTriggerPositionListPointer(m_Parent.ID,
                        (index >= 0 && index < listBoxTrigger.Items.Count) ? index : 0);
                else
                    m_Trigger.SetTriggerPositionListPointer(
                        (index >= 0 && index < listBoxTrigger.Items.Count) ? index : 0);
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Writes the selected value into the hardware list at the same index, cast to byte, in the
        /// current position unit. With no selection, SelectedItem is null, so the call throws
        /// before reaching the trigger and the error box is shown.
        /// </summary>
        private void storeEntryToHWToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int index = listBoxTrigger.SelectedIndex;
                if (m_CmdSetModeControl.LockedChecked)
                    m_Trigger.SetTriggerPositionListEntry(
                        m_Parent.ID,
                        (byte)((index >= 0 && index < listBoxTrigger.Items.Count) ? index : 0),
                        double.Parse(listBoxTrigger.SelectedItem.ToString()),
                        m_CurrentPosUnit);
                else
                    m_Trigger.SetTriggerPositionListEntry(
                        (byte)((index >= 0 && index < listBoxTrigger.Items.Count) ? index : 0),
                        double.Parse(listBoxTrigger.SelectedItem.ToString()),
                        m_CurrentPosUnit);
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Clears every selection and then marks the entry the hardware pointer refers to, if the
        /// list box has that many entries.
        /// </summary>
        private void buttonGetPointer_Click(object sender, EventArgs e)
        {
            int index = m_Trigger.GetTriggerPositionListPointer();
            for (int i = 0; i < listBoxTrigger.Items.Count; ++i)
                listBoxTrigger.SetSelected(i, false);
            if (index < listBoxTrigger.Items.Count)
                listBoxTrigger.SelectedIndex = index;
        }

        /// <summary>
        /// Replaces the local list with the hardware list in the current unit. Holding Ctrl reads
        /// each entry with a separate call, as the button's tool tip says; otherwise one call
        /// returns the whole array. Values are stored as boxed doubles.
        /// </summary>
        private void buttonGetTrigList_Click(object sender, EventArgs e)
        {
            listBoxTrigger.Items.Clear();

            double[] positionList;

            if (Control.ModifierKeys == Keys.Control)
            {
                int length = m_Trigger.TriggerPositionListLength;
                positionList = new double[length];

                for (int i = 0; i < length; i++)
                    positionList[i] = m_Trigger.GetTriggerPositionListEntry(i, m_CurrentPosUnit);
            }
            else
                positionList = m_Trigger.GetTriggerPositionList(m_CurrentPosUnit);

            listBoxTrigger.Items.AddRange(Array.ConvertAll<double, object>(positionList, delegate(double val) { return val; }));
         }

        /// <summary>
        /// Sends the whole local list in the current position unit. Any entry that does not parse
        /// aborts before anything is sent.
        /// </summary>
        private void buttonSetTrigList_Click(object sender, EventArgs e)
        {
            try
            {
                double[] values = new double[listBoxTrigger.Items.Count];
                for (int i = 0; i < listBoxTrigger.Items.Count; i++)
                    values[i] = double.Parse(listBoxTrigger.Items[i].ToString());

                if (m_CmdSetModeControl.LockedChecked)
                    m_Trigger.SetTriggerPositionList(m_Parent.ID, values, m_CurrentPosUnit);
                else
                    m_Trigger.SetTriggerPositionList(values, m_CurrentPosUnit);
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Clears only the hardware list. The list box keeps its entries until Get reads the list
        /// again.
        /// </summary>
        private void buttonClearList_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_CmdSetModeControl.LockedChecked)
                    m_Trigger.ClearTriggerPositionList(m_Parent.ID);
                else
                    m_Trigger.ClearTriggerPositionList();
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }
        
        /// <summary>
        /// Delete acts like the remove menu item on the current selection.
        /// </summary>
        private void listBoxTrigger_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete)
                return;

            removeEntriesToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Fills the three step boxes only when the call reports success. Their TextChanged handler
        /// then refreshes the preview.
        /// </summary>
        private void buttonGetTrigSteps_Click(object sender, EventArgs e)
        {
            double startPos, stepSize;
            int numOfSteps;

            if (m_Trigger.GetTriggerStepDefinition(out startPos, out stepSize, m_CurrentPosUnit, out numOfSteps))
            {
                textBoxTriggerStartPosition.Text = startPos.ToString();
                textBoxTriggerStepSize.Text = stepSize.ToString();
                textBoxTriggerNumOfSteps.Text = numOfSteps.ToString();
            }
        }

        /// <summary>
        /// An empty field makes the button do nothing; a non-numeric field shows an error box.
        /// </summary>
        private void buttonSetTrigSteps_Click(object sender, EventArgs e)
        {
            if(String.IsNullOrEmpty(textBoxTriggerStartPosition.Text) ||
                String.IsNullOrEmpty(textBoxTriggerStepSize.Text) ||
                String.IsNullOrEmpty(textBoxTriggerNumOfSteps.Text))
                return;

            try
            {
                double startPos = double.Parse(textBoxTriggerStartPosition.Text);
                double stepSize = double.Parse(textBoxTriggerStepSize.Text);
                int numOfSteps = int.Parse(textBoxTriggerNumOfSteps.Text);
                if (m_CmdSetModeControl.LockedChecked)
                    m_Trigger.SetTriggerStepDefinition(m_Parent.ID, startPos, stepSize, m_CurrentPosUnit, numOfSteps);
                else
                    m_Trigger.SetTriggerStepDefinition(startPos, stepSize, m_CurrentPosUnit, numOfSteps);
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

        /// <summary>
        /// Builds a short preview of the step positions, startPos + step × stepSize. Any empty or
        /// unparseable field clears it.
        /// </summary>
        private void triggerStepDefinitions_TextChanged(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(textBoxTriggerStartPosition.Text) ||
                String.IsNullOrEmpty(textBoxTriggerStepSize.Text) ||
                String.IsNullOrEmpty(textBoxTriggerNumOfSteps.Text))
                {
                    labelSteps.Text = String.Empty;
                    return;
                }

            try
            {
                double startPos = double.Parse(textBoxTriggerStartPosition.Text);
                double stepSize = double.Parse(textBoxTriggerStepSize.Text);
                int numOfSteps = int.Parse(textBoxTriggerNumOfSteps.Text);

                int maxSteps;
                // Up to six steps are listed in full; for example, 4 steps from 0 with size 100
                // give "0, 100, 200, 300". From seven steps on, the preview shows the first three,
                // an ellipsis and the last two.
                if (numOfSteps < 7)
                    maxSteps = numOfSteps;
                else
                    maxSteps = Math.Min(3, numOfSteps);

                StringBuilder sb = new StringBuilder();
                for (int step = 0; step < maxSteps; step++)
                {
                    if (step > 0)
                        sb.Append(", ");
                    sb.Append(startPos + step * stepSize);
                }

                if (maxSteps < numOfSteps)
                {
                    sb.Append(", ...");
                    // The loop runs for steps 4 and 5, giving numOfSteps - 2 and numOfSteps - 1.
                    // The defaults 0, 100 and 10 give "0, 100, 200, ..., 800, 900", and 7 steps
                    // give "..., 500, 600".
                    for (int step = maxSteps + 1; step < 6; step++)
                    {
                        sb.Append(", ");
                        sb.Append(startPos + ((numOfSteps - (6 - step)) * stepSize));
                    }
                }

                labelSteps.Text = sb.ToString();
            }
            catch
            {
                // Any parse failure, including a step count that is not an integer, blanks the
                // preview.
                labelSteps.Text = String.Empty;
                return;
            }
        }

        /// <summary>
        /// Reads the current step number from the trigger into the box.
        /// </summary>
        private void buttonGetTrigStepNumber_Click(object sender, EventArgs e)
        {
            textBoxTriggerStepNumber.Text = m_Trigger.GetTriggerStepNumber().ToString();
        }

        /// <summary>
        /// A negative number is sent as 0; non-numeric text shows an error box.
        /// </summary>
        private void buttonSetTrigStepNumber_Click(object sender, EventArgs e)
        {
            try
            {
                int stepNumber = int.Parse(textBoxTriggerStepNumber.Text);

                if (m_CmdSetModeControl.LockedChecked)
                    m_Trigger.SetTriggerStepNumber(m_Parent.ID, stepNumber >= 0 ? stepNumber : 0);
                else
                    m_Trigger.SetTriggerStepNumber(stepNumber >= 0 ? stepNumber : 0);
            }
            catch (Exception exc)
            {
                ErrorMessageBox.Show(exc);
            }
        }

    #endregion
    }
}
