/*
 * Tests the manager, ApoTome, coupled zoom and spinning disk panels against the server components
 * they drive. Most tests first put the component into a known state, then call Build, then work
 * the panel's controls and read the component back. They also change the component directly to see
 * the panel follow. Refusals, such as a lock held by another client or an out-of-range value, are
 * checked as the message texts that come up.
 */
using System;
using System.Windows.Forms;
using Xunit;
using ZENLELIO.MTB.Api;

namespace MTBTest.Tests
{
	/// <summary>
	/// The microscope manager, ApoTome, coupled zoom and CSU spinning disk panels.
	/// </summary>
	public class ManagerTests : Bench
	{
		/// <summary>
		/// Fetched by component id when the class is constructed; xUnit creates a new instance for
		/// each test.
		/// </summary>
		readonly IMTBMicroscopeManager m_Manager = (IMTBMicroscopeManager)Server.Root.GetComponent("MTBMicroscopeManager");

		/// <summary>
		/// Shorter form of finding a named control inside a given panel.
		/// </summary>
		static T Find<T>(Control panel, string name) where T : Control
		{
			return Ui.Find<T>(panel, name);
		}

		/// <summary>
		/// True when the named check box, which serves here as a toggle button, is checked.
		/// </summary>
		static bool Checked(Control panel, string name)
		{
			return Find<CheckBox>(panel, name).Checked;
		}

		[Fact]
		public void MicroscopeManagerSwitchesModesAndLabelsKeys()
		{
			// Preset before Build, so the panel is built with the contrast manager off.
			m_Manager.ContrastManagerMode = MTBContrastManagerModes.CM_Off;
			Build();
			BaseControl manager = Panel<MicroscopeManagerControl>("Microscope manager");
			Ui.Click(manager, "m_CheckBoxEnableEventLogging");

			// A radio click is sent to the stand, and a change made on the stand checks the
			// matching radio.
			Ui.Click(manager, "radioButtonParfocOff");
			Assert.Equal(MTBOnOff.MTBOnOffOff, m_Manager.ParfocalCorrection);
			m_Manager.ParfocalCorrection = MTBOnOff.MTBOnOffOn;
			Assert.True(Find<RadioButton>(manager, "radioButtonParfocOn").Checked);
			// Each pair names a radio button and the event it must log; its On or Off suffix picks
			// the expected value. For example, radioButtonDazzleOff expects
			// DazzleProtectionOnOffChanged: MTBOnOffOff.
			foreach (string[] pair in new[] { new[] { "radioButtonLightManTempOn", "LightManagerTemporaryOnOffChanged" }, new[] { "radioButtonDazzleOff", "DazzleProtectionOnOffChanged" },
				new[] { "radioButtonCondFocusOn", "CondenserFocusingOnOffChanged" }, new[] { "radioButtonCurrentFeedOff", "CurrentFeedOnOffChanged" } })
			{
				Ui.Click(manager, pair[0]);
				Assert.Contains(EventList.Items.Cast(), line => line.StartsWith("MicroscopeManager " + pair[1] + ": MTBOnOff" + (pair[0].EndsWith("On") ? "On" : "Off")));
			}
			Assert.Equal(MTBOnOff.MTBOnOffOn, m_Manager.LightManagerTemporaryOnOff);
			Assert.Equal(MTBOnOff.MTBOnOffOff, m_Manager.CurrentFeedOnOff);

			ComboBox light = Find<ComboBox>(manager, "comboBoxLightManModes");
			Assert.Equal(new[] { "LM_Off", "LM_On" }, light.Items.Cast());
			light.SelectedItem = "LM_On";
			// Setting SelectedItem in code does not raise SelectionChangeCommitted, so the commit
			// is raised by name to send the mode.
			Ui.Raise(light, "OnSelectionChangeCommitted", EventArgs.Empty);
			Assert.Equal(MTBLightManagerModes.LM_On, m_Manager.LightManagerMode);
			m_Manager.LightManagerMode = MTBLightManagerModes.LM_Off;
			// A mode change on the stand shows up in the combo.
			Assert.Equal("LM_Off", light.SelectedItem);
			// The mode shown before the stand's change is sent when picked again.
			light.SelectedItem = "LM_On";
			Ui.Raise(light, "OnSelectionChangeCommitted", EventArgs.Empty);
			Assert.Equal(MTBLightManagerModes.LM_On, m_Manager.LightManagerMode);
			m_Manager.LightManagerMode = MTBLightManagerModes.LM_Off;

			// The stand's keys show the panel's labels while it is connected.
			Assert.Equal("Red", m_Manager.KeyFunctions.GetKeyLabel(0));
			// Label 3 is shown and label 4 is hidden.
			Assert.True(Find<Label>(manager, "labelKeyFunc3").Visible);
			Assert.False(Find<Label>(manager, "labelKeyFunc4").Visible);
			// A label set on the stand appears on the panel at once.
			m_Manager.KeyFunctions.SetKeyLabel(1, "Autofocus");
			Assert.Equal("Autofocus", Find<Label>(manager, "labelKeyFunc1").Text);
			// Disconnecting puts back the stand's key labels, Snap and Live for keys 0 and 1.
			Click("buttonDisconnect");
			Assert.Equal("Snap", m_Manager.KeyFunctions.GetKeyLabel(0));
			Assert.Equal("Live", m_Manager.KeyFunctions.GetKeyLabel(1));
		}

