/*
 * Groups three check boxes, Locked, Synchronous and Relative, stacked at 16-pixel steps in an 80
 * by 48 control, and exposes their checked states as properties so a caller can read the chosen
 * mode flags when building a command.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace MTBTest
{
	/// <summary>
	/// Summary description for CmdSetModeControl.
	/// </summary>
	public class CmdSetModeControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.CheckBox checkBoxSync;
		private System.Windows.Forms.CheckBox checkBoxLocked;
		private System.Windows.Forms.CheckBox checkBoxRelative;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CmdSetModeControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			this.checkBoxSync = new System.Windows.Forms.CheckBox();
			this.checkBoxLocked = new System.Windows.Forms.CheckBox();
			this.checkBoxRelative = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// checkBoxSync
			// 
			this.checkBoxSync.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxSync.Location = new System.Drawing.Point(0, 16);
			this.checkBoxSync.Name = "checkBoxSync";
			this.checkBoxSync.Size = new System.Drawing.Size(104, 16);
			this.checkBoxSync.TabIndex = 17;
			this.checkBoxSync.Text = "Synchronous";
			// 
			// checkBoxLocked
			// 
			this.checkBoxLocked.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxLocked.Location = new System.Drawing.Point(0, 0);
			this.checkBoxLocked.Name = "checkBoxLocked";
			this.checkBoxLocked.Size = new System.Drawing.Size(64, 16);
			this.checkBoxLocked.TabIndex = 16;
			this.checkBoxLocked.Text = "Locked";
			// 
			// checkBoxRelative
			// 
			this.checkBoxRelative.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxRelative.Location = new System.Drawing.Point(0, 32);
			this.checkBoxRelative.Name = "checkBoxRelative";
			this.checkBoxRelative.Size = new System.Drawing.Size(104, 16);
			this.checkBoxRelative.TabIndex = 18;
			this.checkBoxRelative.Text = "Relative";
			// 
			// CmdSetModeControl
			// 
			this.Controls.Add(this.checkBoxRelative);
			this.Controls.Add(this.checkBoxSync);
			this.Controls.Add(this.checkBoxLocked);
			this.Name = "CmdSetModeControl";
			this.Size = new System.Drawing.Size(80, 48);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Read-only to callers: only the user can change Locked or Synchronous, while Relative can
		/// also be set from code.
		/// </summary>
		public bool LockedChecked
		{
			get {return checkBoxLocked.Checked;}
		}
		public bool SyncChecked
		{
			get {return checkBoxSync.Checked;}
		}
		public bool RelativeChecked
		{
			get {return checkBoxRelative.Checked; }
			set	{ checkBoxRelative.Checked = value; }
		}
	}
}
