/*
 * A test panel for the focus stabilizer that hides the inherited command-mode control and offers
 * one Store button. SetMTBComponent must be called before the button is used: it keeps the
 * component, titles the panel and binds the lock monitor. The click handler asks a selector dialog
 * for a data set from 1 to 4, stores the stabilizing data in it and shows that number. Any failure
 * is reported in an error box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;

namespace MTBTest
{
	/// <summary>
	/// Test panel for the focus stabilizer: stores the stabilizing data for the current position
	/// in one of four data sets.
	/// </summary>
	public class FocusStabilizerControl : BaseControl
	{
		private IMTBFocusStabilizer m_FocusStabilizer;

		private System.Windows.Forms.Button buttonStore;
		private System.Windows.Forms.Label labelDataSet;
		private System.Windows.Forms.TextBox textBoxDataSet;

		public FocusStabilizerControl(MTBTestForm parent) : base(parent)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Stays null until SetMTBComponent assigns it.
			m_FocusStabilizer = null;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonStore = new System.Windows.Forms.Button();
			this.labelDataSet = new System.Windows.Forms.Label();
			this.textBoxDataSet = new System.Windows.Forms.TextBox();
			this.m_MainGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).BeginInit();
			this.SuspendLayout();
			// 
			// m_MainGroupBox
			// 
			this.m_MainGroupBox.Controls.Add(this.buttonStore);
			this.m_MainGroupBox.Controls.Add(this.labelDataSet);
			this.m_MainGroupBox.Controls.Add(this.textBoxDataSet);
			// 
			// m_CmdSetModeControl
			// 
			this.m_CmdSetModeControl.Visible = false;
			// 
			// buttonStore
			// 
			this.buttonStore.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonStore.Location = new System.Drawing.Point(8, 24);
			this.buttonStore.Name = "buttonStore";
			this.buttonStore.Size = new System.Drawing.Size(75, 23);
			this.buttonStore.TabIndex = 1;
			this.buttonStore.Text = "Store...";
			this.buttonStore.Click += new System.EventHandler(this.buttonStore_Click);
			// 
			// labelDataSet
			// 
			this.labelDataSet.Location = new System.Drawing.Point(104, 24);
			this.labelDataSet.Name = "labelDataSet";
			this.labelDataSet.Size = new System.Drawing.Size(120, 23);
			this.labelDataSet.TabIndex = 2;
			this.labelDataSet.Text = "Data set last stored";
			this.labelDataSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxDataSet
			// 
			this.textBoxDataSet.Location = new System.Drawing.Point(232, 25);
			this.textBoxDataSet.Name = "textBoxDataSet";
			this.textBoxDataSet.ReadOnly = true;
			this.textBoxDataSet.Size = new System.Drawing.Size(40, 20);
			this.textBoxDataSet.TabIndex = 3;
			// 
			// FocusStabilizerControl
			// 
			this.Name = "FocusStabilizerControl";
			this.m_MainGroupBox.ResumeLayout(false);
			this.m_MainGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public override void SetMTBComponent(IMTBComponent comp, Image captionImage)
		{
			base.SetMTBComponent(comp, captionImage);
			// The cast throws if comp is not a focus stabilizer.
			m_FocusStabilizer = (IMTBFocusStabilizer)comp;
			Text = m_FocusStabilizer.Name;
			m_MonitorLockControl.SetComponent(m_FocusStabilizer, m_Parent.ID, false, m_FocusStabilizer.Motorization);
		}

		#region Event Handler

		/// <summary>
		/// Each button of the selector stands for one data set: OK 1, Retry 2, Ignore 3, Yes 4.
		/// Cancel stores nothing.
		/// </summary>
		private void buttonStore_Click(object sender, System.EventArgs e)
		{
			FocusStabilizerDataSelector selector = new FocusStabilizerDataSelector();
			selector.Location = Cursor.Position;
			int dataSet = 0;
			switch (selector.ShowDialog(this))
			{
				case DialogResult.OK:
					dataSet = 1;
					break;
				case DialogResult.Retry:
					dataSet = 2;
					break;
				case DialogResult.Ignore:
					dataSet = 3;
					break;
				case DialogResult.Yes:
					dataSet = 4;
					break;
			}
			selector.Dispose();
			// Zero means Cancel or any other dialog result, such as closing the selector. Nothing
			// is stored then, and the text box keeps the last stored set.
			if (dataSet == 0)
				return;

			try
			{
				m_FocusStabilizer.StoreStabilizingData(dataSet);
				textBoxDataSet.Text = dataSet.ToString();
			}
			catch (Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}

		#endregion
	}
}
