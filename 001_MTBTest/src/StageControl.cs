/*
 * A Windows Forms control that drives a two-axis stage through IMTBStage: reading and setting its
 * position, jogging it, stopping it, reading its measurement distance, steering it from a joystick
 * and running a back-and-forth mosaic scan. SetMTBComponent stores the stage, enables buttons by
 * motorization, subscribes the event sink and hands the X and Y axes to two AxisControl children.
 * Those children's unit, speed and target fields feed every command, and DisposeMTB undoes the
 * subscription. The button handlers dereference m_Stage, which only SetMTBComponent sets. The scan
 * runs on a thread-pool thread, sharing m_RunMosaics with the Start/Stop button and changing the
 * UI through the UI SynchronizationContext.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;
using System.Threading;

namespace MTBTest
{
	public class  StageControl : BaseControl
	{

		/// <summary>
		/// Indexes statusBar.Panels; Settled = 0 is the single panel added in InitializeComponent.
		/// </summary>
		protected enum StatusBarEnum
		{
			Settled = 0
		} 

		private IMTBStage m_Stage;
		private MTBStageEventSink m_StageEvents;
		/// <summary>
		/// Set true by Start and false by Stop or when the scan ends; the worker polls it before
		/// each row and each tile, so a stop lands only after the current move.
		/// </summary>
		private bool m_RunMosaics;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button radioButtonStageStop;
		private System.Windows.Forms.Button radioButtonStageForward;
		private System.Windows.Forms.Button radioButtonStageBack;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel statusBarPanelSettled;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.Label labelMove;
		private System.Windows.Forms.Button buttonSetPosition;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer timerSpeed;
		private System.Windows.Forms.Label labelMeasurement;
		private System.Windows.Forms.Label labelMeasDistance;
		private System.Windows.Forms.TextBox textBoxMeasDistance;
		private System.Windows.Forms.Button buttonGetMeasDistance;
		private AxisControl xAxisControl;
		private AxisControl yAxisControl;
		private System.Windows.Forms.Button buttonMosaics;
		private System.Windows.Forms.GroupBox groupBoxMosaics;
		private System.Windows.Forms.Panel panelMosaicsParameters;
		private System.Windows.Forms.NumericUpDown numericUpDownXPositions;
		private System.Windows.Forms.NumericUpDown numericUpDownYPositions;
		private System.Windows.Forms.NumericUpDown numericUpDownYIncrements;
		private System.Windows.Forms.NumericUpDown numericUpDownXIncrements;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox checkBoxMosaics;
		private System.Windows.Forms.CheckBox checkBoxShowJoystick;
		private Joystick joystick1;
		private System.Windows.Forms.Button buttonGetPosition;
		/// <summary>
		/// Created by a settled event and set back to null when it fires, so a non-null value means
		/// the event icon is still shown.
		/// </summary>
		private System.Timers.Timer m_SettledTimer;


        #region Constructors, destructors, initialization

		public StageControl() : this(null) {}

		/// <summary>
		/// If the sink cannot be created, the error is shown and m_StageEvents stays null;
		/// SetMTBComponent and DisposeMTB both check for that.
		/// </summary>
		public StageControl(MTBTestForm parent) : base(parent)
		{
			InitializeComponent();
			m_Stage = null;
			// defining events and event sinks
			try 
			{
				m_StageEvents = new MTBStageEventSink();
			}
			catch (Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
        }
        
		/// <summary>
		/// Returns early when there is no sink or SetMTBComponent never ran; in that case the axis
		/// controls' DisposeMTB is not called either. Removing a handler with a newly built
		/// delegate works because delegates compare equal by target and method.
		/// </summary>
		public override void DisposeMTB()
		{
			base.DisposeMTB();

			if(m_StageEvents is null)
            {
                return;
            }

            if(m_Stage is null)
            {
                return;
            }
			
		

			m_StageEvents.Unadvise(m_Stage);
			m_StageEvents.MTBPositionSettledEvent -= new MTBStagePositionSettledHandler(OnMTBPositionSettled);
			m_StageEvents.MTBMeasurementDistanceChangedEvent -= new MTBStageMeasurementDistanceChangedHandler(OnMTBMeasurementDistanceChanged);
			

			xAxisControl.DisposeMTB();
			yAxisControl.DisposeMTB();

		}
		/// <summary>
		/// components owns timerSpeed, so disposing it releases that timer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{

			if(disposing && components != null)
			{
				components.Dispose();
			}
			
			base.Dispose( disposing );
		}

        #endregion Constructors, destructors, initialization

		#region InitializeComponent
		/// <summary>
		/// Each SetChildIndex(…, 0) moves that control to the front, so the last control moved ends
		/// on top. The Get/Set buttons and the mosaics group start disabled, and SetMTBComponent
		/// enables them.
		/// </summary>
		private void InitializeComponent()
		{ 
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StageControl));
			this.yAxisControl = new MTBTest.AxisControl();
			this.xAxisControl = new MTBTest.AxisControl();
			this.buttonGetPosition = new System.Windows.Forms.Button();
			this.buttonSetPosition = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanelSettled = new System.Windows.Forms.StatusBarPanel();
			this.labelStatus = new System.Windows.Forms.Label();
			this.labelMove = new System.Windows.Forms.Label();
			this.radioButtonStageStop = new System.Windows.Forms.Button();
			this.radioButtonStageForward = new System.Windows.Forms.Button();
			this.radioButtonStageBack = new System.Windows.Forms.Button();
			this.textBoxMeasDistance = new System.Windows.Forms.TextBox();
			this.labelMeasDistance = new System.Windows.Forms.Label();
			this.labelMeasurement = new System.Windows.Forms.Label();
			this.buttonGetMeasDistance = new System.Windows.Forms.Button();
			this.timerSpeed = new System.Windows.Forms.Timer(this.components);
			this.buttonMosaics = new System.Windows.Forms.Button();
			this.groupBoxMosaics = new System.Windows.Forms.GroupBox();
			this.panelMosaicsParameters = new System.Windows.Forms.Panel();
			this.checkBoxMosaics = new System.Windows.Forms.CheckBox();
			this.numericUpDownXPositions = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownYPositions = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownYIncrements = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownXIncrements = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.checkBoxShowJoystick = new System.Windows.Forms.CheckBox();
			this.joystick1 = new MTBTest.Joystick();
			this.m_MainGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSettled)).BeginInit();
			this.groupBoxMosaics.SuspendLayout();
			this.panelMosaicsParameters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownXPositions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownYPositions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownYIncrements)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownXIncrements)).BeginInit();

			this.SuspendLayout();
			// m_MainGroupBox
			//------------------------
			this.m_MainGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_MainGroupBox.Controls.Add(this.checkBoxShowJoystick);
			this.m_MainGroupBox.Controls.Add(this.joystick1);
			this.m_MainGroupBox.Controls.Add(this.xAxisControl);
			this.m_MainGroupBox.Controls.Add(this.yAxisControl);
			this.m_MainGroupBox.Controls.Add(this.buttonGetPosition);
			this.m_MainGroupBox.Controls.Add(this.groupBoxMosaics);
			this.m_MainGroupBox.Controls.Add(this.buttonSetPosition);
			this.m_MainGroupBox.Controls.Add(this.label1);
			this.m_MainGroupBox.Controls.Add(this.statusBar);
			this.m_MainGroupBox.Controls.Add(this.labelStatus);
			this.m_MainGroupBox.Controls.Add(this.labelMove);
			this.m_MainGroupBox.Controls.Add(this.radioButtonStageStop);
			this.m_MainGroupBox.Controls.Add(this.radioButtonStageForward);
			this.m_MainGroupBox.Controls.Add(this.radioButtonStageBack);
			this.m_MainGroupBox.Controls.Add(this.textBoxMeasDistance);
			this.m_MainGroupBox.Controls.Add(this.labelMeasDistance);
			this.m_MainGroupBox.Controls.Add(this.labelMeasurement);
			this.m_MainGroupBox.Controls.Add(this.buttonGetMeasDistance);
			this.m_MainGroupBox.Size = new System.Drawing.Size(868, 1041);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CheckBoxEnableEventLogging, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CaptionPicture, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetMeasDistance, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelMeasurement, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelMeasDistance, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxMeasDistance, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.radioButtonStageBack, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.radioButtonStageForward, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.radioButtonStageStop, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelMove, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelStatus, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.statusBar, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_MonitorLockControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.label1, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.buttonSetPosition, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.groupBoxMosaics, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetPosition, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.yAxisControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CmdSetModeControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.xAxisControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.joystick1, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxShowJoystick, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_StressControl, 0);

			this.m_StressControl.Visible = false;

			// m_CmdSetModeControl
			// -------------------------
			this.m_CmdSetModeControl.Size = new Size (94,48);
			this.m_CmdSetModeControl.TabIndex = 27;

			// yAxisControl
			//-------------------------
			this.yAxisControl.Anchor = System.Windows.Forms.AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.yAxisControl.DesiredPosition = 0;
			this.yAxisControl.EventMonitoringEnabled = false;
			this.yAxisControl.Location = new System.Drawing.Point(8, 589);
			this.yAxisControl.MTBParent = null;
			this.yAxisControl.Name = "yAxisControl";
			this.yAxisControl.Position = 0;
			this.yAxisControl.Size = new System.Drawing.Size(856, 449);
			this.yAxisControl.Speed = 100;
			this.yAxisControl.TabIndex = 28;

			// xAxisControl
			//-------------------------
			this.xAxisControl.Anchor = System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.xAxisControl.DesiredPosition = 0;
			this.xAxisControl.EventMonitoringEnabled = false;
			this.xAxisControl.Location = new System.Drawing.Point(8, 142);
			this.xAxisControl.MTBParent = null;
			this.xAxisControl.Name = "xAxisControl";
			this.xAxisControl.Position = 0;
			this.xAxisControl.Size = new System.Drawing.Size(856, 449);
			this.xAxisControl.Speed = 100;
			this.xAxisControl.TabIndex = 28;

			// buttonGetPosition
			//-------------------------
			this.buttonGetPosition.Enabled = false;
			this.buttonGetPosition.Location = new System.Drawing.Point(112, 16);
			this.buttonGetPosition.Name = "buttonGetPosition";
			this.buttonGetPosition.Size = new System.Drawing.Size(32, 23);
			this.buttonGetPosition.TabIndex = 22;
			this.buttonGetPosition.Text = "Get";
			this.buttonGetPosition.Click += new System.EventHandler(this.buttonGetPosition_Click);

			// buttonSetPosition
			//-------------------------
			this.buttonSetPosition.Enabled = false;
			this.buttonSetPosition.Location = new System.Drawing.Point(152, 16);
			this.buttonSetPosition.Name = "buttonSetPosition";
			this.buttonSetPosition.Size = new System.Drawing.Size(32, 23);
			this.buttonSetPosition.TabIndex = 23;
			this.buttonSetPosition.Text = "Set";
			this.buttonSetPosition.Click += new System.EventHandler(this.buttonSetPosition_Click);

			// label1
			//-------------------------
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 21);
			this.label1.TabIndex = 26;
			this.label1.Text = "Position";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// statusBar
			//-------------------------
			this.statusBar.Dock = System.Windows.Forms.DockStyle.None;
			this.statusBar.Location = new System.Drawing.Point(112, 112);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarPanelSettled});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(100, 22);
			this.statusBar.SizingGrip = false;
			this.statusBar.TabIndex = 6;
			this.statusBar.Text = "statusBar";

			// statusBarPanelSettled
			//-------------------------
			this.statusBarPanelSettled.Icon = ((System.Drawing.Icon)(resources.GetObject("statusBarPanelSettled.Icon")));
			this.statusBarPanelSettled.Name = "statusBarPanelSettled";
			this.statusBarPanelSettled.Text = "Settled";

			// labelStatus
			//-------------------------
			this.labelStatus.Location = new System.Drawing.Point(8, 112);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(48, 21);
			this.labelStatus.TabIndex = 20;
			this.labelStatus.Text = "Status";
			this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// labelMove
			//-------------------------
			this.labelMove.Location = new System.Drawing.Point(8, 48);
			this.labelMove.Name = "labelMove";
			this.labelMove.Size = new System.Drawing.Size(48, 21);
			this.labelMove.TabIndex = 16;
			this.labelMove.Text = "Move";
			this.labelMove.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// radioButtonStageStop
			//-------------------------
			this.radioButtonStageStop.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonStageStop.Image")));
			this.radioButtonStageStop.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.radioButtonStageStop.Location = new System.Drawing.Point(144, 48);
			this.radioButtonStageStop.Name = "radioButtonStageStop";
			this.radioButtonStageStop.Size = new System.Drawing.Size(24, 24);
			this.radioButtonStageStop.TabIndex = 4;
			this.radioButtonStageStop.Click += new System.EventHandler(this.radioButtonStageStop_Click);

			// radioButtonStageForward
			//-------------------------
			this.radioButtonStageForward.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonStageForward.Image")));
			this.radioButtonStageForward.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.radioButtonStageForward.Location = new System.Drawing.Point(176, 48);
			this.radioButtonStageForward.Name = "radioButtonStageForward";
			this.radioButtonStageForward.Size = new System.Drawing.Size(24, 24);
			this.radioButtonStageForward.TabIndex = 5;
			this.radioButtonStageForward.Click += new System.EventHandler(this.radioButtonStageForward_Click);

			// radioButtonStageBack
			//-------------------------
			this.radioButtonStageBack.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonStageBack.Image")));
			this.radioButtonStageBack.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.radioButtonStageBack.Location = new System.Drawing.Point(112, 48);
			this.radioButtonStageBack.Name = "radioButtonStageBack";
			this.radioButtonStageBack.Size = new System.Drawing.Size(24, 24);
			this.radioButtonStageBack.TabIndex = 3;
			this.radioButtonStageBack.Click += new System.EventHandler(this.radioButtonStageBack_Click);

			// textBoxMeasDistance
			//-------------------------
			this.textBoxMeasDistance.Location = new System.Drawing.Point(184, 80);
			this.textBoxMeasDistance.Name = "textBoxMeasDistance";
			this.textBoxMeasDistance.Size = new System.Drawing.Size(56, 20);
			this.textBoxMeasDistance.TabIndex = 21;
			this.textBoxMeasDistance.Text = "0";

			// labelMeasDistance
			//-------------------------
			this.labelMeasDistance.Location = new System.Drawing.Point(112, 80);
			this.labelMeasDistance.Name = "labelMeasDistance";
			this.labelMeasDistance.Size = new System.Drawing.Size(56, 21);
			this.labelMeasDistance.TabIndex = 26;
			this.labelMeasDistance.Text = "Distance";
			this.labelMeasDistance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// labelMeasurement
			//-------------------------
			this.labelMeasurement.Location = new System.Drawing.Point(8, 80);
			this.labelMeasurement.Name = "labelMeasurement";
			this.labelMeasurement.Size = new System.Drawing.Size(100, 21);
			this.labelMeasurement.TabIndex = 26;
			this.labelMeasurement.Text = "Measurement";
			this.labelMeasurement.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// buttonGetMeasDistance
			//-------------------------
			this.buttonGetMeasDistance.Location = new System.Drawing.Point(248, 80);
			this.buttonGetMeasDistance.Name = "buttonGetMeasDistance";
			this.buttonGetMeasDistance.Size = new System.Drawing.Size(32, 23);
			this.buttonGetMeasDistance.TabIndex = 22;
			this.buttonGetMeasDistance.Text = "Get";
			this.buttonGetMeasDistance.Click += new System.EventHandler(this.buttonGetMeasDistance_Click);
			
			// timerSpeed
			//-------------------------
			this.timerSpeed.Enabled = true;
			this.timerSpeed.Interval = 500;
			
			// buttonMosaics
			//-------------------------
			this.buttonMosaics.Location = new System.Drawing.Point(58, 88);
			this.buttonMosaics.Name = "buttonMosaics";
			this.buttonMosaics.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.buttonMosaics.Size = new System.Drawing.Size(106, 23);
			this.buttonMosaics.TabIndex = 23;
			this.buttonMosaics.Text = "Start";
			this.buttonMosaics.Click += new System.EventHandler(this.buttonMosaics_Click);

			// groupBoxMosaics
			//-------------------------
			this.groupBoxMosaics.Controls.Add(this.panelMosaicsParameters);
			this.groupBoxMosaics.Controls.Add(this.buttonMosaics);
			this.groupBoxMosaics.Enabled = false;
			this.groupBoxMosaics.Location = new System.Drawing.Point(291, 16);
			this.groupBoxMosaics.Name = "groupBoxMosaics";
			this.groupBoxMosaics.Size = new System.Drawing.Size(213, 117);
			this.groupBoxMosaics.TabIndex = 96;
			this.groupBoxMosaics.TabStop = false;
			this.groupBoxMosaics.Text = "Mosaics";

			// panelMosaicsParameters
			//-------------------------
			this.panelMosaicsParameters.Controls.Add(this.checkBoxMosaics);
			this.panelMosaicsParameters.Controls.Add(this.numericUpDownXPositions);
			this.panelMosaicsParameters.Controls.Add(this.numericUpDownYPositions);
			this.panelMosaicsParameters.Controls.Add(this.numericUpDownYIncrements);
			this.panelMosaicsParameters.Controls.Add(this.numericUpDownXIncrements);
			this.panelMosaicsParameters.Controls.Add(this.label4);
			this.panelMosaicsParameters.Controls.Add(this.label5);
			this.panelMosaicsParameters.Controls.Add(this.label2);
			this.panelMosaicsParameters.Controls.Add(this.label3);
			this.panelMosaicsParameters.Location = new System.Drawing.Point(3, 13);
			this.panelMosaicsParameters.Name = "panelMosaicsParameters";
			this.panelMosaicsParameters.Size = new System.Drawing.Size(206, 74);
			this.panelMosaicsParameters.TabIndex = 24;

			// checkBoxMosaics
			//-------------------------
			this.checkBoxMosaics.AutoSize = true;
			this.checkBoxMosaics.Location = new System.Drawing.Point(8, 55);
			this.checkBoxMosaics.Name = "checkBoxMosaics";
			this.checkBoxMosaics.Size = new System.Drawing.Size(182, 17);
			this.checkBoxMosaics.TabIndex = 104;
			this.checkBoxMosaics.Text = "Use independent axis commands";
			this.checkBoxMosaics.UseVisualStyleBackColor = true;

			// numericUpDownXPositions
			//-------------------------
			this.numericUpDownXPositions.Location = new System.Drawing.Point(69, 7);
			this.numericUpDownXPositions.Minimum = new decimal(new int[] {1,
																			 0,
																			 0,
																			 0});
			this.numericUpDownXPositions.Name = "numericUpDownXPositions";
			this.numericUpDownXPositions.Size = new System.Drawing.Size(42, 20);
			this.numericUpDownXPositions.TabIndex = 101;
			this.numericUpDownXPositions.Value = new decimal(new int[] {10,
																		   0,
																		   0,
																		   0});

			// numericUpDownYPositions
			//-------------------------
			this.numericUpDownYPositions.Location = new System.Drawing.Point(69, 31);
			this.numericUpDownYPositions.Minimum = new decimal(new int[] {1,
																			 0,
																			 0,
																			 0});
			this.numericUpDownYPositions.Name = "numericUpDownYPositions";
			this.numericUpDownYPositions.Size = new System.Drawing.Size(42, 20);
			this.numericUpDownYPositions.TabIndex = 100;
			this.numericUpDownYPositions.Value = new decimal(new int[] {10,
																		   0,
																		   0,
																		   0});

			// numericUpDownYIncrements
			//-------------------------
			this.numericUpDownYIncrements.Location = new System.Drawing.Point(137, 31);
			this.numericUpDownYIncrements.Maximum = new decimal(new int[] {
																				  10000000,
																				  0,
																				  0,
																				  0});
			this.numericUpDownYIncrements.Minimum = new decimal(new int[] {1,
																			  0,
																			  0,
																			  0});
			this.numericUpDownYIncrements.Name = "numericUpDownYIncrements";
			this.numericUpDownYIncrements.Size = new System.Drawing.Size(65, 20);
			this.numericUpDownYIncrements.TabIndex = 103;
			this.numericUpDownYIncrements.Value = new decimal(new int[] {100,
																			0,
																			0,
																			0});

			// numericUpDownXIncrements
			//-------------------------
			this.numericUpDownXIncrements.Location = new System.Drawing.Point(137, 7);
			this.numericUpDownXIncrements.Maximum = new decimal(new int[] {
																				  10000000,
																				  0,
																				  0,
																				  0});
			this.numericUpDownXIncrements.Minimum = new decimal(new int[] {1,
																			  0,
																			  0,
																			  0});
			this.numericUpDownXIncrements.Name = "numericUpDownXIncrements";
			this.numericUpDownXIncrements.Size = new System.Drawing.Size(65, 20);
			this.numericUpDownXIncrements.TabIndex = 102;
			this.numericUpDownXIncrements.Value = new decimal(new int[] {100,
																			0,
																			0,
																			0});

			// label4
			//-------------------------
			this.label4.Location = new System.Drawing.Point(117, 5);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(26, 21);
			this.label4.TabIndex = 97;
			this.label4.Text = "dx";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// label5
			//-------------------------
			this.label5.Location = new System.Drawing.Point(117, 29);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(26, 21);
			this.label5.TabIndex = 96;
			this.label5.Text = "dy";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// label2
			//-------------------------
			this.label2.Location = new System.Drawing.Point(5, 5);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(62, 21);
			this.label2.TabIndex = 99;
			this.label2.Text = "x positions";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// label3
			//-------------------------
			this.label3.Location = new System.Drawing.Point(5, 29);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(62, 21);
			this.label3.TabIndex = 98;
			this.label3.Text = "y positions";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// checkBoxShowJoystick
			//-------------------------
			this.checkBoxShowJoystick.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBoxShowJoystick.AutoSize = true;
			this.checkBoxShowJoystick.Location = new System.Drawing.Point(520, 111);
			this.checkBoxShowJoystick.Name = "checkBoxShowJoystick";
			this.checkBoxShowJoystick.Size = new System.Drawing.Size(100, 23);
			this.checkBoxShowJoystick.TabIndex = 98;
			this.checkBoxShowJoystick.Text = "Show Joystick >>";
			this.checkBoxShowJoystick.UseVisualStyleBackColor = true;
			this.checkBoxShowJoystick.Visible = false;
			this.checkBoxShowJoystick.CheckedChanged += new System.EventHandler(this.checkBoxShowJoystick_CheckedChanged);

			// joystick1
			//-------------------------
			this.joystick1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.joystick1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.joystick1.Location = new System.Drawing.Point(626, 78);
			this.joystick1.Name = "joystick1";
			this.joystick1.Size = new System.Drawing.Size(160, 324);
			this.joystick1.TabIndex = 99;
			this.joystick1.Visible = false;
			this.joystick1.MovedEvent += new MTBTest.JoystickMovedDelegate(this.joystick1_MovedEvent);

			// StageControl
			//-------------------------
			this.Name = "StageControl";
			this.Size = new System.Drawing.Size(872, 1049);
			this.m_MainGroupBox.ResumeLayout(false);
			this.m_MainGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSettled)).EndInit();
			this.groupBoxMosaics.ResumeLayout(false);
			this.panelMosaicsParameters.ResumeLayout(false);
			this.panelMosaicsParameters.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownXPositions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownYPositions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownYIncrements)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownXIncrements)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

        #region SetMTBComponent
		public override void SetMTBComponent(IMTBComponent stage, Image captionImage)
		{
			//-------------------------
			base.SetMTBComponent (stage, captionImage);

			// The cast throws InvalidCastException if the component is not an IMTBStage.
			m_Stage = (IMTBStage)stage;
			Text = m_Stage.Name;

			MTBMotorization motorization = m_Stage.Motorization;

			// Manual allows reading the position only. Motorized also allows setting it and running
			// mosaics. Any other value leaves all of these disabled.
			switch (motorization)
			{
				case MTBMotorization.MTBMotorizationManual:
					buttonGetPosition.Enabled = true;
					break;
				case MTBMotorization.MTBMotorizationMotorized:
					buttonGetPosition.Enabled = true;
					buttonSetPosition.Enabled = true;
					buttonMosaics.Enabled = true;
					groupBoxMosaics.Enabled = true;	  
					break;
			}


			m_MonitorLockControl.SetComponent(m_Stage, m_Parent.ID, false, motorization);
			
			// Test Panel only for ProfiMode
			if (m_Parent.ProfiModeEnabled)
			{
				checkBoxShowJoystick.Visible = true;
			}
			// register client to the receipt of status events
			// from the MTBStage instance. A sink that could not be created leaves it without them.
			if (m_StageEvents != null)
			{
				m_StageEvents.ClientID = m_Parent.ID;
				m_StageEvents.Advise(m_Stage);
				m_StageEvents.MTBPositionSettledEvent += new MTBStagePositionSettledHandler(OnMTBPositionSettled);
				m_StageEvents.MTBMeasurementDistanceChangedEvent += new MTBStageMeasurementDistanceChangedHandler(OnMTBMeasurementDistanceChanged);
			}
			
			// create x-axis-control
			xAxisControl.MTBParent = m_Parent;
			// Stage-level calls elsewhere take their units from the X control alone, even for the
			// Y value.
			xAxisControl.SetMTBComponent(m_Stage.XAxis, null);

			// create y-axis-control
			yAxisControl.MTBParent = m_Parent;
			yAxisControl.SetMTBComponent(m_Stage.YAxis, null);

		}
        #endregion SetMTBComponent

        #region Event handling

		/// <summary>
		/// Both tables are indexed by the X control's position unit. The first event creates a
		/// one-shot 500 ms timer; a later event before it fires re-sets Interval, which restarts
		/// the countdown. For example, events at 0 and 300 ms give the ready icon at 800 ms.
		/// </summary>
		private void OnMTBPositionSettled (Hashtable xPositions, Hashtable yPositions)
		{
			MonitorEvent("PositionSettled", new object[]{xPositions[xAxisControl.CurrentPosUnit], yPositions[xAxisControl.CurrentPosUnit]});
			if (m_SettledTimer == null)
			{
				m_SettledTimer = new System.Timers.Timer(500);
				m_SettledTimer.SynchronizingObject = this;	// Elapsed runs on the UI thread
				m_SettledTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnSettledTimer);
				m_SettledTimer.AutoReset =false; 
				m_SettledTimer.Enabled = true;
			}
			if (m_SettledTimer.Enabled)
			{
				m_SettledTimer.Interval = 500;
			}
			
			statusBar.Panels[(int)StatusBarEnum.Settled].Text = "Settled";

			statusBar.Panels[(int)StatusBarEnum.Settled].Icon = (System.Drawing.Icon)m_IconResources.GetObject("eventIcon");
			return;

		}
		/// <summary>
		/// The SynchronizingObject makes this run on the UI thread. Setting the timer to null lets
		/// the next settled event create a fresh one.
		/// </summary>
		private void OnSettledTimer(Object source, System.Timers.ElapsedEventArgs e)
		{
			statusBar.Panels[(int)StatusBarEnum.Settled].Icon = (System.Drawing.Icon)m_IconResources.GetObject("readyIcon");
			m_SettledTimer = null;
			return;
		}

		/// <summary>
		/// Unboxing to double throws if the entry is missing or is not a double.
		/// </summary>
		private void OnMTBMeasurementDistanceChanged(Hashtable newPositions)
		{
			MonitorEvent("MeasurementDistanceChanged", new object[]{newPositions[xAxisControl.CurrentPosUnit]});
			textBoxMeasDistance.Text = ((double)newPositions[xAxisControl.CurrentPosUnit]).ToString();
		}
		#endregion Event handling

        #region Control Event handling (UI)
        /// <summary>
        /// Both axes are read in the X control's unit and shown in each axis control's Position
        /// field.
        /// </summary>
        private void buttonGetPosition_Click(object sender, System.EventArgs e)
		{
			double xPosition;
			double yPosition;

			m_Stage.GetPosition(out xPosition, out yPosition,
				xAxisControl.CurrentPosUnit);
			xAxisControl.Position = xPosition;
			yAxisControl.Position = yPosition;
		}

		private void buttonSetPosition_Click(object sender, System.EventArgs e)
		{
			// Manual stages cannot be positioned, only read.
			if(m_Stage.Motorization == MTBMotorization.MTBMotorizationManual)
				return;

			Cursor.Current = Cursors.WaitCursor;

			double xPosition = xAxisControl.DesiredPosition;
			double yPosition = yAxisControl.DesiredPosition;

			// The flags combine: Sync and Relative both checked give Sync|Relative, and neither
			// gives 0. In locked mode, every command in this control passes m_Parent.ID.
			MTBCmdSetModes cmdMode = 0;
			if(m_CmdSetModeControl.SyncChecked)
				cmdMode = MTBCmdSetModes.MTBCmdSetMode_Sync;
			if(m_CmdSetModeControl.RelativeChecked)
				cmdMode |= MTBCmdSetModes.MTBCmdSetMode_Relative;

			try
			{
				if (m_CmdSetModeControl.LockedChecked)
					m_Stage.SetPosition(m_Parent.ID, xPosition ,yPosition,
						xAxisControl.CurrentPosUnit, cmdMode);
				else
					m_Stage.SetPosition(xPosition,yPosition,
						xAxisControl.CurrentPosUnit, cmdMode);
			}
			catch(Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}

		}

		/// <summary>
		/// Back negates both axis speeds; Forward sends them unchanged.
		/// </summary>
		private void radioButtonStageBack_Click(object sender, System.EventArgs e)
		{
			double xSpeed = xAxisControl.Speed;
			double ySpeed = yAxisControl.Speed;

			try
			{
				if (m_CmdSetModeControl.LockedChecked)
					m_Stage.Move(m_Parent.ID, - xSpeed, - ySpeed, 
						xAxisControl.CurrentMoveUnit);
				else
					m_Stage.Move(- xSpeed, - ySpeed,
						xAxisControl.CurrentMoveUnit);
			} 
			catch(Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}

		}

		private void radioButtonStageStop_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (m_CmdSetModeControl.LockedChecked)
					m_Stage.Stop(m_Parent.ID);
				else
					m_Stage.Stop();
			} 
			catch(Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}

		private void radioButtonStageForward_Click(object sender, System.EventArgs e)
		{
			double xSpeed = xAxisControl.Speed;
			double ySpeed = yAxisControl.Speed;
		
			try
			{
				if (m_CmdSetModeControl.LockedChecked)
					m_Stage.Move(m_Parent.ID, xSpeed ,ySpeed, 
						xAxisControl.CurrentMoveUnit);
				else
					m_Stage.Move(xSpeed ,ySpeed,
						xAxisControl.CurrentMoveUnit);

			} 
			catch(Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}

		private void buttonGetMeasDistance_Click(object sender, System.EventArgs e)
		{
			try
			{
				double measurementDistance;
				measurementDistance = m_Stage.GetMeasurementDistance(xAxisControl.CurrentPosUnit);
				textBoxMeasDistance.Text = measurementDistance.ToString();
			} 
			catch(Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}

		}

		/// <summary>
		/// The button toggles the scan. A stop request only clears the flag, and the worker's
		/// finally block then stops the stage.
		/// </summary>
		private void buttonMosaics_Click(object sender, System.EventArgs e)
		{
			if (m_RunMosaics)
			{
				m_RunMosaics = false;
				EnableMosaics(true);
				// Start stays off until the scan's current move ends and DoMosaics restores it.
				buttonMosaics.Enabled = false;
			}
			else
			{
				m_RunMosaics = true;
				EnableMosaics(false);
				// The context is captured here on the UI thread so the worker can send UI changes
				// back through it.
				System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(DoMosaics), SynchronizationContext.Current);
			}
		}
		/// <summary>
		/// Manages the use of the UI control
		/// </summary>
		/// <param name="enable"></param>
		private void EnableMosaics(bool enable)
		{
			panelMosaicsParameters.Enabled = enable;
			buttonMosaics.Text = enable ? "Start" : "Stop";
			buttonMosaics.Enabled = true;
		}

		/// <summary>
		/// Moves the stage to the different places
		/// </summary>
		/// <param name="stateInfo">The UI thread's context: the log and the panel are changed through it</param>
		private void DoMosaics( Object stateInfo )
		{
			// The scan is a serpentine. With 3 x positions, dx = 100 and a start at x = 0: row 0
			// visits 0, 100, 200 and leaves x at 300, and the correction makes it 200. Row 1
			// visits 200, 100, 0 and leaves x at -100, and the correction makes it 0. y grows by
			// dy after each row.
			SynchronizationContext ui = (SynchronizationContext)stateInfo;
			try 
			{
				bool independentCommands = checkBoxMosaics.Checked;

				// adjust to integer accurancy
				int xCurrentPosition = (int)m_Stage.XAxis.GetPosition(
					xAxisControl.CurrentPosUnit);

				int yCurrentPosition = (int)m_Stage.YAxis.GetPosition(
					yAxisControl.CurrentPosUnit);

				// The bounds are read from the controls on each pass; the parameter panel is
				// disabled while the scan runs.
				for (int iyPos = 0; iyPos < (int)numericUpDownYPositions.Value; iyPos++)
				{
					// Both break and return reach the finally block.
					if (!m_RunMosaics) 
										break;

					for (int ixPos = 0; ixPos < (int)numericUpDownXPositions.Value; ixPos++)
					{
						if (!m_RunMosaics)
						{
							return;
						}

						// Send blocks until the UI thread has logged the tile, so log entries keep
						// their order.
						ui.Send(delegate { MonitorEvent("--- MOSAICS", new object[]{ixPos + 1, iyPos + 1}); }, null);
						
						if(independentCommands)
						{
							// In independent mode, only X moves per tile, synchronously, and the
							// whole stage is then given 10 s to become ready. Y moves once per
							// row, below, with mode None.
							m_Stage.XAxis.SetPosition(xCurrentPosition, xAxisControl.CurrentPosUnit, MTBCmdSetModes.MTBCmdSetMode_Sync);
							if (!((IMTBBase)m_Stage).WaitReady(10000))
							{
								ui.Send(delegate { MonitorEvent("### Timeout setting position", new object[]{xCurrentPosition, yCurrentPosition}); }, null);
								return;
							}

						}
						else
						{
							// In combined mode, one synchronous stage command moves both axes to
							// the tile.
							m_Stage.SetPosition(xCurrentPosition, yCurrentPosition, xAxisControl.CurrentPosUnit, MTBCmdSetModes.MTBCmdSetMode_Sync);
						}

						// adjust to integer accurancy
						int x = (int)m_Stage.XAxis.GetPosition(xAxisControl.CurrentPosUnit);
						int y = (int)m_Stage.YAxis.GetPosition(yAxisControl.CurrentPosUnit);

						// Each integer read-back is checked against its target with the argument
						// 5. A failure logs both target/actual pairs and ends the scan.
						if (MTBTool.IsOutRange(x, xCurrentPosition, 5) || MTBTool.IsOutRange(y, yCurrentPosition, 5))
						{
							ui.Send(delegate { MonitorEvent("### Position not reached", new object[]{xCurrentPosition, x, yCurrentPosition, y}); }, null);
							return;
						}

						// alternate movement for next move
						xCurrentPosition += (iyPos % 2 == 0 ? 1 : -1) * (int)numericUpDownXIncrements.Value;
					}

					// compensate for next movement
					xCurrentPosition += (iyPos % 2 == 0 ? -1 : 1) * (int)numericUpDownXIncrements.Value;

					yCurrentPosition += (int)numericUpDownYIncrements.Value;

					if(independentCommands)
					{
						m_Stage.YAxis.SetPosition(yCurrentPosition,yAxisControl.CurrentPosUnit, MTBCmdSetModes.MTBCmdSetMode_None);
					}
				}
			} 
			catch (Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
			finally
			{
				// This runs on every exit: normal end, stop request, timeout, off-target tile or
				// exception. The stage is stopped and the Start button restored on the UI thread.
				try
				{
					// Runs on every exit: normal end, stop request, timeout, an off-target tile or
					// an exception. The stage is stopped and Start is restored on the UI thread.
					m_Stage.Stop();
				}
				catch (Exception ex)
				{
					ErrorMessageBox.Show(ex);
				}
				m_RunMosaics = false;
				ui.Send(delegate { EnableMosaics(true); }, null);
			}
		}

		/// <summary>
		/// A joystick at (0, 0) stops the stage. Other values scale each axis's maximum move speed,
		/// so a maximum of 2000 and x = 50 gives 1000.
		/// </summary>
		private void joystick1_MovedEvent(float x, float y)
		{
			if (x == 0.0 && y == 0.0)
			{
				try
				{
					if (m_CmdSetModeControl.LockedChecked)
						m_Stage.Stop(m_Parent.ID);
					else
						m_Stage.Stop();
				} 
				catch(Exception ex)
				{
					ErrorMessageBox.Show(ex);
				}
			}
			else
			{
				double xSpeed = xAxisControl.CurrentMaxMoveSpeed * x / 100.0;
				double ySpeed = yAxisControl.CurrentMaxMoveSpeed * y / 100.0;
		
				try
				{
					if (m_CmdSetModeControl.LockedChecked)
					{
						// Independent commands move each axis in its own control's unit; the
						// stage-level command uses the X control's unit for both axes.
						if(joystick1.UseIndependentCommands)
						{
							m_Stage.XAxis.Move(m_Parent.ID, xSpeed, 
								xAxisControl.CurrentMoveUnit);
							m_Stage.YAxis.Move(m_Parent.ID, ySpeed, 
								yAxisControl.CurrentMoveUnit);
						}
						else
						{
							m_Stage.Move(m_Parent.ID, xSpeed, ySpeed, 
								xAxisControl.CurrentMoveUnit);
						}

					}
					else
					{
						if(joystick1.UseIndependentCommands)
						{
							m_Stage.XAxis.Move(xSpeed, xAxisControl.CurrentMoveUnit);
							m_Stage.YAxis.Move(ySpeed, yAxisControl.CurrentMoveUnit);
						}
						else
						{
							m_Stage.Move(xSpeed, ySpeed, xAxisControl.CurrentMoveUnit);
						}
					}
				}
				catch(Exception ex)
				{
					ErrorMessageBox.Show(ex);
				}
			}
		}

		/// <summary>
		/// The state must be a boxed double, or the cast throws; the signature matches
		/// WaitCallback.
		/// </summary>
		private void StartXAxis(object state)
		{
			double speed = (double) state;

			m_Stage.XAxis.Move(speed, xAxisControl.CurrentMoveUnit);
		}
		
		private void StartYAxis(object state)
		{
			double speed = (double) state;

			m_Stage.YAxis.Move(speed, yAxisControl.CurrentMoveUnit);
		}
		/// <summary>
		/// The check box, shown only in ProfiMode, toggles the joystick panel and swaps its own
		/// caption.
		/// </summary>
		private void checkBoxShowJoystick_CheckedChanged(object sender, System.EventArgs e)
		{
			joystick1.Visible = checkBoxShowJoystick.Checked;
			checkBoxShowJoystick.Text = checkBoxShowJoystick.Checked ? "Hide Joystick <<" : "Show Joystick >>";
			
		}
		#endregion Control Event handling (UI)
	}
}
