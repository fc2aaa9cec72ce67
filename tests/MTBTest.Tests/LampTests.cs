/*
 * Drives the lamp, fluorescence lamp, LED, LED controller, LED shutter and beam combiner panels,
 * and checks each change against the server component. The constructor gives every test the same
 * LED controller state: LED light mode, continuous trigger, and buffer entry 0 with zero
 * brightnesses and zero duration. Each test builds the panels, sets some values through the panel
 * or on the server, and checks the other side. The Entry helper fills the trigger buffer dialog
 * when the panel's menu opens it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZENLELIO.MTB.Api;

namespace MTBTest.Tests
{
	/// <summary>
	/// The lamp, fluorescence lamp, FL LED, LED controller, LED shutter and beam combiner panels.
	/// </summary>
	public class LampTests : Bench
	{
		/// <summary>
		/// Shared by the constructor and the buffer test; the panels show the same component.
		/// </summary>
		readonly IMTBFluorescenceLEDControl m_Controller = (IMTBFluorescenceLEDControl)Server.Root.GetComponent("MTBFLLEDController");

		public LampTests()
		{
			m_Controller.SetOperationMode(MTBFluorescenceLEDOperationMode.mtbFLLightOpModeLEDLight, MTBFluorescenceLEDTriggerMode.mtbFLLightTrigModeContinuous, MTBCmdSetModes.MTBCmdSetMode_Sync);
			// An all-zero entry at index 0 is the entry of no duration that the buffer test reads
			// and edits.
			m_Controller.SetTriggerBufferEntry(0, new double[4], "%", new uint[] { 0 });
		}

		[Fact]
		public void LampUnitsSliderSetAndSwitches()
		{
			Build();
			IMTBLamp server = (IMTBLamp)Server.Root.GetComponent("MTBTLHalogenLamp");
			// 30% of the 0..12 V range is 3.6 V, which the slider shows once units are V.
			server.SetPosition(30, "%", MTBCmdSetModes.MTBCmdSetMode_Sync);
			LampControl lamp = Panel<LampControl>("TL halogen lamp (TL)");
			FloatTrackBar bar = Ui.Find<FloatTrackBar>(lamp, "floatTrackBar");

			Ui.Find<ComboBox>(lamp, "comboBoxUnits").SelectedItem = "V";
			Assert.Equal(new[] { 0, 12, 3.6 }, new[] { bar.Minimum, bar.Maximum, Math.Round(bar.Value, 6) });
			Ui.Find<CheckBox>(lamp, "checkBoxSync").Checked = true;
			Ui.Find<CheckBox>(lamp, "checkBoxRelative").Checked = true;
			Ui.Find<CheckBox>(lamp, "checkBoxLocked").Checked = true;
			// Relative +2.4 V from 3.6 V gives 6 V, which is 50% of 12.
			Set(lamp, "textBoxDesiredPos", "2.4", "buttonSetPosition");
			Assert.Equal(50, server.GetPosition("%"), 6);
			Assert.Equal(6, bar.Value, 6);
			Assert.Equal("Settled", Ui.Find<StatusBar>(lamp, "statusBar").Panels[0].Text);
			// 25% of 12 V is 3 V, which Get reads back after the slider is zeroed.
			Scroll(bar, 0.25);
			Assert.Equal(25, server.GetPosition("%"), 6);
			bar.Value = 0;
			Ui.Click(lamp, "buttonGetPosition");
			Assert.Equal(3, bar.Value, 6);

			// Each click toggles one switch; afterwards the lamp is off, 3200K is on and remote is
			// off.
			foreach (string box in new[] { "checkBoxOn", "checkBox3200K", "checkBoxRemote" })
				Ui.Click(lamp, box);
			Assert.Equal(MTBOnOff.MTBOnOffOff, server.GetOnOff());
			Assert.Equal(MTBOnOff.MTBOnOffOn, server.Get3200K());
			Assert.Equal(MTBOnOff.MTBOnOffOff, server.GetRemote());
			// Changed on the server, so the check boxes show the panel follows server changes.
			server.SetRemote(MTBOnOff.MTBOnOffOn);
			server.Set3200K(MTBOnOff.MTBOnOffOff, MTBCmdSetModes.MTBCmdSetMode_Sync);
			server.SetOnOff(MTBOnOff.MTBOnOffOn, MTBCmdSetModes.MTBCmdSetMode_Sync);
			Assert.True(Ui.Find<CheckBox>(lamp, "checkBoxRemote").Checked);
			Assert.False(Ui.Find<CheckBox>(lamp, "checkBox3200K").Checked);
			Assert.True(Ui.Find<CheckBox>(lamp, "checkBoxOn").Checked);

			// Relative mode is still on, so 10 is added to the current 3 V, and 13 falls outside
			// 0..12.
			Assert.Equal(new[] { "The value 13 is outside the range 0..12." }, Ui.Modal(() => Set(lamp, "textBoxDesiredPos", "10", "buttonSetPosition")));
			// While another client holds the lock, the switch click is refused and the lamp stays
			// on.
			Server.LockedByAnother("MTBTLHalogenLamp", () =>
				Assert.Equal(new[] { "TL halogen lamp: component is locked." }, Ui.Modal(() => Ui.Click(lamp, "checkBoxOn"))));
			Assert.Equal(MTBOnOff.MTBOnOffOn, server.GetOnOff());
		}

		[Fact]
		public void FluorescenceLampLevelsAndHours()
		{
			Build();
			IMTBFluorescenceLamp server = (IMTBFluorescenceLamp)Server.Root.GetComponent("MTBFluoLamp");
			server.SetLevel(1, MTBCmdSetModes.MTBCmdSetMode_Sync);
			FluorescenceLampControl lamp = Panel<FluorescenceLampControl>("Fluorescence lamp");
			StatusBar status = Ui.Find<StatusBar>(lamp, "statusBar");
			// The status shows the server's current warming state.
			Assert.Equal(server.IsWarmingUp() ? "Warming up!" : "Ready", status.Panels[1].Text);

			Ui.Click(lamp, "radioButtonLevel2");
			Assert.Equal(2, server.GetLevel());
			// The slider shows the stored position of the level now chosen.
			Assert.Equal(server.GetLevelPosition("%", 2), Ui.Find<FloatTrackBar>(lamp, "floatTrackBar").Value);
			Set(lamp, "textBoxDesiredPosLevel2", "40", "buttonSetPosLevel2");
			Assert.Equal("40", Text(lamp, "textBoxCurrentPosLevel2"));
			Assert.Equal(40, server.GetPosition("%"));
			// Setting level 1's position while level 2 is active leaves the output at 40; it
			// becomes 90 only when level 1 is chosen.
			Set(lamp, "textBoxDesiredPosLevel1", "90", "buttonSetPosLevel1");
			Assert.Equal(40, server.GetPosition("%"));
			server.SetLevel(1, MTBCmdSetModes.MTBCmdSetMode_Sync);
			Assert.True(Ui.Find<RadioButton>(lamp, "radioButtonLevel1").Checked);
			Assert.Equal(90, server.GetPosition("%"));
			Ui.Find<TextBox>(lamp, "textBoxCurrentPosLevel1").Text = "";
			Ui.Click(lamp, "buttonGetPosLevel1");
			Assert.Equal("90", Text(lamp, "textBoxCurrentPosLevel1"));

			Ui.Find<TextBox>(lamp, "textBoxOperatingHours").Text = "";
			Ui.Click(lamp, "buttonOperatingHours");
			Assert.InRange(double.Parse(Text(lamp, "textBoxOperatingHours")), 1234.5, 1235);

			Ui.Find<CheckBox>(lamp, "checkBoxSync").Checked = true;
			// 120 is above the 0..100 range and is refused with a box.
			Assert.Equal(new[] { "The value 120 is outside the range 0..100." }, Ui.Modal(() => Set(lamp, "textBoxDesiredPosLevel1", "120", "buttonSetPosLevel1")));
		}

		/// <summary>
		/// The lamp, lit again, tells the end of its warm-up by itself.
		/// </summary>
		[Fact]
		public void FluorescenceLampWarmUpEndIsShown()
		{
			IMTBFluorescenceLamp server = (IMTBFluorescenceLamp)Server.Root.GetComponent("MTBFluoLamp");
			// Calls the server object's non-public Light method before Build, so the panel opens
			// while the lamp is warming up.
			server.GetType().GetMethod("Light", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(server, null);
			Build();
			FluorescenceLampControl lamp = Panel<FluorescenceLampControl>("Fluorescence lamp");
			StatusBar status = Ui.Find<StatusBar>(lamp, "statusBar");
			Ui.Click(lamp, "m_CheckBoxEnableEventLogging");
			Assert.Equal("Warming up!", status.Panels[1].Text);
			// The end of warm-up arrives by itself; WaitFor pumps messages so the panel and the
			// event log see it.
			WaitFor(() => status.Panels[1].Text == "Ready");
			Assert.Contains(EventList.Items.Cast(), line => line.Contains("WarmingUpChanged"));
		}

		[Fact]
		public void LEDPanelsShowFilterTriggerChannelAndPulseDuration()
		{
			Build();
			// Index 1 is the second LED, shown in the panel named LED 2.
			IMTBFluorescenceLED server = m_Controller.LED[1];
			FLLEDControl led = Panel<FLLEDControl>("LED 2 (470nm)");
			Assert.Equal("Ex 470/40 (450nm...490nm)", Text(led, "labelExcFilterValue"));

			Ui.Click(led, "radioButton3");
			Assert.Equal(3, server.GetTriggerChannel());
			Ui.Click(led, "radioButton0");
			Assert.Equal(0, server.GetTriggerChannel());
			// Set on the server directly, so the checked radio button shows the panel follows it;
			// Get later undoes a wrong choice on the panel.
			server.SetTriggerChannel(7);
			Assert.True(Ui.Find<RadioButton>(led, "radioButton7").Checked);
			Ui.Find<RadioButton>(led, "radioButton1").Checked = true;
			Ui.Click(led, "buttonGetTriggerChannel");
			Assert.True(Ui.Find<RadioButton>(led, "radioButton7").Checked);

			Set(led, "textBoxDesiredDuration", "250", "buttonSetDuration");
			Assert.Equal(250u, server.GetPulseDuration());
			Assert.Equal("250", Text(led, "textBoxCurrentDuration"));
			Ui.Find<TextBox>(led, "textBoxCurrentDuration").Text = "";
			Ui.Click(led, "buttonGetDuration");
			Assert.Equal("250", Text(led, "textBoxCurrentDuration"));
			// Pulse durations must be 1..1000000, so 0 is refused.
			Assert.Equal(new[] { "The value 0 is outside the range 1..1000000." }, Ui.Modal(() => Set(led, "textBoxDesiredDuration", "0", "buttonSetDuration")));

			// Lamp part: the LED's brightness, and the panel off while external light is used.
			Set(led, "textBoxDesiredPos", "60", "buttonSetPosition");
			Assert.Equal(60, server.GetPosition("%"));
			// External light mode deactivates the LED and disables its panel's main group.
			Ui.Click(Panel<FLLEDControlControl>("FL LED controller"), "radioButtonOpModeExtLight");
			Assert.False(server.IsActive);
			Assert.False(Ui.Find<GroupBox>(led, "m_MainGroupBox").Enabled);
		}

		[Fact]
		public void LEDControllerModesBufferAndInvertedLines()
		{
			Build();
			FLLEDControlControl control = Panel<FLLEDControlControl>("FL LED controller");
			ListBox buffer = Ui.Find<ListBox>(control, "listBoxTriggerBuffer");
			ToolStripItemCollection menu = buffer.ContextMenuStrip.Items;
			Assert.Equal(new[] { "LED 1", "LED 2", "LED 3", "LED 4" }, Ui.Find<ListBox>(control, "listBoxLEDs").Items.Cast());

			Ui.Click(control, "radioButtonOpModeTrigBuf");
			Ui.Click(control, "radioButtonTrigModePulsed");
			MTBFluorescenceLEDOperationMode op;
			MTBFluorescenceLEDTriggerMode trig;
			m_Controller.GetOperationMode(out op, out trig);
			Assert.Equal(MTBFluorescenceLEDOperationMode.mtbFLLightOpModeTrigBuf, op);
			Assert.Equal(MTBFluorescenceLEDTriggerMode.mtbFLLightTrigModePulsed, trig);
			// Clicking the changing mode leaves the trigger buffer mode checked.
			Ui.Click(control, "radioButtonOpModeChanging");
			Assert.True(Ui.Find<RadioButton>(control, "radioButtonOpModeTrigBuf").Checked);
			Ui.Find<RadioButton>(control, "radioButtonTrigModeGated").Checked = true;
			Ui.Click(control, "buttonGetTrigMode");
			Assert.True(Ui.Find<RadioButton>(control, "radioButtonTrigModePulsed").Checked);

			// The buffer ends with an entry of no duration; editing it and adding one after it.
			Ui.Click(control, "buttonGetTriggerBuffer");
			buffer.SelectedIndex = buffer.Items.Count - 1;
			Ui.Modal(() => menu["editEntryToolStripMenuItem"].PerformClick(), Entry("10", "20", "30", "40", "100"));
			Ui.Modal(() => menu["addEntryToolStripMenuItem"].PerformClick(), Entry("5", "5", "5", "5", "50"));
			// Cancelling the dialog adds nothing.
			Ui.Modal(() => menu["addEntryToolStripMenuItem"].PerformClick(), form => Ui.Press(form, "Cancel"));
			buffer.SelectedIndex = 0;
			// Clone appends a copy of entry 0, giving three entries; removing index 1 drops the 5%
			// entry.
			menu["cloneEntryToolStripMenuItem"].PerformClick();
			Assert.Equal(3, buffer.Items.Count);
			buffer.ClearSelected();
			buffer.SelectedIndex = 1;
			menu["removeEntriesToolStripMenuItem"].PerformClick();
			Ui.Click(control, "buttonSetTriggerBuffer");
			Ui.Click(control, "buttonGetTriggerBuffer");
			// The two entries sent come back, followed by a third entry of zero duration and
			// brightness.
			Assert.Equal(new[] { "[0] 100ms 10, 20, 30, 40%", "[1] 100ms 10, 20, 30, 40%", "[2] 0ms 0, 0, 0, 0%" }, buffer.Items.Cast());

			buffer.SelectedIndex = 1;
			menu["setPointerToolStripMenuItem"].PerformClick();
			Assert.Equal(1, m_Controller.GetTriggerBufferPointer());
			buffer.ClearSelected();
			Ui.Click(control, "buttonGetPointer");
			Assert.Equal(1, buffer.SelectedIndex);

			Ui.Click(control, "checkBoxTrigIn2");
			Ui.Click(control, "checkBoxTrigOut5");
			Ui.Click(control, "buttonSetInvertTrig");
			byte[] inverted, invertedOut;
			m_Controller.GetInvertTriggerSignal(out inverted, out invertedOut);
			// One byte per trigger line: input 2 and output 5 are set to 1.
			Assert.Equal(new byte[] { 0, 0, 1, 0, 0, 0, 0, 0 }, inverted);
			Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 1, 0, 0 }, invertedOut);
			Ui.Find<CheckBox>(control, "checkBoxTrigIn2").Checked = false;
			Ui.Click(control, "buttonGetInvertTrig");
			Assert.True(Ui.Find<CheckBox>(control, "checkBoxTrigIn2").Checked);
			// Cleared on the server, so the unchecked box shows the panel follows the change.
			m_Controller.SetInvertTriggerSignal(new byte[8], new byte[8]);
			Assert.False(Ui.Find<CheckBox>(control, "checkBoxTrigOut5").Checked);

			// Text that is no number is shown, and cloning stops at the 256 entries a byte numbers.
			Assert.Equal(new[] { "Input string was not in a correct format." }, Ui.Modal(() => menu["addEntryToolStripMenuItem"].PerformClick(),
				form => { if (form is TrigBufInputDialog) Entry("x", "5", "5", "5", "50")(form); else form.Close(); }).GetRange(1, 1));
			buffer.SelectedIndex = 0;
			// The loop clicks clone more times than needed to reach 256, so the count must stop
			// there.
			for (int i = buffer.Items.Count; i <= 256; i++)
				menu["cloneEntryToolStripMenuItem"].PerformClick();
			Assert.Equal(256, buffer.Items.Count);
			// An entry of a one-LED controller shows its one brightness.
			Assert.Equal("[0] 250ms 40%", new TriggerBufferEntry(0, new double[] { 40 }, "%", new uint[] { 250 }).ToString());
		}

		/// <summary>
		/// Fills the trigger buffer dialog (four brightnesses, then the duration) and presses OK.
		/// </summary>
		static Action<Form> Entry(params string[] values)
		{
			return form =>
			{
				// Boxes are numbered 1..4 for values[0..3]; values[4] is the duration.
				for (int i = 1; i <= 4; i++)
					Ui.Find<TextBox>(form, "textBoxBrightness" + i).Text = values[i - 1];
				Ui.Find<TextBox>(form, "textBoxDuration").Text = values[4];
				Ui.Press(form, "OK");
			};
		}

		[Fact]
		public void LEDShutterExposesAndBeamCombinerShowsItsWavelength()
		{
			Build();
			ChangerControl shutter = Panel<FLLEDShutterControl>("FL LED shutter");
			Assert.Equal(new[] { "Closed ", "Open " }, Ui.Find<ComboBox>(shutter, "comboBoxElements").Items.Cast());
			Ui.Click(shutter, "m_CheckBoxEnableEventLogging");
			// The log shows the shutter settled at 2, and afterwards the server position is back
			// at 1.
			Ui.Click(shutter, "buttonExpose");
			Assert.Contains("FLLEDShutter PositionSettled: 2", EventList.Items.Cast());
			Assert.Equal(1, ((IMTBChanger)Server.Root.GetComponent("MTBFLLEDShutter")).Position);

			BeamCombinerControl combiner = Panel<BeamCombinerControl>("Beam combiner (12)");
			Assert.Equal("505", Text(combiner, "textBoxWavelength"));
		}

		[Fact]
		public void LampsLogEventsAndStressRunsAndStops()
		{
			// The stress runs need this mode, which is set before Build.
			m_Form.ProfiModeEnabled = true;
			Build();
			StressRunsAndStops(Panel<LampControl>("TL halogen lamp (TL)"), "textBoxDesiredPos", "10", "buttonSetPosition");
			StressRunsAndStops(Panel<FluorescenceLampControl>("Fluorescence lamp"), "textBoxDesiredPos", "10", "buttonSetPosition");
		}
	}
}
