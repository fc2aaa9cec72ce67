/*
 * Shows one changer component from the ZENLELIO.MTB.Api in a panel and drives it: the element
 * drop-down lists its elements, the text boxes show and take positions, and buttons read, set or
 * expose. SetMTBComponent must run before anything else; it stores the changer, fills the list,
 * enables controls by motorization and shutter support, and subscribes the event sinks, which
 * DisposeMTB later unsubscribes. Hardware events update m_CurrentPosition, the text boxes and the
 * status bar, and a 500 ms one-shot timer returns the Settled icon to its ready state. StressFunc
 * sends random moves until its thread is aborted or a call fails.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using ZENLELIO.MTB.Api;

namespace MTBTest
{
	public class ChangerControl : BaseControl
	{
		/// <summary>
		/// Values are indices into statusBar.Panels and match the AddRange order, so Settled is
		/// panel 0 and OilStop is panel 1.
		/// </summary>
		protected enum StatusBarEnum
		{
			Settled,
			OilStop
		};

		/// <summary>
		/// Null until SetMTBComponent runs; the event handlers and buttons read it without a null
		/// check.
		/// </summary>
		private IMTBChanger					m_Changer;
		/// <summary>
		/// Both sinks are created in the constructor; if creation throws, they stay null and the
		/// panel gets no events.
		/// </summary>
		private MTBChangerEventSink			m_ChangerEvents;
		private MTBObjectiveChangerEventSink m_ObjectiveChangerEvents;

		private System.ComponentModel.Container components = null;

		protected System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.Label labelElements;

		private System.Windows.Forms.Button buttonGetPosition;
		private System.Windows.Forms.Button buttonSetPosition;
		private System.Windows.Forms.Button buttonExpose;
		private System.Windows.Forms.ComboBox comboBoxElements;
		protected System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.Label labelActions;
		private System.Windows.Forms.Label labelPosition;
		private System.Windows.Forms.Label labelExpose;
		private System.Windows.Forms.Label labelRange;
		private System.Windows.Forms.TextBox textBoxCurrentPos;
		private System.Windows.Forms.TextBox textBoxDesiredPos;
		private System.Windows.Forms.TextBox textBoxExpose;
		private System.Windows.Forms.StatusBarPanel statusBarPanelSettled;
		private System.Windows.Forms.StatusBarPanel statusBarPanelOilStop;
		/// <summary>
		/// Last known 1-based position; the matching drop-down index is this value minus one.
		/// </summary>
		private short							m_CurrentPosition;
		/// <summary>
		/// Null when no settle indication is pending; created by the first settled event and
		/// cleared by OnSettledTimer.
		/// </summary>
		private System.Timers.Timer				m_SettledTimer;

		/// <summary>
		/// Designer constructor: no parent and no event sinks.
		/// </summary>
		public ChangerControl() : base(null)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public ChangerControl(MTBTestForm parent) : base(parent)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_Changer = null;
			try
			{
				m_ChangerEvents = new MTBChangerEventSink();
				m_ObjectiveChangerEvents = new MTBObjectiveChangerEventSink();
			}
			catch (Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangerControl));
			this.buttonExpose = new System.Windows.Forms.Button();
			this.textBoxCurrentPos = new System.Windows.Forms.TextBox();
			this.buttonGetPosition = new System.Windows.Forms.Button();
			this.buttonSetPosition = new System.Windows.Forms.Button();
			this.textBoxDesiredPos = new System.Windows.Forms.TextBox();
			this.labelElements = new System.Windows.Forms.Label();
			this.comboBoxElements = new System.Windows.Forms.ComboBox();
			this.labelPosition = new System.Windows.Forms.Label();
			this.labelRange = new System.Windows.Forms.Label();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanelSettled = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanelOilStop = new System.Windows.Forms.StatusBarPanel();
			this.labelStatus = new System.Windows.Forms.Label();
			this.labelActions = new System.Windows.Forms.Label();
			this.textBoxExpose = new System.Windows.Forms.TextBox();
			this.labelExpose = new System.Windows.Forms.Label();
			this.m_MainGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSettled)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelOilStop)).BeginInit();
			this.SuspendLayout();
			// 
			// m_MainGroupBox
			// 
			this.m_MainGroupBox.Controls.Add(this.textBoxCurrentPos);
			this.m_MainGroupBox.Controls.Add(this.buttonGetPosition);
			this.m_MainGroupBox.Controls.Add(this.buttonSetPosition);
			this.m_MainGroupBox.Controls.Add(this.textBoxDesiredPos);
			this.m_MainGroupBox.Controls.Add(this.labelElements);
			this.m_MainGroupBox.Controls.Add(this.comboBoxElements);
			this.m_MainGroupBox.Controls.Add(this.buttonExpose);
			this.m_MainGroupBox.Controls.Add(this.labelPosition);
			this.m_MainGroupBox.Controls.Add(this.labelRange);
			this.m_MainGroupBox.Controls.Add(this.statusBar);
			this.m_MainGroupBox.Controls.Add(this.labelStatus);
			this.m_MainGroupBox.Controls.Add(this.labelActions);
			this.m_MainGroupBox.Controls.Add(this.textBoxExpose);
			this.m_MainGroupBox.Controls.Add(this.labelExpose);
			this.m_MainGroupBox.Size = new System.Drawing.Size(868, 144);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelExpose, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxExpose, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelActions, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelStatus, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.statusBar, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelRange, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelPosition, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.buttonExpose, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.comboBoxElements, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.labelElements, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxDesiredPos, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.buttonSetPosition, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.buttonGetPosition, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.textBoxCurrentPos, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_MonitorLockControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CmdSetModeControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_StressControl, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CheckBoxEnableEventLogging, 0);
			this.m_MainGroupBox.Controls.SetChildIndex(this.m_CaptionPicture, 0);
			// 
			// m_MonitorLockControl
			// 
			this.m_MonitorLockControl.TabIndex = 6;
			// 
			// m_StressControl
			// 
			this.m_StressControl.Enabled = false;
			this.m_StressControl.Location = new System.Drawing.Point(512, 88);
			this.m_StressControl.TabIndex = 74;
			// 
			// m_CmdSetModeControl
			// 
			this.m_CmdSetModeControl.Location = new System.Drawing.Point(520, 40);
			this.m_CmdSetModeControl.TabIndex = 17;
			// 
			// buttonExpose
			// 
			this.buttonExpose.Enabled = false;
			this.buttonExpose.Location = new System.Drawing.Point(112, 79);
			this.buttonExpose.Name = "buttonExpose";
			this.buttonExpose.Size = new System.Drawing.Size(64, 23);
			this.buttonExpose.TabIndex = 73;
			this.buttonExpose.Text = "Expose";
			this.buttonExpose.Click += new System.EventHandler(this.buttonExpose_Click);
			// 
			// textBoxCurrentPos
			// 
			this.textBoxCurrentPos.Location = new System.Drawing.Point(112, 48);
			this.textBoxCurrentPos.Name = "textBoxCurrentPos";
			this.textBoxCurrentPos.ReadOnly = true;
			this.textBoxCurrentPos.Size = new System.Drawing.Size(56, 20);
			this.textBoxCurrentPos.TabIndex = 1;
			// 
			// buttonGetPosition
			// 
			this.buttonGetPosition.Enabled = false;
			this.buttonGetPosition.Location = new System.Drawing.Point(176, 48);
			this.buttonGetPosition.Name = "buttonGetPosition";
			this.buttonGetPosition.Size = new System.Drawing.Size(32, 23);
			this.buttonGetPosition.TabIndex = 2;
			this.buttonGetPosition.Text = "Get";
			this.buttonGetPosition.Click += new System.EventHandler(this.buttonGetPosition_Click);
			// 
			// buttonSetPosition
			// 
			this.buttonSetPosition.Enabled = false;
			this.buttonSetPosition.Location = new System.Drawing.Point(216, 48);
			this.buttonSetPosition.Name = "buttonSetPosition";
			this.buttonSetPosition.Size = new System.Drawing.Size(32, 23);
			this.buttonSetPosition.TabIndex = 3;
			this.buttonSetPosition.Text = "Set";
			this.buttonSetPosition.Click += new System.EventHandler(this.buttonSetPosition_Click);
			// 
			// textBoxDesiredPos
			// 
			this.textBoxDesiredPos.Enabled = false;
			this.textBoxDesiredPos.Location = new System.Drawing.Point(256, 48);
			this.textBoxDesiredPos.Name = "textBoxDesiredPos";
			this.textBoxDesiredPos.Size = new System.Drawing.Size(56, 20);
			this.textBoxDesiredPos.TabIndex = 4;
			this.textBoxDesiredPos.Text = "1";
			// 
			// labelElements
			// 
			this.labelElements.Location = new System.Drawing.Point(8, 16);
			this.labelElements.Name = "labelElements";
			this.labelElements.Size = new System.Drawing.Size(100, 21);
			this.labelElements.TabIndex = 16;
			this.labelElements.Text = "Elements";
			this.labelElements.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxElements
			// 
			this.comboBoxElements.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxElements.Location = new System.Drawing.Point(112, 16);
			this.comboBoxElements.Name = "comboBoxElements";
			this.comboBoxElements.Size = new System.Drawing.Size(448, 21);
			this.comboBoxElements.TabIndex = 0;
			this.comboBoxElements.SelectedIndexChanged += new System.EventHandler(this.comboBoxElements_SelectedIndexChanged);
			// 
			// labelPosition
			// 
			this.labelPosition.Location = new System.Drawing.Point(8, 48);
			this.labelPosition.Name = "labelPosition";
			this.labelPosition.Size = new System.Drawing.Size(100, 21);
			this.labelPosition.TabIndex = 16;
			this.labelPosition.Text = "Position";
			this.labelPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelRange
			// 
			this.labelRange.Location = new System.Drawing.Point(312, 48);
			this.labelRange.Name = "labelRange";
			this.labelRange.Size = new System.Drawing.Size(112, 21);
			this.labelRange.TabIndex = 16;
			this.labelRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// statusBar
			// 
			this.statusBar.Dock = System.Windows.Forms.DockStyle.None;
			this.statusBar.Location = new System.Drawing.Point(112, 112);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 this.statusBarPanelSettled,
																						 this.statusBarPanelOilStop});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(200, 22);
			this.statusBar.SizingGrip = false;
			this.statusBar.TabIndex = 5;
			this.statusBar.Text = "statusBar";
			// 
			// statusBarPanelSettled
			// 
			this.statusBarPanelSettled.Icon = ((System.Drawing.Icon)(resources.GetObject("statusBarPanelSettled.Icon")));
			this.statusBarPanelSettled.Name = "statusBarPanelSettled";
			this.statusBarPanelSettled.Text = "Settled";
			// 
			// statusBarPanelOilStop
			// 
			this.statusBarPanelOilStop.Name = "statusBarPanelOilStop";
			this.statusBarPanelOilStop.Text = "OilStop";
			// 
			// labelStatus
			// 
			this.labelStatus.Location = new System.Drawing.Point(8, 112);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(100, 21);
			this.labelStatus.TabIndex = 16;
			this.labelStatus.Text = "Status";
			this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelActions
			// 
			this.labelActions.Location = new System.Drawing.Point(8, 80);
			this.labelActions.Name = "labelActions";
			this.labelActions.Size = new System.Drawing.Size(100, 21);
			this.labelActions.TabIndex = 16;
			this.labelActions.Text = "Actions";
			this.labelActions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxExpose
			// 
			this.textBoxExpose.Enabled = false;
			this.textBoxExpose.Location = new System.Drawing.Point(184, 80);
			this.textBoxExpose.Name = "textBoxExpose";
			this.textBoxExpose.Size = new System.Drawing.Size(56, 20);
			this.textBoxExpose.TabIndex = 4;
			this.textBoxExpose.Text = "1000";
			// 
			// labelExpose
			// 
			this.labelExpose.Location = new System.Drawing.Point(248, 80);
			this.labelExpose.Name = "labelExpose";
			this.labelExpose.Size = new System.Drawing.Size(40, 21);
			this.labelExpose.TabIndex = 16;
			this.labelExpose.Text = "ms";
			this.labelExpose.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ChangerControl
			// 
			this.Name = "ChangerControl";
			this.Size = new System.Drawing.Size(872, 152);
			this.m_MainGroupBox.ResumeLayout(false);
			this.m_MainGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CaptionPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelSettled)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelOilStop)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Reverses the subscription done in SetMTBComponent, first Unadvise, then removing each
		/// handler; returns early if the sink was never created or no component was set.
		/// </summary>
		public override void DisposeMTB()
		{
			base.DisposeMTB();
			if (m_ChangerEvents == null)
				return;
			
			// Empfangen von Komponentennachrichten abschalten
			if (m_Changer == null)
				return;
			m_ChangerEvents.Unadvise(m_Changer);
			// Eventlistener vom Eventserver abmelden
			m_ChangerEvents.MTBPositionChangedEvent -= new MTBChangerPositionChangedHandler(OnMTBChangerPositionChanged);
			m_ChangerEvents.MTBTargetPositionChangedEvent -= new MTBChangerTargetPositionChangedHandler(OnMTBChangerTargetPositionChanged);
			m_ChangerEvents.MTBPositionSettledEvent -= new MTBChangerPositionSettledHandler(OnMTBChangerPositionSettled);
			m_ChangerEvents.MTBElementConfigurationChangedEvent -= new MTBChangerElementConfigurationChangedHandler(OnMTBElementChanged);
			m_ChangerEvents.MTBElementConfigurationFinishedEvent -= new MTBChangerElementConfigurationFinishedHandler(OnMTBElementConfigurationFinished);

			// The objective sink was only advised for objective changers, so it is only unadvised
			// for them.
			if (m_Changer is IMTBObjectiveChanger)
			{
				// Empfangen von Komponentennachrichten abschalten
				m_ObjectiveChangerEvents.Unadvise((IMTBObjectiveChanger)m_Changer);
				// Eventlistener vom Eventserver abmelden
				m_ObjectiveChangerEvents.MTBOilStopChangedEvent -= new MTBObjectiveChangerOilStopChangedHandler(OnMTBOilStopChanged);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		// Aus IMTBConnect abgeleitete Komponenten initialisieren
		public override void SetMTBComponent(IMTBComponent comp, Image captionImage)
		{
			base.SetMTBComponent(comp, captionImage);
			// Throws InvalidCastException if the component is not a changer.
			m_Changer = (IMTBChanger) comp;

			Text = m_Changer.Name;
			ReadChangerElements();

			// Filterblock auf Ölstellung? dann ggf. Ölstellung zeigen
			if (m_Changer is IMTBObjectiveChanger && ((IMTBObjectiveChanger)m_Changer).HasOilStop)
				statusBar.Panels[(int)StatusBarEnum.OilStop].Text = ((IMTBObjectiveChanger)m_Changer).OilStopActive ? "Oil stop!" : "Not on oil stop.";
			else
			{
				// Without an oil stop only the Settled panel remains, and the bar shrinks to that
				// panel's width.
				statusBar.Panels.RemoveAt((int)StatusBarEnum.OilStop);
				statusBar.Width = statusBar.Panels[(int)StatusBarEnum.Settled].Width;
			}

			// Shutter? dann Expose anzeigen
			if (m_Changer is IMTBShutter)
			{
				buttonExpose.Enabled = true;
				textBoxExpose.Enabled = true;
			}

			// Actors allows setting only, manual allows reading only, motorized allows both plus
			// stress; any other value leaves all three disabled.
			switch (m_Changer.Motorization)
			{
				case MTBMotorization.Actors:
					buttonSetPosition.Enabled = true;
					textBoxDesiredPos.Enabled = true;
					break;

				case MTBMotorization.MTBMotorizationManual:
					buttonGetPosition.Enabled = true;
					break;
					
				case MTBMotorization.MTBMotorizationMotorized:
					buttonGetPosition.Enabled = true;
					buttonSetPosition.Enabled = true;
					textBoxDesiredPos.Enabled = true;
					m_StressControl.Enabled = true;
					break;
			}

			// Shows the range as text, e.g. "1..6".
			labelRange.Text = m_Changer.MinPosition + ".." + m_Changer.MaxPosition;
			// Negative positions are clamped to 0, which gives drop-down index -1, no selection.
			m_CurrentPosition = Math.Max(m_Changer.Position, (short) 0);
			textBoxCurrentPos.Text = m_CurrentPosition.ToString();
			// m_CurrentPosition is set first, so the SelectedIndexChanged this raises sees index +
			// 1 equal to it and does not send a move.
			comboBoxElements.SelectedIndex = m_CurrentPosition - 1;

			// Locksetzen etc. freischalten
			m_MonitorLockControl.SetComponent(m_Changer, m_Parent.ID, false, m_Changer.Motorization);

			// A sink that could not be created leaves the panel without events.
			if (m_ObjectiveChangerEvents == null)
				return;
			// Eventlistener an Eventserver anmelden
			m_ChangerEvents.ClientID = m_Parent.ID;
			// ClientID is set before Advise so the sink is registered under this parent's ID.
			m_ChangerEvents.Advise(m_Changer);
			m_ChangerEvents.MTBPositionChangedEvent += new MTBChangerPositionChangedHandler(OnMTBChangerPositionChanged);
			m_ChangerEvents.MTBTargetPositionChangedEvent += new MTBChangerTargetPositionChangedHandler(OnMTBChangerTargetPositionChanged);
			m_ChangerEvents.MTBPositionSettledEvent += new MTBChangerPositionSettledHandler(OnMTBChangerPositionSettled);
			m_ChangerEvents.MTBElementConfigurationChangedEvent += new MTBChangerElementConfigurationChangedHandler(OnMTBElementChanged);
			m_ChangerEvents.MTBElementConfigurationFinishedEvent += new MTBChangerElementConfigurationFinishedHandler(OnMTBElementConfigurationFinished);

			if (m_Changer is IMTBObjectiveChanger)
			{
				m_ObjectiveChangerEvents.ClientID = m_Parent.ID;
				m_ObjectiveChangerEvents.Advise((IMTBObjectiveChanger)m_Changer);
				m_ObjectiveChangerEvents.MTBOilStopChangedEvent += new MTBObjectiveChangerOilStopChangedHandler(OnMTBOilStopChanged);
			}
		}

		/// <summary>
		/// Appends without clearing, so a refill relies on OnMTBElementChanged having emptied the
		/// list; item i stands for position i + 1.
		/// </summary>
		public void ReadChangerElements()
		{
			int count = m_Changer.GetElementCount();
			for (int i=0; i<count; i++)
			{
				comboBoxElements.Items.Add(ElementText(m_Changer.GetElement(i)));
			}

			if (comboBoxElements.Items.Count <= 0)
				comboBoxElements.Text = "";
		}

		/// <summary>
		/// The element's name, followed by its objective data or its reflector wavelength areas.
		/// </summary>
		public static string ElementText(IMTBChangerElement element)
		{
			// The result is name, a space, then specifics; objective and reflector specifics begin
			// with a space, other elements end with a trailing space.
			string name = element.Name;
			string specifics = "";

			if (element is IMTBObjective)
			{
				double mag, na;
				MTBObjectiveImmersionTypes immersion;
				MTBContrastTypes contrast;
				double specWD;
				MTBObjectiveFeatures specFeatures;

				((IMTBObjective)element).GetInformations(out mag, out na, out immersion, out contrast, out specWD, out specFeatures);
				specifics = " [Ma:" + mag.ToString() + "; Ap:" + na.ToString() + "; Im:" + immersion.ToString()
				                    + "; Co:" + contrast.ToString() + "; WD:" + specWD.ToString()
				                    + "; Fe:" + specFeatures.ToString() + "]";
			}
			else if (element is IMTBReflector)
			{
				// Appends one bracket group per wavelength area: excitation low, excitation high,
				// beam splitter, emission low, emission high.
				for (short ixwl=0; ixwl<((IMTBReflector)element).GetWavelengthAreaCount(); ixwl++)
				{
					IMTBReflectorWavelengthArea wlarea = ((IMTBReflector)element).GetWavelengthArea(ixwl);
					specifics += " [" + wlarea.ExcitationLow.ToString() + "," + wlarea.ExcitationHigh.ToString()
									+ "," + wlarea.BeamSplitter.ToString() + "," + wlarea.EmissionLow.ToString()
									+ "," + wlarea.EmissionHigh.ToString() + "]";
				}
			}
			return name + " " + specifics;
		}

		// Auf aktuelle Position einstellen
		private void OnMTBChangerPositionChanged(short position)
		{
			MonitorEvent("PositionChanged", position);
			m_CurrentPosition = position;
			textBoxCurrentPos.Text = position.ToString();
		}

		// Auf Bewegung zeigen
		private void OnMTBChangerTargetPositionChanged(short position)
		{
			MonitorEvent("TargetPositionChanged", position);
			// For a target of 3 the panel reads "Moving to 3".
			statusBar.Panels[(int)StatusBarEnum.Settled].Text = "Moving to " + position;
		}

		// Auf aktuelle Position einstellen
		private void OnMTBChangerPositionSettled(short position)
		{
			MonitorEvent("PositionSettled", position);
			if (m_SettledTimer == null)
			{
				// SynchronizingObject marshals Elapsed to the UI thread, and AutoReset false makes
				// the timer fire only once.
				m_SettledTimer = new System.Timers.Timer(500);
				m_SettledTimer.SynchronizingObject = this;	// Elapsed runs on the UI thread
				m_SettledTimer.Elapsed += new ElapsedEventHandler(OnSettledTimer);
				m_SettledTimer.AutoReset = false;
				m_SettledTimer.Enabled = true;
			}
			// Setting Interval on a running System.Timers.Timer restarts its countdown, so a burst
			// of settle events keeps the event icon up until 500 ms after the last one.
			if (m_SettledTimer.Enabled)
			{
				// extend it (that's why a user function is used instead of timer.autoreset)
				m_SettledTimer.Interval = 500;
			}

			statusBar.Panels[(int)StatusBarEnum.Settled].Text = "Settled";
			statusBar.Panels[(int)StatusBarEnum.Settled].Icon = (Icon)m_IconResources.GetObject("eventIcon");
			// Set before SelectedIndex so the combo handler returns instead of commanding a move
			// back; position 3 selects index 2.
			m_CurrentPosition = position;
			comboBoxElements.SelectedIndex = position - 1;
		}

		// Timer nach 0.5s
		private void OnSettledTimer(object source, ElapsedEventArgs e)
		{
			statusBar.Panels[(int)StatusBarEnum.Settled].Icon = (Icon)m_IconResources.GetObject("readyIcon");
			// Dropping the reference makes the next settled event create a fresh timer.
			m_SettledTimer = null;
		}

		// Elementliste muss neu eingelesen werden
		private void OnMTBElementChanged()
		{
			MonitorEvent("ElementChanged");
			lock(comboBoxElements)
			{
				// The list stays empty until OnMTBElementConfigurationFinished reads it again.
				comboBoxElements.Items.Clear();
			}
		}

		// Elementliste vollständig gelesen
		private void OnMTBElementConfigurationFinished()
		{
			MonitorEvent("ElementConfigurationFinished");
			lock(comboBoxElements)
			{
				ReadChangerElements();
				// Reselects from the displayed position, e.g. "4" selects index 3; Int32.Parse
				// throws if the box does not hold a number.
				comboBoxElements.SelectedIndex = Int32.Parse(textBoxCurrentPos.Text) - 1;
			}
		}

		// Auf Zustand der Ölstop-Klappe zeigen
		private void OnMTBOilStopChanged(bool state)
		{
			MonitorEvent("OilStopChanged", state);
			statusBar.Panels[(int)StatusBarEnum.OilStop].Text = state ? "Oil stop!" : "Not on oil stop.";
		}

		// Zeigt die aktuelle Wheelposition ohne Zeitverzug an
		private void buttonGetPosition_Click(object sender, System.EventArgs e)
		{
			// Reads the position directly without updating m_CurrentPosition or the drop-down.
			textBoxCurrentPos.Text = m_Changer.Position.ToString();
		}

		// und los, Wheel stellen
		private void buttonSetPosition_Click(object sender, System.EventArgs e)
		{
			// nicht, wenn nur Hallgeber
			if (m_Changer.Motorization == MTBMotorization.MTBMotorizationManual)
				return;

			Cursor.Current = Cursors.WaitCursor;
			// Sync sets the mode and Relative is ORed in, so both checked gives Sync | Relative;
			// neither gives None.
			MTBCmdSetModes mode = MTBCmdSetModes.MTBCmdSetMode_None;
			if (m_CmdSetModeControl.SyncChecked)
				mode = MTBCmdSetModes.MTBCmdSetMode_Sync;
			if (m_CmdSetModeControl.RelativeChecked)
				mode |= MTBCmdSetModes.MTBCmdSetMode_Relative;
			try
			{
				// Locked calls pass the parent ID as the client. An Int16.Parse failure such as
				// "abc" or "40000" lands in the catch and is shown.
				if (m_CmdSetModeControl.LockedChecked)
					m_Changer.SetPosition(m_Parent.ID, Int16.Parse(textBoxDesiredPos.Text), mode);
				else
					m_Changer.SetPosition(Int16.Parse(textBoxDesiredPos.Text), mode);
			}
			catch (Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}

		// Stellt das gewählte Element ein
		private void comboBoxElements_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Returns when the selection already matches the current position, which is the case
			// for selections made by the settle and setup code.
			if (m_CurrentPosition == comboBoxElements.SelectedIndex + 1)
				return;

			textBoxDesiredPos.Text = (comboBoxElements.SelectedIndex + 1).ToString();
			// Relative is cleared for the call so the element number is an absolute target, then
			// restored. Manual changers send nothing, because buttonSetPosition_Click returns
			// first.
			bool relative = m_CmdSetModeControl.RelativeChecked;
			m_CmdSetModeControl.RelativeChecked = false;
			buttonSetPosition_Click(sender, null);
			m_CmdSetModeControl.RelativeChecked = relative;
		}
		
		// und Expose....
		private void buttonExpose_Click(object sender, System.EventArgs e)
		{
			// Only the Sync flag applies here; the duration comes from textBoxExpose in
			// milliseconds. The cast to IMTBShutter holds because the button is only enabled for
			// shutters.
			MTBCmdSetModes mode = MTBCmdSetModes.MTBCmdSetMode_None;
			if (m_CmdSetModeControl.SyncChecked)
				mode = MTBCmdSetModes.MTBCmdSetMode_Sync;

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				if (m_CmdSetModeControl.LockedChecked)
					((IMTBShutter)m_Changer).Expose(m_Parent.ID, Int32.Parse(textBoxExpose.Text), mode);
				else
					((IMTBShutter)m_Changer).Expose(Int32.Parse(textBoxExpose.Text), mode);
			}
			catch (Exception ex)
			{
				ErrorMessageBox.Show(ex);
			}
		}

		// Stress, stoß sie....
		// NEVER USE Cursor.Current HERE!!!!
		protected override void StressFunc()
		{
			try
			{
				Random random = new Random((int) DateTime.Now.Ticks);
				// Random.Next excludes its upper bound, so MaxPosition 6 gives positions 1 through
				// 6.
				int randRange = m_Changer.MaxPosition + 1;
				short changerpos = (short) random.Next(1, randRange);
				// Loops until the thread is aborted, which is swallowed, or a call throws, which
				// shows a message and stops stress.
				while (true)
				{
					short desiredPos = (short) random.Next(1, randRange);

					// do something only if different movement....
					if (desiredPos != changerpos)
					{
						changerpos = desiredPos;
						m_Changer.SetPosition(m_Parent.ID, changerpos, MTBCmdSetModes.MTBCmdSetMode_Sync);
						Thread.Sleep(10);
					}
				}
			}
			catch(ThreadAbortException)
			{
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Stress function failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
				m_StressControl.AbortStress();
			}
		}
	}
}
