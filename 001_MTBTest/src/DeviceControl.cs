/*
 * Shows one motorized device as a panel with its identity and firmware details, a line for sending
 * raw commands, an answer box, and start and stop buttons for event logging. The owning
 * MTBTestForm comes in through the constructor, then SetDevice supplies the device, fills the
 * label and hooks the embedded MonitorLockControl to it for every motorization. Events reported
 * through MonitorEvent are formatted into one line and handed to the parent form, but only while
 * logging is switched on by the buttons or the EventMonitoringEnabled property.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;
using System.Text;

namespace MTBTest
{
    /// <summary>
    /// Summary description for DeviceControl.
    /// </summary>
    public class DeviceControl : System.Windows.Forms.UserControl,
                                 IDisposeMTB,
                                 IEventMonitor
    {
        #region Inner data
        /// <summary>
        /// Device name captured in SetDevice; MonitorEvent strips "MTB" from it to prefix each
        /// logged line.
        /// </summary>
        private string m_ID = string.Empty;
        private MTBTestForm m_Parent;
        private IMTBDevice m_Device;
        #endregion

        #region Inner flags
        protected bool m_EventMonitoringEnabled;
        #endregion

        #region Controls
        private System.Windows.Forms.Label label;
        private MonitorLockControl monitorLockControl;
        private System.Windows.Forms.Button buttonSendRead;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.TextBox textBoxAnswerString;
        private System.Windows.Forms.TextBox textBoxSendString;
        private System.Windows.Forms.Label labelMonitoring;
        private System.Windows.Forms.Button buttonStartEventLogging;
        private System.Windows.Forms.Button buttonStopEventLog;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        /// <summary>
        /// This constructor leaves m_Parent null, yet SetDevice and both logging buttons
        /// dereference it, so the two-argument constructor is the one for runtime use.
        /// </summary>
        public DeviceControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public DeviceControl(MTBTestForm parent)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Overrides the null MonitorParent set by the designer code, so the lock control
            // refers back to this panel.
            monitorLockControl.MonitorParent = this;
            m_Parent = parent;
        }

        /// <summary>
        /// Releases the lock control's device hookup; this is separate from Dispose, which only
        /// frees designer components.
        /// </summary>
        public virtual void DisposeMTB()
        {
            monitorLockControl.DisposeMTB();
        }

        #region Component Designer generated code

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceControl));
            this.label = new System.Windows.Forms.Label();
            this.monitorLockControl = new MTBTest.MonitorLockControl();
            this.buttonSendRead = new System.Windows.Forms.Button();
            this.buttonSend = new System.Windows.Forms.Button();
            this.textBoxAnswerString = new System.Windows.Forms.TextBox();
            this.textBoxSendString = new System.Windows.Forms.TextBox();
            this.buttonStartEventLogging = new System.Windows.Forms.Button();
            this.buttonStopEventLog = new System.Windows.Forms.Button();
            this.labelMonitoring = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.label.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label.Location = new System.Drawing.Point(0, 0);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(872, 96);
            this.label.TabIndex = 0;
            this.label.Text = "a device";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // monitorLockControl
            // 
            this.monitorLockControl.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.monitorLockControl.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.monitorLockControl.Location = new System.Drawing.Point(632, 5);
            this.monitorLockControl.MonitorParent = null;
            this.monitorLockControl.Name = "monitorLockControl";
            this.monitorLockControl.Size = new System.Drawing.Size(232, 56);
            this.monitorLockControl.TabIndex = 25;
            // 
            // buttonSendRead
            // 
            this.buttonSendRead.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSendRead.Location = new System.Drawing.Point(440, 104);
            this.buttonSendRead.Name = "buttonSendRead";
            this.buttonSendRead.Size = new System.Drawing.Size(75, 23);
            this.buttonSendRead.TabIndex = 26;
            this.buttonSendRead.Text = "SendRead";
            this.buttonSendRead.Click += new System.EventHandler(this.buttonSendRead_Click);
            // 
            // buttonSend
            // 
            this.buttonSend.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSend.Location = new System.Drawing.Point(360, 104);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(75, 23);
            this.buttonSend.TabIndex = 26;
            this.buttonSend.Text = "Send";
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // textBoxAnswerString
            // 
            this.textBoxAnswerString.Location = new System.Drawing.Point(520, 104);
            this.textBoxAnswerString.Name = "textBoxAnswerString";
            this.textBoxAnswerString.ReadOnly = true;
            this.textBoxAnswerString.Size = new System.Drawing.Size(344, 20);
            this.textBoxAnswerString.TabIndex = 27;
            // 
            // textBoxSendString
            // 
            this.textBoxSendString.Location = new System.Drawing.Point(8, 104);
            this.textBoxSendString.Name = "textBoxSendString";
            this.textBoxSendString.Size = new System.Drawing.Size(344, 20);
            this.textBoxSendString.TabIndex = 27;
            this.textBoxSendString.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxSendString_KeyPress);
            // 
            // buttonStartEventLogging
            // 
            this.buttonStartEventLogging.Image = ((System.Drawing.Image)(resources.GetObject("buttonStartEventLogging.Image")));
            this.buttonStartEventLogging.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonStartEventLogging.Location = new System.Drawing.Point(696, 64);
            this.buttonStartEventLogging.Name = "buttonStartEventLogging";
            this.buttonStartEventLogging.Size = new System.Drawing.Size(26, 24);
            this.buttonStartEventLogging.TabIndex = 95;
            this.buttonStartEventLogging.Click += new System.EventHandler(this.buttonStartEventLogging_Click);
            // 
            // buttonStopEventLog
            // 
            this.buttonStopEventLog.Image = ((System.Drawing.Image)(resources.GetObject("buttonStopEventLog.Image")));
            this.buttonStopEventLog.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonStopEventLog.Location = new System.Drawing.Point(728, 64);
            this.buttonStopEventLog.Name = "buttonStopEventLog";
            this.buttonStopEventLog.Size = new System.Drawing.Size(26, 24);
            this.buttonStopEventLog.TabIndex = 96;
            this.buttonStopEventLog.Click += new System.EventHandler(this.buttonStopEventLog_Click);
            // 
            // labelMonitoring
            // 
            this.labelMonitoring.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelMonitoring.Location = new System.Drawing.Point(632, 64);
            this.labelMonitoring.Name = "labelMonitoring";
            this.labelMonitoring.Size = new System.Drawing.Size(64, 24);
            this.labelMonitoring.TabIndex = 97;
            this.labelMonitoring.Text = "Event logging";
            this.labelMonitoring.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DeviceControl
            // 
            this.Controls.Add(this.labelMonitoring);
            this.Controls.Add(this.buttonStartEventLogging);
            this.Controls.Add(this.buttonStopEventLog);
            this.Controls.Add(this.textBoxAnswerString);
            this.Controls.Add(this.buttonSendRead);
            this.Controls.Add(this.monitorLockControl);
            this.Controls.Add(this.label);
            this.Controls.Add(this.buttonSend);
            this.Controls.Add(this.textBoxSendString);
            this.Name = "DeviceControl";
            this.Size = new System.Drawing.Size(872, 136);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Call this before any send or logging, because m_Device stays null until then. The label
        /// joins its lines with "\r\n".
        /// </summary>
        public void SetDevice(IMTBDevice device)
        {
            m_Device = device;
            m_ID = m_Device.Name;
      StringBuilder strb = new StringBuilder(device.Name);

      // Application descriptors
      strb.Append("\r\n   Application:  ");
      strb.Append(device.GetApplicationName());
      strb.Append(", ");
      strb.Append(device.GetApplicationVersion());
      strb.Append(", ");
      strb.Append(device.GetApplicationDate());

      // Bios descriptors
      strb.Append("\r\n   BIOS:  ");
      strb.Append(device.GetBIOSName());
      strb.Append(", ");
      strb.Append(device.GetBIOSVersion());
      strb.Append(", ");
      strb.Append(device.GetBIOSDate());

      // Serial number
      strb.Append("\r\n   Serial Number:  ");
      strb.Append(device.GetSerialNumber());

      label.Text = strb.ToString();
            monitorLockControl.SetComponent(m_Device, m_Parent.ID, true, MTBMotorization.MTBMotorizationAny);// all events 
        }

    private void buttonSend_Click(object sender, System.EventArgs e)
    {
      string send = textBoxSendString.Text;
      // An empty send line is ignored without contacting the device.
      if (send == string.Empty)
        return;
      if (!m_Device.Send(send))
      {
        MessageBox.Show(this, "Send message was not successful!", m_Device.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      // The answer box is cleared because Send returns no reply, so an answer from an earlier
      // SendRead is not left on show.
      textBoxAnswerString.Text = string.Empty;
    }

    private void buttonSendRead_Click(object sender, System.EventArgs e)
    {
      string send = textBoxSendString.Text;
      if (send == string.Empty)
        return;
      string receive;
      if (!m_Device.SendRead(send, out receive))
      {
        MessageBox.Show(this, "Send message was not successful!", m_Device.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      textBoxAnswerString.Text = receive;
    }

    private void textBoxSendString_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
      // Enter in the send box acts like the Send button, not SendRead; passing null EventArgs
      // works because buttonSend_Click does not read it.
      if (e.KeyChar == '\r')
      {
        buttonSend_Click(sender, null);
      }
    }

    private void CheckBoxEnableEventMonitoring_Click(object sender, System.EventArgs e)
    {
    }

        #region IEventMonitor Members

        public bool EventMonitoringEnabled
        {
            get
            {
                return m_EventMonitoringEnabled;
            }
            set
            {
                m_EventMonitoringEnabled = value;
            }
        }

        /// <summary>
        /// Builds "&lt;id&gt; &lt;event&gt;: v1,v2,...,vn" and passes it to the parent form; for
        /// example m_ID "MTBStage", eventName "Moved" and values 3 and 5 give "Stage Moved: 3,5".
        /// </summary>
        public void MonitorEvent(string eventName, params object[] values)
        {
            if (!m_EventMonitoringEnabled)
                return;

            StringBuilder strb = new StringBuilder();
            strb.Append(m_ID.Replace("MTB", "") + " ");
            strb.Append(eventName + ": ");
            // The loop stops one short so the final value is appended on its own, without a
            // trailing comma.
            for (int i = 0; i < values.Length - 1; i++)
            {
                strb.Append(values[i].ToString()+",");
            }
            strb.Append(values[values.Length-1].ToString());
            m_Parent.MonitorEvent(strb.ToString());
        }

        #endregion

        private void buttonStartEventLogging_Click(object sender, System.EventArgs e)
        {
            // Sets the flag that gates MonitorEvent and tells the parent which panel changed, so
            // the form and this panel agree on the state.
            m_EventMonitoringEnabled = true;
            m_Parent.EnableEventMonitoring(this, m_EventMonitoringEnabled);
        }

        private void buttonStopEventLog_Click(object sender, System.EventArgs e)
        {
            // Clears the same flag, after which MonitorEvent drops incoming events.
            m_EventMonitoringEnabled = false;
            m_Parent.EnableEventMonitoring(this, m_EventMonitoringEnabled);
        }
    }
}
