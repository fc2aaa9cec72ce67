/*
 * Modal chooser in which each button closes the dialog with its own DialogResult, which the caller
 * maps to a data set: OK for Data 1, Retry for 2, Ignore for 3, Yes for 4, and Cancel for not
 * storing. Enter and Escape both pick the not-store button.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MTBTest
{
	/// <summary>
	/// Dialog to select the focus stabilizer data set.
	/// </summary>
	public class FocusStabilizerDataSelector : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonData1;
		private System.Windows.Forms.Button buttonData2;
		private System.Windows.Forms.Button buttonData3;
		private System.Windows.Forms.Button buttonData4;
		private System.Windows.Forms.Button buttonDontStore;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			// release all the resources
			if (disposing) {
				if (components != null)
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
			this.label1 = new System.Windows.Forms.Label();
			this.buttonData1 = new System.Windows.Forms.Button();
			this.buttonData2 = new System.Windows.Forms.Button();
			this.buttonData3 = new System.Windows.Forms.Button();
			this.buttonData4 = new System.Windows.Forms.Button();
			this.buttonDontStore = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(367, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Select the data set to use to store the stabilizing data for the current position" +
    ".";
			// 
			// buttonData1
			// 
			this.buttonData1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonData1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonData1.Location = new System.Drawing.Point(13, 48);
			this.buttonData1.Name = "buttonData1";
			this.buttonData1.Size = new System.Drawing.Size(55, 23);
			this.buttonData1.TabIndex = 2;
			this.buttonData1.Text = "Data 1";
			this.buttonData1.UseVisualStyleBackColor = true;
			// 
			// buttonData2
			// 
			this.buttonData2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonData2.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.buttonData2.Location = new System.Drawing.Point(74, 48);
			this.buttonData2.Name = "buttonData2";
			this.buttonData2.Size = new System.Drawing.Size(55, 23);
			this.buttonData2.TabIndex = 3;
			this.buttonData2.Text = "Data 2";
			this.buttonData2.UseVisualStyleBackColor = true;
			// 
			// buttonData3
			// 
			this.buttonData3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonData3.DialogResult = System.Windows.Forms.DialogResult.Ignore;
			this.buttonData3.Location = new System.Drawing.Point(135, 48);
			this.buttonData3.Name = "buttonData3";
			this.buttonData3.Size = new System.Drawing.Size(55, 23);
			this.buttonData3.TabIndex = 4;
			this.buttonData3.Text = "Data 3";
			this.buttonData3.UseVisualStyleBackColor = true;
			// 
			// buttonData4
			// 
			this.buttonData4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonData4.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.buttonData4.Location = new System.Drawing.Point(196, 48);
			this.buttonData4.Name = "buttonData4";
			this.buttonData4.Size = new System.Drawing.Size(55, 23);
			this.buttonData4.TabIndex = 5;
			this.buttonData4.Text = "Data 4";
			this.buttonData4.UseVisualStyleBackColor = true;
			// 
			// buttonDontStore
			// 
			this.buttonDontStore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonDontStore.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonDontStore.Location = new System.Drawing.Point(257, 48);
			this.buttonDontStore.Name = "buttonDontStore";
			this.buttonDontStore.Size = new System.Drawing.Size(182, 23);
			this.buttonDontStore.TabIndex = 1;
			this.buttonDontStore.Text = "Do not store data set";
			this.buttonDontStore.UseVisualStyleBackColor = true;
			// 
			// FocusStabilizerDataSelector
			// 
			this.AcceptButton = this.buttonDontStore;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonDontStore;
			this.ClientSize = new System.Drawing.Size(451, 83);
			this.Controls.Add(this.buttonDontStore);
			this.Controls.Add(this.buttonData4);
			this.Controls.Add(this.buttonData3);
			this.Controls.Add(this.buttonData2);
			this.Controls.Add(this.buttonData1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FocusStabilizerDataSelector";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Focus Stabilizer";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Construction
		/// <summary>
		/// Constructor
		/// </summary>
		public FocusStabilizerDataSelector()
		{
			// Only builds the controls; the caller sets the location, because StartPosition is
			// Manual.
			InitializeComponent();
		}
		#endregion
	}
}
