/*
 * Shows a small prompt with one text box and OK and Cancel buttons, preloaded with a value and an
 * optional caption. Value changes only when OK is clicked, so a cancelled dialog still returns the
 * value it was given.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MTBTest
{
	/// <summary>
	/// Summary description for ValueInputDialog.
	/// </summary>
	public class ValueInputDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxValue;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private string m_Value;

		private System.ComponentModel.Container components = null;

		public ValueInputDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The constructors chain, each adding one setting to the previous one: value, then
		/// caption, then buttons.
		/// </summary>
		public ValueInputDialog( string theValue )
			: this()
		{
			m_Value = theValue;
			textBoxValue.Text = m_Value;
		}

		public ValueInputDialog( string theValue, string caption )
			: this( theValue )
		{
			this.Text = caption;
		}

		public ValueInputDialog( string theValue, string caption, MessageBoxButtons buttons )
			: this( theValue, caption )
		{
			// For OK-only, the hidden Cancel button's 48-pixel width is removed from the form. The
			// OK button, anchored top and right, moves left with the edge.
			if ( buttons == MessageBoxButtons.OK )
			{
				buttonCancel.Visible = false;
				this.Size = new Size( this.Width - buttonCancel.Width, this.Height);
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxValue = new System.Windows.Forms.TextBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxValue
			// 
			this.textBoxValue.Location = new System.Drawing.Point( 8, 8 );
			this.textBoxValue.Name = "textBoxValue";
			this.textBoxValue.Size = new System.Drawing.Size( 104, 20 );
			this.textBoxValue.TabIndex = 0;
			this.textBoxValue.Text = "";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point( 120, 8 );
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size( 48, 23 );
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point( 176, 8 );
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size( 48, 23 );
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// ValueInputDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size( 232, 37 );
			this.ControlBox = false;
			this.Controls.Add( this.buttonCancel );
			this.Controls.Add( this.textBoxValue );
			this.Controls.Add( this.buttonOK );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ValueInputDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Add/Edit value";
			this.ResumeLayout( false );
		}
		#endregion

		public string Value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}

		/// <summary>
		/// Copies the edited text into Value; the button's DialogResult of OK then closes the form.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			m_Value = textBoxValue.Text;
		}
	}
}
