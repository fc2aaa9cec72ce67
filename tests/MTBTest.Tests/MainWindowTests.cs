/*
 * Drives the bench's main window through its WinForms controls and checks what it shows and what
 * reaches the server. StartTests calls the form's private static Main by reflection and closes
 * each form that comes up. MainWindowTests inherit from Bench, and most of them start with Connect
 * or Build before clicking buttons, menus and list items. Component panels are reached by the same
 * caption the component list shows, and results are read back from the server components through
 * Server. ListItems turns item collections into string lists so they can be compared with expected
 * text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZENLELIO.MTB.Api;

namespace MTBTest.Tests
{
	/// <summary>
	/// The start of the test bench, through its own Main.
	/// </summary>
	public class StartTests
	{
		/// <summary>
		/// Starts Main with one argument, appends to shown the list the modal run returns, and
		/// reports whether the main window came up in profi mode.
		/// </summary>
		static bool RunMain(string argument, List<string> shown)
		{
			// Stays false unless a form handed to the callback is an MTBTestForm with profi mode
			// on.
			bool profi = false;
			// Main is private and static, so it is looked up with NonPublic | Static. Invoke gets
			// null as its target, and the args array is wrapped in an object[] so that it reaches
			// Main as its single string[] parameter.
			MethodInfo main = typeof(MTBTestForm).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
			shown.AddRange(Ui.Modal(() => main.Invoke(null, new object[] { new[] { argument } }), form =>
			{
				if (form is MTBTestForm)
					profi = ((MTBTestForm)form).ProfiModeEnabled;
				// Each form passed in is closed, so the run can end.
				form.Close();
			}));
			return profi;
		}

		[Fact]
		public void ProfiArgumentTurnsProfiModeOnAndOtherTextIsRefused()
		{
			List<string> shown = new List<string>();
			// The argument 37081 must start in profi mode, with the main window as the only form
			// and its caption carrying the server version.
			Assert.True(RunMain("37081", shown));
			Assert.Equal(new[] { "MTB2004 Test (MTB2004 Server version: 1.0 (stand-in))" }, shown);

			shown.Clear();
			// The word profi itself is refused: the first text is the parameter error, and the
			// mode stays off.
			Assert.False(RunMain("profi", shown));
			Assert.Equal("Parameter wrong.", shown[0]);
		}

		[Fact]
		public void CloseSavesThePlaceAndSizeForTheNextStart()
		{
			// The window is moved and resized after Show and then closed, and the next instance
			// must start from that place and size.
			using (MTBTestForm form = new MTBTestForm())
			{
				form.Show();
				form.Location = new Point(40, 50);
				form.Size = new Size(900, 700);
				form.Close();
			}
			using (MTBTestForm form = new MTBTestForm())
			{
				form.Show();
				// Each running instance of the program shifts the window by 30 pixels.
				Assert.Equal(0, (form.Location.X - 40) % 30);
				// Both axes shift by the same amount. For example, a second running instance opens
				// at (70, 80) from the saved (40, 50).
				Assert.Equal(form.Location.X - 40, form.Location.Y - 50);
				// The size comes back without any shift.
				Assert.Equal(new Size(900, 700), form.Size);
				form.Close();
			}
		}
	}

	public class MainWindowTests : Bench
	{
		[Fact]
		public void ConnectListsTheComponentsFound()
		{
			Connect();

			// After Connect alone, the device area holds a text box rather than a DeviceControl,
			// with one component name per line.
			TextBox result = (TextBox)Find<Panel>("panelDevice").Controls[0];
			Assert.Contains("Components found:", result.Text);
			Assert.Contains("\r\nMTBObjectiveChanger", result.Text);
			Assert.Contains("\r\nMTBFocusStabilizer", result.Text);
			// Connecting disables Connect and enables the build button.
			Assert.False(Find<Button>("buttonConnect").Enabled);
			Assert.True(Find<Button>("buttonBuildUIRel").Enabled);
		}

		[Fact]
		public void BuildGivesEachDeviceAndComponentAPanelWithItsIcon()
		{
			Build();

			Assert.IsType<DeviceControl>(Find<Panel>("panelDevice").Controls[0]);
			// Maps each list caption to its image index, so each component's icon can be checked
			// by name.
			Dictionary<string, int> icons = new Dictionary<string, int>();
			foreach (ListViewItem item in Find<ListView>("listViewComponents").Items)
				icons[item.Text] = item.ImageIndex;
			Assert.Equal((int)MTBTestForm.IconIDs.Nosepiece, icons["Objective changer"]);
			Assert.Equal((int)MTBTestForm.IconIDs.ReflectorTurret, icons["Reflector changer"]);
			Assert.Equal((int)MTBTestForm.IconIDs.Shutter, icons["RL shutter"]);
			Assert.Equal((int)MTBTestForm.IconIDs.FocusStabilizer, icons["Focus stabilizer"]);
			Assert.IsType<ChangerControl>(Panel<BaseControl>("Objective changer"));
			Assert.IsType<FocusStabilizerControl>(Panel<BaseControl>("Focus stabilizer"));
			// Building can be done once, because the build button goes off afterwards.
			Assert.False(Find<Button>("buttonBuildUIRel").Enabled);
		}

		[Fact]
		public void DevicePanelShowsItsDataAndSendsCommands()
		{
			Build();
			DeviceControl device = (DeviceControl)Find<Panel>("panelDevice").Controls[0];
			TextBox send = Ui.Find<TextBox>(device, "textBoxSendString");
			TextBox answer = Ui.Find<TextBox>(device, "textBoxAnswerString");

			Assert.Contains("Application:  Stand firmware, 2.1.0, 2026-03-02", Ui.Find<Label>(device, "label").Text);
			Assert.Contains("Serial Number:  3842000123", Ui.Find<Label>(device, "label").Text);
			// An empty send string must leave the answer box alone, so a prior text is planted to
			// detect any change.
			send.Text = "";
			answer.Text = "before";
			Ui.Click(device, "buttonSendRead");
			Assert.Equal("before", answer.Text);

			send.Text = "POS?";
			Ui.Click(device, "buttonSendRead");
			// A non-empty command is sent and read back, and this server answers it with the same
			// text.
			Assert.Equal("POS?", answer.Text);
			// Enter sends, and a plain send clears the answer.
			typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(send, new object[] { new KeyPressEventArgs('\r') });
			Assert.Equal("", answer.Text);
		}

		[Fact]
		public void DevicePanelMonitorsLocksAndLogsItsPanels()
		{
			Build();
			DeviceControl device = (DeviceControl)Find<Panel>("panelDevice").Controls[0];
			// Device 0 is the stand, whose lock state the locking buttons change.
			IMTBDevice stand = Server.Root.GetDevice(0);

			// Starting monitoring disables its own button and enables the stop button.
			Ui.Click(device, "buttonStartMon");
			Assert.False(Ui.Find<Button>(device, "buttonStartMon").Enabled);
			Assert.True(Ui.Find<Button>(device, "buttonStopMon").Enabled);
			Ui.Click(device, "buttonStartLocking");
			Assert.True(stand.IsLocked);
			Assert.True(Ui.Find<Button>(device, "buttonStopLocking").Enabled);
			Ui.Click(device, "buttonStopLocking");
			Assert.False(stand.IsLocked);
			Ui.Click(device, "buttonWaitReady");

			Ui.Click(device, "buttonStartEventLogging");
			// Starting event logging on the device shows the shared event list, where moves on the
			// component panels are then logged.
			Assert.True(EventList.Visible);
			Ui.Click(Panel<ChangerControl>("RL shutter"), "buttonSetPosition");
			Assert.Contains("RLShutter BusyChanged: True", EventList.Items.Cast());
			Assert.Contains("RLShutter PositionSettled: 1", EventList.Items.Cast());

			// Another device's logging going off leaves the list to the stand's.
			foreach (Control other in Find<Panel>("panelDevice").Controls)
				if (other is DeviceControl && other != device)
					Ui.Click(other, "buttonStopEventLog");
			// The list stays visible while the stand's own logging is still on.
			Assert.True(EventList.Visible);
			Ui.Click(device, "buttonStopEventLog");
			Assert.False(EventList.Visible);
			// Stopping the stand's logging also switches off event monitoring on the component
			// panels, such as the shutter's.
			Assert.False(Panel<ChangerControl>("RL shutter").EventMonitoringEnabled);
		}

		[Fact]
		public void ChangerPanelsShowElementsAndMove()
		{
			Build();
			ChangerControl objectives = Panel<ChangerControl>("Objective changer");
			ComboBox elements = Ui.Find<ComboBox>(objectives, "comboBoxElements");
			TextBox desired = Ui.Find<TextBox>(objectives, "textBoxDesiredPos");
			StatusBar status = Ui.Find<StatusBar>(objectives, "statusBar");
			// The server-side changer is read to confirm what the panel's actions did.
			IMTBChanger changer = Server.Changer("MTBObjectiveChanger");

			// Combo entries are zero-based while positions run 1..6, so Items[4] is position 5:
			// the oil objective with its properties in brackets.
			Assert.Equal("63x/1.40 Oil  [Ma:63; Ap:1.4; Im:Oil; Co:BrightField; WD:0.19; Fe:None]", elements.Items[4]);
			Assert.Equal("1..6", Ui.Find<Label>(objectives, "labelRange").Text);
			Assert.Equal("DAPI/GFP  [335,383,395,420,470] [450,490,495,500,550]", Ui.Find<ComboBox>(Panel<ChangerControl>("Reflector changer"), "comboBoxElements").Items[4]);

			// Picking index 1 moves the changer to position 2 at once.
			elements.SelectedIndex = 1;
			Assert.Equal(2, changer.Position);
			Assert.Equal("Settled", status.Panels[0].Text);
			// This is a relative, synchronous, locked move: 3 added to position 2 gives 5, and the
			// combo follows to index 4.
			desired.Text = "3";
			Ui.Find<CheckBox>(objectives, "checkBoxRelative").Checked = true;
			Ui.Find<CheckBox>(objectives, "checkBoxSync").Checked = true;
			Ui.Find<CheckBox>(objectives, "checkBoxLocked").Checked = true;
			Ui.Click(objectives, "buttonSetPosition");
			Assert.Equal(5, changer.Position);
			Assert.Equal("5", Ui.Find<TextBox>(objectives, "textBoxCurrentPos").Text);
			Assert.Equal(4, elements.SelectedIndex);
			// The second status field carries the text tied to the objective at position 5.
			Assert.Equal("Oil stop!", status.Panels[1].Text);

			// The current position is cleared first, to show that Get position reads it back from
			// the changer.
			Ui.Find<TextBox>(objectives, "textBoxCurrentPos").Text = "";
			Ui.Click(objectives, "buttonGetPosition");
			Assert.Equal("5", Ui.Find<TextBox>(objectives, "textBoxCurrentPos").Text);
		}

		[Fact]
		public void ChangerPanelShowsRangeAndLockErrors()
		{
			Build();
			ChangerControl objectives = Panel<ChangerControl>("Objective changer");
			IMTBChanger changer = Server.Changer("MTBObjectiveChanger");
			// Saved so the end of the test can confirm that none of the refused moves changed the
			// changer.
			short position = changer.Position;

			// Without Sync the error comes as an event, which the log shows.
			Ui.Find<TextBox>(objectives, "textBoxDesiredPos").Text = "9";
			// Turning on the panel's event logging also shows the shared event list that the next
			// assertion reads.
			Ui.Click(objectives, "m_CheckBoxEnableEventLogging");
			Ui.Click(objectives, "buttonSetPosition");
			Assert.Contains("ObjectiveChanger Error: 80070057|The value 9 is outside the range 1..6.", EventList.Items.Cast());
			// With Sync on, the same range error comes back as a single message dialog instead.
			Ui.Find<CheckBox>(objectives, "checkBoxSync").Checked = true;
			Assert.Equal(new[] { "The value 9 is outside the range 1..6." }, Ui.Modal(() => Ui.Click(objectives, "buttonSetPosition")));

			// While another client holds the lock, locking here is disabled and a locked move ends
			// in the lock message.
			Server.LockedByAnother("MTBObjectiveChanger", () =>
			{
				Assert.False(Ui.Find<Button>(objectives, "buttonStartLocking").Enabled);
				Ui.Find<TextBox>(objectives, "textBoxDesiredPos").Text = "2";
				Ui.Find<CheckBox>(objectives, "checkBoxLocked").Checked = true;
				Assert.Equal(new[] { "Objective changer: component is locked." }, Ui.Modal(() => Ui.Click(objectives, "buttonSetPosition")));
			});
			Assert.Equal(position, changer.Position);
			// Once the other lock is released, the lock button is enabled again.
			Assert.True(Ui.Find<Button>(objectives, "buttonStartLocking").Enabled);
		}

		[Fact]
		public void ShutterExposesAndLogsItsMoves()
		{
			Build();
			ChangerControl shutter = Panel<ChangerControl>("RL shutter");
			Ui.Click(shutter, "m_CheckBoxEnableEventLogging");

			// Expose with 20 goes to position 2 and back to 1. Each leg logs its target, change
			// and settle events in that order, and the filter keeps only the position lines.
			Ui.Find<TextBox>(shutter, "textBoxExpose").Text = "20";
			Ui.Click(shutter, "buttonExpose");

			Assert.Equal(new[] { "RLShutter TargetPositionChanged: 2", "RLShutter PositionChanged: 2", "RLShutter PositionSettled: 2",
				"RLShutter TargetPositionChanged: 1", "RLShutter PositionChanged: 1", "RLShutter PositionSettled: 1" },
				EventList.Items.Cast().FindAll(line => line.Contains("Position")));
			Assert.Equal("1", Ui.Find<TextBox>(shutter, "textBoxCurrentPos").Text);
		}

		[Fact]
		public void FocusStabilizerStoresTheChosenDataSet()
		{
			Build();
			FocusStabilizerControl stabilizer = Panel<FocusStabilizerControl>("Focus stabilizer");
			TextBox stored = Ui.Find<TextBox>(stabilizer, "textBoxDataSet");
			string[] buttons = { "buttonData1", "buttonData2", "buttonData3", "buttonData4" };

			// Each pass stores through the dialog's button i and expects data set i+1; for
			// example, buttonData3 gives 3.
			for (int i = 0; i < buttons.Length; i++)
			{
				Ui.Modal(() => Ui.Click(stabilizer, "buttonStore"), form => Ui.Click(form, buttons[i]));
				Assert.Equal((i + 1).ToString(), stored.Text);
			}
			// Declining to store keeps the last set, 4.
			Ui.Modal(() => Ui.Click(stabilizer, "buttonStore"), form => Ui.Click(form, "buttonDontStore"));
			Assert.Equal("4", stored.Text);
		}

		[Fact]
		public void ComponentListHidesShowsAndRestoresPanels()
		{
			Build();
			ListView list = Find<ListView>("listViewComponents");
			ListViewItem item = list.FindItemWithText("Reflector changer");
			Control reflector = Panel<ChangerControl>("Reflector changer");
			Control shutter = Panel<ChangerControl>("RL shutter");
			// Recorded so that hiding and restoring can be measured against it.
			int shutterTop = shutter.Top;

			item.Checked = false;
			Assert.False(reflector.Visible);
			// The panels below move up by exactly the hidden panel's height, so no gap is left.
			Assert.Equal(shutterTop - reflector.Height, shutter.Top);
			list.ContextMenu.MenuItems[0].PerformClick();

			item.Checked = true;
			Assert.True(reflector.Visible);
			// Showing the panel again puts the panel below back at its old top.
			Assert.Equal(shutterTop, shutter.Top);

			// The second context entry unchecks the item and hides its panel together.
			list.ContextMenu.MenuItems[1].PerformClick();
			Assert.False(item.Checked);
			Assert.False(reflector.Visible);

			item.Checked = true;
			list.ContextMenu.MenuItems[0].PerformClick();
			// Selecting an item brings its panel into the visible part of the device area.
			list.FindItemWithText("Focus stabilizer").Selected = true;
			Assert.True(Find<Panel>("panelDevice").ClientRectangle.IntersectsWith(Panel<BaseControl>("Focus stabilizer").Bounds));
		}

		[Fact]
		public void EventLogTakesTimeStampsClearsAndSaves()
		{
			Build();
			ChangerControl shutter = Panel<ChangerControl>("RL shutter");
			Ui.Click(shutter, "m_CheckBoxEnableEventLogging");
			Assert.True(EventList.Visible);
			Assert.True(shutter.EventMonitoringEnabled);
			// Entry 1 clears the list and entry 2 saves it. Entry 0 is used here for time stamps.
			Menu.MenuItemCollection menu = EventList.ContextMenu.MenuItems;

			// An invalid format such as % is reported and replaced by ss.ffff. GetRange(1, 1)
			// keeps just that report, the second entry of the list the run returns.
			Assert.Equal(new[] { "This is an invalid time stamp format, ss.ffff is used." }, Ui.Modal(() => menu[0].PerformClick(), form =>
			{
				if (form is ValueInputDialog)
				{
					Ui.Find<TextBox>(form, "textBoxValue").Text = "%";
					Ui.Click(form, "buttonOK");
				}
				else
					form.Close();
			}).GetRange(1, 1));
			Ui.Click(shutter, "buttonSetPosition");
			// With ss.ffff, each line starts with seconds and four fractional digits in brackets,
			// for example [07.1234].
			Assert.Matches(@"^\[\d\d\.\d{4}\] RLShutter ", EventList.Items[0].ToString());

			menu[1].PerformClick();
			Assert.Empty(EventList.Items);
			menu[0].PerformClick();
			Ui.Click(shutter, "buttonSetPosition");
			// The count is taken now, so the saved body can be compared item for item.
			int count = EventList.Items.Count;

			// A new file each time, so the dialog asks nothing more.
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
			Field<SaveFileDialog>("saveFileDialogEventsList").FileName = file;
			Ui.Modal(() => menu[2].PerformClick(), form => ((Button)form.AcceptButton).PerformClick());
			string[] lines = File.ReadAllLines(file);
			// The file opens with a header, and the items follow from the third line, index 2.
			Assert.StartsWith("MTB2004 1.0 (stand-in) event logging", lines[0]);
			Assert.Equal(EventList.Items.Cast(), new List<string>(lines).GetRange(2, count));

			File.Delete(file);
			EventList.ClearSelected();
			// When items are selected, only those are saved: here items 0 and 2, in list order.
			EventList.SetSelected(0, true);
			EventList.SetSelected(2, true);
			Ui.Modal(() => menu[2].PerformClick(), form => ((Button)form.AcceptButton).PerformClick());
			lines = File.ReadAllLines(file);
			Assert.Equal(new[] { EventList.Items[0].ToString(), EventList.Items[2].ToString() }, new List<string>(lines).GetRange(2, 2));
			File.Delete(file);

			// A log that cannot be written, as without a server connection, is reported and closed.
			FieldInfo connection = typeof(MTBTestForm).GetField("m_MTBConnection", BindingFlags.NonPublic | BindingFlags.Instance);
			object connected = connection.GetValue(m_Form);
			connection.SetValue(m_Form, null);
			// Two forms come up: the save dialog, which is accepted, and the report of the failed
			// write, which has no accept button and is closed.
			Assert.Equal(2, Ui.Modal(() => menu[2].PerformClick(), form => { if (form.AcceptButton != null) ((Button)form.AcceptButton).PerformClick(); else form.Close(); }).Count);
			connection.SetValue(m_Form, connected);
			// The failed write leaves the chosen file in place but empty.
			Assert.Equal("", File.ReadAllText(file));
			File.Delete(file);
		}

		[Fact]
		public void AboutUtilitiesAndLightpathsShowTheirData()
		{
			Menu.MenuItemCollection menu = m_Form.ContextMenu.MenuItems;
			string server = null;
			// The about entry works before any connection.
			Ui.Modal(() => menu[0].PerformClick(), form => { server = Ui.Find<Label>(form, "labelServer").Text; form.Close(); });
			Assert.Equal("MTB2004 Server version: 1.0 (stand-in)", server);

			// The utilities entry is used after Connect; after a disconnect it is disabled.
			Connect();
			List<string> objectives = null, reflectors = null;
			Ui.Modal(() => menu[1].PerformClick(), form =>
			{
				objectives = Ui.Find<ListBox>(form, "listBoxObjectives").Items.Cast();
				reflectors = Ui.Find<ListBox>(form, "listBoxReflectors").Items.Cast();
				form.Close();
			});
			// Objectives are numbered from 1 by position, six in all. Reflector index 2 is
			// position 3, with one bracketed value set.
			Assert.Equal("1: 5x/0.15  [Ma:5; Ap:0.15; Im:Air; Co:BrightField; WD:13.6; Fe:None]", objectives[0]);
			Assert.Equal(6, objectives.Count);
			Assert.Equal("3: GFP  [450,490,495,500,550]", reflectors[2]);

			string paths = null;
			Ui.Modal(() => menu[2].PerformClick(), form => { paths = Ui.Find<TextBox>(form, "textBoxLightPaths").Text; form.Close(); });
			// The light path text puts the stand first and indents each component by three spaces,
			// with its component id in parentheses.
			Assert.StartsWith("Stand\r\n", paths);
			Assert.Contains("\r\n   Objective changer (MTBObjectiveChanger)\r\n", paths);
		}

		[Fact]
		public void DisconnectEmptiesPanelsAndList()
		{
			Build();
			// Disconnecting removes every panel and list item, enables Connect again and disables
			// the utilities entry.
			Click("buttonDisconnect");

			Assert.Empty(Find<Panel>("panelDevice").Controls);
			Assert.Empty(Find<ListView>("listViewComponents").Items);
			Assert.True(Find<Button>("buttonConnect").Enabled);
			Assert.False(m_Form.ContextMenu.MenuItems[1].Enabled);
		}
	}

	static class ListItems
	{
		/// <summary>
		/// Converts any item collection to strings with ToString, so list contents can be compared
		/// with string arrays and searched with Contains. A null item would throw.
		/// </summary>
		public static List<string> Cast(this System.Collections.IList items)
		{
			List<string> list = new List<string>();
			foreach (object item in items)
				list.Add(item.ToString());
			return list;
		}
	}
}
