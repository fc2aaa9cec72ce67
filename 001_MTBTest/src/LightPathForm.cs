/*
 * A read-only dialog whose text is built once in the constructor. It walks every device of the
 * root and every component of each device, writing one line per device and an indented line per
 * component. The result is shown in a multiline, non-wrapping text box.
 */
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;

namespace MTBTest
{
	/// <summary>
	/// Lists each device with its components, and where each lamp sits in the light path.
	/// </summary>
	public class LightPathForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxLightPaths;
		private System.Windows.Forms.Button buttonClose;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Construction

		public LightPathForm(IMTBRoot root)
		{
			InitializeComponent();
			StringBuilder sb = new StringBuilder();
			int deviceCount = root.GetDeviceCount();
			for (int ixDevice = 0; ixDevice < deviceCount; ixDevice++)
			{
				IMTBDevice device = root.GetDevice(ixDevice);
				// Lines end in \r\n because the Windows text box needs both characters to break a
				// line.
				sb.Append(device.Name + "\r\n");
				int count = device.GetComponentCount();
				for (int ix = 0; ix < count; ix++)
				{
					IMTBComponent comp = device.GetComponent(ix);
					sb.Append("   " + comp.Name + " (" + comp.ID + ")");
					// Only lamps add ": " and their light path location after the name and the ID
					// in brackets.
					if (comp is IMTBLamp)
					{
						sb.Append(": " + ((IMTBLamp)comp).LightPathLocation);
					}
					sb.Append("\r\n");
				}
			}
			textBoxLightPaths.Text = sb.ToString();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxLightPaths = new System.Windows.Forms.TextBox();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxLightPaths
			// 
			this.textBoxLightPaths.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxLightPaths.Location = new System.Drawing.Point(8, 8);
			this.textBoxLightPaths.Multiline = true;
			this.textBoxLightPaths.Name = "textBoxLightPaths";
			this.textBoxLightPaths.ReadOnly = true;
			this.textBoxLightPaths.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxLightPaths.Size = new System.Drawing.Size(456, 320);
			this.textBoxLightPaths.TabIndex = 1;
			this.textBoxLightPaths.WordWrap = false;
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.Location = new System.Drawing.Point(389, 336);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 0;
			this.buttonClose.Text = "Close";
			// 
			// LightPathForm
			// 
			this.AcceptButton = this.buttonClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(472, 367);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.textBoxLightPaths);
			this.Name = "LightPathForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Light paths";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
