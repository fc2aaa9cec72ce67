/*
 * Shows and edits a fluorescence LED controller's settings in a WinForms panel: its operation and
 * trigger mode, a trigger buffer of brightness and duration entries, and per-line trigger
 * inversion. SetMTBComponent must run first. It stores the controller, fills the LED list and
 * picks the unit, reads mode, buffer, pointer and inversion from the device, then subscribes to
 * change events. Buffer edits live only in the list box as TriggerBufferEntry items until Set
 * writes every row by list position. Get buttons and device events overwrite the list and
 * checkboxes. m_CurrentOpMode and m_CurrentTrigMode are shared by both radio groups, so each
 * request resends the other mode unchanged.
 */
#region system usings
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms; 

using System.Runtime.InteropServices;

#endregion

using ZENLELIO.MTB.Api;

#region TriggerBufferEntry
/// <summary>
/// class for holding TriggerBufferEntry data for list viewing
/// </summary>
public class TriggerBufferEntry
{
  /// <summary>
  /// Stores the array references as given, without copying them, so a cloned entry shares its
  /// Brightness and Duration arrays with the entry it came from.
  /// </summary>
  public TriggerBufferEntry(int number, double[] brightness, string unit, uint[] duration)
  {
    // The unit has no property; it is only appended after the brightness values in the display
    // text.
    m_Unit = unit;
    Number = number;
    Brightness = brightness;
    Duration = duration;
  }
  
  #region private fields
  private int m_Number;
  private double[] m_Brightness;
  private uint[] m_Duration;
  private string m_Unit;
  #endregion
  
  #region public fields
  /// <summary>
  /// Number is the value shown in brackets. After removals it is rewritten so that it equals the
  /// row's list position.
  /// </summary>
  public int Number { get { return m_Number; } set { m_Number = value; } }
  public double[] Brightness { get { return m_Brightness; } set { m_Brightness = value; } }
  public uint[] Duration { get { return m_Duration; } set { m_Duration = value; } }
  
  /// <summary>
  /// Adds up every duration value. For example, {100, 50} gives 150.
  /// </summary>
  public uint TotalDuration { get { return Sum(Duration); } }
  /// <summary>
  /// An entry whose durations are all zero, or which has no durations, is invalid.
  /// buttonGetTriggerBuffer_Click stops reading the device buffer at the first such entry.
  /// </summary>
  public bool IsValid { get { return TotalDuration > 0; } }
  #endregion

  #region private methods
  private string Dump(uint[] alist)
  {
    // An empty array gives an empty string. Example: {10, 20} gives "10, 20".
    if (alist.Length < 1)
      return "";
    else
    {
      string retVal = string.Format("{0}", alist[0]);
      for (int i = 1; i < alist.Length; i++)
        retVal += string.Format(", {0}", alist[i]);
      return retVal;
    }
  }

  /// <summary>
  /// Joins the values with ", " using current-culture formatting. For example, {0.5, 1} gives "0.5,
  /// 1", and an empty array gives "".
  /// </summary>
  private string Dump(double[] alist)
  {
    if (alist.Length < 1)
      return "";
    else
    {
      string retVal = string.Format("{0}", alist[0]);
      for (int i = 1; i < alist.Length; i++)
        retVal += string.Format(", {0}", alist[i]);
      return retVal;
    }
  }

  /// <summary>
  /// Starts at 0, so an empty array gives a total of 0, which makes the entry invalid.
  /// </summary>
  private uint Sum(uint[] alist)
  {
    uint sum = 0;
    for (int i = 0; i < alist.Length; i++)
      sum += alist[i];
    return sum;
  }

  #endregion

  #region public methods
  /// <summary>
  /// Gives the same text as ToString, for event logging. For example, number 3 with durations {100,
  /// 50}, brightness {20, 0} and unit "%" gives "[3] 150ms 20, 0%".
  /// </summary>
  public string Dump()
  {
    return string.Format("[{0}] {1}ms {2}{3}", Number, TotalDuration, Dump(Brightness), m_Unit);
  }
  #endregion

  #region overrides
  /// <summary>
  /// The ListBox displays each item through ToString, so this text is what each trigger buffer row
  /// shows.
  /// </summary>
  public override string ToString()
  {
    return string.Format("[{0}] {1}ms {2}{3}", Number, TotalDuration, Dump(Brightness), m_Unit);
  }
  #endregion
}
#endregion

namespace MTBTest
{
  /// <summary>
  /// Summary description for FLLEDControlControl.
  /// </summary>
  public class FLLEDControlControl : BaseControl
  {
    #region designer fields
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ListBox listBoxLEDs;
    private System.Windows.Forms.Label labelLED;
    private System.Windows.Forms.Label labelOpMode;
    private System.Windows.Forms.RadioButton radioButtonOpModeChanging;
    private System.Windows.Forms.RadioButton radioButtonOpModeTrigBuf;
    private System.Windows.Forms.RadioButton radioButtonOpModeLEDLight;
    private System.Windows.Forms.RadioButton radioButtonOpModeExtLight;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.RadioButton radioButtonTrigModeGated;
    private System.Windows.Forms.RadioButton radioButtonTrigModePulsed;
    private System.Windows.Forms.RadioButton radioButtonTrigModeContinuous;
    private System.Windows.Forms.Button buttonGetTrigMode;
    private System.Windows.Forms.Label labelTrigMode;
    private System.Windows.Forms.ListBox listBoxTriggerBuffer;
    private System.Windows.Forms.Label labelTriggerBuffer;
    private System.Windows.Forms.Button buttonSetTriggerBuffer;
    private System.Windows.Forms.Button buttonGetTriggerBuffer;
    private System.Windows.Forms.ContextMenuStrip contextMenuStripTriggerBuffer;
    private System.Windows.Forms.ToolStripMenuItem editEntryToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem addEntryToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem removeEntriesToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem setPointerToolStripMenuItem;
    private System.Windows.Forms.Button buttonGetPointer;
    private System.Windows.Forms.CheckBox checkBoxTrigIn0;
    private System.Windows.Forms.CheckBox checkBoxTrigIn7;
    private System.Windows.Forms.CheckBox checkBoxTrigIn6;
    private System.Windows.Forms.CheckBox checkBoxTrigIn5;
    private System.Windows.Forms.CheckBox checkBoxTrigIn4;
    private System.Windows.Forms.CheckBox checkBoxTrigIn3;
    private System.Windows.Forms.CheckBox checkBoxTrigIn2;
    private System.Windows.Forms.CheckBox checkBoxTrigIn1;
    private System.Windows.Forms.Label labelInvertTrigger;
    private System.Windows.Forms.CheckBox checkBoxTrigOut7;
    private System.Windows.Forms.CheckBox checkBoxTrigOut6;
    private System.Windows.Forms.CheckBox checkBoxTrigOut5;
    private System.Windows.Forms.CheckBox checkBoxTrigOut4;
    private System.Windows.Forms.CheckBox checkBoxTrigOut3;
    private System.Windows.Forms.CheckBox checkBoxTrigOut2;
    private System.Windows.Forms.CheckBox checkBoxTrigOut1;
    private System.Windows.Forms.CheckBox checkBoxTrigOut0;
    private System.Windows.Forms.Button buttonSetInvertTrig;
    private System.Windows.Forms.Button buttonGetInvertTrig;
    private System.Windows.Forms.ToolStripMenuItem cloneEntryToolStripMenuItem;
    #endregion

    #region private fields
    /// <summary>
    /// Null until SetMTBComponent runs; the Get, Set and menu handlers call it directly.
    /// </summary>
    private IMTBFluorescenceLEDControl m_FLLEDCtrl;
    /// <summary>
    /// Forwards device change events to this panel. It stays null if its creation failed in the
    /// constructor.
    /// </summary>
    private MTBFluorescenceLEDControlEventSink m_FLLEDCtrlEvents;

    /// <summary>
    /// Last mode pair read with Get or reported by an event. Each radio click sends the changed
    /// half together with the stored other half.
    /// </summary>
    private MTBFluorescenceLEDOperationMode m_CurrentOpMode;
    private MTBFluorescenceLEDTriggerMode m_CurrentTrigMode;

