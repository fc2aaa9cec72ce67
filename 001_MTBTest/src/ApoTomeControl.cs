/*
 * Provides a Windows Forms panel that shows and edits an IMTBApoTome component: its operation
 * state, grid, phase wobble, hardware trigger settings, and the trigger position lists of its
 * Focus and Phase servos. After construction, SetMTBComponent must be called to bind the
 * component, fill every control from the device and advise four event sinks whose handlers keep
 * the controls current; DisposeMTB undoes that binding. Trigger lists are edited only inside the
 * list boxes through their context menus and reach the device only when a Set button is pressed.
 * When Locked is checked, each write call also passes the parent's ID.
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
	/// Summary description for ApoTomeControl.
	/// </summary>
	public class ApoTomeControl : MTBTest.BaseControl
	{
		/// <summary>
		/// Stays null until SetMTBComponent. The menu handlers and device event handlers use it
		/// without a null check, so they depend on binding having happened first.
		/// </summary>
		private IMTBApoTome m_ApoTome;
	
		/// <summary>
		/// One sink per event source. The sinks are created in the constructor, advised in
		/// SetMTBComponent and unadvised in DisposeMTB.
		/// </summary>
		private MTBApoTomeEventSink m_ApoTomeEvents;
		/// <summary>
		/// Both servo sinks share one type; one is attached to Focus and the other to Phase.
		/// </summary>
		private MTBApoTomeServoEventSink m_ApoTomeFocusServoEvents;
		private MTBApoTomeServoEventSink m_ApoTomePhaseServoEvents;
		/// <summary>
		/// Attached to Phase as well, alongside the Phase servo sink, but it delivers only wobble
		/// changes.
		/// </summary>
		private MTBApoTomePhaseEventSink m_ApoTomePhaseEvents;

		/// <summary>
		/// Indexes into statusBar.Panels. OperationState 0 is statusBarPanelWorkingState, the only
		/// panel added to the bar.
		/// </summary>
		protected enum StatusBarEnum 
		{ 
			OperationState		= 0,
		};

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label labelSWTrigger;
		private System.Windows.Forms.Button buttonReleaseSWTrigger;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton radioButtonHWTriggerCh1;
		private System.Windows.Forms.Label labelHWTriggerChannel;
		private System.Windows.Forms.RadioButton radioButtonHWTriggerCh2;
		private System.Windows.Forms.RadioButton radioButtonHWTriggerCh3;
		private System.Windows.Forms.RadioButton radioButtonHWTriggerCh4;
		private System.Windows.Forms.Label labelHWTriggerCondition;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton radioButtonHWTrigRising;
		private System.Windows.Forms.RadioButton radioButtonHWTrigFalling;
		private System.Windows.Forms.Label labelCurrentGrid;
		private System.Windows.Forms.Label labelGrid;
		private System.Windows.Forms.Label labelGridUnit;
		private System.Windows.Forms.Button buttonSetHWTrigConditions;
		private System.Windows.Forms.ContextMenu contextMenuFocusTriggerLists;
		private System.Windows.Forms.MenuItem addValueFocusTrigList;
		private System.Windows.Forms.MenuItem removeValueFocusTrigList;
		private System.Windows.Forms.ContextMenu contextMenuPhaseTriggerList;
		private System.Windows.Forms.MenuItem addValuePhaseTrigList;
		private System.Windows.Forms.MenuItem removeValuePhaseTrigList;
		private System.Windows.Forms.Label labelTriggerPosList;
		private System.Windows.Forms.Label labelTrigPosListFocus;
		private System.Windows.Forms.Label labelTrigPosListPhase;
		private System.Windows.Forms.Button buttonSetFocusTrigList;
		private System.Windows.Forms.Button buttonSetPhaseTrigList;
		private System.Windows.Forms.ListBox listBoxFocusTrigger;
		private System.Windows.Forms.ListBox listBoxPhaseTrigger;
		private System.Windows.Forms.MenuItem editValueFocusTrigList;
		private System.Windows.Forms.MenuItem editValuePhaseTrigList;
		private System.Windows.Forms.Label labelPhaseWobbel;
		private System.Windows.Forms.Label labelPhaseWobbelSpeed;
		private System.Windows.Forms.TextBox textBoxPhaseWobbleSpeed;
		private System.Windows.Forms.Label labelPhaseWobbleMinPos;
		private System.Windows.Forms.TextBox textBoxPhaseWobbleMinPos;
		private System.Windows.Forms.Label labelPhaseWobbleMaxPos;
		private System.Windows.Forms.TextBox textBoxPhaseWobbleMaxPos;
		private System.Windows.Forms.Button buttonGetPhaseWobble;
		private System.Windows.Forms.Button buttonSetPhaseWobble;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel statusBarPanelWorkingState;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.CheckBox checkBoxLocked;
		private ServoControl servoControlFocus;
		private System.Windows.Forms.Panel panelTrigger;
		private ServoControl servoControlPhase;

		/// <summary>
		/// Screen point where the value dialogs open. It starts at half the control's size and is
		/// overwritten by each right-click on a trigger list.
		/// </summary>
		private Point m_ClickPos;
		/// <summary>
		/// Read from the device only when HasTrigger is true, so otherwise both limits stay 0.
		/// </summary>
		private int m_MaxFocusListEntries;
		private int m_MaxPhaseListEntries;

		/// <summary>
		/// The sinks are created in a fixed order inside one try block. If one constructor throws,
		/// the error is shown and that sink and every later one stay null.
		/// </summary>
		public ApoTomeControl(MTBTestForm parent) : base(parent)
		{
			InitializeComponent();

			m_ApoTome = null;

			m_ClickPos.X = this.Size.Width / 2;
			m_ClickPos.Y = this.Size.Height / 2;

			try
			{
				m_ApoTomeEvents = new MTBApoTomeEventSink();
				m_ApoTomeFocusServoEvents = new MTBApoTomeServoEventSink();
				m_ApoTomePhaseServoEvents = new MTBApoTomeServoEventSink();
				m_ApoTomePhaseEvents = new MTBApoTomePhaseEventSink();

				// These are set again in SetMTBComponent, so the servo panels have a parent even
				// before binding.
				servoControlFocus.MTBParent = m_Parent;
				servoControlPhase.MTBParent = m_Parent;
			}
			catch(Exception e)
			{
				ErrorMessageBox.Show(e);
			}
		}

		/// <summary>
		/// Returns right after the base call if the sinks were never created or no component was
		/// bound. In that case the servo panels are not disposed here either.
		/// </summary>
		public override void DisposeMTB()
		{
			base.DisposeMTB();

			if (this.m_ApoTomeEvents == null) return;
			if (this.m_ApoTome == null) return;

			// Each sink is unadvised from the same source it was advised on in SetMTBComponent.
			this.m_ApoTomeEvents.Unadvise(m_ApoTome);
			this.m_ApoTomeFocusServoEvents.Unadvise(m_ApoTome.Focus);
			this.m_ApoTomePhaseServoEvents.Unadvise(m_ApoTome.Phase);
			this.m_ApoTomePhaseEvents.Unadvise(m_ApoTome.Phase);

			// A freshly built delegate removes the earlier subscription because delegates compare
			// equal when their target and method match.
			this.m_ApoTomeEvents.MTBOperationStateChangedEvent -= new MTBApoTomeOperationStateChangedHandler(OnMTBOperationStateChanged);
			this.m_ApoTomeEvents.MTBGridChangedEvent -= new MTBApoTomeGridChangedHandler(OnMTBGridChanged);
			this.m_ApoTomeFocusServoEvents.MTBTriggerPositionListChangedEvent -= new MTBApoTomeServoTriggerPositionListChangedHandler(OnMTBFocusTrigListChanged);
			this.m_ApoTomeFocusServoEvents.MTBTriggerPositionListPointerChangedEvent -= new MTBApoTomeServoTriggerPositionListPointerChangedHandler(OnMTBFocusTrigListPointerChanged);
			this.m_ApoTomePhaseServoEvents.MTBTriggerPositionListChangedEvent -= new MTBApoTomeServoTriggerPositionListChangedHandler(OnMTBPhaseTrigListChanged);
			this.m_ApoTomePhaseServoEvents.MTBTriggerPositionListPointerChangedEvent -= new MTBApoTomeServoTriggerPositionListPointerChangedHandler(OnMTBPhaseTrigListPointerChanged);
			this.m_ApoTomePhaseEvents.MTBPhaseWobbleChangedEvent -= new MTBApoTomePhaseWobbleChangedHandler(OnMTBPhaseWobbleChanged);

			// The child servo panels release their own component bindings last.
			this.servoControlFocus.DisposeMTB();
			this.servoControlPhase.DisposeMTB();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Standard designer pattern: managed components are released only on an explicit
			// Dispose, never from a finalizer.
			if( disposing )
			{
				if( components != null )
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
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanelWorkingState = new System.Windows.Forms.StatusBarPanel();
			this.labelStatus = new System.Windows.Forms.Label();
			this.textBoxPhaseWobbleMaxPos = new System.Windows.Forms.TextBox();
			this.textBoxPhaseWobbleSpeed = new System.Windows.Forms.TextBox();
			this.listBoxFocusTrigger = new System.Windows.Forms.ListBox();
			this.contextMenuFocusTriggerLists = new System.Windows.Forms.ContextMenu();
			this.editValueFocusTrigList = new System.Windows.Forms.MenuItem();
			this.addValueFocusTrigList = new System.Windows.Forms.MenuItem();
			this.removeValueFocusTrigList = new System.Windows.Forms.MenuItem();
			this.labelTriggerPosList = new System.Windows.Forms.Label();
			this.labelTrigPosListFocus = new System.Windows.Forms.Label();
			this.labelTrigPosListPhase = new System.Windows.Forms.Label();
			this.buttonSetFocusTrigList = new System.Windows.Forms.Button();
			this.buttonSetPhaseTrigList = new System.Windows.Forms.Button();
			this.buttonSetHWTrigConditions = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.radioButtonHWTrigFalling = new System.Windows.Forms.RadioButton();
			this.radioButtonHWTrigRising = new System.Windows.Forms.RadioButton();
			this.radioButtonHWTriggerCh1 = new System.Windows.Forms.RadioButton();
			this.buttonReleaseSWTrigger = new System.Windows.Forms.Button();
			this.servoControlFocus = new MTBTest.ServoControl();
			this.labelSWTrigger = new System.Windows.Forms.Label();
			this.servoControlPhase = new MTBTest.ServoControl();
			this.label1 = new System.Windows.Forms.Label();
			this.labelHWTriggerChannel = new System.Windows.Forms.Label();
			this.radioButtonHWTriggerCh2 = new System.Windows.Forms.RadioButton();
			this.radioButtonHWTriggerCh3 = new System.Windows.Forms.RadioButton();
			this.radioButtonHWTriggerCh4 = new System.Windows.Forms.RadioButton();
			this.labelHWTriggerCondition = new System.Windows.Forms.Label();
			this.labelCurrentGrid = new System.Windows.Forms.Label();
			this.labelGrid = new System.Windows.Forms.Label();
			this.labelGridUnit = new System.Windows.Forms.Label();
			this.listBoxPhaseTrigger = new System.Windows.Forms.ListBox();
			this.contextMenuPhaseTriggerList = new System.Windows.Forms.ContextMenu();
			this.editValuePhaseTrigList = new System.Windows.Forms.MenuItem();
			this.addValuePhaseTrigList = new System.Windows.Forms.MenuItem();
			this.removeValuePhaseTrigList = new System.Windows.Forms.MenuItem();
			this.labelPhaseWobbel = new System.Windows.Forms.Label();
			this.labelPhaseWobbelSpeed = new System.Windows.Forms.Label();
			this.labelPhaseWobbleMinPos = new System.Windows.Forms.Label();
			this.textBoxPhaseWobbleMinPos = new System.Windows.Forms.TextBox();
			this.buttonGetPhaseWobble = new System.Windows.Forms.Button();
			this.labelPhaseWobbleMaxPos = new System.Windows.Forms.Label();
			this.buttonSetPhaseWobble = new System.Windows.Forms.Button();
			this.checkBoxLocked = new System.Windows.Forms.CheckBox();
			this.panelTrigger = new System.Windows.Forms.Panel();
			this.m_MainGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelWorkingState)).BeginInit();
			this.panel1.SuspendLayout();
			this.panelTrigger.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_MainGroupBox
			// 
			this.m_MainGroupBox.Controls.Add(this.checkBoxLocked);
			this.m_MainGroupBox.Controls.Add(this.statusBar);
			this.m_MainGroupBox.Controls.Add(this.labelStatus);
			this.m_MainGroupBox.Controls.Add(this.servoControlFocus);
			this.m_MainGroupBox.Controls.Add(this.servoControlPhase);
			this.m_MainGroupBox.Controls.Add(this.textBoxPhaseWobbleMaxPos);
			this.m_MainGroupBox.Controls.Add(this.panelTrigger);
			this.m_MainGroupBox.Controls.Add(this.textBoxPhaseWobbleSpeed);
			this.m_MainGroupBox.Controls.Add(this.labelCurrentGrid);
			this.m_MainGroupBox.Controls.Add(this.labelPhaseWobbelSpeed);
			this.m_MainGroupBox.Controls.Add(this.labelPhaseWobbel);
			this.m_MainGroupBox.Controls.Add(this.labelPhaseWobbleMinPos);
			this.m_MainGroupBox.Controls.Add(this.labelGridUnit);
			this.m_MainGroupBox.Controls.Add(this.labelGrid);
			this.m_MainGroupBox.Controls.Add(this.labelPhaseWobbleMaxPos);
			this.m_MainGroupBox.Controls.Add(this.textBoxPhaseWobbleMinPos);
			this.m_MainGroupBox.Controls.Add(this.buttonGetPhaseWobble);
			this.m_MainGroupBox.Controls.Add(this.buttonSetPhaseWobble);
			this.m_MainGroupBox.Size = new System.Drawing.Size(868, 528);
			this.m_MainGroupBox.Controls.SetChildIndex(this.buttonSetPhaseWobble, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetPhaseWobble, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxPhaseWobbleMinPos, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelPhaseWobbleMaxPos, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelGrid, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelGridUnit, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelPhaseWobbleMinPos, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelPhaseWobbel, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelPhaseWobbelSpeed, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelCurrentGrid, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxPhaseWobbleSpeed, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.panelTrigger, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxPhaseWobbleMaxPos, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.servoControlPhase, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.servoControlFocus, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CmdSetModeControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelStatus, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_StressControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.statusBar, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxLocked, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CheckBoxEnableEventLogging, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CaptionPicture, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_MonitorLockControl, 0);
			// 
			// m_MonitorLockControl
			// 
			this.m_MonitorLockControl.TabIndex = 21;
			// 
			// m_StressControl
			// 
			this.m_StressControl.Visible = false;
			// 
			// m_CmdSetModeControl
			// 
			this.m_CmdSetModeControl.Visible = false;
			// 
			// statusBar
			// 
			this.statusBar.Dock = System.Windows.Forms.DockStyle.None;
			this.statusBar.Location = new System.Drawing.Point(112, 253);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarPanelWorkingState});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(100, 22);
			this.statusBar.SizingGrip = false;
			this.statusBar.TabIndex = 36;
			this.statusBar.Text = "statusBar";
			// 
			// statusBarPanelWorkingState
			// 
			this.statusBarPanelWorkingState.Name = "statusBarPanelWorkingState";
			this.statusBarPanelWorkingState.Text = "Outside";
			// 
			// labelStatus
			// 
			this.labelStatus.Location = new System.Drawing.Point(8, 253);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(48, 21);
			this.labelStatus.TabIndex = 37;
			this.labelStatus.Text = "Status";
			this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxPhaseWobbleMaxPos
			// 
			this.textBoxPhaseWobbleMaxPos.Location = new System.Drawing.Point(354, 47);
			this.textBoxPhaseWobbleMaxPos.Name = "textBoxPhaseWobbleMaxPos";
			this.textBoxPhaseWobbleMaxPos.Size = new System.Drawing.Size(35, 20);
			this.textBoxPhaseWobbleMaxPos.TabIndex = 35;
			// 
			// textBoxPhaseWobbleSpeed
			// 
			this.textBoxPhaseWobbleSpeed.Location = new System.Drawing.Point(160, 47);
			this.textBoxPhaseWobbleSpeed.Name = "textBoxPhaseWobbleSpeed";
			this.textBoxPhaseWobbleSpeed.Size = new System.Drawing.Size(35, 20);
			this.textBoxPhaseWobbleSpeed.TabIndex = 35;
			// 
			// listBoxFocusTrigger
			// 
			this.listBoxFocusTrigger.ContextMenu = this.contextMenuFocusTriggerLists;
			this.listBoxFocusTrigger.Items.AddRange(new object[] {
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
			this.listBoxFocusTrigger.Location = new System.Drawing.Point(155, 99);
			this.listBoxFocusTrigger.Name = "listBoxFocusTrigger";
			this.listBoxFocusTrigger.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxFocusTrigger.Size = new System.Drawing.Size(72, 69);
			this.listBoxFocusTrigger.TabIndex = 34;
			this.listBoxFocusTrigger.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBoxFocusTrigger_MouseDown);
			// 
			// contextMenuFocusTriggerLists
			// 
			this.contextMenuFocusTriggerLists.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                         this.editValueFocusTrigList,
                                                                                                         this.addValueFocusTrigList,
                                                                                                         this.removeValueFocusTrigList});
			// 
			// editValueFocusTrigList
			// 
			this.editValueFocusTrigList.Index = 0;
			this.editValueFocusTrigList.Text = "&Edit value";
			this.editValueFocusTrigList.Click += new System.EventHandler(this.editValueFocusTrigList_Click);
			// 
			// addValueFocusTrigList
			// 
			this.addValueFocusTrigList.Index = 1;
			this.addValueFocusTrigList.Text = "&Add value(s)";
			this.addValueFocusTrigList.Click += new System.EventHandler(this.addValueFocusTrigList_Click);
			// 
			// removeValueFocusTrigList
			// 
			this.removeValueFocusTrigList.Index = 2;
			this.removeValueFocusTrigList.Text = "&Remove value(s)";
			this.removeValueFocusTrigList.Click += new System.EventHandler(this.removeValueFocusTrigList_Click);
			// 
			// labelTriggerPosList
			// 
			this.labelTriggerPosList.Location = new System.Drawing.Point(3, 99);
			this.labelTriggerPosList.Name = "labelTriggerPosList";
			this.labelTriggerPosList.Size = new System.Drawing.Size(96, 21);
			this.labelTriggerPosList.TabIndex = 29;
			this.labelTriggerPosList.Text = "Trigger Positions";
			this.labelTriggerPosList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelTrigPosListFocus
			// 
			this.labelTrigPosListFocus.Location = new System.Drawing.Point(107, 99);
			this.labelTrigPosListFocus.Name = "labelTrigPosListFocus";
			this.labelTrigPosListFocus.Size = new System.Drawing.Size(48, 21);
			this.labelTrigPosListFocus.TabIndex = 27;
			this.labelTrigPosListFocus.Text = "Focus";
			this.labelTrigPosListFocus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelTrigPosListPhase
			// 
			this.labelTrigPosListPhase.Location = new System.Drawing.Point(323, 99);
			this.labelTrigPosListPhase.Name = "labelTrigPosListPhase";
			this.labelTrigPosListPhase.Size = new System.Drawing.Size(48, 21);
			this.labelTrigPosListPhase.TabIndex = 28;
			this.labelTrigPosListPhase.Text = "Phase";
			this.labelTrigPosListPhase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonSetFocusTrigList
			// 
			this.buttonSetFocusTrigList.Location = new System.Drawing.Point(235, 99);
			this.buttonSetFocusTrigList.Name = "buttonSetFocusTrigList";
			this.buttonSetFocusTrigList.Size = new System.Drawing.Size(32, 23);
			this.buttonSetFocusTrigList.TabIndex = 33;
			this.buttonSetFocusTrigList.Text = "Set";
			this.buttonSetFocusTrigList.Click += new System.EventHandler(this.buttonSetFocusTrigList_Click);
			// 
			// buttonSetPhaseTrigList
			// 
			this.buttonSetPhaseTrigList.Location = new System.Drawing.Point(451, 99);
			this.buttonSetPhaseTrigList.Name = "buttonSetPhaseTrigList";
			this.buttonSetPhaseTrigList.Size = new System.Drawing.Size(32, 23);
			this.buttonSetPhaseTrigList.TabIndex = 32;
			this.buttonSetPhaseTrigList.Text = "Set";
			this.buttonSetPhaseTrigList.Click += new System.EventHandler(this.buttonSetPhaseTrigList_Click);
			// 
			// buttonSetHWTrigConditions
			// 
			this.buttonSetHWTrigConditions.Location = new System.Drawing.Point(355, 37);
			this.buttonSetHWTrigConditions.Name = "buttonSetHWTrigConditions";
			this.buttonSetHWTrigConditions.Size = new System.Drawing.Size(32, 23);
			this.buttonSetHWTrigConditions.TabIndex = 26;
			this.buttonSetHWTrigConditions.Text = "Set";
			this.buttonSetHWTrigConditions.Click += new System.EventHandler(this.buttonSetHWTrigConditions_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.radioButtonHWTrigFalling);
			this.panel1.Controls.Add(this.radioButtonHWTrigRising);
			this.panel1.Location = new System.Drawing.Point(163, 69);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(200, 24);
			this.panel1.TabIndex = 20;
			// 
			// radioButtonHWTrigFalling
			// 
			this.radioButtonHWTrigFalling.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonHWTrigFalling.Location = new System.Drawing.Point(96, 0);
			this.radioButtonHWTrigFalling.Name = "radioButtonHWTrigFalling";
			this.radioButtonHWTrigFalling.Size = new System.Drawing.Size(88, 24);
			this.radioButtonHWTrigFalling.TabIndex = 0;
			this.radioButtonHWTrigFalling.Text = "Falling Edge";
			// 
			// radioButtonHWTrigRising
			// 
			this.radioButtonHWTrigRising.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonHWTrigRising.Location = new System.Drawing.Point(8, 0);
			this.radioButtonHWTrigRising.Name = "radioButtonHWTrigRising";
			this.radioButtonHWTrigRising.Size = new System.Drawing.Size(88, 24);
			this.radioButtonHWTrigRising.TabIndex = 0;
			this.radioButtonHWTrigRising.Text = "Rising Edge";
			// 
			// radioButtonHWTriggerCh1
			// 
			this.radioButtonHWTriggerCh1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonHWTriggerCh1.Location = new System.Drawing.Point(171, 37);
			this.radioButtonHWTriggerCh1.Name = "radioButtonHWTriggerCh1";
			this.radioButtonHWTriggerCh1.Size = new System.Drawing.Size(32, 24);
			this.radioButtonHWTriggerCh1.TabIndex = 19;
			this.radioButtonHWTriggerCh1.Text = "1";
			// 
			// buttonReleaseSWTrigger
			// 
			this.buttonReleaseSWTrigger.Location = new System.Drawing.Point(107, 5);
			this.buttonReleaseSWTrigger.Name = "buttonReleaseSWTrigger";
			this.buttonReleaseSWTrigger.Size = new System.Drawing.Size(56, 23);
			this.buttonReleaseSWTrigger.TabIndex = 18;
			this.buttonReleaseSWTrigger.Text = "Release";
			this.buttonReleaseSWTrigger.Click += new System.EventHandler(this.buttonReleaseSWTrigger_Click);
			// 
			// servoControlFocus
			// 
			this.servoControlFocus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.servoControlFocus.EventMonitoringEnabled = false;
			this.servoControlFocus.Location = new System.Drawing.Point(8, 286);
			this.servoControlFocus.MTBParent = null;
			this.servoControlFocus.Name = "servoControlFocus";
			this.servoControlFocus.Size = new System.Drawing.Size(856, 120);
			this.servoControlFocus.TabIndex = 17;
			// 
			// labelSWTrigger
			// 
			this.labelSWTrigger.Location = new System.Drawing.Point(3, 5);
			this.labelSWTrigger.Name = "labelSWTrigger";
			this.labelSWTrigger.Size = new System.Drawing.Size(100, 21);
			this.labelSWTrigger.TabIndex = 16;
			this.labelSWTrigger.Text = "Software Trigger";
			this.labelSWTrigger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// servoControlPhase
			// 
			this.servoControlPhase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.servoControlPhase.EventMonitoringEnabled = false;
			this.servoControlPhase.Location = new System.Drawing.Point(8, 406);
			this.servoControlPhase.MTBParent = null;
			this.servoControlPhase.Name = "servoControlPhase";
			this.servoControlPhase.Size = new System.Drawing.Size(856, 120);
			this.servoControlPhase.TabIndex = 17;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 37);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 21);
			this.label1.TabIndex = 16;
			this.label1.Text = "Hardware Trigger";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelHWTriggerChannel
			// 
			this.labelHWTriggerChannel.Location = new System.Drawing.Point(107, 37);
			this.labelHWTriggerChannel.Name = "labelHWTriggerChannel";
			this.labelHWTriggerChannel.Size = new System.Drawing.Size(48, 21);
			this.labelHWTriggerChannel.TabIndex = 16;
			this.labelHWTriggerChannel.Text = "Channel";
			this.labelHWTriggerChannel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// radioButtonHWTriggerCh2
			// 
			this.radioButtonHWTriggerCh2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonHWTriggerCh2.Location = new System.Drawing.Point(203, 37);
			this.radioButtonHWTriggerCh2.Name = "radioButtonHWTriggerCh2";
			this.radioButtonHWTriggerCh2.Size = new System.Drawing.Size(32, 24);
			this.radioButtonHWTriggerCh2.TabIndex = 19;
			this.radioButtonHWTriggerCh2.Text = "2";
			// 
			// radioButtonHWTriggerCh3
			// 
			this.radioButtonHWTriggerCh3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonHWTriggerCh3.Location = new System.Drawing.Point(235, 37);
			this.radioButtonHWTriggerCh3.Name = "radioButtonHWTriggerCh3";
			this.radioButtonHWTriggerCh3.Size = new System.Drawing.Size(32, 24);
			this.radioButtonHWTriggerCh3.TabIndex = 19;
			this.radioButtonHWTriggerCh3.Text = "3";
			// 
			// radioButtonHWTriggerCh4
			// 
			this.radioButtonHWTriggerCh4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonHWTriggerCh4.Location = new System.Drawing.Point(267, 37);
			this.radioButtonHWTriggerCh4.Name = "radioButtonHWTriggerCh4";
			this.radioButtonHWTriggerCh4.Size = new System.Drawing.Size(32, 24);
			this.radioButtonHWTriggerCh4.TabIndex = 19;
			this.radioButtonHWTriggerCh4.Text = "4";
			// 
			// labelHWTriggerCondition
			// 
			this.labelHWTriggerCondition.Location = new System.Drawing.Point(107, 69);
			this.labelHWTriggerCondition.Name = "labelHWTriggerCondition";
			this.labelHWTriggerCondition.Size = new System.Drawing.Size(56, 21);
			this.labelHWTriggerCondition.TabIndex = 16;
			this.labelHWTriggerCondition.Text = "Condition";
			this.labelHWTriggerCondition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelCurrentGrid
			// 
			this.labelCurrentGrid.Location = new System.Drawing.Point(8, 16);
			this.labelCurrentGrid.Name = "labelCurrentGrid";
			this.labelCurrentGrid.Size = new System.Drawing.Size(100, 21);
			this.labelCurrentGrid.TabIndex = 16;
			this.labelCurrentGrid.Text = "Current Grid";
			this.labelCurrentGrid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelGrid
			// 
			this.labelGrid.Location = new System.Drawing.Point(112, 16);
			this.labelGrid.Name = "labelGrid";
			this.labelGrid.Size = new System.Drawing.Size(64, 21);
			this.labelGrid.TabIndex = 16;
			this.labelGrid.Text = "[unknown]";
			this.labelGrid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelGridUnit
			// 
			this.labelGridUnit.Location = new System.Drawing.Point(176, 16);
			this.labelGridUnit.Name = "labelGridUnit";
			this.labelGridUnit.Size = new System.Drawing.Size(64, 21);
			this.labelGridUnit.TabIndex = 16;
			this.labelGridUnit.Text = "lines/mm";
			this.labelGridUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// listBoxPhaseTrigger
			// 
			this.listBoxPhaseTrigger.ContextMenu = this.contextMenuPhaseTriggerList;
			this.listBoxPhaseTrigger.Items.AddRange(new object[] {
                                                                     "1",
                                                                     "2",
                                                                     "3",
                                                                     "4",
                                                                     "5",
                                                                     "6",
                                                                     "7",
                                                                     "8"});
			this.listBoxPhaseTrigger.Location = new System.Drawing.Point(371, 99);
			this.listBoxPhaseTrigger.Name = "listBoxPhaseTrigger";
			this.listBoxPhaseTrigger.Size = new System.Drawing.Size(72, 69);
			this.listBoxPhaseTrigger.TabIndex = 34;
			this.listBoxPhaseTrigger.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBoxPhaseTrigger_MouseDown);
			// 
			// contextMenuPhaseTriggerList
			// 
			this.contextMenuPhaseTriggerList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                        this.editValuePhaseTrigList,
                                                                                                        this.addValuePhaseTrigList,
                                                                                                        this.removeValuePhaseTrigList});
			// 
			// editValuePhaseTrigList
			// 
			this.editValuePhaseTrigList.Index = 0;
			this.editValuePhaseTrigList.Text = "&Edit value";
			this.editValuePhaseTrigList.Click += new System.EventHandler(this.editValuePhaseTrigList_Click);
			// 
			// addValuePhaseTrigList
			// 
			this.addValuePhaseTrigList.Index = 1;
			this.addValuePhaseTrigList.Text = "&Add value(s)";
			this.addValuePhaseTrigList.Click += new System.EventHandler(this.addValuePhaseTrigList_Click);
			// 
			// removeValuePhaseTrigList
			// 
			this.removeValuePhaseTrigList.Index = 2;
			this.removeValuePhaseTrigList.Text = "&Remove value(s)";
			this.removeValuePhaseTrigList.Click += new System.EventHandler(this.removeValuePhaseTrigList_Click);
			// 
			// labelPhaseWobbel
			// 
			this.labelPhaseWobbel.Location = new System.Drawing.Point(8, 47);
			this.labelPhaseWobbel.Name = "labelPhaseWobbel";
			this.labelPhaseWobbel.Size = new System.Drawing.Size(96, 21);
			this.labelPhaseWobbel.TabIndex = 29;
			this.labelPhaseWobbel.Text = "Phase Wobble";
			this.labelPhaseWobbel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelPhaseWobbelSpeed
			// 
			this.labelPhaseWobbelSpeed.Location = new System.Drawing.Point(112, 47);
			this.labelPhaseWobbelSpeed.Name = "labelPhaseWobbelSpeed";
			this.labelPhaseWobbelSpeed.Size = new System.Drawing.Size(48, 21);
			this.labelPhaseWobbelSpeed.TabIndex = 27;
			this.labelPhaseWobbelSpeed.Text = "Speed";
			this.labelPhaseWobbelSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelPhaseWobbleMinPos
			// 
			this.labelPhaseWobbleMinPos.Location = new System.Drawing.Point(207, 47);
			this.labelPhaseWobbleMinPos.Name = "labelPhaseWobbleMinPos";
			this.labelPhaseWobbleMinPos.Size = new System.Drawing.Size(48, 21);
			this.labelPhaseWobbleMinPos.TabIndex = 27;
			this.labelPhaseWobbleMinPos.Text = "Min pos.";
			this.labelPhaseWobbleMinPos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxPhaseWobbleMinPos
			// 
			this.textBoxPhaseWobbleMinPos.Location = new System.Drawing.Point(255, 47);
			this.textBoxPhaseWobbleMinPos.Name = "textBoxPhaseWobbleMinPos";
			this.textBoxPhaseWobbleMinPos.Size = new System.Drawing.Size(35, 20);
			this.textBoxPhaseWobbleMinPos.TabIndex = 35;
			// 
			// buttonGetPhaseWobble
			// 
			this.buttonGetPhaseWobble.Location = new System.Drawing.Point(401, 46);
			this.buttonGetPhaseWobble.Name = "buttonGetPhaseWobble";
			this.buttonGetPhaseWobble.Size = new System.Drawing.Size(32, 23);
			this.buttonGetPhaseWobble.TabIndex = 33;
			this.buttonGetPhaseWobble.Text = "Get";
			this.buttonGetPhaseWobble.Click += new System.EventHandler(this.buttonGetPhaseWobble_Click);
			// 
			// labelPhaseWobbleMaxPos
			// 
			this.labelPhaseWobbleMaxPos.Location = new System.Drawing.Point(306, 47);
			this.labelPhaseWobbleMaxPos.Name = "labelPhaseWobbleMaxPos";
			this.labelPhaseWobbleMaxPos.Size = new System.Drawing.Size(56, 21);
			this.labelPhaseWobbleMaxPos.TabIndex = 27;
			this.labelPhaseWobbleMaxPos.Text = "Max pos.";
			this.labelPhaseWobbleMaxPos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonSetPhaseWobble
			// 
			this.buttonSetPhaseWobble.Location = new System.Drawing.Point(441, 46);
			this.buttonSetPhaseWobble.Name = "buttonSetPhaseWobble";
			this.buttonSetPhaseWobble.Size = new System.Drawing.Size(32, 23);
			this.buttonSetPhaseWobble.TabIndex = 33;
			this.buttonSetPhaseWobble.Text = "Set";
			this.buttonSetPhaseWobble.Click += new System.EventHandler(this.buttonSetPhaseWobble_Click);
			// 
			// checkBoxLocked
			// 
			this.checkBoxLocked.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxLocked.Location = new System.Drawing.Point(528, 16);
			this.checkBoxLocked.Name = "checkBoxLocked";
			this.checkBoxLocked.Size = new System.Drawing.Size(64, 16);
			this.checkBoxLocked.TabIndex = 22;
			this.checkBoxLocked.Text = "Locked";
			// 
			// panelTrigger
			// 
			this.panelTrigger.Controls.Add(this.labelSWTrigger);
			this.panelTrigger.Controls.Add(this.listBoxPhaseTrigger);
			this.panelTrigger.Controls.Add(this.labelHWTriggerCondition);
			this.panelTrigger.Controls.Add(this.radioButtonHWTriggerCh4);
			this.panelTrigger.Controls.Add(this.radioButtonHWTriggerCh3);
			this.panelTrigger.Controls.Add(this.radioButtonHWTriggerCh2);
			this.panelTrigger.Controls.Add(this.labelHWTriggerChannel);
			this.panelTrigger.Controls.Add(this.listBoxFocusTrigger);
			this.panelTrigger.Controls.Add(this.label1);
			this.panelTrigger.Controls.Add(this.labelTriggerPosList);
			this.panelTrigger.Controls.Add(this.buttonReleaseSWTrigger);
			this.panelTrigger.Controls.Add(this.labelTrigPosListFocus);
			this.panelTrigger.Controls.Add(this.radioButtonHWTriggerCh1);
			this.panelTrigger.Controls.Add(this.panel1);
			this.panelTrigger.Controls.Add(this.labelTrigPosListPhase);
			this.panelTrigger.Controls.Add(this.buttonSetHWTrigConditions);
			this.panelTrigger.Controls.Add(this.buttonSetPhaseTrigList);
			this.panelTrigger.Controls.Add(this.buttonSetFocusTrigList);
			this.panelTrigger.Location = new System.Drawing.Point(5, 75);
			this.panelTrigger.Name = "panelTrigger";
			this.panelTrigger.Size = new System.Drawing.Size(489, 173);
			this.panelTrigger.TabIndex = 95;
			// 
			// ApoTomeControl
			// 
			this.Name = "ApoTomeControl";
			this.Size = new System.Drawing.Size(872, 536);
			this.m_MainGroupBox.ResumeLayout(false);
			this.m_MainGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelWorkingState)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panelTrigger.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region MTB Specific
		/// <summary>
		/// Throws InvalidCastException if the component is not an IMTBApoTome. The steps run in
		/// order: bind the base and child panels, read the current state into the controls, then
		/// advise the sinks. If one of these calls throws, the later steps are skipped.
		/// </summary>
		public override void SetMTBComponent(IMTBComponent apoTome, Image captionImage)
		{
			base.SetMTBComponent(apoTome, captionImage);

			this.m_ApoTome = (IMTBApoTome) apoTome;

			this.Text = this.m_ApoTome.Name;

			// Passes the parent's ID so the lock monitor works for this client.
			this.m_MonitorLockControl.SetComponent(this.m_ApoTome, this.m_Parent.ID, false, MTBMotorization.Undefined);

			this.servoControlFocus.MTBParent = this.m_Parent;
			this.servoControlFocus.SetMTBComponent(m_ApoTome.Focus, null);
			this.servoControlPhase.MTBParent = this.m_Parent;
			this.servoControlPhase.SetMTBComponent(m_ApoTome.Phase, null);

			// Overwrites the designer text "Outside" with the device's current state.
			this.statusBar.Panels[(int)StatusBarEnum.OperationState].Text = this.m_ApoTome.OperationState.ToString();
			// Without grid recognition, the label keeps its "[unknown]" text.
			if (this.m_ApoTome.HasGridRecognition)
				this.labelGrid.Text = this.m_ApoTome.Grid.ToString();

			// An error reading the wobble settings is shown by the handler, and the setup goes on.
			this.buttonGetPhaseWobble_Click(null, new EventArgs());

			// Without a trigger the whole trigger panel is disabled, and the designer's
			// placeholder items stay in both lists.
			if (this.m_ApoTome.HasTrigger)
			{
				int				port;
				MTBApoTomeHWTriggerCondition	condition;

				this.m_ApoTome.GetHWTriggerProperties(out port, out condition);
				// A port outside 1 to 4 leaves every channel button unchecked. A later Set then
				// sends port 1, the default in buttonSetHWTrigConditions_Click.
				switch (port) 
				{
					case 1:
						this.radioButtonHWTriggerCh1.Checked = true;
						break;
					case 2:
						this.radioButtonHWTriggerCh2.Checked = true;
						break;
					case 3:
						this.radioButtonHWTriggerCh3.Checked = true;
						break;
					case 4:
						this.radioButtonHWTriggerCh4.Checked = true;
						break;
				}

				// Any other condition value leaves both edge buttons as they are.
				switch (condition) 
				{
					case MTBApoTomeHWTriggerCondition.Rising:
						this.radioButtonHWTrigRising.Checked = true;
						break;
					case MTBApoTomeHWTriggerCondition.Falling:
						this.radioButtonHWTrigFalling.Checked = true;
						break;
				}

				// Calling the change handlers directly reuses their refresh logic. This replaces
				// the designer placeholders ("1" to "10" and "1" to "8") with the device's lists.
				this.OnMTBFocusTrigListChanged();
				this.OnMTBPhaseTrigListChanged();

				m_MaxFocusListEntries = this.m_ApoTome.Focus.MaxTriggerPositionListEntries;
				m_MaxPhaseListEntries = this.m_ApoTome.Phase.MaxTriggerPositionListEntries;
			}
			else 
			{
				this.panelTrigger.Enabled = false;
			}

			// A sink that could not be created leaves the panel without events.
			if (this.m_ApoTomePhaseEvents == null)
				return;
			// The client ID is set on every sink before it is advised.
			this.m_ApoTomeEvents.ClientID = this.m_Parent.ID;
			this.m_ApoTomeFocusServoEvents.ClientID = this.m_Parent.ID;
			this.m_ApoTomePhaseServoEvents.ClientID = this.m_Parent.ID;
			this.m_ApoTomePhaseEvents.ClientID = this.m_Parent.ID;

			this.m_ApoTomeEvents.Advise(m_ApoTome);
			this.m_ApoTomeFocusServoEvents.Advise(m_ApoTome.Focus);
			this.m_ApoTomePhaseServoEvents.Advise(m_ApoTome.Phase);
			this.m_ApoTomePhaseEvents.Advise(m_ApoTome.Phase);

			this.m_ApoTomeEvents.MTBOperationStateChangedEvent += new MTBApoTomeOperationStateChangedHandler(OnMTBOperationStateChanged);
			this.m_ApoTomeEvents.MTBGridChangedEvent += new MTBApoTomeGridChangedHandler(OnMTBGridChanged);
			this.m_ApoTomeFocusServoEvents.MTBTriggerPositionListChangedEvent += new MTBApoTomeServoTriggerPositionListChangedHandler(OnMTBFocusTrigListChanged);
			this.m_ApoTomeFocusServoEvents.MTBTriggerPositionListPointerChangedEvent += new MTBApoTomeServoTriggerPositionListPointerChangedHandler(OnMTBFocusTrigListPointerChanged);
			this.m_ApoTomePhaseServoEvents.MTBTriggerPositionListChangedEvent += new MTBApoTomeServoTriggerPositionListChangedHandler(OnMTBPhaseTrigListChanged);
			this.m_ApoTomePhaseServoEvents.MTBTriggerPositionListPointerChangedEvent += new MTBApoTomeServoTriggerPositionListPointerChangedHandler(OnMTBPhaseTrigListPointerChanged);
			this.m_ApoTomePhaseEvents.MTBPhaseWobbleChangedEvent += new MTBApoTomePhaseWobbleChangedHandler(OnMTBPhaseWobbleChanged);
		}

		#region MTB APOTOME

		/// <summary>
		/// Only this handler forwards its event to MonitorEvent; the others just update controls.
		/// </summary>
		private void OnMTBOperationStateChanged(MTBApoTomeOperationState state)
		{
			this.MonitorEvent("MTBOperationStateChangedEvent", new object[]{state});
			this.statusBar.Panels[(int)StatusBarEnum.OperationState].Text = state.ToString();
		}

		private void OnMTBGridChanged(double grid)
		{
			this.labelGrid.Text = grid.ToString();
		}

		#endregion

		#region MTB SERVO FOCUS

		/// <summary>
		/// Reads the list in the unit currently chosen on the Focus servo panel and rebuilds the
		/// items as strings. BeginUpdate and EndUpdate keep the box from redrawing after each add.
		/// The pointer is read only for a non-empty list.
		/// </summary>
		private void OnMTBFocusTrigListChanged()
		{
			double[] trigList = this.m_ApoTome.Focus.GetTriggerPositionList(servoControlFocus.Unit);
			
			listBoxFocusTrigger.BeginUpdate();
			listBoxFocusTrigger.Items.Clear();
			for (int i=0; i<trigList.Length; i++)
			{
				listBoxFocusTrigger.Items.Add(trigList[i].ToString());
			}
			listBoxFocusTrigger.EndUpdate();

			if (listBoxFocusTrigger.Items.Count > 0) 
			{
				int currPointer = this.m_ApoTome.Focus.GetTriggerPositionListPointer();
				OnMTBFocusTrigListPointerChanged(currPointer);
			}
		}

		/// <summary>
		/// Pointers outside the item range are ignored. ClearSelected is needed because this box
		/// allows multiple selection, where setting SelectedIndex adds to the selection instead of
		/// replacing it. For example, with 4 items pointer 3 selects the fourth item, while pointer
		/// 4 changes nothing.
		/// </summary>
		private void OnMTBFocusTrigListPointerChanged(int pointer)
		{
			if (pointer < 0 || pointer >= listBoxFocusTrigger.Items.Count)
				return;

			listBoxFocusTrigger.ClearSelected();
			listBoxFocusTrigger.SelectedIndex = pointer;
		}

		#endregion

		#region MTB SERVO PHASE

		/// <summary>
		/// Same steps as the focus version, but using the Phase servo and its panel's unit.
		/// </summary>
		private void OnMTBPhaseTrigListChanged()
		{
			double[] trigList = this.m_ApoTome.Phase.GetTriggerPositionList(servoControlPhase.Unit);
			
			listBoxPhaseTrigger.BeginUpdate();
			listBoxPhaseTrigger.Items.Clear();
			for (int i=0; i<trigList.Length; i++)
			{
				listBoxPhaseTrigger.Items.Add(trigList[i].ToString());
			}
			listBoxPhaseTrigger.EndUpdate();

			if (listBoxPhaseTrigger.Items.Count > 0) 
			{
				int currPointer = this.m_ApoTome.Phase.GetTriggerPositionListPointer();
				OnMTBPhaseTrigListPointerChanged(currPointer);
			}
		}

		/// <summary>
		/// This box keeps the default single selection, so ClearSelected only matters when the
		/// pointer is in range.
		/// </summary>
		private void OnMTBPhaseTrigListPointerChanged(int pointer)
		{
			if (pointer < 0 || pointer >= listBoxPhaseTrigger.Items.Count)
				return;

			listBoxPhaseTrigger.ClearSelected();
			listBoxPhaseTrigger.SelectedIndex = pointer;
		}

		/// <summary>
		/// Fills the same three boxes as the Get button, so a device-side change overwrites unsaved
		/// edits.
		/// </summary>
		private void OnMTBPhaseWobbleChanged(int speed, double minPosition, double maxPosition)
		{
			this.textBoxPhaseWobbleSpeed.Text =	speed.ToString();
			this.textBoxPhaseWobbleMinPos.Text =	minPosition.ToString();
			this.textBoxPhaseWobbleMaxPos.Text =	maxPosition.ToString();
		}

		#endregion

		#endregion

		#region Controls

		/// <summary>
		/// With Locked checked, the parent's ID is passed with the trigger call.
		/// </summary>
		private void buttonReleaseSWTrigger_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if (this.checkBoxLocked.Checked)
					this.m_ApoTome.SWTrigger(this.m_Parent.ID);
				else
					this.m_ApoTome.SWTrigger();
			}
			catch (Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}

		/// <summary>
		/// Defaults to port 1 and a rising edge, so if no channel button is checked port 1 is sent.
		/// For example, with channel 3 and Falling checked, the call is (3, Falling).
		/// </summary>
		private void buttonSetHWTrigConditions_Click(object sender, System.EventArgs e)
		{
			int					port		= 1;
			MTBApoTomeHWTriggerCondition	condition	= MTBApoTomeHWTriggerCondition.Rising;

			if (this.radioButtonHWTriggerCh2.Checked)
				port = 2;
			else if (this.radioButtonHWTriggerCh3.Checked)
				port = 3;
			else if (this.radioButtonHWTriggerCh4.Checked)
				port = 4;

			if (this.radioButtonHWTrigFalling.Checked)
				condition = MTBApoTomeHWTriggerCondition.Falling;

			try 
			{
				if (this.checkBoxLocked.Checked) 
				{
					this.m_ApoTome.SetHWTriggerProperties(this.m_Parent.ID, port, condition);
				}
				else 
				{
					this.m_ApoTome.SetHWTriggerProperties(port, condition);
				}
			}
			catch (Exception ex) 
			{
				ErrorMessageBox.Show(ex);
			}
		}

		/// <summary>
		/// Returns silently when the list already holds maxEntries items, which covers every add
		/// when the limit was left at 0. The dialog proposes the last entry plus 1, so a last item
		/// of "12.5" gives "13.5".
		/// </summary>
		private void AddValueTrigList(System.Windows.Forms.ListBox trigListBox, int maxEntries, double minVal, double maxVal)
		{
			if (trigListBox.Items.Count >= maxEntries)
				return;

			ValueInputDialog dlg;
			if (trigListBox.Items.Count > 0) 
			{
				double newVal = double.Parse(trigListBox.Items[trigListBox.Items.Count-1].ToString()) + 1.0;
				dlg = new ValueInputDialog(newVal.ToString());
			}
			else
				dlg = new ValueInputDialog();
			dlg.Location = m_ClickPos;
			dlg.Text = "Add value(s) (separated by , or ;)";

			dlg.ShowDialog();
			bool error = false;
			if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK) 
			{
				try 
				{
					// Only as many values are read as there is room for. For example, with a limit
					// of 10, 8 items and five typed values, only the first two are checked and the
					// rest are dropped without a message.
					string[] values = dlg.Value.Split(new char[]{',', ';'});
					int count = Math.Min(values.Length, maxEntries-trigListBox.Items.Count);

					ArrayList addValues = new ArrayList();
					for (int i=0; i<count; i++) 
					{
						double val = double.Parse(values[i]);
						// Out-of-range values are skipped and counted toward a single message
						// shown after the dialog, while in-range ones are still added.
						if (val < minVal || val > maxVal) 
						{
							error = true;
							continue;
						}
						addValues.Add(val);
					}

					// Entries are added here as doubles, while other paths store strings. Every
					// reader goes through ToString before parsing, so both kinds work. If one
					// typed value fails to parse, the exception skips this line, the error is
					// shown and none of the batch is added, not even values that were valid.
					trigListBox.Items.AddRange(addValues.ToArray());
				}
				catch (Exception ex) 
				{
					ErrorMessageBox.Show(ex);
				}
			}
			if (error) 
			{
				System.Windows.Forms.MessageBox.Show("At least one value has exceeded the range and was omitted.", "Input error", 
										MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			// The dialog is disposed here on every path, since ShowDialog does not dispose it.
			dlg.Dispose();
		}

		/// <summary>
		/// Removes every selected item, so nothing happens when no item is selected.
		/// </summary>
		private void RemoveValueTrigList(System.Windows.Forms.ListBox trigListBox)
		{
			if (trigListBox.Items.Count <= 0)
				return;

			System.Windows.Forms.ListBox.SelectedObjectCollection oc = trigListBox.SelectedItems;
			// The loop walks backwards because each removal also shrinks the selected-items
			// collection it is reading.
			for (int i=oc.Count-1; i>=0; i--)
				trigListBox.Items.Remove(oc[i]);
		}

		/// <summary>
		/// Edits the item at SelectedIndex, which in the multi-select focus box is the lowest
		/// selected index.
		/// </summary>
		private void EditValueTrigList(System.Windows.Forms.ListBox trigListBox, int maxEntries, double minVal, double maxVal)
		{
			if (trigListBox.SelectedIndex < 0)
				return;

			double oldVal = double.Parse(trigListBox.Items[trigListBox.SelectedIndex].ToString());
			ValueInputDialog dlg = new ValueInputDialog(oldVal.ToString());
			dlg.Location = m_ClickPos;
			dlg.Text = "Edit value";

			dlg.ShowDialog();
			// An out-of-range value leaves the item unchanged. Text that does not parse is shown as
			// an error and leaves it unchanged too.
			if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK) 
			{
				try 
				{
					double newVal = double.Parse(dlg.Value);
					if (newVal >= minVal && newVal <= maxVal) 
					{
						// The edited value is stored as a string, like the items built by the
						// refresh handlers.
						trigListBox.Items[trigListBox.SelectedIndex] = newVal.ToString();
					}
					else 
					{
						System.Windows.Forms.MessageBox.Show("Value exceeds range.", "Input error", 
												MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
				}
				catch (Exception ex) 
				{
					ErrorMessageBox.Show(ex);
				}
			}
			dlg.Dispose();
		}

		/// <summary>
		/// Only a right click matters here. It records where the dialogs should open and prepares
		/// the selection that the context menu will act on.
		/// </summary>
		private void ListBoxTriggerMouseDown(System.Windows.Forms.ListBox trigListBox, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
				return;

			m_ClickPos = trigListBox.PointToScreen(new Point(e.X, e.Y));

			// With several items selected, the selection is kept so Remove acts on all of them. A
			// single selection is cleared and replaced by the item under the cursor. A click on
			// empty space leaves nothing selected, so Edit then does nothing.
			int count = trigListBox.SelectedIndices.Count;
			if (count > 1)
				return;
			else if (count == 1)
				trigListBox.SetSelected(trigListBox.SelectedIndex, false);

			for (int i=0; i<trigListBox.Items.Count; i++)
				if (trigListBox.GetItemRectangle(i).Contains(e.X, e.Y)) 
				{
					trigListBox.SelectedIndex = i;
					return;
				}
		}

		/// <summary>
		/// The range is read in the same unit as the listed values, so the comparisons in
		/// AddValueTrigList match the list's unit.
		/// </summary>
		private void addValueFocusTrigList_Click(object sender, System.EventArgs e)
		{
			double minPos = ((IMTBContinual)this.m_ApoTome.Focus).GetMinPosition(servoControlFocus.Unit);
			double maxPos = ((IMTBContinual)this.m_ApoTome.Focus).GetMaxPosition(servoControlFocus.Unit);
			AddValueTrigList(this.listBoxFocusTrigger, m_MaxFocusListEntries, minPos, maxPos);
		}

		private void removeValueFocusTrigList_Click(object sender, System.EventArgs e)
		{
			RemoveValueTrigList(this.listBoxFocusTrigger);
		}

		/// <summary>
		/// Edit rereads the range each time, so a unit change on the servo panel is reflected.
		/// </summary>
		private void editValueFocusTrigList_Click(object sender, System.EventArgs e)
		{
			double minPos = ((IMTBContinual)this.m_ApoTome.Focus).GetMinPosition(servoControlFocus.Unit);
			double maxPos = ((IMTBContinual)this.m_ApoTome.Focus).GetMaxPosition(servoControlFocus.Unit);
			EditValueTrigList(this.listBoxFocusTrigger, m_MaxFocusListEntries, minPos, maxPos);
		}

		private void addValuePhaseTrigList_Click(object sender, System.EventArgs e)
		{
			double minPos = ((IMTBContinual)this.m_ApoTome.Phase).GetMinPosition(servoControlPhase.Unit);
			double maxPos = ((IMTBContinual)this.m_ApoTome.Phase).GetMaxPosition(servoControlPhase.Unit);
			AddValueTrigList(this.listBoxPhaseTrigger, m_MaxPhaseListEntries, minPos, maxPos);
		}

		private void removeValuePhaseTrigList_Click(object sender, System.EventArgs e)
		{
			RemoveValueTrigList(this.listBoxPhaseTrigger);
		}

		private void editValuePhaseTrigList_Click(object sender, System.EventArgs e)
		{
			double minPos = ((IMTBContinual)this.m_ApoTome.Phase).GetMinPosition(servoControlPhase.Unit);
			double maxPos = ((IMTBContinual)this.m_ApoTome.Phase).GetMaxPosition(servoControlPhase.Unit);
			EditValueTrigList(this.listBoxPhaseTrigger, m_MaxPhaseListEntries, minPos, maxPos);
		}

		private void listBoxFocusTrigger_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ListBoxTriggerMouseDown(this.listBoxFocusTrigger, e);
		}
		
		private void listBoxPhaseTrigger_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ListBoxTriggerMouseDown(this.listBoxPhaseTrigger, e);
		}

		/// <summary>
		/// Every item is parsed through ToString, whether it is stored as a string or a double. If
		/// one item fails to parse, nothing is sent. An empty box sends an empty array.
		/// </summary>
		private void buttonSetFocusTrigList_Click(object sender, System.EventArgs e)
		{
			try 
			{
				double[] trigList = new double[listBoxFocusTrigger.Items.Count];
				for (int i=0; i<listBoxFocusTrigger.Items.Count; i++)
					trigList[i] = double.Parse(listBoxFocusTrigger.Items[i].ToString());
				
				if (this.checkBoxLocked.Checked) 
				{
					this.m_ApoTome.Focus.SetTriggerPositionList(this.m_Parent.ID, trigList, servoControlFocus.Unit);
				}
				else 
				{
					this.m_ApoTome.Focus.SetTriggerPositionList(trigList, servoControlFocus.Unit);
				}
			}
			catch (Exception ex) 
			{
				ErrorMessageBox.Show(ex);
			}
		}

		/// <summary>
		/// Same conversion as the focus version, sent to the Phase servo in the Phase panel's unit.
		/// </summary>
		private void buttonSetPhaseTrigList_Click(object sender, System.EventArgs e)
		{
			try 
			{
				double[] trigList = new double[listBoxPhaseTrigger.Items.Count];
				for (int i=0; i<listBoxPhaseTrigger.Items.Count; i++)
					trigList[i] = double.Parse(listBoxPhaseTrigger.Items[i].ToString());
				
				if (this.checkBoxLocked.Checked) 
				{
					this.m_ApoTome.Phase.SetTriggerPositionList(this.m_Parent.ID, trigList, servoControlPhase.Unit);
				}
				else 
				{
					this.m_ApoTome.Phase.SetTriggerPositionList(trigList, servoControlPhase.Unit);
				}
			}
			catch (Exception ex) 
			{
				ErrorMessageBox.Show(ex);
			}
		}

		private void buttonGetPhaseWobble_Click(object sender, System.EventArgs e)
		{
			int		speed;
			double	minPosition;
			double	maxPosition;

			// This is also called from SetMTBComponent with a null sender, so it must not depend
			// on sender. A failed read is shown and leaves the boxes as they are.
			try 
			{
				this.m_ApoTome.Phase.GetPhaseWobble(out speed, out minPosition, out maxPosition);

				this.textBoxPhaseWobbleSpeed.Text =	speed.ToString();
				this.textBoxPhaseWobbleMinPos.Text =	minPosition.ToString();
				this.textBoxPhaseWobbleMaxPos.Text =	maxPosition.ToString();
			}
			catch (Exception ex) 
			{
				ErrorMessageBox.Show(ex);
			}
		}

		/// <summary>
		/// The speed must parse as an integer and both positions as doubles. If any parse fails,
		/// the error is shown and no device call is made.
		/// </summary>
		private void buttonSetPhaseWobble_Click(object sender, System.EventArgs e)
		{
			try 
			{
				int speed		= int.Parse(this.textBoxPhaseWobbleSpeed.Text);
				double minPosition	= double.Parse(this.textBoxPhaseWobbleMinPos.Text);
				double maxPosition	= double.Parse(this.textBoxPhaseWobbleMaxPos.Text);

				if (this.checkBoxLocked.Checked) 
				{
					this.m_ApoTome.Phase.SetPhaseWobble(this.m_Parent.ID, speed, minPosition, maxPosition);
				}
				else 
				{
					this.m_ApoTome.Phase.SetPhaseWobble(speed, minPosition, maxPosition);
				}
			}
			catch (Exception ex) 
			{
				ErrorMessageBox.Show(ex);
			}
		}
		#endregion
	}
}
