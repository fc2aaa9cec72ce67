/*
 * A fixed About dialog that fills its two labels once, in the constructor. One label gets the
 * application's product name and version, the other the connection's MTB version. The OK button is
 * both the accept and the cancel button, so Enter and Esc both close the dialog.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;

namespace MTBTest
{
	/// <summary>
	/// Shows the program's name and version and the version of the MTB server it talks to.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelProgram;
		private System.Windows.Forms.Label labelServer;
		private System.Windows.Forms.Button buttonOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Construction

		public AboutForm(IMTBConnection connection)
		{
			// Must run first, because it creates the labels written below.
			InitializeComponent();
			labelProgram.Text = Application.ProductName + " " + Application.ProductVersion;
			labelServer.Text = "MTB2004 Server version: " + connection.MTBVersion;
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
			this.labelProgram = new System.Windows.Forms.Label();
			this.labelServer = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelProgram
			// 
			this.labelProgram.Location = new System.Drawing.Point(12, 12);
			this.labelProgram.Name = "labelProgram";
			this.labelProgram.Size = new System.Drawing.Size(296, 20);
			this.labelProgram.TabIndex = 0;
			// 
			// labelServer
			// 
			this.labelServer.Location = new System.Drawing.Point(12, 36);
			this.labelServer.Name = "labelServer";
			this.labelServer.Size = new System.Drawing.Size(296, 20);
			this.labelServer.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(233, 64);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(320, 97);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelServer);
			this.Controls.Add(this.labelProgram);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About MTBTest";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
