/*
 * A Windows Forms panel that mirrors a microscope manager component from the MTB API and sends
 * user changes back to it. SetMTBComponent reads the device's capabilities and current states into
 * radio buttons, two combo boxes, contrast method toggle buttons and up to ten coloured key
 * labels, relabels the device's keys, and then subscribes to the device's change events through
 * two event sinks. Device events update the controls, and control clicks write new values to the
 * device. Three cached fields (light manager mode, contrast manager mode and contrast method)
 * decide when a write is sent and how the next contrast method is built. DisposeMTB undoes the
 * subscriptions and puts back the key labels captured during setup, so it restores nothing unless
 * SetMTBComponent ran first.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;

namespace MTBTest
{
	public class MicroscopeManagerControl : BaseControl
	{
		/// <summary>
		/// Pairs one key label with the colour it flashes when the key executes. Because this is a
		/// struct, an entry read from m_KeyFunctionLabels is a copy, so a change to OriginalText
		/// counts only after the copy is stored back into the list. Changes made through Label
		/// reach the shared control directly.
		/// </summary>
		private struct KeyFuncInfo
		{
			public string OriginalText;
			public Label Label;
			public Color Color;
			public KeyFuncInfo(Label label, Color color)
			{
				// Null until SetMTBComponent reads the key's label; DisposeMTB restores only read ones.
				this.OriginalText = null;
				this.Label = label;
				this.Color = color;
			}
		}

		// All fluorescence related contrast method bits
		private const MTBContrastManagerContrastMethods FluorescenceMethodsMask = (MTBContrastManagerContrastMethods)0x7A00;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Assigned only by SetMTBComponent. Every click handler dereferences it, and DisposeMTB
		/// does nothing while it is still null.
		/// </summary>
		private IMTBMicroscopeManager                           m_MicroscopeManager;
		private MTBMicroscopeManagerEventSink                   m_MicroscopeManagerEvents;
        /// <summary>
        /// The last light manager mode written, read or reported. The combo box handler compares
        /// against it so that picking the mode already in force sends nothing.
        /// </summary>
        private MTBLightManagerModes                            m_CurrentLMMode;
        /// <summary>
        /// Starts at CM_Off. The contrast mode SelectedIndexChanged handler acts only when the
        /// selected mode differs from this value, which lets the same handler serve both user picks
        /// and device reports.
        /// </summary>
        private MTBContrastManagerModes                         m_CurrentCMMode;
        private MTBContrastManagerContrastMethods               m_ContrastMethod;
        private MTBKeyFunctionsEventSink                        m_KeyFunctionEvents;
        /// <summary>
        /// Boxed KeyFuncInfo entries, where list index i is device key i. The constructor adds ten,
        /// so the valid key indexes are 0 to 9.
        /// </summary>
        private ArrayList                                       m_KeyFunctionLabels;

        private System.Windows.Forms.Label labelParfoc;
		private System.Windows.Forms.Label labelLightMan;
        private System.Windows.Forms.ComboBox comboBoxLightManModes;
		private System.Windows.Forms.Label labelLightMTemp;
		private System.Windows.Forms.Label labelDazzle;
		private System.Windows.Forms.Label labelContrMan;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton radioButtonParfocOff;
		private System.Windows.Forms.RadioButton radioButtonParfocOn;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.RadioButton radioButtonLightManTempOn;
		private System.Windows.Forms.RadioButton radioButtonLightManTempOff;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.RadioButton radioButtonDazzleOn;
        private System.Windows.Forms.CheckBox buttonContrastFL;
		private System.Windows.Forms.CheckBox buttonContrastCombine;
		private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.CheckBox buttonContrastBF;
        private System.Windows.Forms.CheckBox buttonContrastPH;
        private System.Windows.Forms.CheckBox buttonContrastDIC;
        private System.Windows.Forms.CheckBox buttonContrastDF;
        private System.Windows.Forms.ComboBox comboBoxContrastMgrModes;
        private System.Windows.Forms.Label labelKeyFunc;
        private System.Windows.Forms.Label labelKeyFunc0;
        private System.Windows.Forms.Label labelKeyFunc1;
        private System.Windows.Forms.Label labelKeyFunc2;
        private System.Windows.Forms.Label labelKeyFunc3;
        private System.Windows.Forms.Label labelKeyFunc4;
        private System.Windows.Forms.Label labelKeyFunc5;
        private System.Windows.Forms.Label labelKeyFunc6;
        private System.Windows.Forms.Label labelKeyFunc7;
        private System.Windows.Forms.Label labelKeyFunc8;
        private System.Windows.Forms.Label labelKeyFunc9;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton radioButtonCondFocusOn;
        private System.Windows.Forms.RadioButton radioButtonCondFocusOff;
        private System.Windows.Forms.Label labelCondFocus;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.RadioButton radioButtonCurrentFeedOn;
        private System.Windows.Forms.RadioButton radioButtonCurrentFeedOff;
        private System.Windows.Forms.Label labelCurrentFeed;
        private System.Windows.Forms.RadioButton radioButtonDazzleOff;

		public MicroscopeManagerControl(MTBTestForm parent)
            : base(parent)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            m_MicroscopeManager = null;
            m_CurrentLMMode = MTBLightManagerModes.LM_Off;
            m_CurrentCMMode = MTBContrastManagerModes.CM_Off;

            // If either sink constructor throws, the error is shown and construction goes on. If
            // the first one fails, neither sink is created.
            try
            {
                m_MicroscopeManagerEvents = new MTBMicroscopeManagerEventSink();
                m_KeyFunctionEvents = new MTBKeyFunctionsEventSink();
            }
            catch (Exception ex)
            {
                ErrorMessageBox.Show(ex);
            }

            // Add Labels with default colors
            m_KeyFunctionLabels = new ArrayList();
            // The order of these calls fixes the key index of each label. The colour is the
            // background shown while that key is executing.
            m_KeyFunctionLabels.Add(new KeyFuncInfo(this.labelKeyFunc0, Color.Red));
            m_KeyFunctionLabels.Add(new KeyFuncInfo(this.labelKeyFunc1, Color.Yellow));
            m_KeyFunctionLabels.Add(new KeyFuncInfo(this.labelKeyFunc2, Color.Lime));
            m_KeyFunctionLabels.Add(new KeyFuncInfo(this.labelKeyFunc3, Color.Blue));
            m_KeyFunctionLabels.Add(new KeyFuncInfo(this.labelKeyFunc4, Color.Orange));
            m_KeyFunctionLabels.Add(new KeyFuncInfo(this.labelKeyFunc5, Color.Cyan));
            m_KeyFunctionLabels.Add(new KeyFuncInfo(this.labelKeyFunc6, Color.White));
            m_KeyFunctionLabels.Add(new KeyFuncInfo(this.labelKeyFunc7, Color.Magenta));
            m_KeyFunctionLabels.Add(new KeyFuncInfo(this.labelKeyFunc8, Color.Gold));
            m_KeyFunctionLabels.Add(new KeyFuncInfo(this.labelKeyFunc9, Color.Green));
        }

        public override void DisposeMTB()
        {
            // The base class cleanup runs first. The rest only applies if SetMTBComponent assigned
            // a manager.
            base.DisposeMTB();

            if (m_MicroscopeManager != null)
            {
                // Unadvise our eventsink
                if (m_MicroscopeManagerEvents != null)
                {
                    // Unadvise comes before the handlers are removed, so the sink stops receiving
                    // device events before this control drops its handlers.
                    m_MicroscopeManagerEvents.Unadvise(m_MicroscopeManager);
                    m_MicroscopeManagerEvents.MTBParfocalCorrectionChangedEvent -= new MTBParfocalCorrectionChangedHandler(this.OnMTBParfocalCorrectionChanged);
                    m_MicroscopeManagerEvents.MTBLightManagerModeChangedEvent -= new MTBLightManagerModeChangedHandler(this.OnMTBLightManagerModeChanged);
                    m_MicroscopeManagerEvents.MTBLightManagerTemporaryOnOffChangedEvent -= new MTBLightManagerTemporaryOnOffChangedHandler(this.OnMTBLightManagerTemporaryOnOffChanged);
                    m_MicroscopeManagerEvents.MTBDazzleProtectionOnOffChangedEvent -= new MTBDazzleProtectionOnOffChangedHandler(this.OnMTBDazzleProtectionOnOffChanged);
                    m_MicroscopeManagerEvents.MTBContrastManagerContrastMethodsChangedEvent -= new MTBContrastManagerContrastMethodsChangedHandler(this.OnMTBContrastManagerContrastMethodsChanged);
                    m_MicroscopeManagerEvents.MTBContrastManagerContrastMethodChangedEvent -= new MTBContrastManagerContrastMethodChangedHandler(this.OnMTBContrastManagerContrastMethodChanged);
                    m_MicroscopeManagerEvents.MTBContrastManagerModeChangedEvent -= new MTBContrastManagerModeChangedHandler(this.OnMTBContrastManagerModeChanged);
                    m_MicroscopeManagerEvents.MTBCondenserFocusingOnOffChangedEvent -= new MTBCondenserFocusingOnOffChangedHandler(this.OnMTBCondenserFocusingOnOffChanged);
                    m_MicroscopeManagerEvents.MTBCurrentFeedOnOffChangedEvent -= new MTBCurrentFeedOnOffChangedHandler(this.OnMTBCurrentFeedOnOffChanged);
                }
                // Unadvise KeyFunctions
                if(m_MicroscopeManager.KeyFunctions != null)
                {
                    if (m_KeyFunctionEvents != null)
                    {
                        m_KeyFunctionEvents.Unadvise(m_MicroscopeManager.KeyFunctions);
                        m_KeyFunctionEvents.MTBKeyFunctionsExecuteEvent -= new MTBKeyFunctionsExecuteHandler(this.OnMTBKeyFunctionExecute);
                        m_KeyFunctionEvents.MTBKeyFunctionsLabelChangedEvent -= new MTBKeyFunctionsLabelChangedHandler(this.OnMTBKeyFunctionLabelChanged);
                    }
                    // Restore original keyfunction label(s)
                    for (int i = 0; i < m_MicroscopeManager.KeyFunctions.KeyCount; i++)
                    {
                        // OriginalText was captured before the key was relabelled in
                        // SetMTBComponent; a key it did not relabel keeps its text.
                        KeyFuncInfo info = (KeyFuncInfo)m_KeyFunctionLabels[i];
                        if (info.OriginalText != null)
                            m_MicroscopeManager.KeyFunctions.SetKeyLabel(i, info.OriginalText);
                    }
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.comboBoxContrastMgrModes = new System.Windows.Forms.ComboBox();
            this.buttonContrastFL = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioButtonDazzleOn = new System.Windows.Forms.RadioButton();
            this.radioButtonDazzleOff = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioButtonLightManTempOn = new System.Windows.Forms.RadioButton();
            this.radioButtonLightManTempOff = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonParfocOff = new System.Windows.Forms.RadioButton();
            this.radioButtonParfocOn = new System.Windows.Forms.RadioButton();
            this.comboBoxLightManModes = new System.Windows.Forms.ComboBox();
            this.labelParfoc = new System.Windows.Forms.Label();
            this.labelLightMan = new System.Windows.Forms.Label();
            this.labelLightMTemp = new System.Windows.Forms.Label();
            this.labelDazzle = new System.Windows.Forms.Label();
            this.labelContrMan = new System.Windows.Forms.Label();
            this.buttonContrastCombine = new System.Windows.Forms.CheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.buttonContrastBF = new System.Windows.Forms.CheckBox();
            this.buttonContrastPH = new System.Windows.Forms.CheckBox();
            this.buttonContrastDIC = new System.Windows.Forms.CheckBox();
            this.buttonContrastDF = new System.Windows.Forms.CheckBox();
            this.labelKeyFunc = new System.Windows.Forms.Label();
            this.labelKeyFunc0 = new System.Windows.Forms.Label();
            this.labelKeyFunc1 = new System.Windows.Forms.Label();
            this.labelKeyFunc2 = new System.Windows.Forms.Label();
            this.labelKeyFunc3 = new System.Windows.Forms.Label();
            this.labelKeyFunc4 = new System.Windows.Forms.Label();
            this.labelKeyFunc5 = new System.Windows.Forms.Label();
            this.labelKeyFunc6 = new System.Windows.Forms.Label();
            this.labelKeyFunc7 = new System.Windows.Forms.Label();
            this.labelKeyFunc8 = new System.Windows.Forms.Label();
            this.labelKeyFunc9 = new System.Windows.Forms.Label();
            this.labelCondFocus = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.radioButtonCondFocusOn = new System.Windows.Forms.RadioButton();
            this.radioButtonCondFocusOff = new System.Windows.Forms.RadioButton();
            this.labelCurrentFeed = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.radioButtonCurrentFeedOn = new System.Windows.Forms.RadioButton();
            this.radioButtonCurrentFeedOff = new System.Windows.Forms.RadioButton();
            this.m_MainGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_MainGroupBox
            // 
            this.m_MainGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_MainGroupBox.Controls.Add(this.comboBoxContrastMgrModes);
            this.m_MainGroupBox.Controls.Add(this.buttonContrastFL);
            this.m_MainGroupBox.Controls.Add(this.labelKeyFunc0);
            this.m_MainGroupBox.Controls.Add(this.panel2);
            this.m_MainGroupBox.Controls.Add(this.panel1);
            this.m_MainGroupBox.Controls.Add(this.comboBoxLightManModes);
            this.m_MainGroupBox.Controls.Add(this.panel3);
            this.m_MainGroupBox.Controls.Add(this.labelParfoc);
            this.m_MainGroupBox.Controls.Add(this.labelLightMan);
            this.m_MainGroupBox.Controls.Add(this.labelLightMTemp);
            this.m_MainGroupBox.Controls.Add(this.labelContrMan);
            this.m_MainGroupBox.Controls.Add(this.buttonContrastCombine);
            this.m_MainGroupBox.Controls.Add(this.labelDazzle);
            this.m_MainGroupBox.Controls.Add(this.panel4);
            this.m_MainGroupBox.Controls.Add(this.labelKeyFunc);
            this.m_MainGroupBox.Controls.Add(this.panel5);
            this.m_MainGroupBox.Controls.Add(this.labelKeyFunc1);
            this.m_MainGroupBox.Controls.Add(this.panel6);
            this.m_MainGroupBox.Controls.Add(this.labelCondFocus);
            this.m_MainGroupBox.Controls.Add(this.labelKeyFunc2);
            this.m_MainGroupBox.Controls.Add(this.labelCurrentFeed);
            this.m_MainGroupBox.Controls.Add(this.labelKeyFunc3);
            this.m_MainGroupBox.Controls.Add(this.labelKeyFunc9);
            this.m_MainGroupBox.Controls.Add(this.labelKeyFunc4);
            this.m_MainGroupBox.Controls.Add(this.labelKeyFunc5);
            this.m_MainGroupBox.Controls.Add(this.labelKeyFunc6);
            this.m_MainGroupBox.Controls.Add(this.labelKeyFunc7);
            this.m_MainGroupBox.Controls.Add(this.labelKeyFunc8);
            this.m_MainGroupBox.Size = new System.Drawing.Size(868, 245);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelKeyFunc8, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelKeyFunc7, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelKeyFunc6, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelKeyFunc5, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelKeyFunc4, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelKeyFunc9, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelKeyFunc3, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelCurrentFeed, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelKeyFunc2, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_CaptionPicture, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelCondFocus, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.panel6, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelKeyFunc1, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.panel5, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelKeyFunc, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_CheckBoxEnableEventLogging, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.panel4, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelDazzle, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonContrastCombine, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelContrMan, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelLightMTemp, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelLightMan, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelParfoc, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.panel3, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.comboBoxLightManModes, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_MonitorLockControl, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.panel1, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.panel2, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.labelKeyFunc0, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.buttonContrastFL, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.comboBoxContrastMgrModes, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_CmdSetModeControl, 0);
            this.m_MainGroupBox.Controls.SetChildIndex(this.m_StressControl, 0);
            // 
            // m_MonitorLockControl
            // 
            this.m_MonitorLockControl.TabIndex = 20;
            // 
            // m_StressControl
            // 
            this.m_StressControl.Visible = false;
            // 
            // m_CmdSetModeControl
            // 
            this.m_CmdSetModeControl.Visible = false;
            // 
            // comboBoxContrastMgrModes
            // 
            this.comboBoxContrastMgrModes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxContrastMgrModes.Location = new System.Drawing.Point(112, 112);
            this.comboBoxContrastMgrModes.Name = "comboBoxContrastMgrModes";
            this.comboBoxContrastMgrModes.Size = new System.Drawing.Size(168, 21);
            this.comboBoxContrastMgrModes.TabIndex = 25;
            this.comboBoxContrastMgrModes.SelectedIndexChanged += new System.EventHandler(this.comboBoxContrastMgrModes_SelectedIndexChanged);
            // 
            // buttonContrastFL
            // 
            this.buttonContrastFL.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonContrastFL.Enabled = false;
            this.buttonContrastFL.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonContrastFL.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonContrastFL.Location = new System.Drawing.Point(312, 112);
            this.buttonContrastFL.Name = "buttonContrastFL";
            this.buttonContrastFL.Size = new System.Drawing.Size(32, 24);
            this.buttonContrastFL.TabIndex = 24;
            this.buttonContrastFL.Text = "FL";
            this.buttonContrastFL.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonContrastFL.Visible = false;
            this.buttonContrastFL.Click += new System.EventHandler(this.buttonContrastFL_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radioButtonDazzleOn);
            this.panel3.Controls.Add(this.radioButtonDazzleOff);
            this.panel3.Location = new System.Drawing.Point(112, 80);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(96, 24);
            this.panel3.TabIndex = 23;
            // 
            // radioButtonDazzleOn
            // 
            this.radioButtonDazzleOn.Enabled = false;
            this.radioButtonDazzleOn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonDazzleOn.Location = new System.Drawing.Point(0, 0);
            this.radioButtonDazzleOn.Name = "radioButtonDazzleOn";
            this.radioButtonDazzleOn.Size = new System.Drawing.Size(40, 24);
            this.radioButtonDazzleOn.TabIndex = 19;
            this.radioButtonDazzleOn.Text = "On";
            this.radioButtonDazzleOn.Click += new System.EventHandler(this.radioButtonDazzleOn_Click);
            // 
            // radioButtonDazzleOff
            // 
            this.radioButtonDazzleOff.Checked = true;
            this.radioButtonDazzleOff.Enabled = false;
            this.radioButtonDazzleOff.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonDazzleOff.Location = new System.Drawing.Point(40, 0);
            this.radioButtonDazzleOff.Name = "radioButtonDazzleOff";
            this.radioButtonDazzleOff.Size = new System.Drawing.Size(40, 24);
            this.radioButtonDazzleOff.TabIndex = 20;
            this.radioButtonDazzleOff.TabStop = true;
            this.radioButtonDazzleOff.Text = "Off";
            this.radioButtonDazzleOff.Click += new System.EventHandler(this.radioButtonDazzleOff_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButtonLightManTempOn);
            this.panel2.Controls.Add(this.radioButtonLightManTempOff);
            this.panel2.Location = new System.Drawing.Point(352, 48);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(96, 24);
            this.panel2.TabIndex = 22;
            // 
            // radioButtonLightManTempOn
            // 
            this.radioButtonLightManTempOn.Enabled = false;
            this.radioButtonLightManTempOn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonLightManTempOn.Location = new System.Drawing.Point(0, 0);
            this.radioButtonLightManTempOn.Name = "radioButtonLightManTempOn";
            this.radioButtonLightManTempOn.Size = new System.Drawing.Size(40, 24);
            this.radioButtonLightManTempOn.TabIndex = 19;
            this.radioButtonLightManTempOn.Text = "On";
            this.radioButtonLightManTempOn.Click += new System.EventHandler(this.radioButtonLightManTempOn_Click);
            // 
            // radioButtonLightManTempOff
            // 
            this.radioButtonLightManTempOff.Checked = true;
            this.radioButtonLightManTempOff.Enabled = false;
            this.radioButtonLightManTempOff.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonLightManTempOff.Location = new System.Drawing.Point(40, 0);
            this.radioButtonLightManTempOff.Name = "radioButtonLightManTempOff";
            this.radioButtonLightManTempOff.Size = new System.Drawing.Size(40, 24);
            this.radioButtonLightManTempOff.TabIndex = 20;
            this.radioButtonLightManTempOff.TabStop = true;
            this.radioButtonLightManTempOff.Text = "Off";
            this.radioButtonLightManTempOff.Click += new System.EventHandler(this.radioButtonLightManTempOff_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonParfocOff);
            this.panel1.Controls.Add(this.radioButtonParfocOn);
            this.panel1.Location = new System.Drawing.Point(112, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(96, 24);
            this.panel1.TabIndex = 21;
            // 
            // radioButtonParfocOff
            // 
            this.radioButtonParfocOff.Checked = true;
            this.radioButtonParfocOff.Enabled = false;
            this.radioButtonParfocOff.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonParfocOff.Location = new System.Drawing.Point(40, 0);
            this.radioButtonParfocOff.Name = "radioButtonParfocOff";
            this.radioButtonParfocOff.Size = new System.Drawing.Size(40, 24);
            this.radioButtonParfocOff.TabIndex = 20;
            this.radioButtonParfocOff.TabStop = true;
            this.radioButtonParfocOff.Text = "Off";
            this.radioButtonParfocOff.Click += new System.EventHandler(this.radioButtonParfocOff_Click);
            // 
            // radioButtonParfocOn
            // 
            this.radioButtonParfocOn.Enabled = false;
            this.radioButtonParfocOn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonParfocOn.Location = new System.Drawing.Point(0, 0);
            this.radioButtonParfocOn.Name = "radioButtonParfocOn";
            this.radioButtonParfocOn.Size = new System.Drawing.Size(40, 24);
            this.radioButtonParfocOn.TabIndex = 19;
            this.radioButtonParfocOn.Text = "On";
            this.radioButtonParfocOn.Click += new System.EventHandler(this.radioButtonParfocOn_Click);
            // 
            // comboBoxLightManModes
            // 
            this.comboBoxLightManModes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLightManModes.Location = new System.Drawing.Point(112, 48);
            this.comboBoxLightManModes.Name = "comboBoxLightManModes";
            this.comboBoxLightManModes.Size = new System.Drawing.Size(168, 21);
            this.comboBoxLightManModes.TabIndex = 19;
            this.comboBoxLightManModes.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLightManModes_SelectionChangeCommitted);
            // 
            // labelParfoc
            // 
            this.labelParfoc.Location = new System.Drawing.Point(8, 16);
            this.labelParfoc.Name = "labelParfoc";
            this.labelParfoc.Size = new System.Drawing.Size(100, 21);
            this.labelParfoc.TabIndex = 16;
            this.labelParfoc.Text = "Parfocal correction";
            this.labelParfoc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLightMan
            // 
            this.labelLightMan.Location = new System.Drawing.Point(8, 48);
            this.labelLightMan.Name = "labelLightMan";
            this.labelLightMan.Size = new System.Drawing.Size(100, 21);
            this.labelLightMan.TabIndex = 16;
            this.labelLightMan.Text = "Light manager";
            this.labelLightMan.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLightMTemp
            // 
            this.labelLightMTemp.Location = new System.Drawing.Point(288, 48);
            this.labelLightMTemp.Name = "labelLightMTemp";
            this.labelLightMTemp.Size = new System.Drawing.Size(64, 21);
            this.labelLightMTemp.TabIndex = 16;
            this.labelLightMTemp.Text = "Temporary";
            this.labelLightMTemp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDazzle
            // 
            this.labelDazzle.Location = new System.Drawing.Point(8, 80);
            this.labelDazzle.Name = "labelDazzle";
            this.labelDazzle.Size = new System.Drawing.Size(100, 21);
            this.labelDazzle.TabIndex = 16;
            this.labelDazzle.Text = "Dazzle Protection";
            this.labelDazzle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelContrMan
            // 
            this.labelContrMan.Location = new System.Drawing.Point(8, 112);
            this.labelContrMan.Name = "labelContrMan";
            this.labelContrMan.Size = new System.Drawing.Size(100, 21);
            this.labelContrMan.TabIndex = 16;
            this.labelContrMan.Text = "Contrast manager";
            this.labelContrMan.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonContrastCombine
            // 
            this.buttonContrastCombine.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonContrastCombine.Enabled = false;
            this.buttonContrastCombine.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonContrastCombine.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonContrastCombine.Location = new System.Drawing.Point(360, 112);
            this.buttonContrastCombine.Name = "buttonContrastCombine";
            this.buttonContrastCombine.Size = new System.Drawing.Size(26, 24);
            this.buttonContrastCombine.TabIndex = 24;
            this.buttonContrastCombine.Text = "+";
            this.buttonContrastCombine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonContrastCombine.Visible = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.buttonContrastBF);
            this.panel4.Controls.Add(this.buttonContrastPH);
            this.panel4.Controls.Add(this.buttonContrastDIC);
            this.panel4.Controls.Add(this.buttonContrastDF);
            this.panel4.Location = new System.Drawing.Point(400, 112);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(160, 24);
            this.panel4.TabIndex = 22;
            // 
            // buttonContrastBF
            // 
            this.buttonContrastBF.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonContrastBF.Enabled = false;
            this.buttonContrastBF.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonContrastBF.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonContrastBF.Location = new System.Drawing.Point(0, 0);
            this.buttonContrastBF.Name = "buttonContrastBF";
            this.buttonContrastBF.Size = new System.Drawing.Size(32, 24);
            this.buttonContrastBF.TabIndex = 27;
            this.buttonContrastBF.Text = "BF";
            this.buttonContrastBF.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonContrastBF.Visible = false;
            this.buttonContrastBF.Click += new System.EventHandler(this.buttonContrastBF_Click);
            // 
            // buttonContrastPH
            // 
            this.buttonContrastPH.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonContrastPH.Enabled = false;
            this.buttonContrastPH.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonContrastPH.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonContrastPH.Location = new System.Drawing.Point(40, 0);
            this.buttonContrastPH.Name = "buttonContrastPH";
            this.buttonContrastPH.Size = new System.Drawing.Size(32, 24);
            this.buttonContrastPH.TabIndex = 28;
            this.buttonContrastPH.Text = "PH";
            this.buttonContrastPH.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonContrastPH.Visible = false;
            this.buttonContrastPH.Click += new System.EventHandler(this.buttonContrastPH_Click);
            // 
            // buttonContrastDIC
            // 
            this.buttonContrastDIC.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonContrastDIC.Enabled = false;
            this.buttonContrastDIC.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonContrastDIC.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonContrastDIC.Location = new System.Drawing.Point(80, 0);
            this.buttonContrastDIC.Name = "buttonContrastDIC";
            this.buttonContrastDIC.Size = new System.Drawing.Size(32, 24);
            this.buttonContrastDIC.TabIndex = 25;
            this.buttonContrastDIC.Text = "DIC";
            this.buttonContrastDIC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonContrastDIC.Visible = false;
            this.buttonContrastDIC.Click += new System.EventHandler(this.buttonContrastDIC_Click);
            // 
            // buttonContrastDF
            // 
            this.buttonContrastDF.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonContrastDF.Enabled = false;
            this.buttonContrastDF.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonContrastDF.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonContrastDF.Location = new System.Drawing.Point(120, 0);
            this.buttonContrastDF.Name = "buttonContrastDF";
            this.buttonContrastDF.Size = new System.Drawing.Size(32, 24);
            this.buttonContrastDF.TabIndex = 26;
            this.buttonContrastDF.Text = "DF";
            this.buttonContrastDF.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonContrastDF.Visible = false;
            this.buttonContrastDF.Click += new System.EventHandler(this.buttonContrastDF_Click);
            // 
            // labelKeyFunc
            // 
            this.labelKeyFunc.Location = new System.Drawing.Point(8, 144);
            this.labelKeyFunc.Name = "labelKeyFunc";
            this.labelKeyFunc.Size = new System.Drawing.Size(100, 21);
            this.labelKeyFunc.TabIndex = 16;
            this.labelKeyFunc.Text = "Key functions";
            this.labelKeyFunc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelKeyFunc0
            // 
            this.labelKeyFunc0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelKeyFunc0.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelKeyFunc0.Location = new System.Drawing.Point(112, 146);
            this.labelKeyFunc0.Name = "labelKeyFunc0";
            this.labelKeyFunc0.Size = new System.Drawing.Size(56, 16);
            this.labelKeyFunc0.TabIndex = 94;
            this.labelKeyFunc0.Text = "Red";
            this.labelKeyFunc0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelKeyFunc0.Visible = false;
            // 
            // labelKeyFunc1
            // 
            this.labelKeyFunc1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelKeyFunc1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelKeyFunc1.Location = new System.Drawing.Point(176, 146);
            this.labelKeyFunc1.Name = "labelKeyFunc1";
            this.labelKeyFunc1.Size = new System.Drawing.Size(56, 16);
            this.labelKeyFunc1.TabIndex = 94;
            this.labelKeyFunc1.Tag = "1";
            this.labelKeyFunc1.Text = "Yellow";
            this.labelKeyFunc1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelKeyFunc1.Visible = false;
            // 
            // labelKeyFunc2
            // 
            this.labelKeyFunc2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelKeyFunc2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelKeyFunc2.Location = new System.Drawing.Point(240, 146);
            this.labelKeyFunc2.Name = "labelKeyFunc2";
            this.labelKeyFunc2.Size = new System.Drawing.Size(56, 16);
            this.labelKeyFunc2.TabIndex = 94;
            this.labelKeyFunc2.Tag = "2";
            this.labelKeyFunc2.Text = "Lime";
            this.labelKeyFunc2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelKeyFunc2.Visible = false;
            // 
            // labelKeyFunc3
            // 
            this.labelKeyFunc3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelKeyFunc3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelKeyFunc3.Location = new System.Drawing.Point(304, 146);
            this.labelKeyFunc3.Name = "labelKeyFunc3";
            this.labelKeyFunc3.Size = new System.Drawing.Size(56, 16);
            this.labelKeyFunc3.TabIndex = 94;
            this.labelKeyFunc3.Tag = "3";
            this.labelKeyFunc3.Text = "Blue";
            this.labelKeyFunc3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelKeyFunc3.Visible = false;
            // 
            // labelKeyFunc4
            // 
            this.labelKeyFunc4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelKeyFunc4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelKeyFunc4.Location = new System.Drawing.Point(368, 146);
            this.labelKeyFunc4.Name = "labelKeyFunc4";
            this.labelKeyFunc4.Size = new System.Drawing.Size(56, 16);
            this.labelKeyFunc4.TabIndex = 94;
            this.labelKeyFunc4.Tag = "4";
            this.labelKeyFunc4.Text = "Orange";
            this.labelKeyFunc4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelKeyFunc4.Visible = false;
            // 
            // labelKeyFunc5
            // 
            this.labelKeyFunc5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelKeyFunc5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelKeyFunc5.Location = new System.Drawing.Point(432, 146);
            this.labelKeyFunc5.Name = "labelKeyFunc5";
            this.labelKeyFunc5.Size = new System.Drawing.Size(56, 16);
            this.labelKeyFunc5.TabIndex = 94;
            this.labelKeyFunc5.Tag = "5";
            this.labelKeyFunc5.Text = "Cyan";
            this.labelKeyFunc5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelKeyFunc5.Visible = false;
            // 
            // labelKeyFunc6
            // 
            this.labelKeyFunc6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelKeyFunc6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelKeyFunc6.Location = new System.Drawing.Point(496, 146);
            this.labelKeyFunc6.Name = "labelKeyFunc6";
            this.labelKeyFunc6.Size = new System.Drawing.Size(56, 16);
            this.labelKeyFunc6.TabIndex = 94;
            this.labelKeyFunc6.Tag = "6";
            this.labelKeyFunc6.Text = "White";
            this.labelKeyFunc6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelKeyFunc6.Visible = false;
            // 
            // labelKeyFunc7
            // 
            this.labelKeyFunc7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelKeyFunc7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelKeyFunc7.Location = new System.Drawing.Point(560, 146);
            this.labelKeyFunc7.Name = "labelKeyFunc7";
            this.labelKeyFunc7.Size = new System.Drawing.Size(56, 16);
            this.labelKeyFunc7.TabIndex = 94;
            this.labelKeyFunc7.Tag = "7";
            this.labelKeyFunc7.Text = "Magenta";
            this.labelKeyFunc7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelKeyFunc7.Visible = false;
            // 
            // labelKeyFunc8
            // 
            this.labelKeyFunc8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelKeyFunc8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelKeyFunc8.Location = new System.Drawing.Point(624, 146);
            this.labelKeyFunc8.Name = "labelKeyFunc8";
            this.labelKeyFunc8.Size = new System.Drawing.Size(56, 16);
            this.labelKeyFunc8.TabIndex = 94;
            this.labelKeyFunc8.Tag = "8";
            this.labelKeyFunc8.Text = "Gold";
            this.labelKeyFunc8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelKeyFunc8.Visible = false;
            // 
            // labelKeyFunc9
            // 
            this.labelKeyFunc9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelKeyFunc9.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelKeyFunc9.Location = new System.Drawing.Point(688, 146);
            this.labelKeyFunc9.Name = "labelKeyFunc9";
            this.labelKeyFunc9.Size = new System.Drawing.Size(56, 16);
            this.labelKeyFunc9.TabIndex = 94;
            this.labelKeyFunc9.Tag = "9";
            this.labelKeyFunc9.Text = "Green";
            this.labelKeyFunc9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelKeyFunc9.Visible = false;
            // 
            // labelCondFocus
            // 
            this.labelCondFocus.Location = new System.Drawing.Point(8, 176);
            this.labelCondFocus.Name = "labelCondFocus";
            this.labelCondFocus.Size = new System.Drawing.Size(100, 21);
            this.labelCondFocus.TabIndex = 16;
            this.labelCondFocus.Text = "Condenser Focus";
            this.labelCondFocus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.radioButtonCondFocusOn);
            this.panel5.Controls.Add(this.radioButtonCondFocusOff);
            this.panel5.Location = new System.Drawing.Point(112, 176);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(96, 24);
            this.panel5.TabIndex = 23;
            // 
            // radioButtonCondFocusOn
            // 
            this.radioButtonCondFocusOn.Enabled = false;
            this.radioButtonCondFocusOn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonCondFocusOn.Location = new System.Drawing.Point(0, 0);
            this.radioButtonCondFocusOn.Name = "radioButtonCondFocusOn";
            this.radioButtonCondFocusOn.Size = new System.Drawing.Size(40, 24);
            this.radioButtonCondFocusOn.TabIndex = 19;
            this.radioButtonCondFocusOn.Text = "On";
            this.radioButtonCondFocusOn.Click += new System.EventHandler(this.radioButtonCondFocusOn_Click);
            // 
            // radioButtonCondFocusOff
            // 
            this.radioButtonCondFocusOff.Checked = true;
            this.radioButtonCondFocusOff.Enabled = false;
            this.radioButtonCondFocusOff.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonCondFocusOff.Location = new System.Drawing.Point(40, 0);
            this.radioButtonCondFocusOff.Name = "radioButtonCondFocusOff";
            this.radioButtonCondFocusOff.Size = new System.Drawing.Size(40, 24);
            this.radioButtonCondFocusOff.TabIndex = 20;
            this.radioButtonCondFocusOff.TabStop = true;
            this.radioButtonCondFocusOff.Text = "Off";
            this.radioButtonCondFocusOff.Click += new System.EventHandler(this.radioButtonCondFocusOff_Click);
            // 
            // labelCurrentFeed
            // 
            this.labelCurrentFeed.Location = new System.Drawing.Point(8, 208);
            this.labelCurrentFeed.Name = "labelCurrentFeed";
            this.labelCurrentFeed.Size = new System.Drawing.Size(100, 21);
            this.labelCurrentFeed.TabIndex = 16;
            this.labelCurrentFeed.Text = "Current Feed";
            this.labelCurrentFeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.radioButtonCurrentFeedOn);
            this.panel6.Controls.Add(this.radioButtonCurrentFeedOff);
            this.panel6.Location = new System.Drawing.Point(112, 208);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(96, 24);
            this.panel6.TabIndex = 23;
            // 
            // radioButtonCurrentFeedOn
            // 
            this.radioButtonCurrentFeedOn.Enabled = false;
            this.radioButtonCurrentFeedOn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonCurrentFeedOn.Location = new System.Drawing.Point(0, 0);
            this.radioButtonCurrentFeedOn.Name = "radioButtonCurrentFeedOn";
            this.radioButtonCurrentFeedOn.Size = new System.Drawing.Size(40, 24);
            this.radioButtonCurrentFeedOn.TabIndex = 19;
            this.radioButtonCurrentFeedOn.Text = "On";
            this.radioButtonCurrentFeedOn.Click += new System.EventHandler(this.radioButtonCurrentFeedOn_Click);
            // 
            // radioButtonCurrentFeedOff
            // 
            this.radioButtonCurrentFeedOff.Checked = true;
            this.radioButtonCurrentFeedOff.Enabled = false;
            this.radioButtonCurrentFeedOff.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonCurrentFeedOff.Location = new System.Drawing.Point(40, 0);
            this.radioButtonCurrentFeedOff.Name = "radioButtonCurrentFeedOff";
            this.radioButtonCurrentFeedOff.Size = new System.Drawing.Size(40, 24);
            this.radioButtonCurrentFeedOff.TabIndex = 20;
            this.radioButtonCurrentFeedOff.TabStop = true;
            this.radioButtonCurrentFeedOff.Text = "Off";
            this.radioButtonCurrentFeedOff.Click += new System.EventHandler(this.radioButtonCurrentFeedOff_Click);
            // 
            // MicroscopeManagerControl
            // 
            this.Name = "MicroscopeManagerControl";
            this.Size = new System.Drawing.Size(872, 253);
            this.m_MainGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		public override void SetMTBComponent(IMTBComponent microscopeManager, Image captionImage)
		{
			base.SetMTBComponent(microscopeManager, captionImage);

			// The cast throws if the component passed in is not a microscope manager. Everything
			// below depends on this field being set.
			m_MicroscopeManager = (IMTBMicroscopeManager) microscopeManager;
			Text = m_MicroscopeManager.Name;

			// Hands the manager to the lock monitor under the parent form's ID, the same ID later
			// given to both event sinks.
			m_MonitorLockControl.SetComponent(m_MicroscopeManager, m_Parent.ID, false, MTBMotorization.MTBMotorizationMotorized);

			// Parfocal Correction
			if (m_MicroscopeManager.HasParfocalCorrection)
			{
				// These radio buttons are disabled in the designer, so a device without this
				// feature leaves them unusable and showing Off.
				radioButtonParfocOn.Enabled  = true;
				radioButtonParfocOff.Enabled = true; 
				radioButtonParfocOn.Checked  = (m_MicroscopeManager.ParfocalCorrection == MTBOnOff.MTBOnOffOn);
			}
			// Light Manager Modes
  			MTBLightManagerModes lightModes = m_MicroscopeManager.LightManagerModes;
			// Lists every light mode that the supported mask fully contains. An enum member whose
			// value is zero passes the test for any mask.
			foreach(MTBLightManagerModes lightMode in System.Enum.GetValues(typeof(MTBLightManagerModes)))
			{
				if((lightModes &  lightMode) == lightMode)
				{
					comboBoxLightManModes.Items.Add(lightMode.ToString());
				}
			}
			m_CurrentLMMode = m_MicroscopeManager.LightManagerMode;
			// Setting SelectedItem in code does not raise SelectionChangeCommitted, so showing the
			// device's mode here writes nothing back.
			comboBoxLightManModes.SelectedItem = m_CurrentLMMode.ToString();
			// Temporary on/off
			if (m_MicroscopeManager.HasLightManagerTemporaryOnOff)
			{
				radioButtonLightManTempOn.Enabled  = true;
				radioButtonLightManTempOff.Enabled = true; 
				radioButtonLightManTempOn.Checked  = (m_MicroscopeManager.LightManagerTemporaryOnOff == MTBOnOff.MTBOnOffOn);
			}
			// Dazzle Protection
			if (m_MicroscopeManager.HasDazzleProtection)
			{
				radioButtonDazzleOn.Enabled  = true;
				radioButtonDazzleOff.Enabled = true; 
				radioButtonDazzleOn.Checked  = (m_MicroscopeManager.DazzleProtectionOnOff == MTBOnOff.MTBOnOffOn);
			}

			// Contrast Manager Modes
			MTBContrastManagerModes contrastModes = m_MicroscopeManager.ContrastManagerModes;
			// When the combined value prints as comma-separated names, as a flags enum does,
			// splitting and trimming gives one combo item per name. These names are parsed back
			// with Enum.Parse in the selection handler.
			string[] modes = contrastModes.ToString().Split(new char[]{',',';'});
			for (int i = 0; i < modes.Length; i++) comboBoxContrastMgrModes.Items.Add(modes[i].Trim());

			// Setting SelectedItem raises SelectedIndexChanged, so
			// comboBoxContrastMgrModes_SelectedIndexChanged runs here. If the device mode differs
			// from the CM_Off held in m_CurrentCMMode, that handler takes it as the current mode
			// (the device has it, so it is not written back) and enables and fills the buttons.
			comboBoxContrastMgrModes.SelectedItem = m_MicroscopeManager.ContrastManagerMode.ToString();

			// Key Functions
			if (m_MicroscopeManager.KeyFunctions != null)
			{
				// This device name takes a one-key path: only key 0 is shown, and it gets the
				// fixed label below in place of its colour name.
				if (m_MicroscopeManager.GetDevice().UniqueName == "REO.SyCop") // sycop emulator
				{
					KeyFuncInfo info;
					info = (KeyFuncInfo)m_KeyFunctionLabels[0];
					info.Label.Visible = true;
					// The device's current label is read before SetKeyLabel overwrites it, and the
					// copy is stored back so DisposeMTB can restore it.
					info.OriginalText = m_MicroscopeManager.KeyFunctions.GetKeyLabel(0);
					m_KeyFunctionLabels[0] = info;
					info.Label.Text = "ReoSnap";
					m_MicroscopeManager.KeyFunctions.SetKeyLabel(0, "ReoSnap");
				}
				else
				{
					// Ask for number of keys then Apply all in m_KeyFunctionLabels[]
					for (int i = 0; i < m_MicroscopeManager.KeyFunctions.KeyCount; i++)
					{
						KeyFuncInfo info;
						info = (KeyFuncInfo)m_KeyFunctionLabels[i];
						info.Label.Visible = true;
						info.OriginalText = m_MicroscopeManager.KeyFunctions.GetKeyLabel(i);
						m_KeyFunctionLabels[i] = info;
						// Sends the panel's designer text, the colour name, to the device as this
						// key's label, so the device and the panel show the same names.
						m_MicroscopeManager.KeyFunctions.SetKeyLabel(i, info.Label.Text);
					}
				}
			}

			// Condenser Focus
			if (m_MicroscopeManager.HasCondenserFocusing)
			{
				radioButtonCondFocusOn.Enabled  = true;
				radioButtonCondFocusOff.Enabled = true; 
				radioButtonCondFocusOn.Checked  = (m_MicroscopeManager.CondenserFocusingOnOff == MTBOnOff.MTBOnOffOn);
			}
			// Current Feed
			if (m_MicroscopeManager.HasCurrentFeedOnOff)
			{
				radioButtonCurrentFeedOn.Enabled  = true;
				radioButtonCurrentFeedOff.Enabled = true; 
				radioButtonCurrentFeedOn.Checked  = (m_MicroscopeManager.CurrentFeedOnOff == MTBOnOff.MTBOnOffOn);
			}
			// A sink that could not be created leaves the panel without events.
			if (m_KeyFunctionEvents == null)
				return;
			// Each sink is given the parent's client ID before Advise attaches it to the device.
			// After that, the handlers are added.
			m_MicroscopeManagerEvents.ClientID = m_Parent.ID;
			m_MicroscopeManagerEvents.Advise(m_MicroscopeManager);

			m_MicroscopeManagerEvents.MTBParfocalCorrectionChangedEvent += new MTBParfocalCorrectionChangedHandler(this.OnMTBParfocalCorrectionChanged);
			m_MicroscopeManagerEvents.MTBLightManagerModeChangedEvent += new MTBLightManagerModeChangedHandler(this.OnMTBLightManagerModeChanged);
			m_MicroscopeManagerEvents.MTBLightManagerTemporaryOnOffChangedEvent += new MTBLightManagerTemporaryOnOffChangedHandler(this.OnMTBLightManagerTemporaryOnOffChanged);
			m_MicroscopeManagerEvents.MTBDazzleProtectionOnOffChangedEvent += new MTBDazzleProtectionOnOffChangedHandler(this.OnMTBDazzleProtectionOnOffChanged);
			m_MicroscopeManagerEvents.MTBContrastManagerContrastMethodsChangedEvent += new MTBContrastManagerContrastMethodsChangedHandler(this.OnMTBContrastManagerContrastMethodsChanged);
			m_MicroscopeManagerEvents.MTBContrastManagerContrastMethodChangedEvent += new MTBContrastManagerContrastMethodChangedHandler(this.OnMTBContrastManagerContrastMethodChanged);
			m_MicroscopeManagerEvents.MTBContrastManagerModeChangedEvent += new MTBContrastManagerModeChangedHandler(this.OnMTBContrastManagerModeChanged);
			m_MicroscopeManagerEvents.MTBCondenserFocusingOnOffChangedEvent += new MTBCondenserFocusingOnOffChangedHandler(this.OnMTBCondenserFocusingOnOffChanged);
			m_MicroscopeManagerEvents.MTBCurrentFeedOnOffChangedEvent += new MTBCurrentFeedOnOffChangedHandler(this.OnMTBCurrentFeedOnOffChanged);
			// KeyFunction EventSink
			if (m_MicroscopeManager.KeyFunctions != null)
			{
				// This sink is attached to the KeyFunctions object rather than to the manager
				// itself, matching the separate Unadvise in DisposeMTB.
				m_KeyFunctionEvents.ClientID = m_Parent.ID;
				m_KeyFunctionEvents.Advise(m_MicroscopeManager.KeyFunctions);
				m_KeyFunctionEvents.MTBKeyFunctionsExecuteEvent += new MTBKeyFunctionsExecuteHandler(this.OnMTBKeyFunctionExecute);
				m_KeyFunctionEvents.MTBKeyFunctionsLabelChangedEvent += new MTBKeyFunctionsLabelChangedHandler(this.OnMTBKeyFunctionLabelChanged);
			}
		}

        /// <summary>
        /// Clears all five buttons first, then checks each one whose bit is in the method, so a
        /// combined method lights several buttons. For example, a method holding the BF and FL bits
        /// leaves BF and FL checked and the rest unchecked.
        /// </summary>
        private void ShowCurrentContrastMethod(MTBContrastManagerContrastMethods contrastMethod)
        {
            buttonContrastBF.Checked  = false;
            buttonContrastDF.Checked  = false;
            buttonContrastDIC.Checked = false;
            buttonContrastPH.Checked  = false;
            buttonContrastFL.Checked = false;

            if ((contrastMethod & MTBContrastManagerContrastMethods.MTBMF_FL) != 0) { buttonContrastFL.Checked = true; }
            if ((contrastMethod & MTBContrastManagerContrastMethods.MTBMF_BF) != 0) { buttonContrastBF.Checked = true; }
            if ((contrastMethod & MTBContrastManagerContrastMethods.MTBMF_DF) != 0) { buttonContrastDF.Checked = true; }
            if ((contrastMethod & MTBContrastManagerContrastMethods.MTBMF_PH) != 0) { buttonContrastPH.Checked = true; }
            if ((contrastMethod & MTBContrastManagerContrastMethods.MTBMF_DIC) != 0) { buttonContrastDIC.Checked = true; }
         }

		/// <summary>
		/// Setting Checked in code unchecks the sibling radio button in the same panel and does not
		/// raise Click, so a reported change is not written back to the device.
		/// </summary>
		private void OnMTBParfocalCorrectionChanged(MTBOnOff onOff)
		{
			MonitorEvent("ParfocalCorrectionChanged", onOff);
			if (onOff == MTBOnOff.MTBOnOffOn)
			{
				radioButtonParfocOn.Checked = true;
			}
			else
			{
				radioButtonParfocOff.Checked = true;
			}
		}
		private void OnMTBLightManagerModeChanged(MTBLightManagerModes mode)
		{
			MonitorEvent("LightManagerModeChanged", mode);
			// Updating the cache before the combo box means a later user pick of this same mode
			// sends nothing.
			m_CurrentLMMode = mode;
			comboBoxLightManModes.SelectedItem = mode.ToString();
		}
		private void OnMTBLightManagerTemporaryOnOffChanged(MTBOnOff onOff)
		{
			MonitorEvent("LightManagerTemporaryOnOffChanged", onOff);
			if (onOff == MTBOnOff.MTBOnOffOn)
			{
				radioButtonLightManTempOn.Checked = true;
			}
			else
			{
				radioButtonLightManTempOff.Checked = true;
			}
		}
		private void OnMTBDazzleProtectionOnOffChanged(MTBOnOff onOff)
		{
			MonitorEvent("DazzleProtectionOnOffChanged", onOff);
			if (onOff == MTBOnOff.MTBOnOffOn)
			{
				radioButtonDazzleOn.Checked = true;
			}
			else
			{
				radioButtonDazzleOff.Checked = true;
			}
		}
		/// <summary>
		/// Mirrors a mode change reported by the device. The SelectedIndexChanged handler is
		/// detached around the update and then called once, so the mode and the method buttons
		/// follow the device; the handler does not write back a mode the device already has.
		/// </summary>
		private void OnMTBContrastManagerModeChanged(MTBContrastManagerModes mode)
		{
			MonitorEvent("ContrastManagerModeChanged", mode);
            // Temporarily disable eventhandler
            comboBoxContrastMgrModes.SelectedIndexChanged -= new EventHandler(comboBoxContrastMgrModes_SelectedIndexChanged);
			comboBoxContrastMgrModes.SelectedItem = mode.ToString();
            // Restore eventhandler
            comboBoxContrastMgrModes.SelectedIndexChanged += new EventHandler(comboBoxContrastMgrModes_SelectedIndexChanged);
			comboBoxContrastMgrModes_SelectedIndexChanged(this, EventArgs.Empty);
		}

		private void comboBoxContrastMgrModes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Turns the selected item's text back into the enum value. The items come from the
			// mode names split out in SetMTBComponent.
			MTBContrastManagerModes mode = (MTBContrastManagerModes)System.Enum.Parse(typeof(MTBContrastManagerModes), (string)comboBoxContrastMgrModes.SelectedItem);

			if(m_CurrentCMMode != mode )
			{
				m_CurrentCMMode = mode;
				// Writes to the device only when it holds a different mode. This keeps device
				// reports and the initial selection from being echoed back.
				if (m_MicroscopeManager.ContrastManagerMode != mode)
					m_MicroscopeManager.ContrastManagerMode = mode;

                bool contrastEnable = false;

                // The method buttons are enabled for every mode except CM_Off and CM_Calibration.
                // Disabling them leaves their visibility and checked state as they were.
                if(m_CurrentCMMode != MTBContrastManagerModes.CM_Off)
                {
                    contrastEnable = true;
                    if(m_CurrentCMMode == MTBContrastManagerModes.CM_Calibration)
                    {
                        contrastEnable = false;
                    }
                }
                buttonContrastFL.Enabled = contrastEnable;
                buttonContrastCombine.Enabled = contrastEnable;
                buttonContrastBF.Enabled = contrastEnable;
                buttonContrastPH.Enabled = contrastEnable;
                buttonContrastDIC.Enabled = contrastEnable;
                buttonContrastDF.Enabled = contrastEnable;
                if (contrastEnable)
                {
                    // On enabling, fetches the available methods first, which sets which buttons
                    // are visible, and then the current method, which sets which are checked and
                    // refreshes m_ContrastMethod.
                    OnMTBContrastManagerContrastMethodsChanged(m_MicroscopeManager.ContrastManagerContrastMethods);
                    OnMTBContrastManagerContrastMethodChanged(m_MicroscopeManager.ContrastManagerContrastMethod);
                }
            }
		}

		private void OnMTBContrastManagerContrastMethodsChanged(MTBContrastManagerContrastMethods contrasts)
		{
			MonitorEvent("ContrastManagerContrastMethodsChanged", contrasts);

			// Each button is visible only when its method bit is available. The combine button is
			// visible only together with FL and when the combine bit is also set.
			if ((contrasts & MTBContrastManagerContrastMethods.MTBMF_FL) != 0)
			{
				buttonContrastFL.Visible = true;
				if ((contrasts & MTBContrastManagerContrastMethods.MTBMF_CombineMethods) != 0)
				{
					buttonContrastCombine.Visible = true;
				}
				else
				{
					buttonContrastCombine.Visible = false;
				}
			}
			else
			{
				buttonContrastFL.Visible = false;
				buttonContrastCombine.Visible = false;
			}

			if ((contrasts & MTBContrastManagerContrastMethods.MTBMF_BF) != 0)
			{
				buttonContrastBF.Visible = true;
			}
			else
			{
				buttonContrastBF.Visible = false;
			}

			if ((contrasts & MTBContrastManagerContrastMethods.MTBMF_DIC) != 0)
			{
				buttonContrastDIC.Visible = true;
			}
			else
			{
				buttonContrastDIC.Visible = false;
			}

			if ((contrasts & MTBContrastManagerContrastMethods.MTBMF_PH) != 0)
			{
				buttonContrastPH.Visible = true;
			}
			else
			{
				buttonContrastPH.Visible = false;
			}
			if ((contrasts & MTBContrastManagerContrastMethods.MTBMF_DF) != 0)
			{
				buttonContrastDF.Visible = true;
			}
			else
			{
				buttonContrastDF.Visible = false;
			}
			// Repaints the panel at once, so visibility changes show before this handler returns.
			panel4.Update();
		}

		private void OnMTBContrastManagerContrastMethodChanged(MTBContrastManagerContrastMethods contrasts)
		{
			MonitorEvent("ContrastManagerContrastMethodChanged", contrasts);
			// Cached current method. The click handlers derive the next method from this value,
			// not from the buttons. It is read from the device whenever the buttons are enabled.
			m_ContrastMethod = contrasts;
            ShowCurrentContrastMethod(contrasts);
		}		
		private void OnMTBKeyFunctionExecute(int keyIndex)
		{
			// The label is looked up by the device's key index in the ten-entry list, and its
			// background is set to that key's colour.
			MonitorEvent("KeyFunctionExecute", keyIndex);
			((KeyFuncInfo)(m_KeyFunctionLabels[keyIndex])).Label.BackColor = ((KeyFuncInfo)(m_KeyFunctionLabels[keyIndex])).Color;
			// The reset runs on a pool thread, so the 500 ms wait does not block the UI thread.
			ThreadPool.QueueUserWorkItem(new WaitCallback(OnKeyExecuteReset), keyIndex);
		}

		private void OnKeyExecuteReset(object stateInfo)
		{
            // The key index arrives boxed as the work item's state object.
            int keyIndex = (int)stateInfo;

			Thread.Sleep(500); // milliseconds
			// The label belongs to the UI thread, so the reset is handed to it.
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(delegate { ((KeyFuncInfo)(m_KeyFunctionLabels[keyIndex])).Label.BackColor = SystemColors.Control; }));
		}
		private void OnMTBKeyFunctionLabelChanged(int keyIndex, string label)
		{
			// The device's new label replaces the panel text. OriginalText is not changed, so
			// DisposeMTB still restores the label captured at setup.
			MonitorEvent("KeyFunctionLabelChanged", keyIndex);
			((KeyFuncInfo)(m_KeyFunctionLabels[keyIndex])).Label.Text = label;
		}


		private void OnMTBCurrentFeedOnOffChanged(MTBOnOff onOff)
		{
			MonitorEvent("CurrentFeedOnOffChanged", onOff);
			if (onOff == MTBOnOff.MTBOnOffOn)
			{
				radioButtonCurrentFeedOn.Checked = true;
			}
			else
			{
				radioButtonCurrentFeedOff.Checked = true;
			}
		}
		private void OnMTBCondenserFocusingOnOffChanged(MTBOnOff onOff)
		{
			MonitorEvent("CondenserFocusingOnOffChanged", onOff);
			if (onOff == MTBOnOff.MTBOnOffOn)
			{
				radioButtonCondFocusOn.Checked = true;
			}
			else
			{
				radioButtonCondFocusOff.Checked = true;
			}
		}
		private void radioButtonParfocOn_Click(object sender, System.EventArgs e)
		{
			// Both radio buttons route here and send whatever the On button now shows. Clicking
			// Off unchecks On, so Off is sent.
			if (radioButtonParfocOn.Checked) m_MicroscopeManager.ParfocalCorrection = MTBOnOff.MTBOnOffOn;
			else                             m_MicroscopeManager.ParfocalCorrection = MTBOnOff.MTBOnOffOff;
		}

		private void radioButtonParfocOff_Click(object sender, System.EventArgs e)
		{
			radioButtonParfocOn_Click(sender, e);
		}

		/// <summary>
		/// SelectionChangeCommitted is raised only for a user's choice.
		/// </summary>
		private void comboBoxLightManModes_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Reads the combo item text back into the enum. The items were built from this enum's
			// names in SetMTBComponent.
			MTBLightManagerModes mode = (MTBLightManagerModes)System.Enum.Parse(typeof(MTBLightManagerModes), (string)comboBoxLightManModes.SelectedItem);

			// m_CurrentLMMode holds the last mode written, read or reported. Re-picking the same mode sends
			// nothing.
			if(m_CurrentLMMode != mode )
			{
				m_MicroscopeManager.LightManagerMode = mode;
				m_CurrentLMMode = mode;
			}
		}
		private void radioButtonLightManTempOn_Click(object sender, System.EventArgs e)
		{
			if (radioButtonLightManTempOn.Checked) m_MicroscopeManager.LightManagerTemporaryOnOff = MTBOnOff.MTBOnOffOn;
			else                                   m_MicroscopeManager.LightManagerTemporaryOnOff = MTBOnOff.MTBOnOffOff;
		}

		private void radioButtonLightManTempOff_Click(object sender, System.EventArgs e)
		{
			radioButtonLightManTempOn_Click(sender, e);
		}

		private void radioButtonDazzleOn_Click(object sender, System.EventArgs e)
		{
			if (radioButtonDazzleOn.Checked) m_MicroscopeManager.DazzleProtectionOnOff = MTBOnOff.MTBOnOffOn;
			else                             m_MicroscopeManager.DazzleProtectionOnOff = MTBOnOff.MTBOnOffOff;
		}

		private void radioButtonDazzleOff_Click(object sender, System.EventArgs e)
		{
			radioButtonDazzleOn_Click(sender, e);
		}

		private void buttonContrastFL_Click(object sender, System.EventArgs e)
		{
			// Decides from the cached method, not from the button state. If FL is active, every
			// bit in FluorescenceMethodsMask is cleared and the other bits are kept. The button
			// only changes when the device reports the new method.
			if ((m_ContrastMethod & MTBContrastManagerContrastMethods.MTBMF_FL) != 0)
			{
				m_MicroscopeManager.ContrastManagerContrastMethod = m_ContrastMethod & ~FluorescenceMethodsMask;
				return;
			}
			// The combine button has no Click handler. As a button-style CheckBox it toggles its
			// own Checked state, and that state is read here to choose between adding FL to the
			// current method or replacing the method.
			if (buttonContrastCombine.Checked)
			{
				m_MicroscopeManager.ContrastManagerContrastMethod 
					= ((m_ContrastMethod & ~FluorescenceMethodsMask) | MTBContrastManagerContrastMethods.MTBMF_FL);
			}
			else
			{
				m_MicroscopeManager.ContrastManagerContrastMethod = MTBContrastManagerContrastMethods.MTBMF_FL;
			}

		}
	
		private void buttonContrastBF_Click(object sender, System.EventArgs e)
		{
			// If BF is already active, only the BF bit is cleared and the other active methods
			// stay on.
			if ((m_ContrastMethod & MTBContrastManagerContrastMethods.MTBMF_BF) != 0)
			{
				m_MicroscopeManager.ContrastManagerContrastMethod = m_ContrastMethod & ~MTBContrastManagerContrastMethods.MTBMF_BF;
				return;
			}
			// In combine mode, the CombineMethods bit is dropped from the cached method before BF
			// is added. Otherwise BF replaces the whole method.
			if (buttonContrastCombine.Checked)
			{
				m_MicroscopeManager.ContrastManagerContrastMethod 
					= ((m_ContrastMethod & ~MTBContrastManagerContrastMethods.MTBMF_CombineMethods) | MTBContrastManagerContrastMethods.MTBMF_BF);
			}
			else
			{
				m_MicroscopeManager.ContrastManagerContrastMethod = MTBContrastManagerContrastMethods.MTBMF_BF;
			}

		}

		private void buttonContrastPH_Click(object sender, System.EventArgs e)
		{
			// Works the same way as the BF handler for PH: clear PH if it is active, otherwise add
			// it in combine mode or make it the only method.
			if ((m_ContrastMethod & MTBContrastManagerContrastMethods.MTBMF_PH) != 0)
			{
				m_MicroscopeManager.ContrastManagerContrastMethod = m_ContrastMethod & ~MTBContrastManagerContrastMethods.MTBMF_PH;
				return;
			}
			if (buttonContrastCombine.Checked)
			{
				m_MicroscopeManager.ContrastManagerContrastMethod 
					= ((m_ContrastMethod & ~MTBContrastManagerContrastMethods.MTBMF_CombineMethods) | MTBContrastManagerContrastMethods.MTBMF_PH);
			}
			else
			{
				m_MicroscopeManager.ContrastManagerContrastMethod = MTBContrastManagerContrastMethods.MTBMF_PH;
			}

		}

		private void buttonContrastDIC_Click(object sender, System.EventArgs e)
		{
			// Works the same way as the BF handler for DIC: clear DIC if it is active, otherwise
			// add it in combine mode or make it the only method.
			if ((m_ContrastMethod & MTBContrastManagerContrastMethods.MTBMF_DIC) != 0)
			{
				m_MicroscopeManager.ContrastManagerContrastMethod = m_ContrastMethod & ~MTBContrastManagerContrastMethods.MTBMF_DIC;
				return;
			}
			if (buttonContrastCombine.Checked)
			{
				m_MicroscopeManager.ContrastManagerContrastMethod 
					= ((m_ContrastMethod & ~MTBContrastManagerContrastMethods.MTBMF_CombineMethods) | MTBContrastManagerContrastMethods.MTBMF_DIC);
			}
			else
			{
				m_MicroscopeManager.ContrastManagerContrastMethod = MTBContrastManagerContrastMethods.MTBMF_DIC;
			}

		}

		private void buttonContrastDF_Click(object sender, System.EventArgs e)
		{
			// Works the same way as the BF handler for DF: clear DF if it is active, otherwise add
			// it in combine mode or make it the only method.
			if ((m_ContrastMethod & MTBContrastManagerContrastMethods.MTBMF_DF) != 0)
			{
				m_MicroscopeManager.ContrastManagerContrastMethod = m_ContrastMethod & ~MTBContrastManagerContrastMethods.MTBMF_DF;
				return;
			}
			if (buttonContrastCombine.Checked)
			{
				m_MicroscopeManager.ContrastManagerContrastMethod 
					= ((m_ContrastMethod & ~MTBContrastManagerContrastMethods.MTBMF_CombineMethods) | MTBContrastManagerContrastMethods.MTBMF_DF);
			}
			else
			{
				m_MicroscopeManager.ContrastManagerContrastMethod = MTBContrastManagerContrastMethods.MTBMF_DF;
			}

		}

		private void radioButtonCondFocusOn_Click(object sender, System.EventArgs e)
		{
			// Both condenser focus radio buttons route here and send the On button's current
			// state.
			if (radioButtonCondFocusOn.Checked) m_MicroscopeManager.CondenserFocusingOnOff = MTBOnOff.MTBOnOffOn;
			else                                m_MicroscopeManager.CondenserFocusingOnOff = MTBOnOff.MTBOnOffOff;
		}

		private void radioButtonCondFocusOff_Click(object sender, System.EventArgs e)
		{
			radioButtonCondFocusOn_Click(sender, e);
		}

		private void radioButtonCurrentFeedOn_Click(object sender, System.EventArgs e)
		{
			// Both current feed radio buttons route here and send the On button's current state.
			if (radioButtonCurrentFeedOn.Checked) m_MicroscopeManager.CurrentFeedOnOff = MTBOnOff.MTBOnOffOn;
			else                                  m_MicroscopeManager.CurrentFeedOnOff = MTBOnOff.MTBOnOffOff;
		}

		private void radioButtonCurrentFeedOff_Click(object sender, System.EventArgs e)
		{
			radioButtonCurrentFeedOn_Click(sender, e);
		}
	}
}
