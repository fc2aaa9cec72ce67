/*
 * Tests that the device panels and the demo form show and change what the component server holds.
 * Each test puts state on the server through Server's own client, builds or opens the UI, and then
 * works the controls through Ui as a user would. Its checks cover both the panel texts and the
 * values read back from the server, so a wrong result shows up on either side. The status-bar
 * panel indexes (0 sensor, 1 saturation, 2 status, 3 error) follow from the assertions below.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MTBDemoNET;
using Xunit;
using ZENLELIO.MTB.Api;

namespace MTBTest.Tests
{
	/// <summary>
	/// The incubation, eyepiece, camera adapter and camera port panels, and the whole
	/// configuration in both programs.
	/// </summary>
	public class PortTests : Bench
	{
		/// <summary>
		/// Returns one status-bar panel's text. Ui.Find searches breadth-first, so it takes the
		/// panel's own status bar before any nested one.
		/// </summary>
		static string Status(Control panel, int index)
		{
			return Ui.Find<StatusBar>(panel, "statusBar").Panels[index].Text;
		}

		[Fact]
		public void IncubationValuesSwitchesAndStatus()
		{
			// The CO2 channel is set to 5 % and switched on before Build, so the panel starts from
			// these values.
			IMTBIncubationChannel co2 = (IMTBIncubationChannel)Server.Root.GetComponent("MTBIncubationCO2Channel");
			co2.SetPosition(5, "%", MTBCmdSetModes.MTBCmdSetMode_Sync);
			co2.SetOnOff(MTBOnOff.MTBOnOffOn, MTBCmdSetModes.MTBCmdSetMode_Sync);
			Build();
			IncubationControl temperature = Panel<IncubationControl>("Temperature");
			FloatTrackBar bar = Ui.Find<FloatTrackBar>(temperature, "floatTrackBar");

			// In °F the range becomes 68..113, which is 20..45 °C converted as C*9/5+32.
			Ui.Find<ComboBox>(temperature, "comboBoxUnits").SelectedItem = "\u00b0F";
			Assert.Equal(new[] { 68, 113.0 }, new[] { bar.Minimum, bar.Maximum });
			Set(temperature, "textBoxDesiredPos", "95", "buttonSetPosition");
			// The server keeps °C: 95 °F gives (95-32)*5/9 = 35. The last argument is the
			// precision in decimal places.
			Assert.Equal(35, ((IMTBIncubationSensor)Server.Root.GetComponent("MTBIncubationTemperatureChannel1")).GetTargetPosition("\u00b0C"), 6);
			Assert.Equal(95, bar.Value, 6);
			Assert.Equal("95", Text(temperature, "textBoxTargetPos"));
			// Clearing the box before the click shows that Get reads the target again in the
			// chosen unit, rather than leaving stale text.
			Ui.Find<TextBox>(temperature, "textBoxTargetPos").Text = "";
			Ui.Click(temperature, "buttonGetTargetPos");
			Assert.Equal("95", Text(temperature, "textBoxTargetPos"));
			Assert.Equal("Sensor: Available", Status(temperature, 0));

			IncubationControl gas = Panel<IncubationControl>("CO2");
			// The saturation text reads Low at 5 % and High after 10 is set.
			Ui.Click(gas, "m_CheckBoxEnableEventLogging");
			Assert.Equal("CO2 Saturation: Low", Status(gas, 1));
			Set(gas, "textBoxDesiredPos", "10", "buttonSetPosition");
			Assert.Equal("CO2 Saturation: High", Status(gas, 1));
			// Switching the channel off changes the server, sets the saturation to None and logs
			// the event.
			Ui.Click(gas, "checkBoxChannelOn");
			Assert.Equal(MTBOnOff.MTBOnOffOff, co2.GetOnOff());
			Assert.Equal("CO2 Saturation: None", Status(gas, 1));
			Assert.Contains("IncubationCO2Channel SaturationChanged: MTBSaturationTypeNone", EventList.Items.Cast());
			// A change made by the other client must still reach the check box.
			co2.SetOnOff(MTBOnOff.MTBOnOffOn, MTBCmdSetModes.MTBCmdSetMode_Sync);
			Assert.True(Ui.Find<CheckBox>(gas, "checkBoxChannelOn").Checked);

			IncubationControl circulator = Panel<IncubationControl>("Circulator");
			Assert.Equal("Error: None", Status(circulator, 3));
			// Each click toggles the circulator: first Stopped, then Running again.
			Ui.Click(circulator, "checkBoxChannelOn");
			Assert.Equal("Status: Stopped", Status(circulator, 2));
			Ui.Click(circulator, "checkBoxChannelOn");
			Assert.Equal("Status: Running", Status(circulator, 2));

			IncubationControl humidity = Panel<IncubationControl>("Humidity");
			Assert.Equal("Sensor: Not Available", Status(humidity, 0));
			// With no sensor, the get/set controls stay disabled.
			Assert.False(Ui.Find<Panel>(humidity, "panelGetSetControls").Enabled);

			// In sync mode an out-of-range value opens a message box. Ui.Modal closes the box and
			// returns its text.
			Ui.Find<CheckBox>(temperature, "checkBoxSync").Checked = true;
			Assert.Equal(new[] { "The value 120 is outside the range 68..113." }, Ui.Modal(() => Set(temperature, "textBoxDesiredPos", "120", "buttonSetPosition")));
		}

		[Fact]
		public void PortTotalsFollowTheObjective()
		{
			IMTBChanger objectives = Server.Changer("MTBObjectiveChanger");
			// Position 1 gives a 5x objective, as the totals show: 10*5 = 50, 23/5 = 4.6, 0.63*5 =
			// 3.15 and 1*5 = 5.
			objectives.SetPosition(1, MTBCmdSetModes.MTBCmdSetMode_Sync);
			Build();
			EyepieceControl eyepiece = Panel<EyepieceControl>("Eyepiece");
			CameraAdapterControl adapter = Panel<CameraAdapterControl>("Camera adapter");
			DigiportControl port = Panel<DigiportControl>("Camera port");
			Assert.Equal(new[] { "10", "23", "50", "4.6" }, new[] { Text(eyepiece, "textBoxMagnification"), Text(eyepiece, "textBoxFieldOfView"),
				Text(eyepiece, "textBoxTotalMagnification"), Text(eyepiece, "textBoxTotalFieldOfView") });
			Assert.Equal(new[] { "0.63", "3.15", "CAM-0451" }, new[] { Text(adapter, "textBoxMagnification"), Text(adapter, "textBoxTotalMagnification"), Text(adapter, "textBoxCameraID") });
			Assert.Equal(new[] { "1", "5", "CAM-0452", "160" }, new[] { Text(port, "textBoxMagnification"), Text(port, "textBoxTotalMagnification"),
				Text(port, "textBoxCameraID"), Text(port, "textBoxFocalLength") });

			// The 63x/1.40 oil objective.
			Ui.Find<ComboBox>(Panel<ChangerControl>("Objective changer"), "comboBoxElements").SelectedIndex = 4;
			Assert.Equal(new[] { "630", "0.365", "1.011" }, new[] { Text(eyepiece, "textBoxTotalMagnification"), Text(eyepiece, "textBoxTotalFieldOfView"), Text(eyepiece, "textBoxDepthOfField") });
			Assert.Equal("39.69", Text(adapter, "textBoxTotalMagnification"));
			Assert.Equal("63", Text(port, "textBoxTotalMagnification"));
		}

		/// <summary>
		/// The stand-in's configuration, by the IDs the test bench knows.
		/// </summary>
		static readonly string[] Configured =
		{
			"MTBMicroscopeManager", "MTBFocus", "MTBStage", "MTBTLHalogenLamp", "MTBFluoLamp", "MTBObjectiveChanger", "MTBReflectorChanger",
			"MTBRLShutter", "MTBTLFieldStop", "MTBRLApoTome", "MTBCoupledZoom", "MTBEyePiece", "MTBCameraAdapter", "MTBCameraPort",
			"MTBFocusStabilizer", "MTBCSUDiskSpeed", "MTBFLLEDController", "MTBLED1", "MTBLED2", "MTBLED3", "MTBLED4", "MTBFLLEDShutter",
			"MTBFLLEDCombiner12", "MTBIncubationTemperatureChannel1", "MTBIncubationCO2Channel", "MTBIncubationTemperatureChannel2",
			"MTBIncubationHumiditySensor"
		};

		[Fact]
		public void EveryConfiguredComponentIsFoundAndGetsAPanel()
		{
			Connect();
			string found = ((TextBox)Find<Panel>("panelDevice").Controls[0]).Text;
			// Wrapping each ID in line breaks matches whole lines only. The break appended to
			// found lets the last line match as well.
			foreach (string id in Configured)
				Assert.Contains("\r\n" + id + "\r\n", found + "\r\n");

			Click("buttonBuildUIRel");
			// Building adds one list item per component. The device panel holds a panel for each
			// component plus three other controls.
			Assert.Equal(Configured.Length, Find<ListView>("listViewComponents").Items.Count);
			Assert.Equal(Configured.Length + 3, Find<Panel>("panelDevice").Controls.Count);
		}

		[Fact]
		public void DemoListsEveryDeviceAndDisablesTheChangerGroupForOtherComponents()
		{
			using (MTBDemoNetForm demo = new MTBDemoNetForm())
			{
				demo.Show();
				Ui.Click(demo, "btnConnect");
				ComboBox devices = Ui.Find<ComboBox>(demo, "ddlDevices");
				ComboBox components = Ui.Find<ComboBox>(demo, "ddlComponents");
				Assert.Equal(new[] { "Stand", "LED", "Incubation" }, devices.Items.Cast());
				Assert.Equal("Microscope manager", components.Text);
				// Microscope manager is not a changer, so Set position stays disabled until RL
				// shutter is chosen.
				Assert.False(Ui.Find<Button>(demo, "btnSetPosition").Enabled);

				components.SelectedItem = "RL shutter";
				Assert.True(Ui.Find<Button>(demo, "btnSetPosition").Enabled);
				// Choosing another device reloads its components and disables the changer buttons
				// again.
				devices.SelectedItem = "Incubation";
				Assert.Equal(new[] { "Temperature", "CO2", "Circulator", "Humidity" }, components.Items.Cast());
				Assert.False(Ui.Find<Button>(demo, "btnSetPosition").Enabled);
				Ui.Click(demo, "btnClose");
			}
		}
	}
}