		[Fact]
		public void ContrastMethodsAloneAndCombined()
		{
			// Contrast on, BF chosen, then off: the stand keeps BF as its method while the panel
			// is built in CM_Off.
			m_Manager.ContrastManagerMode = MTBContrastManagerModes.CM_On;
			m_Manager.ContrastManagerContrastMethod = MTBContrastManagerContrastMethods.MTBMF_BF;
			m_Manager.ContrastManagerMode = MTBContrastManagerModes.CM_Off;
			Build();
			BaseControl manager = Panel<MicroscopeManagerControl>("Microscope manager");
			ComboBox modes = Find<ComboBox>(manager, "comboBoxContrastMgrModes");
			Assert.Equal(new[] { "CM_Off", "CM_Calibration", "CM_On" }, modes.Items.Cast());
			// The method buttons stay disabled while the contrast manager is off.
			Assert.False(Find<CheckBox>(manager, "buttonContrastBF").Enabled);

			// Here setting SelectedItem alone sends the mode, unlike with the light-manager combo.
			modes.SelectedItem = "CM_On";
			Assert.Equal(MTBContrastManagerModes.CM_On, m_Manager.ContrastManagerMode);
			Assert.True(Find<CheckBox>(manager, "buttonContrastBF").Enabled && Find<CheckBox>(manager, "buttonContrastCombine").Visible);
			// The stand's method when the buttons come on is the one its button turns off.
			Assert.True(Checked(manager, "buttonContrastBF"));
			Ui.Click(manager, "buttonContrastBF");
			// Turning off the only active method leaves no method, value 0.
			Assert.Equal((MTBContrastManagerContrastMethods)0, m_Manager.ContrastManagerContrastMethod);

			Ui.Click(manager, "buttonContrastFL");
			Assert.Equal(MTBContrastManagerContrastMethods.MTBMF_FL, m_Manager.ContrastManagerContrastMethod);
			// With Combine on, methods add up as flags: FL then PH gives FL | PH.
			Ui.Click(manager, "buttonContrastCombine");
			Ui.Click(manager, "buttonContrastPH");
			Assert.Equal(MTBContrastManagerContrastMethods.MTBMF_FL | MTBContrastManagerContrastMethods.MTBMF_PH, m_Manager.ContrastManagerContrastMethod);
			Assert.True(Checked(manager, "buttonContrastFL") && Checked(manager, "buttonContrastPH") && !Checked(manager, "buttonContrastBF"));
			// Clicking an active method in combine mode removes only its flag, leaving PH.
			Ui.Click(manager, "buttonContrastFL");
			Assert.Equal(MTBContrastManagerContrastMethods.MTBMF_PH, m_Manager.ContrastManagerContrastMethod);
			// With Combine off again, each click picks a single method, checked by the enum name
			// without its MTBMF_ prefix.
			Ui.Click(manager, "buttonContrastCombine");
			foreach (string method in new[] { "DIC", "DF", "BF" })
			{
				Ui.Click(manager, "buttonContrast" + method);
				Assert.Equal(method, m_Manager.ContrastManagerContrastMethod.ToString().Replace("MTBMF_", ""));
			}

			// Calibration set on the stand shows in the combo and disables the method buttons.
			m_Manager.ContrastManagerMode = MTBContrastManagerModes.CM_Calibration;
			Assert.Equal("CM_Calibration", modes.SelectedItem);
			Assert.False(Find<CheckBox>(manager, "buttonContrastBF").Enabled);
			// The mode shown before the stand's change is sent when picked again.
			modes.SelectedItem = "CM_On";
			Assert.Equal(MTBContrastManagerModes.CM_On, m_Manager.ContrastManagerMode);
			Assert.True(Find<CheckBox>(manager, "buttonContrastBF").Enabled);
		}

