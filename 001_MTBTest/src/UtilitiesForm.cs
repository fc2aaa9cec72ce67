/*
 * A fixed dialog that fills two list boxes in its constructor, objectives first, then reflectors.
 * Each goes through ListElements, which writes one line per changer position with the text
 * ChangerControl.ElementText gives for the element. The util argument is not used.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;

namespace MTBTest
{
	/// <summary>
	/// Lists the objectives and reflectors of the microscope by position. Either changer may be
	/// missing; its list then says so. The utility object is taken but needed for nothing here.
	/// </summary>
	public class UtilitiesForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBoxObjectives;
		private System.Windows.Forms.ListBox listBoxObjectives;
		private System.Windows.Forms.GroupBox groupBoxReflectors;
		private System.Windows.Forms.ListBox listBoxReflectors;
		private System.Windows.Forms.Button buttonClose;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Construction

		public UtilitiesForm(IMTBUtil util, IMTBReflectorChanger reflectorChanger, IMTBObjectiveChanger objectiveChanger)
		{
			InitializeComponent();
			ListElements(listBoxObjectives, objectiveChanger);
			ListElements(listBoxReflectors, reflectorChanger);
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
			this.groupBoxObjectives = new System.Windows.Forms.GroupBox();
			this.listBoxObjectives = new System.Windows.Forms.ListBox();
			this.groupBoxReflectors = new System.Windows.Forms.GroupBox();
			this.listBoxReflectors = new System.Windows.Forms.ListBox();
			this.buttonClose = new System.Windows.Forms.Button();
			this.groupBoxObjectives.SuspendLayout();
			this.groupBoxReflectors.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxObjectives
			// 
			this.groupBoxObjectives.Controls.Add(this.listBoxObjectives);
			this.groupBoxObjectives.Location = new System.Drawing.Point(8, 8);
			this.groupBoxObjectives.Name = "groupBoxObjectives";
			this.groupBoxObjectives.Size = new System.Drawing.Size(576, 144);
			this.groupBoxObjectives.TabIndex = 0;
			this.groupBoxObjectives.TabStop = false;
			this.groupBoxObjectives.Text = "Objectives";
			// 
			// listBoxObjectives
			// 
			this.listBoxObjectives.HorizontalScrollbar = true;
			this.listBoxObjectives.Location = new System.Drawing.Point(8, 16);
			this.listBoxObjectives.Name = "listBoxObjectives";
			this.listBoxObjectives.Size = new System.Drawing.Size(560, 121);
			this.listBoxObjectives.TabIndex = 0;
			// 
			// groupBoxReflectors
			// 
			this.groupBoxReflectors.Controls.Add(this.listBoxReflectors);
			this.groupBoxReflectors.Location = new System.Drawing.Point(8, 160);
			this.groupBoxReflectors.Name = "groupBoxReflectors";
			this.groupBoxReflectors.Size = new System.Drawing.Size(576, 144);
			this.groupBoxReflectors.TabIndex = 1;
			this.groupBoxReflectors.TabStop = false;
			this.groupBoxReflectors.Text = "Reflectors";
			// 
			// listBoxReflectors
			// 
			this.listBoxReflectors.HorizontalScrollbar = true;
			this.listBoxReflectors.Location = new System.Drawing.Point(8, 16);
			this.listBoxReflectors.Name = "listBoxReflectors";
			this.listBoxReflectors.Size = new System.Drawing.Size(560, 121);
			this.listBoxReflectors.TabIndex = 0;
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.Location = new System.Drawing.Point(509, 312);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 2;
			this.buttonClose.Text = "Close";
			// 
			// UtilitiesForm
			// 
			this.AcceptButton = this.buttonClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(592, 343);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.groupBoxReflectors);
			this.Controls.Add(this.groupBoxObjectives);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UtilitiesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Utilities";
			this.groupBoxObjectives.ResumeLayout(false);
			this.groupBoxReflectors.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// One line per position, with the element as the changer panel shows it.
		/// </summary>
		private void ListElements(ListBox list, IMTBChanger changer)
		{
			// A null changer gives a single "not available" line instead of positions.
			if (changer == null)
			{
				list.Items.Add("not available");
				return;
			}
			int count = changer.GetElementCount();
			for (int i = 0; i < count; i++)
			{
				// Positions are shown from 1 while GetElement takes a zero-based index, so index 0
				// is listed as "1: " followed by the element text.
				list.Items.Add((i + 1) + ": " + ChangerControl.ElementText(changer.GetElement(i)));
			}
		}
	}
}