    /// <summary>
    /// Screen position of the last right click in the buffer list; the add and edit dialogs are
    /// placed there.
    /// </summary>
    private Point m_ClickPos;
    /// <summary>
    /// Index i is trigger line i, from 0 to 7, so the get, set and event code can map byte arrays
    /// onto checkboxes by position.
    /// </summary>
    private CheckBox[] m_InvertTrigInCheckBox;
    private CheckBox[] m_InvertTrigOutCheckBox;
    /// <summary>
    /// Position unit of the first LED present. It is the key into the brightness Hashtable of
    /// buffer events and is passed with every buffer get and set.
    /// </summary>
    private string m_Unit;
    #endregion

    #region CTOR
    /// <summary>
    /// Builds only the layout. The radio Tags, the checkbox arrays and the event sink are set up by
    /// the other constructor.
    /// </summary>
    public FLLEDControlControl() : base()
    {
      InitializeComponent();
    }

    public FLLEDControlControl(MTBTestForm parent) : base(parent)
    {
      InitializeComponent();

      m_FLLEDCtrl = null;

      // default value is middle of control
      m_ClickPos.X = Size.Width / 2;
      m_ClickPos.Y = Size.Height / 2;


      // On failure the error is shown and m_FLLEDCtrlEvents stays null, which DisposeMTB and
      // SetMTBComponent check before using it.
      try
      {
        m_FLLEDCtrlEvents = new MTBFluorescenceLEDControlEventSink();
      }
      catch (System.Exception e)
      {
        ErrorMessageBox.Show(e);
      }

      // Each Tag holds the enum value its button requests. The click handlers cast Tag back, so
      // any radio button wired to them needs a Tag of the matching enum type.
      radioButtonOpModeChanging.Tag = MTBFluorescenceLEDOperationMode.mtbFLLightOpModeChanging;
      radioButtonOpModeLEDLight.Tag = MTBFluorescenceLEDOperationMode.mtbFLLightOpModeLEDLight;
      radioButtonOpModeTrigBuf.Tag = MTBFluorescenceLEDOperationMode.mtbFLLightOpModeTrigBuf;
      radioButtonOpModeExtLight.Tag = MTBFluorescenceLEDOperationMode.mtbFLLightOpModeExtLight;

      radioButtonTrigModeContinuous.Tag = MTBFluorescenceLEDTriggerMode.mtbFLLightTrigModeContinuous;
      radioButtonTrigModePulsed.Tag = MTBFluorescenceLEDTriggerMode.mtbFLLightTrigModePulsed;
      radioButtonTrigModeGated.Tag = MTBFluorescenceLEDTriggerMode.mtbFLLightTrigModeGated;
      
      // Gathers the eight checkboxes into an array so the handlers can loop over them by line
      // index.
      m_InvertTrigInCheckBox = new CheckBox[8];
      m_InvertTrigInCheckBox[0] = checkBoxTrigIn0;    
      m_InvertTrigInCheckBox[1] = checkBoxTrigIn1;		
      m_InvertTrigInCheckBox[2] = checkBoxTrigIn2;		
      m_InvertTrigInCheckBox[3] = checkBoxTrigIn3;		
      m_InvertTrigInCheckBox[4] = checkBoxTrigIn4;		
      m_InvertTrigInCheckBox[5] = checkBoxTrigIn5;		       
      m_InvertTrigInCheckBox[6] = checkBoxTrigIn6;		
      m_InvertTrigInCheckBox[7] = checkBoxTrigIn7;

      m_InvertTrigOutCheckBox = new CheckBox[8];
      m_InvertTrigOutCheckBox[0] = checkBoxTrigOut0;    
      m_InvertTrigOutCheckBox[1] = checkBoxTrigOut1;		
      m_InvertTrigOutCheckBox[2] = checkBoxTrigOut2;		
      m_InvertTrigOutCheckBox[3] = checkBoxTrigOut3;		
      m_InvertTrigOutCheckBox[4] = checkBoxTrigOut4;		
      m_InvertTrigOutCheckBox[5] = checkBoxTrigOut5;		       
      m_InvertTrigOutCheckBox[6] = checkBoxTrigOut6;		
      m_InvertTrigOutCheckBox[7] = checkBoxTrigOut7;
    }

    #endregion