		[Fact]
		public void ApoTomeTriggersListsAndWobble()
		{
			IMTBApoTome apoTome = (IMTBApoTome)Server.Root.GetComponent("MTBRLApoTome");
			// An empty focus trigger list, in micrometres, gives a known start for the list edits
			// below.
			apoTome.Focus.SetTriggerPositionList(new double[0], "\u00b5m");
			Build();
			BaseControl panel = Panel<ApoTomeControl>("ApoTome");
			Assert.Equal("Outside", Find<StatusBar>(panel, "statusBar").Panels[0].Text);
			Assert.Equal("35", Find<Label>(panel, "labelGrid").Text);

			// Channel 3 and the falling edge reach the ApoTome only when the set button is
			// pressed.
			Ui.Click(panel, "radioButtonHWTriggerCh3");
			Ui.Click(panel, "radioButtonHWTrigFalling");
			Ui.Click(panel, "buttonSetHWTrigConditions");
			int port;
			MTBApoTomeHWTriggerCondition condition;
			apoTome.GetHWTriggerProperties(out port, out condition);
			Assert.Equal(3, port);
			Assert.Equal(MTBApoTomeHWTriggerCondition.Falling, condition);

			ListBox focus = Find<ListBox>(panel, "listBoxFocusTrigger");
			Menu.MenuItemCollection menu = focus.ContextMenu.MenuItems;
			// Adding 100;300;5000 shows the input prompt and then reports that a value was
			// dropped; 100 and 300 remain.
			Assert.Equal(new[] { "Add value(s) (separated by , or ;)", "At least one value has exceeded the range and was omitted." },
				Ui.Modal(() => menu[1].PerformClick(), Answer("100;300;5000")));
			// Trace: the list 100, 300 becomes 100, 200 by editing index 1, grows by 400, and
			// loses it again by removal at index 2.
			focus.SelectedIndex = 1;
			Ui.Modal(() => menu[0].PerformClick(), Answer("200"));
			Ui.Modal(() => menu[1].PerformClick(), Answer("400"));
			focus.ClearSelected();
			focus.SelectedIndex = 2;
			menu[2].PerformClick();
			Assert.Equal(new[] { "100", "200" }, focus.Items.Cast());
			// Text that is no number is shown and changes nothing.
			Assert.Equal("Input string was not in a correct format.", Ui.Modal(() => menu[1].PerformClick(), Answer("300;x"))[1]);
			focus.ClearSelected();
			focus.SelectedIndex = 0;
			Assert.Equal("Input string was not in a correct format.", Ui.Modal(() => menu[0].PerformClick(), Answer("x"))[1]);
			// Both failed parses left the list at 100, 200.
			Assert.Equal(new[] { "100", "200" }, focus.Items.Cast());
			// The list is sent to the focus and read back in micrometres.
			Ui.Click(panel, "buttonSetFocusTrigList");
			Assert.Equal(new[] { 100.0, 200.0 }, apoTome.Focus.GetTriggerPositionList("\u00b5m"));

			// A locked ApoTome refuses the software trigger with the lock message.
			Server.LockedByAnother("MTBRLApoTome", () =>
				Assert.Equal(new[] { "ApoTome: component is locked." }, Ui.Modal(() => Ui.Click(panel, "buttonReleaseSWTrigger"))));

			// The software trigger steps to the position the pointer stands on.
			Ui.Click(panel, "buttonReleaseSWTrigger");
			// The first trigger goes to entry 0, 100 µm. The pointer then moves to entry 1, and
			// the focus slider shows 100.
			Assert.Equal(100, apoTome.Focus.GetPosition("\u00b5m"));
			Assert.Equal(1, focus.SelectedIndex);
			Assert.Equal(100, Find<FloatTrackBar>(Find<ServoControl>(panel, "servoControlFocus"), "floatTrackBar").Value);

			// Speed and minimum are set one at a time, and the maximum stays at 360.
			Set(panel, "textBoxPhaseWobbleSpeed", "5", "buttonSetPhaseWobble");
			Set(panel, "textBoxPhaseWobbleMinPos", "30", "buttonSetPhaseWobble");
			int speed;
			double min, max;
			apoTome.Phase.GetPhaseWobble(out speed, out min, out max);
			// Speed is an int, so it sits in the double array as 5.0 beside 30 and 360.
			Assert.Equal(new[] { 5.0, 30, 360 }, new[] { speed, min, max });
			// The speed field is emptied before Get, to show that the value is read back from the
			// phase.
			Find<TextBox>(panel, "textBoxPhaseWobbleSpeed").Text = "";
			Ui.Click(panel, "buttonGetPhaseWobble");
			Assert.Equal("5", Find<TextBox>(panel, "textBoxPhaseWobbleSpeed").Text);
			// A maximum of 20, below the minimum of 30, is refused with the range rule.
			Assert.Equal(new[] { "The wobble needs 0 <= minimum <= maximum <= 360." }, Ui.Modal(() => Set(panel, "textBoxPhaseWobbleMaxPos", "20", "buttonSetPhaseWobble")));

			ServoControl phase = Find<ServoControl>(panel, "servoControlPhase");
			Set(phase, "textBoxDesiredPos", "90", "buttonSetPosition");
			// The phase servo position is read back in degrees.
			Assert.Equal(90, apoTome.Phase.GetPosition("\u00b0"));
		}

