/*
 * Drives the focus axis, stage and field stop servo panels through their own controls, then checks
 * the result both on the panel and on the server component behind it. xUnit makes a new instance
 * for each test, so the constructor puts the focus axis back to a known state before every test:
 * no software limits, stopped, and at 5000 µm. Each test first calls Build to connect and lay out
 * the panels. It then finds a panel by caption and its child controls by name, and raises mouse,
 * scroll, key and leave events on them as a user would. Moves run on the server while the test
 * thread waits. The test waits with Thread.Sleep for held buttons, or with WaitFor, which pumps
 * the window's messages so that events from other threads reach the panels.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZENLELIO.MTB.Api;

namespace MTBTest.Tests
{
	/// <summary>
	/// The focus axis, stage and field stop servo panels.
	/// </summary>
	public class AxisTests : Bench
	{
		/// <summary>
		/// Field initializers run before the Bench constructor, so the component is fetched before
		/// the window exists.
		/// </summary>
		readonly IMTBAxis m_Focus = (IMTBAxis)Server.Root.GetComponent("MTBFocus");

		public AxisTests()
		{
			// What an earlier test left behind.
			m_Focus.EnableSWLimit(false, false);
			// The first argument picks the upper limit when true, as IsSWLimitEnabled(true) for
			// the upper check box shows. These two calls turn off both limits, so an upper limit
			// of 6000 left by another test cannot cap the moves below.
			m_Focus.EnableSWLimit(true, false);
			// Halts any continuous move still running, so the synchronous SetPosition that follows
			// is not mixed with it.
			m_Focus.Stop();
			// Every test starts here: 5000 µm shows as "5" in mm, and the lock test expects the
			// axis still to be at 5000.
			m_Focus.SetPosition(5000, "\u00b5m", MTBCmdSetModes.MTBCmdSetMode_Sync);
		}

		/// <summary>
		/// Looked up afresh on each use, because Build lays out the panels anew.
		/// </summary>
		AxisControl Focus
		{
			get { return Panel<AxisControl>("Focus"); }
		}

		/// <summary>
		/// Sets the three mode check boxes that the panel reads when its set buttons are pressed;
		/// with relative on, the typed value is an offset from the current position.
		/// </summary>
		static void Modes(Control panel, bool sync, bool relative, bool locked)
		{
			Ui.Find<CheckBox>(panel, "checkBoxSync").Checked = sync;
			Ui.Find<CheckBox>(panel, "checkBoxRelative").Checked = relative;
			Ui.Find<CheckBox>(panel, "checkBoxLocked").Checked = locked;
		}

		[Fact]
		public void AxisUnitsPositionSetAndMoves()
		{
			Build();
			AxisControl focus = Focus;
			// Switching units converts the shown range and deviations; 0..10 mm is the same axis
			// range that ends at 10000 µm further on.
			Ui.Find<ComboBox>(focus, "comboBoxPosUnits").SelectedItem = "mm";
			Assert.Equal("0..10", Text(focus, "labelPosRange"));
			// The expected texts come from double.ToString, so they follow the current culture's
			// decimal separator just as the panel's texts do.
			Assert.Equal((0.0002).ToString(), Text(focus, "textBoxMaxDeviation"));
			Assert.Equal((0.00005).ToString(), Text(focus, "textBoxTypDeviation"));
			Assert.Equal((0.000025).ToString(), Text(focus, "textBoxStepWidth"));
			Assert.Equal("5", Text(focus, "textBoxCurrentPos"));

			Modes(focus, true, true, true);
			// Relative move of -1.5 mm from 5 mm gives 3.5 mm, which is 3500 µm on the server.
			Set(focus, "textBoxDesiredPos", "-1.5", "buttonSetPosition");
			Assert.Equal(3500, m_Focus.GetPosition("\u00b5m"), 6);
			Assert.Equal("3.5", Text(focus, "textBoxCurrentPos"));
			Assert.Equal("Settled", Ui.Find<StatusBar>(focus, "statusBar").Panels[0].Text);

			// Forward held and released.
			Ui.Raise(Ui.Find<Button>(focus, "radioButtonAxisForward"), "OnMouseDown", Ui.Mouse(1, 1));
			// The hold lasts about 100 ms; the range below only demands a move of at least 0.05 mm
			// and at most 1.5 mm.
			Thread.Sleep(100);
			Ui.Raise(Ui.Find<Button>(focus, "radioButtonAxisForward"), "OnMouseUp", Ui.Mouse(1, 1));
			double forward = m_Focus.GetPosition("mm");
			Assert.InRange(forward, 3.55, 4.5);
			// The whole double string must match, so the panel shows the server position after
			// release without rounding.
			Assert.Equal(forward.ToString(), Text(focus, "textBoxCurrentPos"));
			Assert.False(m_Focus.IsBusy);

			// Back, then Stop.
			Ui.Raise(Ui.Find<Button>(focus, "radioButtonAxisBack"), "OnMouseDown", Ui.Mouse(1, 1));
			Thread.Sleep(100);
			// Stop ends the back move that is still held; the axis must end between 0.05 mm and 1
			// mm below the forward position.
			Ui.Click(focus, "radioButtonAxisStop");
			Assert.InRange(m_Focus.GetPosition("mm"), forward - 1, forward - 0.05);

			// The velocity slider moves at a share of the speed while held.
			TrackBar slider = Ui.Find<TrackBar>(focus, "trackBarVelMove");
			// With the fast velocity chosen and the slider at its maximum, the scroll event starts
			// a move that lasts only while the slider is held.
			Ui.Find<RadioButton>(focus, "radioButtonFastVelMove").Checked = true;
			slider.Value = slider.Maximum;
			Ui.Raise(slider, "OnScroll", EventArgs.Empty);
			Assert.True(m_Focus.IsBusy);
			// Releasing the slider stops the move and puts the slider back to 0.
			Ui.Raise(slider, "OnMouseUp", Ui.Mouse(1, 1));
			Assert.False(m_Focus.IsBusy);
			Assert.Equal(0, slider.Value);

			Ui.Find<ComboBox>(focus, "comboBoxMoveUnits").SelectedItem = "mm/s";
			// 0.0001..2 mm/s is 0.1..2000 µm/s, so the 2000 typed in the next test is the top
			// speed.
			Assert.Equal((0.0001).ToString() + "..2", Text(focus, "labelMoveRange"));
		}

		/// <summary>
		/// While Forward is held, the position and speed follow the move, which ends by itself at
		/// the end of the range.
		/// </summary>
		[Fact]
		public void AxisMoveIsSeenWhileItRuns()
		{
			Build();
			AxisControl focus = Focus;
			TextBox position = Ui.Find<TextBox>(focus, "textBoxCurrentPos");
			StatusBarPanel speed = Ui.Find<StatusBar>(focus, "statusBar").Panels[4];
			HashSet<string> seen = new HashSet<string>();
			// At 2000 µm/s the 5000 µm from the start to the top of the range take about 2.5 s
			// plus ramping, well inside WaitFor's 10 s.
			Ui.Find<TextBox>(focus, "textBoxMoveSpeed").Text = "2000";
			Ui.Raise(Ui.Find<Button>(focus, "radioButtonAxisForward"), "OnMouseDown", Ui.Mouse(1, 1));
			// Runs on each pass of WaitFor's loop while the window pumps messages; more than three
			// different texts show the panel updates during the move, not only at its end.
			WaitFor(() =>
			{
				seen.Add(position.Text);
				return seen.Count > 3;
			});
			// The speed panel holds a number after a seven-character prefix and before a
			// four-character suffix. Length > 11 keeps Substring from throwing while the text is
			// still short, and the value must come within 500 of the 2000 asked for.
			WaitFor(() => speed.Text.Length > 11 && Math.Abs(double.Parse(speed.Text.Substring(7, speed.Text.Length - 11)) - 2000) < 500);
			WaitFor(() => !m_Focus.IsBusy);
			// The move ends by itself at the top of the range, 10000 µm, with Forward still held.
			Assert.Equal("10000", position.Text);
			Ui.Raise(Ui.Find<Button>(focus, "radioButtonAxisForward"), "OnMouseUp", Ui.Mouse(1, 1));
		}

		[Fact]
		public void AxisSpeedsAreSentWhenTheirBoxIsLeft()
		{
			Build();
			AxisControl focus = Focus;
			// Each row holds the text box, its units combo, its range label, the range in the
			// default units and the range after choosing units index 1. For example, 1..5000
			// becomes 0.001..5, a factor of 1000, so 300 becomes 0.3.
			string[][] boxes =
			{
				new[] { "textBoxContSpeed", "comboBoxContSpeedUnits", "labelContSpeedRange", "1..5000", "0.001..5" },
				new[] { "textBoxContStartSpeed", "comboBoxContStartSpeedUnits", "labelContStartSpeedRange", "10..500", "0.01..0.5" },
				new[] { "textBoxContAccel", "comboBoxContAccelUnits", "labelContAccelRange", "100..10000", "0.1..10" },
			};
			foreach (string[] box in boxes)
			{
				ComboBox units = Ui.Find<ComboBox>(focus, box[1]);
				Assert.Equal(box[3], Text(focus, box[2]));
				Ui.Find<TextBox>(focus, box[0]).Text = "300";
				// Leaving the box sends the value; changing units afterwards only converts the
				// shown text, so the server keeps 300 in the first units.
				Ui.Raise(Ui.Find<TextBox>(focus, box[0]), "OnLeave", EventArgs.Empty);
				units.SelectedIndex = 1;
				Assert.Equal(box[4], Text(focus, box[2]));
				Assert.Equal("0.3", Text(focus, box[0]));
			}
			Assert.Equal(300, m_Focus.GetContinualSpeed("\u00b5m/s"));
			Assert.Equal(300, m_Focus.GetContinualStartSpeed("\u00b5m/s"));
			Assert.Equal(300, m_Focus.GetContinualAcceleration("\u00b5m/s\u00b2"));

			Ui.Find<TextBox>(focus, "textBoxContSpeed").Text = "9";
			// After the loop the box is in the second units, so 9 is above the 5 top and the leave
			// event shows a box instead of sending.
			Assert.Equal(new[] { "The value 9 is outside the range 0.001..5." }, Ui.Modal(() => Ui.Raise(Ui.Find<TextBox>(focus, "textBoxContSpeed"), "OnLeave", EventArgs.Empty)));
		}

		[Fact]
		public void AxisMeasurementLimitsLoadWorkAndCalibration()
		{
			Build();
			AxisControl focus = Focus;
			StatusBar status = Ui.Find<StatusBar>(focus, "statusBar");

			// Origin 1000 with the axis at 5000 gives a measurement position of 5000 - 1000 =
			// 4000.
			Set(focus, "textBoxMeasOrigin", "1000", "buttonSetMeasOrigin");
			Assert.Equal("4000", Text(focus, "textBoxMeasPosition"));
			// Get overwrites the typed 100 with the server's 4000.
			Set(focus, "textBoxMeasPosition", "100", "buttonGetMeasPosition");
			Assert.Equal("4000", Text(focus, "textBoxMeasPosition"));
			// Setting the measurement position to 100 moves the origin instead: 5000 - 100 = 4900.
			Set(focus, "textBoxMeasPosition", "100", "buttonSetMeasPosition");
			Assert.Equal("4900", Text(focus, "textBoxMeasOrigin"));
			// The constructor does not reset the origin, so it is put back here for the tests that
			// follow.
			m_Focus.SetMeasurementOrigin(0, "\u00b5m");

			Set(focus, "textBoxSWLimitUpper", "6000", "buttonSetSWLimitUpper");
			Ui.Click(focus, "checkBoxEnableUpperSWLimit");
			Assert.True(m_Focus.IsSWLimitEnabled(true));
			Modes(focus, true, false, false);
			// Absolute mode; with the upper limit on, the allowed range shrinks to 0..6000 and
			// 7000 is refused with a box.
			Assert.Equal(new[] { "The value 7000 is outside the range 0..6000." }, Ui.Modal(() => Set(focus, "textBoxDesiredPos", "7000", "buttonSetPosition")));
			Set(focus, "textBoxDesiredPos", "6000", "buttonSetPosition");
			// Reaching exactly 6000 puts the axis on the upper software limit, which status panel
			// 2 shows.
			Assert.Equal("SW limit: MTBL_UP", status.Panels[2].Text);
			Set(focus, "textBoxDesiredPos", "5000", "buttonSetPosition");
			Assert.Equal("SW limit: None", status.Panels[2].Text);
			// A second click turns the upper limit off again.
			Ui.Click(focus, "checkBoxEnableUpperSWLimit");
			Assert.False(Ui.Find<CheckBox>(focus, "checkBoxEnableUpperSWLimit").Checked);
			Ui.Find<TextBox>(focus, "textBoxSWLimitLower").Text = "";
			// Clearing the box first makes Get refill it from the server, with the lower limit 0.
			Ui.Click(focus, "buttonGetSWLimitLower");
			Assert.Equal("0", Text(focus, "textBoxSWLimitLower"));

			// Load moves the axis to 0 and Work brings it back to 5000; status panel 1 names the
			// current one.
			Ui.Click(focus, "buttonLoad");
			Assert.Equal("MTBLW_LOAD", status.Panels[1].Text);
			Assert.Equal("0", Text(focus, "textBoxCurrentPos"));
			Ui.Click(focus, "buttonWork");
			Assert.Equal("MTBLW_WORK", status.Panels[1].Text);
			Assert.Equal("5000", Text(focus, "textBoxCurrentPos"));

			ComboBox modes = Ui.Find<ComboBox>(focus, "comboBoxCalibrationMode");
			string[] shown = { "Calibrated on Current Position", "Calibrated on Lower Limit", "Calibrated on Upper Limit" };
			// Each calibration mode is tried in combo order, and its status text must match the
			// same index in shown. The last mode, the upper limit, leaves the axis at 10000.
			for (int i = 0; i < modes.Items.Count; i++)
			{
				modes.SelectedIndex = i;
				Ui.Click(focus, "buttonCalibrate");
				Assert.Equal(shown[i], status.Panels[3].Text);
			}
			Assert.Equal("10000", Text(focus, "textBoxCurrentPos"));
		}

		[Fact]
		public void AxisTriggerModesListAndSteps()
		{
			Build();
			AxisControl focus = Focus;
			IMTBAxisTrigger trigger = m_Focus.Trigger;
			ListBox list = Ui.Find<ListBox>(focus, "listBoxTrigger");
			ToolStripItemCollection menu = list.ContextMenuStrip.Items;

			Ui.Click(focus, "radioButtonTriggerIn");
			// The radio button sets the mode on the server.
			Assert.Equal(MTBAxisTriggerMode.MTBATM_IN, trigger.GetTriggerMode());
			Ui.Click(focus, "radioButtonTriggerOff");
			// The mode is set on the server directly, so the checked radio button shows the panel
			// follows server changes.
			trigger.SetTriggerMode(MTBAxisTriggerMode.MTBATM_OUTW, MTBCmdSetModes.MTBCmdSetMode_Sync);
			Assert.True(Ui.Find<RadioButton>(focus, "radioButtonTriggerOutStep").Checked);

			// The list starts empty both in hardware and on the panel.
			Ui.Click(focus, "buttonClearList");
			Ui.Click(focus, "buttonGetTrigList");
			Assert.Empty(list.Items);
			// The dialog takes values split by semicolons; the third value, 20000, beyond the
			// 10000 top of the axis, does not appear.
			Ui.Modal(() => menu["addEntryToolStripMenuItem"].PerformClick(), Answer("100;200;20000"));
			Assert.Equal(new[] { "100", "200" }, list.Items.Cast());
			list.SelectedIndex = 0;
			Ui.Modal(() => menu["editEntryToolStripMenuItem"].PerformClick(), Answer("150"));
			// Clone appends a copy of the selected entry at the end: 150, 200, 150.
			menu["cloneEntryToolStripMenuItem"].PerformClick();
			Assert.Equal(new[] { "150", "200", "150" }, list.Items.Cast());
			list.ClearSelected();
			list.SelectedIndex = 1;
			// The Delete key removes the selected 200, and Set then sends 150, 150 to the
			// hardware.
			Ui.Raise(list, "OnKeyDown", new KeyEventArgs(Keys.Delete));
			Ui.Click(focus, "buttonSetTrigList");
			Assert.Equal(new[] { 150.0, 150.0 }, trigger.GetTriggerPositionList("\u00b5m"));

			list.SelectedIndex = 1;
			// The hardware list pointer moves to the selected index 1.
			menu["setPointerToolStripMenuItem"].PerformClick();
			Assert.Equal(1, trigger.GetTriggerPositionListPointer());
			// Only the panel's entry is changed here; storing it writes just index 1 to hardware.
			list.Items[1] = "300";
			list.SelectedIndex = 1;
			menu["storeEntryToHWToolStripMenuItem"].PerformClick();
			Assert.Equal(300, trigger.GetTriggerPositionListEntry(1, "\u00b5m"));
			list.ClearSelected();
			// Get pointer selects the hardware pointer's index in the list.
			Ui.Click(focus, "buttonGetPointer");
			Assert.Equal(1, list.SelectedIndex);
			// Removing entries acts on the panel's list only; reading back from hardware still
			// gives 150 and 300.
			menu["removeEntriesToolStripMenuItem"].PerformClick();
			Ui.Click(focus, "buttonGetTrigList");
			Assert.Equal(new[] { "150", "300" }, list.Items.Cast());

			Ui.Find<TextBox>(focus, "textBoxTriggerStartPosition").Text = "1000";
			Ui.Find<TextBox>(focus, "textBoxTriggerStepSize").Text = "50";
			Ui.Find<TextBox>(focus, "textBoxTriggerNumOfSteps").Text = "4";
			// The step label lists start + i * step for i = 0..3: 1000, 1050, 1100, 1150.
			Assert.Equal("1000, 1050, 1100, 1150", Text(focus, "labelSteps"));
			Ui.Click(focus, "buttonSetTrigSteps");
			Set(focus, "textBoxTriggerStepNumber", "3", "buttonSetTrigStepNumber");
			// The start box is cleared so that Get must refill it from the hardware.
			Ui.Find<TextBox>(focus, "textBoxTriggerStartPosition").Text = "";
			Ui.Click(focus, "buttonGetTrigSteps");
			Ui.Click(focus, "buttonGetTrigStepNumber");
			Assert.Equal("1000", Text(focus, "textBoxTriggerStartPosition"));
			Assert.Equal("3", Text(focus, "textBoxTriggerStepNumber"));
			// With 4 steps, step numbers 0..4 are allowed, so 5 is refused.
			Assert.Equal(new[] { "The value 5 is outside the range 0..4." }, Ui.Modal(() => Set(focus, "textBoxTriggerStepNumber", "5", "buttonSetTrigStepNumber")));
		}

		[Fact]
		public void StageGetsSetsMovesAndMeasures()
		{
			IMTBStage server = (IMTBStage)Server.Root.GetComponent("MTBStage");
			// Set on the server before Build, so the panel starts from this position.
			server.SetPosition(50000, 37500, "\u00b5m", MTBCmdSetModes.MTBCmdSetMode_Sync);
			Build();
			StageControl stage = Panel<StageControl>("Stage");
			AxisControl x = Ui.Find<AxisControl>(stage, "xAxisControl");
			AxisControl y = Ui.Find<AxisControl>(stage, "yAxisControl");

			x.DesiredPosition = 100;
			y.DesiredPosition = 200;
			// Relative mode adds 100 and 200 to 50000 and 37500, giving 50100 and 37700.
			Modes(stage, true, true, true);
			Ui.Click(stage, "buttonSetPosition");
			double px, py;
			server.GetPosition(out px, out py, "\u00b5m");
			Assert.Equal(new[] { 50100.0, 37700.0 }, new[] { px, py });
			Assert.Equal("Settled", Ui.Find<StatusBar>(stage, "statusBar").Panels[0].Text);
			// The panel values are zeroed so that Get must read them again from the server.
			x.Position = 0;
			y.Position = 0;
			Ui.Click(stage, "buttonGetPosition");
			Assert.Equal(new[] { 50100.0, 37700.0 }, new[] { x.Position, y.Position });

			// Forward moves both axes upward for about 50 ms; Back then lowers X below where it
			// stopped.
			Ui.Click(stage, "radioButtonStageForward");
			Thread.Sleep(50);
			Ui.Click(stage, "radioButtonStageStop");
			server.GetPosition(out px, out py, "\u00b5m");
			Assert.True(px > 50100 && py > 37700);
			Ui.Click(stage, "radioButtonStageBack");
			Thread.Sleep(50);
			Ui.Click(stage, "radioButtonStageStop");
			Assert.True(server.XAxis.GetPosition("\u00b5m") < px);

			// Measurement positions 300 and 400 give a distance of 500, the square root of 300² +
			// 400².
			server.XAxis.SetMeasurementPosition(300, "\u00b5m");
			server.YAxis.SetMeasurementPosition(400, "\u00b5m");
			Assert.Equal("500", Text(stage, "textBoxMeasDistance"));
			Ui.Find<TextBox>(stage, "textBoxMeasDistance").Text = "";
			Ui.Click(stage, "buttonGetMeasDistance");
			Assert.Equal("500", Text(stage, "textBoxMeasDistance"));
		}

		[Fact]
		public void StageMosaicsRunsAndLogsItsProgress()
		{
			Build();
			StageControl stage = Panel<StageControl>("Stage");
			// Logging is turned on so each mosaic tile writes a line to the event list.
			Ui.Click(stage, "m_CheckBoxEnableEventLogging");
			Ui.Find<NumericUpDown>(stage, "numericUpDownXPositions").Value = 3;
			Ui.Find<NumericUpDown>(stage, "numericUpDownYPositions").Value = 2;
			Button mosaics = Ui.Find<Button>(stage, "buttonMosaics");

			// Six tiles, 3 in X by 2 in Y; the button reads Start again once the run is over.
			Ui.Click(stage, "buttonMosaics");
			WaitFor(() => mosaics.Text == "Start");
			// Stop takes effect after the current move; Start waits for it.
			Ui.Click(stage, "buttonMosaics");
			Ui.Click(stage, "buttonMosaics");
			// While the stop waits for the current move, the button stays disabled.
			Assert.False(mosaics.Enabled);
			WaitFor(() => mosaics.Enabled);
			Assert.Equal("Start", mosaics.Text);

			// Tiles are logged as x|y with X running 1..3 within each row. The exact match also
			// means no other mosaic lines were logged.
			List<string> tiles = EventList.Items.Cast().FindAll(line => line.StartsWith("Stage --- MOSAICS"));
			Assert.Equal(new[] { "Stage --- MOSAICS: 1|1", "Stage --- MOSAICS: 2|1", "Stage --- MOSAICS: 3|1",
				"Stage --- MOSAICS: 1|2", "Stage --- MOSAICS: 2|2", "Stage --- MOSAICS: 3|2" }, tiles);
		}

		[Fact]
		public void StageJoystickMovesAndStops()
		{
			m_Form.ProfiModeEnabled = true;
			Build();
			StageControl stage = Panel<StageControl>("Stage");
			IMTBStage server = (IMTBStage)Server.Root.GetComponent("MTBStage");
			Ui.Click(stage, "checkBoxShowJoystick");
			Joystick joystick = Ui.Find<Joystick>(stage, "joystick1");
			Assert.True(joystick.Visible);
			Control stick = Ui.Find<Control>(joystick, "panelStick");
			// The point (c + 40, c) lies 40 pixels right of (c, c), so only X may move.
			int c = stick.ClientSize.Width / 2;

			// Both command modes must give the same result: X moves while held and stops on
			// release, and Y stays where it was.
			foreach (bool independent in new[] { false, true })
			{
				Ui.Find<CheckBox>(joystick, "checkBoxIndependentCommands").Checked = independent;
				double x = server.XAxis.GetPosition("\u00b5m");
				double y = server.YAxis.GetPosition("\u00b5m");
				Ui.Raise(stick, "OnMouseDown", Ui.Mouse(c + 40, c));
				Assert.True(((IMTBBase)server.XAxis).IsBusy);
				Thread.Sleep(50);
				Ui.Raise(stick, "OnMouseUp", Ui.Mouse(c + 40, c));
				Assert.False(((IMTBBase)server.XAxis).IsBusy);
				Assert.True(server.XAxis.GetPosition("\u00b5m") > x);
				Assert.Equal(y, server.YAxis.GetPosition("\u00b5m"));
			}
		}

		[Fact]
		public void ServoUnitsSetsTrackBarMovesAndEndStops()
		{
			IMTBServo server = (IMTBServo)Server.Root.GetComponent("MTBTLFieldStop");
			// 50% of the 0..25 mm range shows as 12.5 on the slider.
			server.SetPosition(50, "%", MTBCmdSetModes.MTBCmdSetMode_Sync);
			Build();
			ServoControl servo = Panel<ServoControl>("TL field stop");
			FloatTrackBar bar = Ui.Find<FloatTrackBar>(servo, "floatTrackBar");
			Ui.Find<ComboBox>(servo, "comboBoxUnits").SelectedItem = "mm";
			Assert.Equal(new[] { 0, 25, 12.5 }, new[] { bar.Minimum, bar.Maximum, bar.Value });

			Modes(servo, true, true, false);
			// Relative +2 mm moves from 12.5 mm to 14.5 mm, and 14.5 / 25 is 58%.
			Set(servo, "textBoxDesiredPos", "2", "buttonSetPosition");
			Assert.Equal(58, server.GetPosition("%"));
			Assert.Equal(14.5, bar.Value);
			// The inner track at 20% of its maximum sets the servo to 20%.
			Scroll(bar, 0.2);
			Assert.Equal(20, server.GetPosition("%"), 6);

			Ui.Find<ComboBox>(servo, "comboBoxMoveUnits").SelectedItem = "mm/s";
			Assert.Equal("0.25..12.5", Text(servo, "labelMoveRange"));

			// Forward runs into the end stop and blocks the button toward it.
			server.SetPosition(99, "%", MTBCmdSetModes.MTBCmdSetMode_Sync);
			Ui.Click(servo, "radioButtonServoForward");
			Thread.Sleep(100);
			Ui.Click(servo, "buttonGetPosition");
			Assert.Equal(25, bar.Value);
			Assert.False(Ui.Find<Button>(servo, "radioButtonServoForward").Enabled);
			Assert.Equal(MTBLimits.MTBL_LW, server.IsOnHWLimit);
			// Moving back off the stop enables the Forward button again.
			Ui.Click(servo, "radioButtonServoBack");
			Thread.Sleep(20);
			Ui.Click(servo, "radioButtonServoStop");
			Assert.True(Ui.Find<Button>(servo, "radioButtonServoForward").Enabled);
			Assert.True(server.GetPosition("%") < 100);

			// A slider left at its default range of 0 to 10 uses the same scale.
			FloatTrackBar plain = new FloatTrackBar();
			plain.Value = 2.5;
			// A value of 2.5 becomes an inner track value of 2500.
			Assert.Equal(2500, Ui.Find<TrackBar>(plain, "trackBar").Value);
		}

		[Fact]
		public void PanelsLogEventsAndStressRunsAndStops()
		{
			m_Form.ProfiModeEnabled = true;
			Build();
			// The stress runs need the mode enabled just above, which is set before Build.
			StressRunsAndStops(Focus, "textBoxDesiredPos", "10", "buttonSetPosition");
			StressRunsAndStops(Panel<ServoControl>("TL field stop"), "textBoxDesiredPos", "10", "buttonSetPosition");
		}

		[Fact]
		public void AxisRefusesMovesOfAnotherClientsLock()
		{
			Build();
			AxisControl focus = Focus;
			// While another client holds the lock, both a set and a held Forward show the lock
			// box, and the axis stays at the constructor's 5000.
			Server.LockedByAnother("MTBFocus", () =>
			{
				Assert.Equal(new[] { "Focus: component is locked." }, Ui.Modal(() => Set(focus, "textBoxDesiredPos", "10", "buttonSetPosition")));
				Assert.Equal(new[] { "Focus: component is locked." }, Ui.Modal(() => Ui.Raise(Ui.Find<Button>(focus, "radioButtonAxisForward"), "OnMouseDown", Ui.Mouse(1, 1))));
				Assert.Equal(5000, m_Focus.GetPosition("\u00b5m"));
			});
		}
	}
}
