namespace MTBTest
{
  partial class BeamCombinerControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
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
      this.textBoxWavelength = new System.Windows.Forms.TextBox();
      this.labelWavelength = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.m_MainGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).BeginInit();
      this.SuspendLayout();
      // 
      // m_MainGroupBox
      // 
      this.m_MainGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_MainGroupBox.Controls.Add(this.textBoxWavelength);
      this.m_MainGroupBox.Controls.Add(this.label1);
      this.m_MainGroupBox.Controls.Add(this.labelWavelength);
      this.m_MainGroupBox.Size = new System.Drawing.Size(868, 47);
      this.m_MainGroupBox.Controls.SetChildIndex(this.m_MonitorLockControl, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.m_CmdSetModeControl, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.m_StressControl, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.m_CheckBoxEnableEventLogging, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.m_CaptionPicture, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.labelWavelength, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.label1, 0);
      this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxWavelength, 0);
      // 
      // m_MonitorLockControl
      // 
      this.m_MonitorLockControl.Visible = false;
      // 
      // m_StressControl
      // 
      this.m_StressControl.Visible = false;
      // 
      // m_CmdSetModeControl
      // 
      this.m_CmdSetModeControl.Visible = false;
      // 
      // m_CheckBoxEnableEventLogging
      // 
      this.m_CheckBoxEnableEventLogging.Visible = false;
      // 
      // textBoxWavelength
      // 
      this.textBoxWavelength.Location = new System.Drawing.Point(120, 20);
      this.textBoxWavelength.Name = "textBoxWavelength";
      this.textBoxWavelength.ReadOnly = true;
      this.textBoxWavelength.Size = new System.Drawing.Size(64, 20);
      this.textBoxWavelength.TabIndex = 96;
      this.textBoxWavelength.Text = "123";
      // 
      // labelWavelength
      // 
      this.labelWavelength.Location = new System.Drawing.Point(8, 19);
      this.labelWavelength.Name = "labelWavelength";
      this.labelWavelength.Size = new System.Drawing.Size(100, 21);
      this.labelWavelength.TabIndex = 95;
      this.labelWavelength.Text = "Wavelength";
      this.labelWavelength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(190, 23);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(21, 13);
      this.label1.TabIndex = 95;
      this.label1.Text = "nm";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // BeamCombinerControl
      // 
      this.Name = "BeamCombinerControl";
      this.Size = new System.Drawing.Size(872, 55);
      this.m_MainGroupBox.ResumeLayout(false);
      this.m_MainGroupBox.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    protected System.Windows.Forms.TextBox textBoxWavelength;
    private System.Windows.Forms.Label labelWavelength;
    private System.Windows.Forms.Label label1;
  }
}
