/*
 * Drives the demo form through its buttons and checks its controls against the changer components
 * on the server. Every test gets a new form. Connect picks the objective changer, and the
 * SetPosition helper sets the text and mode check boxes and collects the message boxes that one
 * click brings up. Dispose clicks the form's Close button unless a test has already closed it.
 * This logs out and releases any lock, so later tests meet an unlocked changer.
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
	/// The demo program, driven through its form. Each test connects anew; Close logs out, so no
	/// lock outlives a test.
	/// </summary>
	public class DemoTests : IDisposable
	{
		/// <summary>
		/// A new form for each test, because xUnit makes a new instance of the class for every
		/// test.
		/// </summary>
		readonly MTBDemoNetForm m_Form = new MTBDemoNetForm();

		public DemoTests()
		{
			m_Form.Show();
		}

		public void Dispose()
		{
			// A test that closed the form itself leaves it disposed, and then only Dispose is
			// called.
			if (!m_Form.IsDisposed)
				Ui.Click(m_Form, "btnClose");
			m_Form.Dispose();
		}

		T Find<T>(string name) where T : Control
		{
			return Ui.Find<T>(m_Form, name);
		}

		/// <summary>
		/// Connects and chooses the objective changer.
		/// </summary>
		void Connect()
		{
			Ui.Click(m_Form, "btnConnect");
			// The tests below assume this component, whose elements are six positions, 1..6.
			Find<ComboBox>("ddlComponents").SelectedItem = "Objective changer";
		}

		/// <summary>
		/// Returns the texts of the message boxes shown while the button is clicked; each mode
		/// combination must give one settled message.
		/// </summary>
		List<string> SetPosition(string text, bool locked, bool sync)
		{
			Find<TextBox>("txtDesiredPos").Text = text;
			Find<CheckBox>("checkBoxLocked").Checked = locked;
			Find<CheckBox>("checkBoxSync").Checked = sync;
			return Ui.Modal(() => Ui.Click(m_Form, "btnSetPosition"));
		}

		[Fact]
		public void StartShowsOnlyConnect()
		{
			Assert.True(m_Form.Visible);
			Assert.True(Find<Button>("btnConnect").Enabled);
			Assert.False(Find<Button>("btnDisconnect").Enabled);
			Assert.False(Find<Button>("btnSetPosition").Enabled);
		}

		[Fact]
		public void ConnectListsDevicesAndShowsAChanger()
		{
			// Read before connecting, so the shown position must come from the server.
			short position = Server.Changer("MTBObjectiveChanger").Position;
			Connect();

			Assert.Equal("Stand", Find<ComboBox>("ddlDevices").Text);
			Assert.Equal("Version: 2.1.0 (2026-03-02)", Find<Label>("VersionLabel").Text);
			Assert.Equal(Server.Root.GetDevice(0).GetComponentCount(), Find<ComboBox>("ddlComponents").Items.Count);
			Assert.Equal(6, Find<ComboBox>("ddlElements").Items.Count);
			Assert.Equal(position.ToString(), Find<TextBox>("txtCurrentPos").Text);
			Assert.True(Find<Button>("btnStartMon").Enabled);
			Assert.False(Find<Button>("btnStopMon").Enabled);
			Assert.True(Find<Button>("btnStartLocking").Enabled);
			Assert.False(Find<Button>("btnStopLocking").Enabled);
			Assert.False(Find<Button>("btnConnect").Enabled);
		}

		[Fact]
		public void ChoosingAnotherComponentShowsItsElements()
		{
			Connect();
			Find<ComboBox>("ddlComponents").SelectedItem = "Reflector changer";

			Assert.Equal(5, Find<ComboBox>("ddlElements").Items.Count);
			Assert.Equal(Server.Changer("MTBReflectorChanger").Position.ToString(), Find<TextBox>("txtCurrentPos").Text);
		}

		[Fact]
		public void GetPositionReadsWhatAnotherClientSet()
		{
			Connect();
			// The form hears the other client's move too, and tells of it in a box.
			Ui.Modal(() => Server.Changer("MTBObjectiveChanger").SetPosition(3, MTBCmdSetModes.MTBCmdSetMode_Sync));
			// Cleared so that Get has to fill the box anew.
			Find<TextBox>("txtCurrentPos").Text = "";

			Ui.Click(m_Form, "btnGetPosition");

			Assert.Equal("3", Find<TextBox>("txtCurrentPos").Text);
		}

		[Fact]
		public void SetPositionMovesInEveryMode()
		{
			Connect();
			// Targets 2 to 5 over the four mode combinations, so each pass must really move the
			// changer.
			short target = 2;
			foreach (bool locked in new[] { false, true })
			{
				foreach (bool sync in new[] { false, true })
				{
					Assert.Equal(new[] { "Position settled on " + target }, SetPosition(target.ToString(), locked, sync));
					Assert.Equal(target.ToString(), Find<TextBox>("txtCurrentPos").Text);
					Assert.Equal(target, Server.Changer("MTBObjectiveChanger").Position);
					target++;
				}
			}
		}

		[Fact]
		public void SetPositionShowsParseAndRangeErrors()
		{
			Connect();
			short position = Server.Changer("MTBObjectiveChanger").Position;

			// The parse message is checked only for the word "format". 7 and 0 fall outside 1..6,
			// and none of the three moves the changer.
			Assert.Contains("format", Assert.Single(SetPosition("two", false, false)));
			Assert.Equal(new[] { "The value 7 is outside the range 1..6." }, SetPosition("7", false, true));
			Assert.Equal(new[] { "The value 0 is outside the range 1..6." }, SetPosition("0", false, false));
			Assert.Equal(position, Server.Changer("MTBObjectiveChanger").Position);
		}

		[Fact]
		public void MonitoringButtonsToggle()
		{
			Connect();

			Ui.Click(m_Form, "btnStartMon");
			Assert.False(Find<Button>("btnStartMon").Enabled);
			Assert.True(Find<Button>("btnStopMon").Enabled);

			Ui.Click(m_Form, "btnStopMon");
			Assert.True(Find<Button>("btnStartMon").Enabled);
			Assert.False(Find<Button>("btnStopMon").Enabled);
		}

		[Fact]
		public void LockRefusesPlainSetAndUnlockReleases()
		{
			Connect();
			IMTBChanger changer = Server.Changer("MTBObjectiveChanger");
			// Moves to 1 first, so the refused move to 4 below can be told apart from a successful
			// one.
			Ui.Modal(() => changer.SetPosition(1, MTBCmdSetModes.MTBCmdSetMode_Sync));

			Ui.Click(m_Form, "btnStartLocking");
			Assert.True(changer.IsLocked);
			Assert.False(Find<Button>("btnStartLocking").Enabled);
			Assert.True(Find<Button>("btnStopLocking").Enabled);

			// With the lock held, an unlocked set is refused and a locked set goes through.
			Assert.Equal(new[] { "Objective changer: component is locked." }, SetPosition("4", false, false));
			Assert.Equal(1, changer.Position);
			Assert.Equal(new[] { "Position settled on 4" }, SetPosition("4", true, false));
			Assert.Equal(4, changer.Position);

			Ui.Click(m_Form, "btnStopLocking");
			Assert.False(changer.IsLocked);
			Assert.True(Find<Button>("btnStartLocking").Enabled);
			Assert.False(Find<Button>("btnStopLocking").Enabled);
		}

		[Fact]
		public void DisconnectResetsAndCloseLogsOut()
		{
			Connect();
			Ui.Click(m_Form, "btnStartLocking");
			Ui.Click(m_Form, "btnDisconnect");

			Assert.True(Find<Button>("btnConnect").Enabled);
			Assert.False(Find<Button>("btnDisconnect").Enabled);
			Assert.Empty(Find<ComboBox>("ddlDevices").Items);
			Assert.Equal("", Find<Label>("VersionLabel").Text);
			Assert.False(Find<Button>("btnSetPosition").Enabled);
			// Disconnecting releases the lock that was taken just before.
			Assert.False(Server.Changer("MTBObjectiveChanger").IsLocked);

			Connect();
			Ui.Click(m_Form, "btnStartLocking");
			Ui.Click(m_Form, "btnClose");
			// Close disposes the form and, as with Disconnect, leaves the changer unlocked.
			Assert.True(m_Form.IsDisposed);
			Assert.False(Server.Changer("MTBObjectiveChanger").IsLocked);
		}
	}
}