		[Fact]
		public void CoupledZoomCouplesAndTheZoomsFollow()
		{
			IMTBCoupledZoom zoom = (IMTBCoupledZoom)Server.Root.GetComponent("MTBCoupledZoom");
			// Coupling is switched off synchronously first, so the two zooms can be set apart.
			zoom.SetZoomCoupling(MTBOnOff.MTBOnOffOff, MTBCmdSetModes.MTBCmdSetMode_Sync);
			Build();
			BaseControl panel = Panel<CoupledZoomControl>("Coupled zoom");
			ServoControl observation = Find<ServoControl>(panel, "servoControlObservationZoom");
			ServoControl illumination = Find<ServoControl>(panel, "servoControlIlluminationZoom");

			Set(observation, "textBoxDesiredPos", "2", "buttonSetPosition");
			Set(illumination, "textBoxDesiredPos", "1", "buttonSetPosition");
			Find<CheckBox>(panel, "checkBoxSync").Checked = true;
			Find<CheckBox>(panel, "checkBoxLocked").Checked = true;
			// A synchronous, locked coupling brings illumination to the observation's 2.
			Ui.Click(panel, "checkBoxCoupled");
			Assert.Equal(MTBOnOff.MTBOnOffOn, zoom.GetZoomCoupling());
			// Positions are compared to 6 decimal places.
			Assert.Equal(2, zoom.IlluminationZoom.GetPosition("x"), 6);

			// While coupled, moving observation to 3 takes illumination and its slider to 3.
			Set(observation, "textBoxDesiredPos", "3", "buttonSetPosition");
			Assert.Equal(3, zoom.IlluminationZoom.GetPosition("x"), 6);
			Assert.Equal(3, Find<FloatTrackBar>(illumination, "floatTrackBar").Value, 6);

			Ui.Click(panel, "checkBoxCoupled");
			Assert.Equal(MTBOnOff.MTBOnOffOff, zoom.GetZoomCoupling());
			// Uncoupled, observation moves to 1 and illumination stays at 3.
			Set(observation, "textBoxDesiredPos", "1", "buttonSetPosition");
			Assert.Equal(3, zoom.IlluminationZoom.GetPosition("x"), 6);
			zoom.SetZoomCoupling(MTBOnOff.MTBOnOffOn, MTBCmdSetModes.MTBCmdSetMode_Sync);
			// Coupling set on the zoom itself ticks the box.
			Assert.True(Find<CheckBox>(panel, "checkBoxCoupled").Checked);
			// A coupling change the zoom refuses leaves the box as the zoom has it.
			Server.LockedByAnother("MTBCoupledZoom", () => Ui.Modal(() => Ui.Click(panel, "checkBoxCoupled")));
			Assert.True(Find<CheckBox>(panel, "checkBoxCoupled").Checked);
		}