    #region setup
    #region Dispose
    /// <summary>
    /// Disposes only the designer components; removing the device subscriptions is done separately
    /// in DisposeMTB.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if( components != null )
            components.Dispose();
      }
      base.Dispose( disposing );
    }
    #endregion

    #region designer generated stuff

    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.labelLED = new System.Windows.Forms.Label();
      this.listBoxLEDs = new System.Windows.Forms.ListBox();
      this.labelOpMode = new System.Windows.Forms.Label();
      this.radioButtonOpModeChanging = new System.Windows.Forms.RadioButton();
      this.radioButtonOpModeTrigBuf = new System.Windows.Forms.RadioButton();
      this.radioButtonOpModeLEDLight = new System.Windows.Forms.RadioButton();
      this.radioButtonOpModeExtLight = new System.Windows.Forms.RadioButton();
      this.panel1 = new System.Windows.Forms.Panel();
      this.labelTrigMode = new System.Windows.Forms.Label();
      this.buttonGetTrigMode = new System.Windows.Forms.Button();
      this.panel2 = new System.Windows.Forms.Panel();
      this.radioButtonTrigModeGated = new System.Windows.Forms.RadioButton();
      this.radioButtonTrigModePulsed = new System.Windows.Forms.RadioButton();
      this.radioButtonTrigModeContinuous = new System.Windows.Forms.RadioButton();
      this.listBoxTriggerBuffer = new System.Windows.Forms.ListBox();
      this.contextMenuStripTriggerBuffer = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.editEntryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.addEntryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.removeEntriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.cloneEntryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.setPointerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.labelTriggerBuffer = new System.Windows.Forms.Label();
      this.buttonSetTriggerBuffer = new System.Windows.Forms.Button();
      this.buttonGetTriggerBuffer = new System.Windows.Forms.Button();
      this.buttonGetPointer = new System.Windows.Forms.Button();
      this.checkBoxTrigIn0 = new System.Windows.Forms.CheckBox();
      this.labelInvertTrigger = new System.Windows.Forms.Label();
      this.checkBoxTrigIn1 = new System.Windows.Forms.CheckBox();
      this.checkBoxTrigIn2 = new System.Windows.Forms.CheckBox();
      this.checkBoxTrigIn3 = new System.Windows.Forms.CheckBox();
      this.checkBoxTrigIn4 = new System.Windows.Forms.CheckBox();
      this.checkBoxTrigIn5 = new System.Windows.Forms.CheckBox();
      this.checkBoxTrigIn6 = new System.Windows.Forms.CheckBox();
      this.checkBoxTrigIn7 = new System.Windows.Forms.CheckBox();
      this.checkBoxTrigOut0 = new System.Windows.Forms.CheckBox();
      this.checkBoxTrigOut1 = new System.Windows.Forms.CheckBox();
      this.checkBoxTrigOut2 = new System.Windows.Forms.CheckBox();
      this.checkBoxTrigOut3 = new System.Windows.Forms.CheckBox();
      this.checkBoxTrigOut4 = new System.Windows.Forms.CheckBox();
      this.checkBoxTrigOut5 = new System.Windows.Forms.CheckBox();
      this.checkBoxTrigOut6 = new System.Windows.Forms.CheckBox();
      this.checkBoxTrigOut7 = new System.Windows.Forms.CheckBox();
      this.buttonGetInvertTrig = new System.Windows.Forms.Button();
      this.buttonSetInvertTrig = new System.Windows.Forms.Button();
      this.m_MainGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).BeginInit();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.contextMenuStripTriggerBuffer.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_MainGroupBox
      // 
      this.m_MainGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_MainGroupBox.Controls.Add(this.listBoxTriggerBuffer);
      this.m_MainGroupBox.Controls.Add(this.labelInvertTrigger);
      this.m_MainGroupBox.Controls.Add(this.labelTriggerBuffer);
      this.m_MainGroupBox.Controls.Add(this.panel2);
      this.m_MainGroupBox.Controls.Add(this.checkBoxTrigIn0);
      this.m_MainGroupBox.Controls.Add(this.panel1);
      this.m_MainGroupBox.Controls.Add(this.checkBoxTrigOut0);
      this.m_MainGroupBox.Controls.Add(this.buttonGetPointer);
      this.m_MainGroupBox.Controls.Add(this.buttonSetTriggerBuffer);
      this.m_MainGroupBox.Controls.Add(this.buttonGetTriggerBuffer);
      this.m_MainGroupBox.Controls.Add(this.buttonGetTrigMode);
      this.m_MainGroupBox.Controls.Add(this.labelTrigMode);
      this.m_MainGroupBox.Controls.Add(this.labelOpMode);
      this.m_MainGroupBox.Controls.Add(this.buttonSetInvertTrig);
      this.m_MainGroupBox.Controls.Add(this.listBoxLEDs);
      this.m_MainGroupBox.Controls.Add(this.buttonGetInvertTrig);
      this.m_MainGroupBox.Controls.Add(this.labelLED);
      this.m_MainGroupBox.Controls.Add(this.checkBoxTrigIn2);
      this.m_MainGroupBox.Controls.Add(this.checkBoxTrigOut1);
      this.m_MainGroupBox.Controls.Add(this.checkBoxTrigIn1);
      this.m_MainGroupBox.Controls.Add(this.checkBoxTrigOut2);
      this.m_MainGroupBox.Controls.Add(this.checkBoxTrigOut3);
      this.m_MainGroupBox.Controls.Add(this.checkBoxTrigIn3);
      this.m_MainGroupBox.Controls.Add(this.checkBoxTrigIn4);
      this.m_MainGroupBox.Controls.Add(this.checkBoxTrigOut4);
      this.m_MainGroupBox.Controls.Add(this.checkBoxTrigOut5);
      this.m_MainGroupBox.Controls.Add(this.checkBoxTrigOut6);
      this.m_MainGroupBox.Controls.Add(this.checkBoxTrigIn6);
      this.m_MainGroupBox.Controls.Add(this.checkBoxTrigIn5);
      this.m_MainGroupBox.Controls.Add(this.checkBoxTrigIn7);
      this.m_MainGroupBox.Controls.Add(this.checkBoxTrigOut7);
      this.m_MainGroupBox.Size = new System.Drawing.Size(868, 320);
      this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxTrigOut7, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxTrigIn7, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxTrigIn5, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxTrigIn6, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxTrigOut6, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxTrigOut5, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxTrigOut4, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxTrigIn4, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxTrigIn3, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxTrigOut3, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxTrigOut2, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxTrigIn1, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxTrigOut1, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxTrigIn2, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.labelLED, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetInvertTrig, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.listBoxLEDs, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.buttonSetInvertTrig, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.labelOpMode, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.labelTrigMode, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetTrigMode, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetTriggerBuffer, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.buttonSetTriggerBuffer, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetPointer, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxTrigOut0, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.panel1, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.checkBoxTrigIn0, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.panel2, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.labelTriggerBuffer, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.labelInvertTrigger, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.listBoxTriggerBuffer, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.m_MonitorLockControl, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.m_CmdSetModeControl, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.m_StressControl, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.m_CheckBoxEnableEventLogging, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.m_CaptionPicture, 0);
      // 
      // m_StressControl
      // 
      this.m_StressControl.Visible = false;
      // 
      // labelLED
      // 
      this.labelLED.Location = new System.Drawing.Point(8, 19);
      this.labelLED.Name = "labelLED";
      this.labelLED.Size = new System.Drawing.Size(100, 21);
      this.labelLED.TabIndex = 97;
      this.labelLED.Text = "LEDs to control";
      this.labelLED.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // listBoxLEDs
      // 
      this.listBoxLEDs.FormattingEnabled = true;
      this.listBoxLEDs.Location = new System.Drawing.Point(112, 19);
      this.listBoxLEDs.Name = "listBoxLEDs";
      this.listBoxLEDs.Size = new System.Drawing.Size(172, 56);
      this.listBoxLEDs.TabIndex = 98;
      // 
      // labelOpMode
      // 
      this.labelOpMode.AutoSize = true;
      this.labelOpMode.Location = new System.Drawing.Point(8, 91);
      this.labelOpMode.Name = "labelOpMode";
      this.labelOpMode.Size = new System.Drawing.Size(83, 13);
      this.labelOpMode.TabIndex = 99;
      this.labelOpMode.Text = "Operation Mode";
      // 
      // radioButtonOpModeChanging
      // 
      this.radioButtonOpModeChanging.AutoSize = true;
      this.radioButtonOpModeChanging.Location = new System.Drawing.Point(3, 3);
      this.radioButtonOpModeChanging.Name = "radioButtonOpModeChanging";
      this.radioButtonOpModeChanging.Size = new System.Drawing.Size(70, 17);
      this.radioButtonOpModeChanging.TabIndex = 103;
      this.radioButtonOpModeChanging.Tag = "";
      this.radioButtonOpModeChanging.Text = "Changing";
      this.radioButtonOpModeChanging.UseVisualStyleBackColor = true;
      this.radioButtonOpModeChanging.Click += new System.EventHandler(this.radioButtonOpMode_Click);
      // 
      // radioButtonOpModeTrigBuf
      // 
      this.radioButtonOpModeTrigBuf.AutoSize = true;
      this.radioButtonOpModeTrigBuf.Location = new System.Drawing.Point(200, 3);
      this.radioButtonOpModeTrigBuf.Name = "radioButtonOpModeTrigBuf";
      this.radioButtonOpModeTrigBuf.Size = new System.Drawing.Size(113, 17);
      this.radioButtonOpModeTrigBuf.TabIndex = 102;
      this.radioButtonOpModeTrigBuf.Tag = "";
      this.radioButtonOpModeTrigBuf.Text = "LED Trigger Buffer";
      this.radioButtonOpModeTrigBuf.UseVisualStyleBackColor = true;
      this.radioButtonOpModeTrigBuf.Click += new System.EventHandler(this.radioButtonOpMode_Click);
      // 
      // radioButtonOpModeLEDLight
      // 
      this.radioButtonOpModeLEDLight.AutoSize = true;
      this.radioButtonOpModeLEDLight.Location = new System.Drawing.Point(100, 3);
      this.radioButtonOpModeLEDLight.Name = "radioButtonOpModeLEDLight";
      this.radioButtonOpModeLEDLight.Size = new System.Drawing.Size(72, 17);
      this.radioButtonOpModeLEDLight.TabIndex = 101;
      this.radioButtonOpModeLEDLight.Tag = "";
      this.radioButtonOpModeLEDLight.Text = "LED Light";
      this.radioButtonOpModeLEDLight.UseVisualStyleBackColor = true;
      this.radioButtonOpModeLEDLight.Click += new System.EventHandler(this.radioButtonOpMode_Click);
      // 
      // radioButtonOpModeExtLight
      // 
      this.radioButtonOpModeExtLight.AutoSize = true;
      this.radioButtonOpModeExtLight.Location = new System.Drawing.Point(322, 3);
      this.radioButtonOpModeExtLight.Name = "radioButtonOpModeExtLight";
      this.radioButtonOpModeExtLight.Size = new System.Drawing.Size(89, 17);
      this.radioButtonOpModeExtLight.TabIndex = 101;
      this.radioButtonOpModeExtLight.Tag = "";
      this.radioButtonOpModeExtLight.Text = "External Light";
      this.radioButtonOpModeExtLight.UseVisualStyleBackColor = true;
      this.radioButtonOpModeExtLight.Click += new System.EventHandler(this.radioButtonOpMode_Click);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.radioButtonOpModeTrigBuf);
      this.panel1.Controls.Add(this.radioButtonOpModeLEDLight);
      this.panel1.Controls.Add(this.radioButtonOpModeExtLight);
      this.panel1.Controls.Add(this.radioButtonOpModeChanging);
      this.panel1.Location = new System.Drawing.Point(112, 86);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(411, 25);
      this.panel1.TabIndex = 104;
      // 
      // labelTrigMode
      // 
      this.labelTrigMode.AutoSize = true;
      this.labelTrigMode.Location = new System.Drawing.Point(8, 123);
      this.labelTrigMode.Name = "labelTrigMode";
      this.labelTrigMode.Size = new System.Drawing.Size(70, 13);
      this.labelTrigMode.TabIndex = 99;
      this.labelTrigMode.Text = "Trigger Mode";
      // 
      // buttonGetTrigMode
      // 
      this.buttonGetTrigMode.Location = new System.Drawing.Point(434, 118);
      this.buttonGetTrigMode.Name = "buttonGetTrigMode";
      this.buttonGetTrigMode.Size = new System.Drawing.Size(34, 23);
      this.buttonGetTrigMode.TabIndex = 100;
      this.buttonGetTrigMode.Text = "Get";
      this.buttonGetTrigMode.UseVisualStyleBackColor = true;
      this.buttonGetTrigMode.Click += new System.EventHandler(this.buttonGetOpMode_Click);
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.radioButtonTrigModeGated);
      this.panel2.Controls.Add(this.radioButtonTrigModePulsed);
      this.panel2.Controls.Add(this.radioButtonTrigModeContinuous);
      this.panel2.Location = new System.Drawing.Point(112, 118);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(313, 25);
      this.panel2.TabIndex = 104;
      // 
      // radioButtonTrigModeGated
      // 
      this.radioButtonTrigModeGated.AutoSize = true;
      this.radioButtonTrigModeGated.Location = new System.Drawing.Point(200, 3);
      this.radioButtonTrigModeGated.Name = "radioButtonTrigModeGated";
      this.radioButtonTrigModeGated.Size = new System.Drawing.Size(54, 17);
      this.radioButtonTrigModeGated.TabIndex = 102;
      this.radioButtonTrigModeGated.TabStop = true;
      this.radioButtonTrigModeGated.Tag = "";
      this.radioButtonTrigModeGated.Text = "Gated";
      this.radioButtonTrigModeGated.UseVisualStyleBackColor = true;
      this.radioButtonTrigModeGated.Click += new System.EventHandler(this.radioButtonTrigMode_Click);
      // 
      // radioButtonTrigModePulsed
      // 
      this.radioButtonTrigModePulsed.AutoSize = true;
      this.radioButtonTrigModePulsed.Location = new System.Drawing.Point(100, 3);
      this.radioButtonTrigModePulsed.Name = "radioButtonTrigModePulsed";
      this.radioButtonTrigModePulsed.Size = new System.Drawing.Size(57, 17);
      this.radioButtonTrigModePulsed.TabIndex = 101;
      this.radioButtonTrigModePulsed.TabStop = true;
      this.radioButtonTrigModePulsed.Tag = "";
      this.radioButtonTrigModePulsed.Text = "Pulsed";
      this.radioButtonTrigModePulsed.UseVisualStyleBackColor = true;
      this.radioButtonTrigModePulsed.Click += new System.EventHandler(this.radioButtonTrigMode_Click);
      // 
      // radioButtonTrigModeContinuous
      // 
      this.radioButtonTrigModeContinuous.AutoSize = true;
      this.radioButtonTrigModeContinuous.Location = new System.Drawing.Point(3, 3);
      this.radioButtonTrigModeContinuous.Name = "radioButtonTrigModeContinuous";
      this.radioButtonTrigModeContinuous.Size = new System.Drawing.Size(78, 17);
      this.radioButtonTrigModeContinuous.TabIndex = 103;
      this.radioButtonTrigModeContinuous.TabStop = true;
      this.radioButtonTrigModeContinuous.Tag = "";
      this.radioButtonTrigModeContinuous.Text = "Continuous";
      this.radioButtonTrigModeContinuous.UseVisualStyleBackColor = true;
      this.radioButtonTrigModeContinuous.Click += new System.EventHandler(this.radioButtonTrigMode_Click);
      // 
      // listBoxTriggerBuffer
      // 
      this.listBoxTriggerBuffer.ContextMenuStrip = this.contextMenuStripTriggerBuffer;
      this.listBoxTriggerBuffer.Location = new System.Drawing.Point(112, 155);
      this.listBoxTriggerBuffer.Name = "listBoxTriggerBuffer";
      this.listBoxTriggerBuffer.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.listBoxTriggerBuffer.Size = new System.Drawing.Size(469, 95);
      this.listBoxTriggerBuffer.TabIndex = 108;
      this.listBoxTriggerBuffer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBoxTriggerBuffer_MouseDown);
      // 
      // contextMenuStripTriggerBuffer
      // 
      this.contextMenuStripTriggerBuffer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editEntryToolStripMenuItem,
            this.addEntryToolStripMenuItem,
            this.removeEntriesToolStripMenuItem,
            this.cloneEntryToolStripMenuItem,
            this.setPointerToolStripMenuItem});
      this.contextMenuStripTriggerBuffer.Name = "contextMenuStripTriggerBuffer";
      this.contextMenuStripTriggerBuffer.Size = new System.Drawing.Size(153, 136);
      // 
      // editEntryToolStripMenuItem
      // 
      this.editEntryToolStripMenuItem.Name = "editEntryToolStripMenuItem";
      this.editEntryToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.editEntryToolStripMenuItem.Text = "&Edit entry";
      this.editEntryToolStripMenuItem.Click += new System.EventHandler(this.editValueToolStripMenuItem_Click);
      // 
      // addEntryToolStripMenuItem
      // 
      this.addEntryToolStripMenuItem.Name = "addEntryToolStripMenuItem";
      this.addEntryToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.addEntryToolStripMenuItem.Text = "&Add entry";
      this.addEntryToolStripMenuItem.Click += new System.EventHandler(this.addValuesToolStripMenuItem_Click);
      // 
      // removeEntriesToolStripMenuItem
      // 
      this.removeEntriesToolStripMenuItem.Name = "removeEntriesToolStripMenuItem";
      this.removeEntriesToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.removeEntriesToolStripMenuItem.Text = "&Remove entries";
      this.removeEntriesToolStripMenuItem.Click += new System.EventHandler(this.removeValuesToolStripMenuItem_Click);
      // 
      // cloneEntryToolStripMenuItem
      // 
      this.cloneEntryToolStripMenuItem.Name = "cloneEntryToolStripMenuItem";
      this.cloneEntryToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.cloneEntryToolStripMenuItem.Text = "&Clone entry";
      this.cloneEntryToolStripMenuItem.Click += new System.EventHandler(this.cloneEntryToolStripMenuItem_Click);
      // 
      // setPointerToolStripMenuItem
      // 
      this.setPointerToolStripMenuItem.Name = "setPointerToolStripMenuItem";
      this.setPointerToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.setPointerToolStripMenuItem.Text = "&Set pointer";
      this.setPointerToolStripMenuItem.Click += new System.EventHandler(this.setPointerToolStripMenuItem_Click);
      // 
      // labelTriggerBuffer
      // 
      this.labelTriggerBuffer.AutoSize = true;
      this.labelTriggerBuffer.Location = new System.Drawing.Point(8, 155);
      this.labelTriggerBuffer.Name = "labelTriggerBuffer";
      this.labelTriggerBuffer.Size = new System.Drawing.Size(71, 13);
      this.labelTriggerBuffer.TabIndex = 106;
      this.labelTriggerBuffer.Text = "Trigger Buffer";
      this.labelTriggerBuffer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // buttonSetTriggerBuffer
      // 
      this.buttonSetTriggerBuffer.Location = new System.Drawing.Point(627, 155);
      this.buttonSetTriggerBuffer.Name = "buttonSetTriggerBuffer";
      this.buttonSetTriggerBuffer.Size = new System.Drawing.Size(34, 23);
      this.buttonSetTriggerBuffer.TabIndex = 107;
      this.buttonSetTriggerBuffer.Text = "Set";
      this.buttonSetTriggerBuffer.Click += new System.EventHandler(this.buttonSetTriggerBuffer_Click);
      // 
      // buttonGetTriggerBuffer
      // 
      this.buttonGetTriggerBuffer.Location = new System.Drawing.Point(587, 155);
      this.buttonGetTriggerBuffer.Name = "buttonGetTriggerBuffer";
      this.buttonGetTriggerBuffer.Size = new System.Drawing.Size(34, 23);
      this.buttonGetTriggerBuffer.TabIndex = 100;
      this.buttonGetTriggerBuffer.Text = "Get";
      this.buttonGetTriggerBuffer.UseVisualStyleBackColor = true;
      this.buttonGetTriggerBuffer.Click += new System.EventHandler(this.buttonGetTriggerBuffer_Click);
      // 
      // buttonGetPointer
      // 
      this.buttonGetPointer.Location = new System.Drawing.Point(587, 227);
      this.buttonGetPointer.Name = "buttonGetPointer";
      this.buttonGetPointer.Size = new System.Drawing.Size(71, 23);
      this.buttonGetPointer.TabIndex = 100;
      this.buttonGetPointer.Text = "Get pointer";
      this.buttonGetPointer.UseVisualStyleBackColor = true;
      this.buttonGetPointer.Click += new System.EventHandler(this.buttonGetPointer_Click);
      // 
      // checkBoxTrigIn0
      // 
      this.checkBoxTrigIn0.AutoSize = true;
      this.checkBoxTrigIn0.Location = new System.Drawing.Point(112, 266);
      this.checkBoxTrigIn0.Name = "checkBoxTrigIn0";
      this.checkBoxTrigIn0.Size = new System.Drawing.Size(44, 17);
      this.checkBoxTrigIn0.TabIndex = 109;
      this.checkBoxTrigIn0.Text = "In 0";
      this.checkBoxTrigIn0.UseVisualStyleBackColor = true;
      // 
      // labelInvertTrigger
      // 
      this.labelInvertTrigger.AutoSize = true;
      this.labelInvertTrigger.Location = new System.Drawing.Point(8, 266);
      this.labelInvertTrigger.Name = "labelInvertTrigger";
      this.labelInvertTrigger.Size = new System.Drawing.Size(96, 13);
      this.labelInvertTrigger.TabIndex = 106;
      this.labelInvertTrigger.Text = "Invert trigger signal";
      this.labelInvertTrigger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // checkBoxTrigIn1
      // 
      this.checkBoxTrigIn1.AutoSize = true;
      this.checkBoxTrigIn1.Location = new System.Drawing.Point(186, 265);
      this.checkBoxTrigIn1.Name = "checkBoxTrigIn1";
      this.checkBoxTrigIn1.Size = new System.Drawing.Size(44, 17);
      this.checkBoxTrigIn1.TabIndex = 109;
      this.checkBoxTrigIn1.Text = "In 1";
      this.checkBoxTrigIn1.UseVisualStyleBackColor = true;
      // 
      // checkBoxTrigIn2
      // 
      this.checkBoxTrigIn2.AutoSize = true;
      this.checkBoxTrigIn2.Location = new System.Drawing.Point(260, 266);
      this.checkBoxTrigIn2.Name = "checkBoxTrigIn2";
      this.checkBoxTrigIn2.Size = new System.Drawing.Size(44, 17);
      this.checkBoxTrigIn2.TabIndex = 109;
      this.checkBoxTrigIn2.Text = "In 2";
      this.checkBoxTrigIn2.UseVisualStyleBackColor = true;
      // 
      // checkBoxTrigIn3
      // 
      this.checkBoxTrigIn3.AutoSize = true;
      this.checkBoxTrigIn3.Location = new System.Drawing.Point(334, 266);
      this.checkBoxTrigIn3.Name = "checkBoxTrigIn3";
      this.checkBoxTrigIn3.Size = new System.Drawing.Size(44, 17);
      this.checkBoxTrigIn3.TabIndex = 109;
      this.checkBoxTrigIn3.Text = "In 3";
      this.checkBoxTrigIn3.UseVisualStyleBackColor = true;
      // 
      // checkBoxTrigIn4
      // 
      this.checkBoxTrigIn4.AutoSize = true;
      this.checkBoxTrigIn4.Location = new System.Drawing.Point(408, 266);
      this.checkBoxTrigIn4.Name = "checkBoxTrigIn4";
      this.checkBoxTrigIn4.Size = new System.Drawing.Size(44, 17);
      this.checkBoxTrigIn4.TabIndex = 109;
      this.checkBoxTrigIn4.Text = "In 4";
      this.checkBoxTrigIn4.UseVisualStyleBackColor = true;
      // 
      // checkBoxTrigIn5
      // 
      this.checkBoxTrigIn5.AutoSize = true;
      this.checkBoxTrigIn5.Location = new System.Drawing.Point(482, 266);
      this.checkBoxTrigIn5.Name = "checkBoxTrigIn5";
      this.checkBoxTrigIn5.Size = new System.Drawing.Size(44, 17);
      this.checkBoxTrigIn5.TabIndex = 109;
      this.checkBoxTrigIn5.Text = "In 5";
      this.checkBoxTrigIn5.UseVisualStyleBackColor = true;
      // 
      // checkBoxTrigIn6
      // 
      this.checkBoxTrigIn6.AutoSize = true;
      this.checkBoxTrigIn6.Location = new System.Drawing.Point(556, 266);
      this.checkBoxTrigIn6.Name = "checkBoxTrigIn6";
      this.checkBoxTrigIn6.Size = new System.Drawing.Size(44, 17);
      this.checkBoxTrigIn6.TabIndex = 109;
      this.checkBoxTrigIn6.Text = "In 6";
      this.checkBoxTrigIn6.UseVisualStyleBackColor = true;
      // 
      // checkBoxTrigIn7
      // 
      this.checkBoxTrigIn7.AutoSize = true;
      this.checkBoxTrigIn7.Location = new System.Drawing.Point(630, 265);
      this.checkBoxTrigIn7.Name = "checkBoxTrigIn7";
      this.checkBoxTrigIn7.Size = new System.Drawing.Size(44, 17);
      this.checkBoxTrigIn7.TabIndex = 109;
      this.checkBoxTrigIn7.Text = "In 7";
      this.checkBoxTrigIn7.UseVisualStyleBackColor = true;
      // 
      // checkBoxTrigOut0
      // 
      this.checkBoxTrigOut0.AutoSize = true;
      this.checkBoxTrigOut0.Location = new System.Drawing.Point(112, 289);
      this.checkBoxTrigOut0.Name = "checkBoxTrigOut0";
      this.checkBoxTrigOut0.Size = new System.Drawing.Size(52, 17);
      this.checkBoxTrigOut0.TabIndex = 109;
      this.checkBoxTrigOut0.Text = "Out 0";
      this.checkBoxTrigOut0.UseVisualStyleBackColor = true;
      // 
      // checkBoxTrigOut1
      // 
      this.checkBoxTrigOut1.AutoSize = true;
      this.checkBoxTrigOut1.Location = new System.Drawing.Point(186, 289);
      this.checkBoxTrigOut1.Name = "checkBoxTrigOut1";
      this.checkBoxTrigOut1.Size = new System.Drawing.Size(52, 17);
      this.checkBoxTrigOut1.TabIndex = 109;
      this.checkBoxTrigOut1.Text = "Out 1";
      this.checkBoxTrigOut1.UseVisualStyleBackColor = true;
      // 
      // checkBoxTrigOut2
      // 
      this.checkBoxTrigOut2.AutoSize = true;
      this.checkBoxTrigOut2.Location = new System.Drawing.Point(260, 289);
      this.checkBoxTrigOut2.Name = "checkBoxTrigOut2";
      this.checkBoxTrigOut2.Size = new System.Drawing.Size(52, 17);
      this.checkBoxTrigOut2.TabIndex = 109;
      this.checkBoxTrigOut2.Text = "Out 2";
      this.checkBoxTrigOut2.UseVisualStyleBackColor = true;
      // 
      // checkBoxTrigOut3
      // 
      this.checkBoxTrigOut3.AutoSize = true;
      this.checkBoxTrigOut3.Location = new System.Drawing.Point(334, 289);
      this.checkBoxTrigOut3.Name = "checkBoxTrigOut3";
      this.checkBoxTrigOut3.Size = new System.Drawing.Size(52, 17);
      this.checkBoxTrigOut3.TabIndex = 109;
      this.checkBoxTrigOut3.Text = "Out 3";
      this.checkBoxTrigOut3.UseVisualStyleBackColor = true;
      // 
      // checkBoxTrigOut4
      // 
      this.checkBoxTrigOut4.AutoSize = true;
      this.checkBoxTrigOut4.Location = new System.Drawing.Point(408, 289);
      this.checkBoxTrigOut4.Name = "checkBoxTrigOut4";
      this.checkBoxTrigOut4.Size = new System.Drawing.Size(52, 17);
      this.checkBoxTrigOut4.TabIndex = 109;
      this.checkBoxTrigOut4.Text = "Out 4";
      this.checkBoxTrigOut4.UseVisualStyleBackColor = true;
      // 
      // checkBoxTrigOut5
      // 
      this.checkBoxTrigOut5.AutoSize = true;
      this.checkBoxTrigOut5.Location = new System.Drawing.Point(482, 289);
      this.checkBoxTrigOut5.Name = "checkBoxTrigOut5";
      this.checkBoxTrigOut5.Size = new System.Drawing.Size(52, 17);
      this.checkBoxTrigOut5.TabIndex = 109;
      this.checkBoxTrigOut5.Text = "Out 5";
      this.checkBoxTrigOut5.UseVisualStyleBackColor = true;
      // 
      // checkBoxTrigOut6
      // 
      this.checkBoxTrigOut6.AutoSize = true;
      this.checkBoxTrigOut6.Location = new System.Drawing.Point(556, 289);
      this.checkBoxTrigOut6.Name = "checkBoxTrigOut6";
      this.checkBoxTrigOut6.Size = new System.Drawing.Size(52, 17);
      this.checkBoxTrigOut6.TabIndex = 109;
      this.checkBoxTrigOut6.Text = "Out 6";
      this.checkBoxTrigOut6.UseVisualStyleBackColor = true;
      // 
      // checkBoxTrigOut7
      // 
      this.checkBoxTrigOut7.AutoSize = true;
      this.checkBoxTrigOut7.Location = new System.Drawing.Point(630, 288);
      this.checkBoxTrigOut7.Name = "checkBoxTrigOut7";
      this.checkBoxTrigOut7.Size = new System.Drawing.Size(52, 17);
      this.checkBoxTrigOut7.TabIndex = 109;
      this.checkBoxTrigOut7.Text = "Out 7";
      this.checkBoxTrigOut7.UseVisualStyleBackColor = true;
      // 
      // buttonGetInvertTrig
      // 
      this.buttonGetInvertTrig.Location = new System.Drawing.Point(698, 261);
      this.buttonGetInvertTrig.Name = "buttonGetInvertTrig";
      this.buttonGetInvertTrig.Size = new System.Drawing.Size(34, 23);
      this.buttonGetInvertTrig.TabIndex = 100;
      this.buttonGetInvertTrig.Text = "Get";
      this.buttonGetInvertTrig.UseVisualStyleBackColor = true;
      this.buttonGetInvertTrig.Click += new System.EventHandler(this.buttonGetInvertTrig_Click);
      // 
      // buttonSetInvertTrig
      // 
      this.buttonSetInvertTrig.Location = new System.Drawing.Point(738, 261);
      this.buttonSetInvertTrig.Name = "buttonSetInvertTrig";
      this.buttonSetInvertTrig.Size = new System.Drawing.Size(34, 23);
      this.buttonSetInvertTrig.TabIndex = 107;
      this.buttonSetInvertTrig.Text = "Set";
      this.buttonSetInvertTrig.Click += new System.EventHandler(this.buttonSetInvertTrig_Click);
      // 
      // FLLEDControlControl
      // 
      this.Name = "FLLEDControlControl";
      this.Size = new System.Drawing.Size(872, 328);
      this.Controls.SetChildIndex(this.m_MainGroupBox, 0);
      this.m_MainGroupBox.ResumeLayout(false);
      this.m_MainGroupBox.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.contextMenuStripTriggerBuffer.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    #region MTB events (un)registry
    #region DisposeMTB
    /// <summary>
    /// Undoes the subscription made in SetMTBComponent: it removes the three handlers, then
    /// unadvises the sink. It returns early when the sink or the controller is missing. Removal
    /// with a new delegate works because delegates compare equal by target and method.
    /// </summary>
    public override void DisposeMTB()
    {
      base.DisposeMTB();
      if (m_FLLEDCtrlEvents == null)
        return;
      if (m_FLLEDCtrl == null)
        return;
      m_FLLEDCtrlEvents.MTBOperationModeChangedEvent -= new MTBFluorescenceLEDControlOperationModeChangedHandler(OnMTBOperationModeChangedEvent);
      m_FLLEDCtrlEvents.MTBTriggerBufferEntryChangedEvent -= new MTBFluorescenceLEDControlTriggerBufferEntryChangedHandler(OnMTBTriggerBufferEntryChangedEvent);
      m_FLLEDCtrlEvents.MTBInvertTriggerSignalChangedEvent -= new MTBFluorescenceLEDControlInvertTriggerSignalChangedHandler(OnMTBInvertTriggerSignalChangedEvent);
      m_FLLEDCtrlEvents.Unadvise(m_FLLEDCtrl);
    }
    #endregion

    #region SetMTBComponent
    public override void SetMTBComponent(IMTBComponent flledctrl, Image captionImage)
    {
      base.SetMTBComponent(flledctrl, captionImage);
      // The cast throws if the component is not a fluorescence LED control, before any list or
      // event setup happens.
      m_FLLEDCtrl = (IMTBFluorescenceLEDControl) flledctrl;
      Text = m_FLLEDCtrl.Name;
      m_MonitorLockControl.SetComponent(m_FLLEDCtrl, m_Parent.ID, false, m_FLLEDCtrl.Motorization);
      // One row per LED slot; an empty slot is listed as "None", so each row index matches its LED
      // index.
      for (int i = 0; i < m_FLLEDCtrl.NumberOfLEDs; i++)
      {
        if (m_FLLEDCtrl.LED[i] != null)
        {
          listBoxLEDs.Items.Add(m_FLLEDCtrl.LED[i].Name);
          // The unit is taken only while m_Unit is still null or empty, so the first LED present
          // decides it.
          if ( (m_Unit == null) || (m_Unit == string.Empty) )
          {
            m_Unit = m_FLLEDCtrl.LED[i].GetPositionUnit(0);
          }
        }
        else
          listBoxLEDs.Items.Add("None");
      }
      // Reuses the Get handlers with null arguments, which they do not read. The buffer read must
      // come after the loop because it passes m_Unit.
      buttonGetOpMode_Click(null, null);
      buttonGetTriggerBuffer_Click(null, null);
      // The device pointer is selected only when it falls inside the list just read.
      byte pointer = m_FLLEDCtrl.GetTriggerBufferPointer();
      if (pointer < listBoxTriggerBuffer.Items.Count)
        listBoxTriggerBuffer.SelectedIndex = pointer;
      buttonGetInvertTrig_Click(null, null);

      // A sink that could not be created leaves the panel without events.
      if (m_FLLEDCtrlEvents == null)
        return;
      // The sink gets this client's ID and is advised before the handlers are attached. From then
      // on, device changes update the panel.
      m_FLLEDCtrlEvents.ClientID = m_Parent.ID;
      m_FLLEDCtrlEvents.Advise(m_FLLEDCtrl);
      m_FLLEDCtrlEvents.MTBOperationModeChangedEvent += new MTBFluorescenceLEDControlOperationModeChangedHandler(OnMTBOperationModeChangedEvent);
      m_FLLEDCtrlEvents.MTBTriggerBufferEntryChangedEvent += new MTBFluorescenceLEDControlTriggerBufferEntryChangedHandler(OnMTBTriggerBufferEntryChangedEvent);
      m_FLLEDCtrlEvents.MTBInvertTriggerSignalChangedEvent += new MTBFluorescenceLEDControlInvertTriggerSignalChangedHandler(OnMTBInvertTriggerSignalChangedEvent);
    }
    #endregion
    #endregion
    #endregion

    #region private methods
    #region private event (Dis)/(En)abled methods
    /// <summary>
    /// Logs the first two values of each side, then checks a box for each nonzero value. At most
    /// eight values per side are used, so longer arrays cannot index past the checkbox arrays.
    /// </summary>
    private void OnMTBInvertTriggerSignalChangedEvent(byte[] triggerIn, byte[] triggerOut)
    {
      MonitorEvent("InvertTriggerSignalChanged", new object[] { triggerIn[0], triggerIn[1], "...", triggerOut[0], triggerOut[1], "...", });
      for (int i = 0; i < Math.Min(triggerIn.Length, 8); i++)
				m_InvertTrigInCheckBox[i].Checked = (triggerIn[i] != 0);
			for (int i = 0; i < Math.Min(triggerOut.Length, 8); i++)
				m_InvertTrigOutCheckBox[i].Checked = (triggerOut[i] != 0);
		}

		private void OnMTBTriggerBufferEntryChangedEvent(byte entryNumber, Hashtable brightness, uint[] duration)
		{
			try
			{
				// Picks the brightness array stored under m_Unit. If it is missing, the cast
				// yields null, Dump then throws, and the empty catch leaves the list unchanged.
				TriggerBufferEntry tbe = new TriggerBufferEntry(entryNumber, (double[])brightness[m_Unit], m_Unit, duration);
				MonitorEvent("TriggerBufferEntryChanged", new object[] { tbe.Dump() });
				// An entry number inside the list replaces that row. Any other number is appended
				// at the end, whatever its value.
				if (listBoxTriggerBuffer.Items.Count > entryNumber)
					listBoxTriggerBuffer.Items[entryNumber] = tbe;
				else
					listBoxTriggerBuffer.Items.Add(tbe);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Stores both modes before updating the radio buttons, so the next click request starts
		/// from the device's reported state.
		/// </summary>
		private void OnMTBOperationModeChangedEvent(MTBFluorescenceLEDOperationMode operationMode, MTBFluorescenceLEDTriggerMode triggerMode)
		{
			MonitorEvent("OperationModeChanged", new object[] { operationMode, triggerMode });
			m_CurrentOpMode = operationMode;
			m_CurrentTrigMode = triggerMode;
			SelectOpModeRadioButton(m_CurrentOpMode);
			SelectTrigModeRadioButton(m_CurrentTrigMode);
		}
    #endregion

    /// <summary>
    /// A value outside the four cases leaves the current selection unchanged.
    /// </summary>
    private void SelectOpModeRadioButton(MTBFluorescenceLEDOperationMode opMode)
    {
      // change radiobutton selection
      switch (opMode)
      {
        case MTBFluorescenceLEDOperationMode.mtbFLLightOpModeChanging:
          radioButtonOpModeChanging.Checked = true;
          break;
        case MTBFluorescenceLEDOperationMode.mtbFLLightOpModeLEDLight:
          radioButtonOpModeLEDLight.Checked = true;
          break;
        case MTBFluorescenceLEDOperationMode.mtbFLLightOpModeTrigBuf:
          radioButtonOpModeTrigBuf.Checked = true;
          break;
        case MTBFluorescenceLEDOperationMode.mtbFLLightOpModeExtLight:
          radioButtonOpModeExtLight.Checked = true;
          break;
      }
    }

    private void SelectTrigModeRadioButton(MTBFluorescenceLEDTriggerMode trigMode)
    {
      // change radiobutton selection
      switch (trigMode)
      {
        case MTBFluorescenceLEDTriggerMode.mtbFLLightTrigModeContinuous:
          radioButtonTrigModeContinuous.Checked = true;
          break;
        case MTBFluorescenceLEDTriggerMode.mtbFLLightTrigModePulsed:
          radioButtonTrigModePulsed.Checked = true;
          break;
        case MTBFluorescenceLEDTriggerMode.mtbFLLightTrigModeGated:
          radioButtonTrigModeGated.Checked = true;
          break;
      }
    }
    #endregion

    
    #region event handlers

    #region  radio button
    /// <summary>
    /// Changing cannot be requested: the click restores the radio button for the stored mode and
    /// sends nothing. Otherwise the stored trigger mode is sent unchanged. Lock chooses the
    /// overload that passes the parent's ID, and Sync chooses the sync command mode.
    /// </summary>
    private void radioButtonOpMode_Click(object sender, System.EventArgs e)
    {
      MTBFluorescenceLEDOperationMode req = (MTBFluorescenceLEDOperationMode)(((RadioButton)sender).Tag);
      if (req == MTBFluorescenceLEDOperationMode.mtbFLLightOpModeChanging)
      {
        SelectOpModeRadioButton(m_CurrentOpMode);
        return;
      }
      try
      {
        if (m_CmdSetModeControl.LockedChecked)
          m_FLLEDCtrl.SetOperationMode(m_Parent.ID, req, m_CurrentTrigMode, (m_CmdSetModeControl.SyncChecked ? MTBCmdSetModes.MTBCmdSetMode_Sync : MTBCmdSetModes.MTBCmdSetMode_None));
        else
          m_FLLEDCtrl.SetOperationMode(req, m_CurrentTrigMode, (m_CmdSetModeControl.SyncChecked ? MTBCmdSetModes.MTBCmdSetMode_Sync : MTBCmdSetModes.MTBCmdSetMode_None));
      }
      catch (Exception ex)
      {
        ErrorMessageBox.Show(ex);
      }
    }

    /// <summary>
    /// Mirror of radioButtonOpMode_Click: it sends the clicked trigger mode with the stored
    /// operation mode, and no trigger mode is refused.
    /// </summary>
    private void radioButtonTrigMode_Click(object sender, System.EventArgs e)
    {
      try
      {
        if (m_CmdSetModeControl.LockedChecked)
          m_FLLEDCtrl.SetOperationMode(m_Parent.ID, m_CurrentOpMode, (MTBFluorescenceLEDTriggerMode)(((RadioButton)sender).Tag), (m_CmdSetModeControl.SyncChecked ? MTBCmdSetModes.MTBCmdSetMode_Sync : MTBCmdSetModes.MTBCmdSetMode_None));
        else
          m_FLLEDCtrl.SetOperationMode(m_CurrentOpMode, (MTBFluorescenceLEDTriggerMode)(((RadioButton)sender).Tag), (m_CmdSetModeControl.SyncChecked ? MTBCmdSetModes.MTBCmdSetMode_Sync : MTBCmdSetModes.MTBCmdSetMode_None));
      }
      catch (Exception ex)
      {
        ErrorMessageBox.Show(ex);
      }
    }
    #endregion

    #region OpMode
    /// <summary>
    /// Wired to the trigger mode Get button and called from SetMTBComponent. It reads both modes
    /// into the shared fields and shows them.
    /// </summary>
    private void buttonGetOpMode_Click(object sender, System.EventArgs e)
    {
      m_FLLEDCtrl.GetOperationMode(out m_CurrentOpMode, out m_CurrentTrigMode);
      SelectOpModeRadioButton(m_CurrentOpMode);
      SelectTrigModeRadioButton(m_CurrentTrigMode);
    }
    #endregion

	#region listBoxTriggerBuffer
    #region methods
    /// <summary>
    /// Stops at 256 rows because row positions are later cast to byte entry numbers. The dialog is
    /// sized by the LED count, and a new entry takes the next number, so it goes at the end.
    /// </summary>
    private void addValuesToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      if (listBoxTriggerBuffer.Items.Count >= 256)
        return;
      TrigBufInputDialog dlg = new TrigBufInputDialog(m_FLLEDCtrl.NumberOfLEDs);
      dlg.Location = m_ClickPos;
      dlg.ShowDialog();
      if (dlg.DialogResult == DialogResult.OK)
      {
        try
        {
          double[] brightness = dlg.Brightness;
          uint[] duration = dlg.Duration;
          TriggerBufferEntry tbe = new TriggerBufferEntry(listBoxTriggerBuffer.Items.Count, brightness, m_Unit, duration);
					listBoxTriggerBuffer.Items.Add(tbe);
				}
        catch (Exception ex) { ErrorMessageBox.Show(ex); }
      }
      dlg.Dispose();
    }

    /// <summary>
    /// Removes the selected rows from last to first because removal shrinks SelectedItems. It then
    /// renumbers the rest from 0 and reassigns each row so its changed text is shown. BeginUpdate
    /// and EndUpdate hold off repainting until all of this is done.
    /// </summary>
    private void removeValuesToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      if (listBoxTriggerBuffer.Items.Count <= 0)
        return;
      listBoxTriggerBuffer.BeginUpdate();
      ListBox.SelectedObjectCollection sel = listBoxTriggerBuffer.SelectedItems;
			for (int i = sel.Count - 1; i >= 0; i--)
				listBoxTriggerBuffer.Items.Remove(sel[i]);
			ListBox.ObjectCollection obj = listBoxTriggerBuffer.Items;
			for (int i = 0; i < obj.Count; i++)
			{
				((TriggerBufferEntry)obj[i]).Number = i;
				listBoxTriggerBuffer.Items[i] = obj[i];
			}
			listBoxTriggerBuffer.EndUpdate();
		}

    /// <summary>
    /// Opens the dialog with the selected row's arrays. On OK, a new entry with the same number
    /// replaces the row.
    /// </summary>
    private void editValueToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      if (listBoxTriggerBuffer.SelectedIndex < 0 )
        return;
      double[] tempBrightness = ((TriggerBufferEntry)listBoxTriggerBuffer.Items[listBoxTriggerBuffer.SelectedIndex]).Brightness;
      uint[] tempDuration = ((TriggerBufferEntry)listBoxTriggerBuffer.Items[listBoxTriggerBuffer.SelectedIndex]).Duration;
      TrigBufInputDialog dlg = new TrigBufInputDialog(tempBrightness, tempDuration);
      dlg.Location = m_ClickPos;
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        try
        {
          TriggerBufferEntry tbe = new TriggerBufferEntry(listBoxTriggerBuffer.SelectedIndex, dlg.Brightness, m_Unit, dlg.Duration);
					listBoxTriggerBuffer.Items[listBoxTriggerBuffer.SelectedIndex] = tbe;
				}
        catch (Exception ex) { ErrorMessageBox.Show(ex); }
      }
      dlg.Dispose();
    }

    private void cloneEntryToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
        // A clone is a new entry, so it keeps to the same 256-entry limit as adding.
        if (listBoxTriggerBuffer.SelectedIndex < 0 || listBoxTriggerBuffer.Items.Count >= 256)
            return;
        // The copy goes at the end with the next number and shares the source row's arrays.
        TriggerBufferEntry tbe = new TriggerBufferEntry(listBoxTriggerBuffer.Items.Count,
            ((TriggerBufferEntry)listBoxTriggerBuffer.Items[listBoxTriggerBuffer.SelectedIndex]).Brightness,
            m_Unit,
            ((TriggerBufferEntry)listBoxTriggerBuffer.Items[listBoxTriggerBuffer.SelectedIndex]).Duration);
        listBoxTriggerBuffer.Items.Add(tbe);
    }

    /// <summary>
    /// Only right clicks count. A multi-row selection is kept so Remove acts on all of it.
    /// Otherwise the row under the pointer becomes the only selection, or nothing is selected when
    /// the click hits empty space.
    /// </summary>
    private void listBoxTriggerBuffer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Right)
        return;
      m_ClickPos = listBoxTriggerBuffer.PointToScreen(new Point(e.X, e.Y));
      int nbSel = listBoxTriggerBuffer.SelectedIndices.Count;
      if (nbSel > 1)
        return;
      if (nbSel == 1)
        listBoxTriggerBuffer.SetSelected(listBoxTriggerBuffer.SelectedIndex, false);
      for (int i = 0; i < listBoxTriggerBuffer.Items.Count; i++)
      {
        if (listBoxTriggerBuffer.GetItemRectangle(i).Contains(e.X, e.Y))
        {
          listBoxTriggerBuffer.SelectedIndex = i;
          return;
        }
      }
    }
    #endregion

    #region buttons

    /// <summary>
    /// Reads entries upward from 0 until an invalid one. That zero-duration entry is still added as
    /// the last row, so a read of a buffer with two entries shows three rows.
    /// </summary>
    private void buttonGetTriggerBuffer_Click(object sender, System.EventArgs e)
    {
      listBoxTriggerBuffer.Items.Clear();
      double[] tempBrightness;
      uint[] tempDuration;
      TriggerBufferEntry ent;
      byte tbNumber = 0;
			do
			{
				m_FLLEDCtrl.GetTriggerBufferEntry(tbNumber, out tempBrightness, m_Unit, out tempDuration);
				ent = new TriggerBufferEntry(tbNumber++, tempBrightness, m_Unit, tempDuration);
				listBoxTriggerBuffer.Items.Add(ent);
			} while (ent.IsValid);
		}

		/// <summary>
		/// Writes every row, including any zero-duration row read back by Get.
		/// </summary>
		private void buttonSetTriggerBuffer_Click(object sender, System.EventArgs e)
		{
			try
			{
				for (int i = 0; i < listBoxTriggerBuffer.Items.Count; i++)
				{
					double[] tempBrightness = ((TriggerBufferEntry)listBoxTriggerBuffer.Items[i]).Brightness;
					uint[] tempDuration = ((TriggerBufferEntry)listBoxTriggerBuffer.Items[i]).Duration;
					// The list position is the device entry number. The cast to byte only holds
					// because adding and cloning stop at 256 entries.
					m_FLLEDCtrl.SetTriggerBufferEntry((byte)i, tempBrightness, m_Unit, tempDuration);
				}
			}
			catch (Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}

		private void setPointerToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				// With no selection, or an index outside the list, the pointer is set to 0.
				int i = listBoxTriggerBuffer.SelectedIndex;
				m_FLLEDCtrl.SetTriggerBufferPointer((byte)(((i >= 0) && (i < listBoxTriggerBuffer.Items.Count)) ? i : 0));
			}
			catch (Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}

		private void buttonGetPointer_Click(object sender, System.EventArgs e)
		{
			// All rows are deselected one by one because the list allows several selections. The
			// pointer row is selected only if it lies inside the list.
			int selindex = m_FLLEDCtrl.GetTriggerBufferPointer();
			for (int i = 0; i < listBoxTriggerBuffer.Items.Count; i++)
				listBoxTriggerBuffer.SetSelected(i, false);
			if (selindex < listBoxTriggerBuffer.Items.Count)
				listBoxTriggerBuffer.SelectedIndex = selindex;
		}
		#endregion
		#endregion

		#region invert trigger signal
		private void buttonGetInvertTrig_Click(object sender, System.EventArgs e)
		{
			byte[] trigIn;
			byte[] trigOut;
			// Up to eight values per side are applied; a nonzero value checks the box.
			m_FLLEDCtrl.GetInvertTriggerSignal(out trigIn, out trigOut);
			for (int i = 0; i < Math.Min(trigIn.Length, 8); i++)
				m_InvertTrigInCheckBox[i].Checked = (trigIn[i] != 0);
			for (int i = 0; i < Math.Min(trigOut.Length, 8); i++)
				m_InvertTrigOutCheckBox[i].Checked = (trigOut[i] != 0);
		}

		private void buttonSetInvertTrig_Click(object sender, System.EventArgs e)
		{
			// Always sends eight bytes per side: 1 for a checked line and 0 for an unchecked one.
			byte[] trigIn = new byte[8];
			byte[] trigOut = new byte[8];
			for (int i = 0; i < 8; i++)
			{
				trigIn[i] = (byte)(m_InvertTrigInCheckBox[i].Checked ? 1 : 0);
				trigOut[i] = (byte)(m_InvertTrigOutCheckBox[i].Checked ? 1 : 0);
			}
			try
			{
				m_FLLEDCtrl.SetInvertTriggerSignal(trigIn, trigOut);
			}
			catch (Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}
    #endregion
    #endregion
  }
}
