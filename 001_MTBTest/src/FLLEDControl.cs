/*
 * Builds a test panel for one fluorescence LED on top of the shared lamp panel. It shows the LED's
 * name, wavelength and excitation filter, and lets the user read and set its trigger channel and
 * pulse duration. SetMTBComponent must run before any button is used: it binds the device, fills
 * the controls from it, and advises the event sink. Device notifications for trigger channel and
 * pulse duration then update the same controls the Get buttons fill, and DisposeMTB removes that
 * subscription.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;

namespace MTBTest
{
	/// <summary>
	/// FLL LED Test Control.
	/// </summary>
	public class FLLEDControl : MTBTest.LampControl
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Device interface cast from the component passed to SetMTBComponent; it stays null until
		/// then, and DisposeMTB uses that to skip unadvising.
		/// </summary>
		private IMTBFluorescenceLED m_FLLED;
		/// <summary>
		/// Event sink created once in the constructor; it stays null if creation threw, and the
		/// panel then runs without device events.
		/// </summary>
		private MTBFluorescenceLEDEventSink m_FLLEDEvents;
		private string m_Name;
		private short m_Wavelength;
		private System.Windows.Forms.Label labelExcFilterValue;
		private System.Windows.Forms.Label labelExcFilter;
		private System.Windows.Forms.Label labelTriggerChannel;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.Button buttonGetTriggerChannel;
		private System.Windows.Forms.Label labelPulseDuration;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.RadioButton radioButton8;
		private System.Windows.Forms.RadioButton radioButton7;
		private System.Windows.Forms.RadioButton radioButton6;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton5;
		private System.Windows.Forms.TextBox textBoxCurrentDuration;
		private System.Windows.Forms.Button buttonGetDuration;
		private System.Windows.Forms.Button buttonSetDuration;
		private System.Windows.Forms.TextBox textBoxDesiredDuration;
		private System.Windows.Forms.Label labelµs;
		private System.Windows.Forms.RadioButton radioButton0;

		/// <summary>
		/// Parameterless form used by the designer; it passes no parent and creates no sink.
		/// </summary>
		public FLLEDControl()
			: base( null )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public FLLEDControl( MTBTestForm parent )
			: base( parent )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			m_FLLED = null;

			// A failure here is shown to the user and leaves m_FLLEDEvents null instead of
			// aborting construction.
			try 
			{
				m_FLLEDEvents = new MTBFluorescenceLEDEventSink();
			}
			catch( Exception ex )
			{
				ErrorMessageBox.Show( ex );
			}
		}

		/// <summary>
		/// Removes both handlers and unadvises the sink from the device. It returns early when the
		/// sink was never created or no device was bound, because SetMTBComponent then never
		/// advised.
		/// </summary>
		public override void DisposeMTB()
		{
			// call inherited function
			base.DisposeMTB();

			if ( m_FLLEDEvents == null )
				return;

			if ( m_FLLED == null )
				return;

			// unadvise and dispose the event sink
			m_FLLEDEvents.MTBTriggerChannelChangedEvent	-= new MTBFluorescenceLEDTriggerChannelChangedHandler( this.OnMTBTriggerChannelChangedEvent );
			m_FLLEDEvents.MTBPulseDurationChangedEvent	-= new MTBFluorescenceLEDPulseDurationChangedHandler( this.OnMTBPulseDurationChangedEvent );
			m_FLLEDEvents.Unadvise( m_FLLED );
		}

		public override void SetMTBComponent( IMTBComponent flled, Image captionImage )
		{
			// pass on to inherited function
			base.SetMTBComponent( flled, captionImage );

			// The cast throws InvalidCastException if the component is not a fluorescence LED.
			m_FLLED = ( IMTBFluorescenceLED )flled;
			m_Name = m_FLLED.Name;

			m_Wavelength = m_FLLED.Wavelength;
			Text = string.Format( "{0} ({1}nm)", m_Name, m_Wavelength.ToString() );

			string excFilterName;
			short lowerWavelength, upperWavelength;
			m_FLLED.GetExcitationFilter( out excFilterName, out lowerWavelength, out upperWavelength );
			// For example, filter name F1 with limits 450 and 490 is shown as "F1
			// (450nm...490nm)".
			labelExcFilterValue.Text = string.Format( "{0} ({1}nm...{2}nm)", excFilterName, lowerWavelength, upperWavelength );

			SelectTrigChanRadioButton( m_FLLED.GetTriggerChannel() );

			textBoxCurrentDuration.Text = m_FLLED.GetPulseDuration().ToString();

			// A sink that could not be created leaves the panel without events.
			if (m_FLLEDEvents == null)
				return;
			// setup event sink
			m_FLLEDEvents.ClientID = m_Parent.ID;
			// The client ID is set before Advise, and the handlers are attached after it, the
			// reverse of the order in which DisposeMTB detaches and unadvises.
			m_FLLEDEvents.Advise( m_FLLED );

			// wire up event handlers
			m_FLLEDEvents.MTBTriggerChannelChangedEvent	+= new MTBFluorescenceLEDTriggerChannelChangedHandler( this.OnMTBTriggerChannelChangedEvent );
			m_FLLEDEvents.MTBPulseDurationChangedEvent += new MTBFluorescenceLEDPulseDurationChangedHandler( this.OnMTBPulseDurationChangedEvent );

		}

		/// <summary>
		/// Device callback for a new pulse duration; it logs the value through MonitorEvent and
		/// overwrites the read-only current-duration box.
		/// </summary>
		private void OnMTBPulseDurationChangedEvent( UInt32 duration )
		{
			// log event
			MonitorEvent( "PulseDurationChanged", new object[] { duration } );

			// update GUI
			textBoxCurrentDuration.Text = duration.ToString();
		}

		/// <summary>
		/// Device callback for a new trigger channel; the byte is widened to int for
		/// SelectTrigChanRadioButton.
		/// </summary>
		private void OnMTBTriggerChannelChangedEvent( Byte triggerChannelNumber)
		{
			// log event
			MonitorEvent( "TriggerChannelChanged", new object[] { triggerChannelNumber } );

			// update GUI
			SelectTrigChanRadioButton( triggerChannelNumber );
		}

		/// <summary>
		/// Checks the radio button for channel 0 to 8, where 0 is the "Off" button. Because all
		/// nine share m_MainGroupBox, checking one unchecks the others. Any other value leaves the
		/// current selection unchanged.
		/// </summary>
		private void SelectTrigChanRadioButton( int trigChan )
		{
			switch (trigChan)
			{
				case 0: radioButton0.Checked = true; break;
				case 1: radioButton1.Checked = true; break;
				case 2: radioButton2.Checked = true; break;
				case 3: radioButton3.Checked = true; break;
				case 4: radioButton4.Checked = true; break;
				case 5: radioButton5.Checked = true; break;
				case 6: radioButton6.Checked = true; break;
				case 7: radioButton7.Checked = true; break;
				case 8: radioButton8.Checked = true; break;
			}
		}

		private void buttonGetTriggerChannel_Click(object sender, System.EventArgs e)
		{
			SelectTrigChanRadioButton( m_FLLED.GetTriggerChannel() );
		}

		/// <summary>
		/// Shared Click handler of all nine trigger buttons. The channel comes from the button's
		/// Tag string, so "3" gives SetTriggerChannel(3) and "0" selects Off. Parse or device
		/// errors are shown in a message box.
		/// </summary>
		private void radioButtonTrigChan_Click(object sender, System.EventArgs e)
		{
			try
			{
				int trigChan = int.Parse( (string)((RadioButton)sender).Tag );
				m_FLLED.SetTriggerChannel( (byte)trigChan );
			}
			catch( Exception ex )
			{
				ErrorMessageBox.Show( ex );
			}		
		}

		private void buttonGetDuration_Click(object sender, System.EventArgs e)
		{
			textBoxCurrentDuration.Text = m_FLLED.GetPulseDuration().ToString();
		}

		/// <summary>
		/// Parses the desired text as an unsigned integer in µs. Empty, negative or too-large text
		/// throws, and the error is shown instead of a value being sent.
		/// </summary>
		private void buttonSetDuration_Click(object sender, System.EventArgs e)
		{
			try
			{
				// In locked command mode the parent's ID is passed with the value; otherwise the
				// plain overload is used.
				if ( m_CmdSetModeControl.LockedChecked )
				{
					m_FLLED.SetPulseDuration( m_Parent.ID, uint.Parse( textBoxDesiredDuration.Text ) );
				}
				else
				{
					m_FLLED.SetPulseDuration( uint.Parse( textBoxDesiredDuration.Text ) );
				}
			}
			catch( Exception ex )
			{
				ErrorMessageBox.Show( ex );
			}
		}

		/// <summary>
		/// Disposes the designer components before the base class disposes itself.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}

			// call inherited Dispose
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelExcFilterValue = new System.Windows.Forms.Label();
			this.labelExcFilter = new System.Windows.Forms.Label();
			this.labelTriggerChannel = new System.Windows.Forms.Label();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.radioButton5 = new System.Windows.Forms.RadioButton();
			this.radioButton6 = new System.Windows.Forms.RadioButton();
			this.radioButton7 = new System.Windows.Forms.RadioButton();
			this.radioButton8 = new System.Windows.Forms.RadioButton();
			this.labelPulseDuration = new System.Windows.Forms.Label();
			this.buttonGetTriggerChannel = new System.Windows.Forms.Button();
			this.textBoxCurrentDuration = new System.Windows.Forms.TextBox();
			this.buttonGetDuration = new System.Windows.Forms.Button();
			this.buttonSetDuration = new System.Windows.Forms.Button();
			this.textBoxDesiredDuration = new System.Windows.Forms.TextBox();
			this.labelµs = new System.Windows.Forms.Label();
			this.radioButton0 = new System.Windows.Forms.RadioButton();
			this.m_MainGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).BeginInit();
			this.SuspendLayout();
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point( 112, 178 );
			// 
			// labelStatus
			// 
			this.labelStatus.Location = new System.Drawing.Point( 8, 178 );
			// 
			// m_MainGroupBox
			// 
			this.m_MainGroupBox.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
				| System.Windows.Forms.AnchorStyles.Left ) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.m_MainGroupBox.Controls.Add( this.textBoxCurrentDuration );
			this.m_MainGroupBox.Controls.Add( this.buttonGetDuration );
			this.m_MainGroupBox.Controls.Add( this.buttonSetDuration );
			this.m_MainGroupBox.Controls.Add( this.textBoxDesiredDuration );
			this.m_MainGroupBox.Controls.Add( this.labelExcFilterValue );
			this.m_MainGroupBox.Controls.Add( this.labelExcFilter );
			this.m_MainGroupBox.Controls.Add( this.labelµs );
			this.m_MainGroupBox.Controls.Add( this.buttonGetTriggerChannel );
			this.m_MainGroupBox.Controls.Add( this.labelTriggerChannel );
			this.m_MainGroupBox.Controls.Add( this.radioButton1 );
			this.m_MainGroupBox.Controls.Add( this.labelPulseDuration );
			this.m_MainGroupBox.Controls.Add( this.radioButton3 );
			this.m_MainGroupBox.Controls.Add( this.radioButton4 );
			this.m_MainGroupBox.Controls.Add( this.radioButton0 );
			this.m_MainGroupBox.Controls.Add( this.radioButton8 );
			this.m_MainGroupBox.Controls.Add( this.radioButton7 );
			this.m_MainGroupBox.Controls.Add( this.radioButton6 );
			this.m_MainGroupBox.Controls.Add( this.radioButton2 );
			this.m_MainGroupBox.Controls.Add( this.radioButton5 );
			this.m_MainGroupBox.Size = new System.Drawing.Size( 868, 210 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.radioButton5, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.radioButton2, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.radioButton6, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.radioButton7, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.radioButton8, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.radioButton0, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.radioButton4, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.radioButton3, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.labelPulseDuration, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.radioButton1, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.labelTriggerChannel, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.floatTrackBar, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.buttonGetTriggerChannel, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.labelµs, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.labelExcFilter, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.labelExcFilterValue, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.m_CaptionPicture, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.labelStatus, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.statusBar, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.m_MonitorLockControl, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.m_CmdSetModeControl, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.m_StressControl, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.m_CheckBoxEnableEventLogging, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.textBoxDesiredDuration, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.buttonSetDuration, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.buttonGetDuration, 0 );
			this.m_MainGroupBox.Controls.SetChildIndex( this.textBoxCurrentDuration, 0 );
			// 
			// labelExcFilterValue
			// 
			this.labelExcFilterValue.AutoSize = true;
			this.labelExcFilterValue.Location = new System.Drawing.Point( 109, 80 );
			this.labelExcFilterValue.Name = "labelExcFilterValue";
			this.labelExcFilterValue.Size = new System.Drawing.Size( 114, 13 );
			this.labelExcFilterValue.TabIndex = 95;
			this.labelExcFilterValue.Text = "Filter123 (0nm..999nm)";
			// 
			// labelExcFilter
			// 
			this.labelExcFilter.AutoSize = true;
			this.labelExcFilter.Location = new System.Drawing.Point( 8, 80 );
			this.labelExcFilter.Name = "labelExcFilter";
			this.labelExcFilter.Size = new System.Drawing.Size( 78, 13 );
			this.labelExcFilter.TabIndex = 95;
			this.labelExcFilter.Text = "Excitation Filter";
			// 
			// labelTriggerChannel
			// 
			this.labelTriggerChannel.AutoSize = true;
			this.labelTriggerChannel.Location = new System.Drawing.Point( 8, 112 );
			this.labelTriggerChannel.Name = "labelTriggerChannel";
			this.labelTriggerChannel.Size = new System.Drawing.Size( 82, 13 );
			this.labelTriggerChannel.TabIndex = 95;
			this.labelTriggerChannel.Text = "Trigger Channel";
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Location = new System.Drawing.Point( 112, 110 );
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size( 31, 17 );
			this.radioButton1.TabIndex = 98;
			this.radioButton1.TabStop = true;
			this.radioButton1.Tag = "1";
			this.radioButton1.Text = "1";
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.Click += new System.EventHandler( this.radioButtonTrigChan_Click );
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point( 148, 110 );
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size( 31, 17 );
			this.radioButton2.TabIndex = 98;
			this.radioButton2.TabStop = true;
			this.radioButton2.Tag = "2";
			this.radioButton2.Text = "2";
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.Click += new System.EventHandler( this.radioButtonTrigChan_Click );
			// 
			// radioButton3
			// 
			this.radioButton3.AutoSize = true;
			this.radioButton3.Location = new System.Drawing.Point( 184, 110 );
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size( 31, 17 );
			this.radioButton3.TabIndex = 98;
			this.radioButton3.TabStop = true;
			this.radioButton3.Tag = "3";
			this.radioButton3.Text = "3";
			this.radioButton3.UseVisualStyleBackColor = true;
			this.radioButton3.Click += new System.EventHandler( this.radioButtonTrigChan_Click );
			// 
			// radioButton4
			// 
			this.radioButton4.AutoSize = true;
			this.radioButton4.Location = new System.Drawing.Point( 220, 110 );
			this.radioButton4.Name = "radioButton4";
			this.radioButton4.Size = new System.Drawing.Size( 31, 17 );
			this.radioButton4.TabIndex = 98;
			this.radioButton4.TabStop = true;
			this.radioButton4.Tag = "4";
			this.radioButton4.Text = "4";
			this.radioButton4.UseVisualStyleBackColor = true;
			this.radioButton4.Click += new System.EventHandler( this.radioButtonTrigChan_Click );
			// 
			// radioButton5
			// 
			this.radioButton5.AutoSize = true;
			this.radioButton5.Location = new System.Drawing.Point( 256, 110 );
			this.radioButton5.Name = "radioButton5";
			this.radioButton5.Size = new System.Drawing.Size( 31, 17 );
			this.radioButton5.TabIndex = 98;
			this.radioButton5.TabStop = true;
			this.radioButton5.Tag = "5";
			this.radioButton5.Text = "5";
			this.radioButton5.UseVisualStyleBackColor = true;
			this.radioButton5.Click += new System.EventHandler( this.radioButtonTrigChan_Click );
			// 
			// radioButton6
			// 
			this.radioButton6.AutoSize = true;
			this.radioButton6.Location = new System.Drawing.Point( 292, 110 );
			this.radioButton6.Name = "radioButton6";
			this.radioButton6.Size = new System.Drawing.Size( 31, 17 );
			this.radioButton6.TabIndex = 98;
			this.radioButton6.TabStop = true;
			this.radioButton6.Tag = "6";
			this.radioButton6.Text = "6";
			this.radioButton6.UseVisualStyleBackColor = true;
			this.radioButton6.Click += new System.EventHandler( this.radioButtonTrigChan_Click );
			// 
			// radioButton7
			// 
			this.radioButton7.AutoSize = true;
			this.radioButton7.Location = new System.Drawing.Point( 328, 110 );
			this.radioButton7.Name = "radioButton7";
			this.radioButton7.Size = new System.Drawing.Size( 31, 17 );
			this.radioButton7.TabIndex = 98;
			this.radioButton7.TabStop = true;
			this.radioButton7.Tag = "7";
			this.radioButton7.Text = "7";
			this.radioButton7.UseVisualStyleBackColor = true;
			this.radioButton7.Click += new System.EventHandler( this.radioButtonTrigChan_Click );
			// 
			// radioButton8
			// 
			this.radioButton8.AutoSize = true;
			this.radioButton8.Location = new System.Drawing.Point( 364, 110 );
			this.radioButton8.Name = "radioButton8";
			this.radioButton8.Size = new System.Drawing.Size( 31, 17 );
			this.radioButton8.TabIndex = 98;
			this.radioButton8.TabStop = true;
			this.radioButton8.Tag = "8";
			this.radioButton8.Text = "8";
			this.radioButton8.UseVisualStyleBackColor = true;
			this.radioButton8.Click += new System.EventHandler( this.radioButtonTrigChan_Click );
			// 
			// labelPulseDuration
			// 
			this.labelPulseDuration.AutoSize = true;
			this.labelPulseDuration.Location = new System.Drawing.Point( 8, 144 );
			this.labelPulseDuration.Name = "labelPulseDuration";
			this.labelPulseDuration.Size = new System.Drawing.Size( 76, 13 );
			this.labelPulseDuration.TabIndex = 95;
			this.labelPulseDuration.Text = "Pulse Duration";
			// 
			// buttonGetTriggerChannel
			// 
			this.buttonGetTriggerChannel.Location = new System.Drawing.Point( 451, 107 );
			this.buttonGetTriggerChannel.Name = "buttonGetTriggerChannel";
			this.buttonGetTriggerChannel.Size = new System.Drawing.Size( 34, 23 );
			this.buttonGetTriggerChannel.TabIndex = 97;
			this.buttonGetTriggerChannel.Text = "Get";
			this.buttonGetTriggerChannel.UseVisualStyleBackColor = true;
			this.buttonGetTriggerChannel.Click += new System.EventHandler( this.buttonGetTriggerChannel_Click );
			// 
			// textBoxCurrentDuration
			// 
			this.textBoxCurrentDuration.Location = new System.Drawing.Point( 112, 141 );
			this.textBoxCurrentDuration.Name = "textBoxCurrentDuration";
			this.textBoxCurrentDuration.ReadOnly = true;
			this.textBoxCurrentDuration.Size = new System.Drawing.Size( 100, 20 );
			this.textBoxCurrentDuration.TabIndex = 99;
			// 
			// buttonGetDuration
			// 
			this.buttonGetDuration.Location = new System.Drawing.Point( 219, 139 );
			this.buttonGetDuration.Name = "buttonGetDuration";
			this.buttonGetDuration.Size = new System.Drawing.Size( 32, 23 );
			this.buttonGetDuration.TabIndex = 100;
			this.buttonGetDuration.Text = "Get";
			this.buttonGetDuration.Click += new System.EventHandler( this.buttonGetDuration_Click );
			// 
			// buttonSetDuration
			// 
			this.buttonSetDuration.Location = new System.Drawing.Point( 257, 139 );
			this.buttonSetDuration.Name = "buttonSetDuration";
			this.buttonSetDuration.Size = new System.Drawing.Size( 32, 23 );
			this.buttonSetDuration.TabIndex = 101;
			this.buttonSetDuration.Text = "Set";
			this.buttonSetDuration.Click += new System.EventHandler( this.buttonSetDuration_Click );
			// 
			// textBoxDesiredDuration
			// 
			this.textBoxDesiredDuration.Location = new System.Drawing.Point( 297, 141 );
			this.textBoxDesiredDuration.Name = "textBoxDesiredDuration";
			this.textBoxDesiredDuration.Size = new System.Drawing.Size( 100, 20 );
			this.textBoxDesiredDuration.TabIndex = 102;
			this.textBoxDesiredDuration.Text = "1";
			// 
			// labelµs
			// 
			this.labelµs.AutoSize = true;
			this.labelµs.Location = new System.Drawing.Point( 403, 144 );
			this.labelµs.Name = "labelµs";
			this.labelµs.Size = new System.Drawing.Size( 18, 13 );
			this.labelµs.TabIndex = 95;
			this.labelµs.Text = "µs";
			// 
			// radioButton0
			// 
			this.radioButton0.AutoSize = true;
			this.radioButton0.Location = new System.Drawing.Point( 401, 110 );
			this.radioButton0.Name = "radioButton0";
			this.radioButton0.Size = new System.Drawing.Size( 39, 17 );
			this.radioButton0.TabIndex = 98;
			this.radioButton0.TabStop = true;
			this.radioButton0.Tag = "0";
			this.radioButton0.Text = "Off";
			this.radioButton0.UseVisualStyleBackColor = true;
			this.radioButton0.Click += new System.EventHandler( this.radioButtonTrigChan_Click );
			// 
			// FLLEDControl
			// 
			this.Name = "FLLEDControl";
			this.Size = new System.Drawing.Size( 872, 219 );
			this.m_MainGroupBox.ResumeLayout( false );
			this.m_MainGroupBox.PerformLayout();
			( ( System.ComponentModel.ISupportInitialize )( this.m_CaptionPicture ) ).EndInit();
			this.ResumeLayout( false );

		}
		#endregion
	}
}