		[Fact]
		public void SpinningDiskSpeedAdjustAndStop()
		{
			IMTBCSUSpinningDisk disk = (IMTBCSUSpinningDisk)Server.Root.GetComponent("MTBCSUDiskSpeed");
			// 3000 rpm is 50 Hz, the slider value expected once Hz is chosen.
			disk.SetPosition(3000, "rpm", MTBCmdSetModes.MTBCmdSetMode_Sync);
			Build();
			BaseControl panel = Panel<CSUSpinningDiskControl>("CSU disk speed");
			FloatTrackBar bar = Find<FloatTrackBar>(panel, "floatTrackBar");
			StatusBar status = Find<StatusBar>(panel, "statusBar");

			Find<ComboBox>(panel, "comboBoxUnits").SelectedItem = "Hz";
			// In Hz the slider spans 25 to 83.33, that is 1500 to 5000 rpm.
			Assert.Equal(new[] { 25, 83.33, 50 }, new[] { bar.Minimum, Math.Round(bar.Maximum, 2), bar.Value });
			Set(panel, "textBoxDesiredRotationSpeed", "60", "buttonSetRotationSpeed");
			// 60 Hz entered gives 3600 rpm on the disk.
			Assert.Equal(3600, disk.GetPosition("rpm"), 6);

			Find<NumericUpDown>(panel, "numericUpDownExposureTime").Value = 2.5m;
			Ui.Click(panel, "buttonAdjust");
			// Adjusting for an exposure of 2.5 sets the disk to 4000 rpm, and it settles.
			Assert.Equal(4000, disk.GetPosition("rpm"), 6);
			Assert.Equal("Settled", status.Panels[0].Text);

			// Stopping shows Disc stopped and disables the stop button; setting a new speed starts
			// the disc again.
			Ui.Click(panel, "buttonStopRotation");
			Assert.Equal("Disc stopped", status.Panels[1].Text);
			Assert.False(Find<Button>(panel, "buttonStopRotation").Enabled);
			Set(panel, "textBoxDesiredRotationSpeed", "50", "buttonSetRotationSpeed");
			Assert.Equal("Disc rotating", status.Panels[1].Text);

			Find<CheckBox>(panel, "checkBoxSync").Checked = true;
			Find<NumericUpDown>(panel, "numericUpDownExposureTime").Value = 0.5m;
			// With Sync on, an exposure of 0.5 ms is refused in a dialog as shorter than one scan
			// at the highest speed.
			Assert.Equal(new[] { "An exposure of 0.5 ms is shorter than one scan at the highest speed." }, Ui.Modal(() => Ui.Click(panel, "buttonAdjust")));
		}

		[Fact]
		public void SpinningDiskLogsEventsAndStressRunsAndStops()
		{
			// Profi mode is set before Build, so the panel is built with it on.
			m_Form.ProfiModeEnabled = true;
			Build();
			// The stress helper gets the panel, the speed field, the value 2000 and the set
			// button.
			StressRunsAndStops(Panel<CSUSpinningDiskControl>("CSU disk speed"), "textBoxDesiredRotationSpeed", "2000", "buttonSetRotationSpeed");
		}
	}
}
