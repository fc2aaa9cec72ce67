/*
 * A Windows Forms test client connects to an MTB server, lists the components it reports and
 * builds one control panel per device and component, stacked vertically in a scrolling panel. The
 * connection object is created on load. Connect logs in and fetches the root, Build User Interface
 * walks the devices and their components, and Disconnect tears everything down and resets the
 * buttons. Session state lives in m_ID, m_MTBRoot and m_MTBControlsToDispose, and an empty m_ID
 * means "not logged in". Child controls report events back through MonitorEvent and switch
 * monitoring through EnableEventMonitoring. Window position, size and state are kept in Settings
 * between sessions.
 */
using System;
using System.Collections;
using System.Text;
using System.Globalization;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using System.Diagnostics;
using ZENLELIO.MTB.Api;

namespace MTBTest
{
	public class MTBTestForm : System.Windows.Forms.Form
	{
		#region Member Definitions

		/// <summary>
		/// Client ID returned by Login. An empty string means no session, and the connect, init and
		/// dispose paths all test its length to decide whether to log in or log out.
		/// </summary>
		string						m_ID;
		/// <summary>
		/// Created once in the load handler and closed only when the form has closed. It survives
		/// disconnect and reconnect cycles.
		/// </summary>
		IMTBConnection				m_MTBConnection;
		/// <summary>
		/// Root object of the current session. It is set by the connect handler and nulled by
		/// disconnect, and the build and menu handlers use it without a null check.
		/// </summary>
		IMTBRoot					m_MTBRoot;
		/// <summary>
		/// Sink for root configuration-change events. It is advised on the root at connect and
		/// unadvised in DisposeMTB.
		/// </summary>
		MTBRootEventSink			m_RootEvents;
		/// <summary>
		/// Caption with the server version appended. Disconnect restores it to clear the
		/// invalid-configuration suffix set by OnMTBConfigChanged.
		/// </summary>
		string						m_Caption;
		/// <summary>
		/// Top-left point for the next control added to panelDevice. Each add advances Y by the
		/// control's height, so device and component controls stack in insertion order.
		/// </summary>
		Point						m_PanelInsertLocation;
		protected bool				m_ProfiModeEnabled;
		/// <summary>
		/// Every device and component control added to the panel, kept so DisposeMTB can call
		/// DisposeMTB on each before logging out.
		/// </summary>
		ArrayList					m_MTBControlsToDispose;
		/// <summary>
		/// Toggled from the event list's context menu. When true, MonitorEvent prefixes each entry
		/// with the current time in m_TimeStampFormat.
		/// </summary>
		bool						m_EventsWithTimeStamp;
		string						m_TimeStampFormat;

		/// <summary>
		/// Caption used for every message box raised by a server callback.
		/// </summary>
		public static string		MsgFromServerString = "Message from MTB server";
		
		private System.Windows.Forms.Button buttonDisconnect;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonBuildUI;
		private System.Windows.Forms.RadioButton radioButtonSynchronous;
		private System.Windows.Forms.RadioButton radioButtonAsynchronous;
		private System.Windows.Forms.Button buttonGetMTBRoot;
		private System.Windows.Forms.Button buttonInitMTB;
		private System.Windows.Forms.Panel panelMain;
		private System.Windows.Forms.Panel panelDevice;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ListView listViewComponents;
		private System.Windows.Forms.ContextMenu contextMenuListView;
		private System.Windows.Forms.MenuItem menuItemSaveSelection;
		private System.Windows.Forms.MenuItem menuItemLoadSelection;
		private System.Windows.Forms.ContextMenu contextMenuMain;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ListBox eventsListBox;
		private System.Windows.Forms.Splitter listBoxSplitter;
		private System.Windows.Forms.ContextMenu contextMenuEventListBox;
		private System.Windows.Forms.MenuItem menuItemClear;
		private System.Windows.Forms.MenuItem menuItemSaveToFile;
		private System.Windows.Forms.SaveFileDialog saveFileDialogEventsList;
		private System.Windows.Forms.MenuItem menuItemTimeStamp;
		private System.Windows.Forms.Button buttonConnect;
		private System.Windows.Forms.Button buttonBuildUIRel;
		private System.Windows.Forms.MenuItem menuItemUtilities;
		private System.Windows.Forms.MenuItem menuItemPrintLightpaths;
		private System.Windows.Forms.SaveFileDialog saveFileDialogLightpaths;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Guards Dispose so the base dispose runs at most once, whether the call comes from the
		/// form or from the finalizer.
		/// </summary>
		bool						m_Disposed;

		#endregion

		#region Constructors

		public MTBTestForm()
		{
			// Disable the check of control accesses for illegal cross threading conditions,
			// because MTB event handling via delegate calls runs in the MTB server's thread context
			// and changes control settings. This behaviour is dangerous and should be avoided.
			CheckForIllegalCrossThreadCalls = false;
			// InitializeComponent must run first because the fields below are plain state and do
			// not depend on the controls, but later handlers expect both to be ready.
			InitializeComponent();
			m_PanelInsertLocation			= new Point(0,0);
			m_MTBConnection					= null;
			m_MTBControlsToDispose			= new ArrayList();
			m_EventsWithTimeStamp			= false;
			m_TimeStampFormat				= "ss.ffff";
			m_ID							= "";
		}

		#endregion

		#region destructor / dispose

		~MTBTestForm()
		{
			Dispose(true);
		}

		protected override void Dispose(bool disposing)
		{
			if (!this.m_Disposed) 
			{
				if (disposing)
				{
					if (components != null)
					{
						components.Dispose();
					}
				}
			
				// Release unmanaged Resources
				base.Dispose(disposing);
			}
		
			this.m_Disposed = true;		
		}

		/// <summary>
		/// Releases the MTB side of the session in a fixed order: child controls first, then the
		/// root event sink, then the login. Logout and unadvise happen only when m_ID is non-empty,
		/// so calling this with no session only clears the control list.
		/// </summary>
		public void DisposeMTB()
		{
			// dispose all MTB controls shown in the panel
			if (m_MTBControlsToDispose != null)
			{
				// The list holds BaseControl and DeviceControl instances, so each element is cast
				// to IDisposeMTB and must implement it.
				foreach (IDisposeMTB controlToDispose in m_MTBControlsToDispose)
				{
					controlToDispose.DisposeMTB();
				}
			}
			m_MTBControlsToDispose.Clear();
			// Without a login there is nothing to unadvise or log out from.
			if (m_ID.Length > 0)
			{
				if (m_MTBRoot != null)
				{
					// The sink is unadvised before the handler is removed, which mirrors the
					// advise-then-subscribe order in the connect handler.
					m_RootEvents.Unadvise(m_MTBRoot);
					m_RootEvents.MTBConfigChanged -= new MTBRootConfigChangedHandler(OnMTBConfigChanged);
				}
				if (m_MTBConnection != null)
					m_MTBConnection.Logout(m_ID);
			}
		}
		#endregion

		#region Designer generated Code
	
		/// <summary>
		/// Several buttons are created hidden (Init MTB, Get MTBRoot, Build UI, the two radio
		/// buttons), so the visible flow uses buttonConnect and buttonBuildUIRel, which share the
		/// click handlers of buttonGetMTBRoot and buttonBuildUI.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MTBTestForm));
			this.panelMain = new System.Windows.Forms.Panel();
			this.listBoxSplitter = new System.Windows.Forms.Splitter();
			this.panelDevice = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.listViewComponents = new System.Windows.Forms.ListView();
			this.contextMenuListView = new System.Windows.Forms.ContextMenu();
			this.menuItemSaveSelection = new System.Windows.Forms.MenuItem();
			this.menuItemLoadSelection = new System.Windows.Forms.MenuItem();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.eventsListBox = new System.Windows.Forms.ListBox();
			this.contextMenuEventListBox = new System.Windows.Forms.ContextMenu();
			this.menuItemTimeStamp = new System.Windows.Forms.MenuItem();
			this.menuItemClear = new System.Windows.Forms.MenuItem();
			this.menuItemSaveToFile = new System.Windows.Forms.MenuItem();
			this.buttonInitMTB = new System.Windows.Forms.Button();
			this.buttonDisconnect = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonBuildUI = new System.Windows.Forms.Button();
			this.radioButtonSynchronous = new System.Windows.Forms.RadioButton();
			this.radioButtonAsynchronous = new System.Windows.Forms.RadioButton();
			this.buttonGetMTBRoot = new System.Windows.Forms.Button();
			this.contextMenuMain = new System.Windows.Forms.ContextMenu();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.menuItemUtilities = new System.Windows.Forms.MenuItem();
			this.menuItemPrintLightpaths = new System.Windows.Forms.MenuItem();
			this.saveFileDialogEventsList = new System.Windows.Forms.SaveFileDialog();
			this.buttonConnect = new System.Windows.Forms.Button();
			this.buttonBuildUIRel = new System.Windows.Forms.Button();
			this.saveFileDialogLightpaths = new System.Windows.Forms.SaveFileDialog();
			this.panelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelMain
			// 
			this.panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelMain.AutoScroll = true;
			this.panelMain.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.listBoxSplitter,
																					this.panelDevice,
																					this.splitter1,
																					this.listViewComponents,
																					this.eventsListBox});
			this.panelMain.Location = new System.Drawing.Point(0, 2);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(1016, 694);
			this.panelMain.TabIndex = 0;
			// 
			// listBoxSplitter
			// 
			this.listBoxSplitter.Dock = System.Windows.Forms.DockStyle.Right;
			this.listBoxSplitter.Location = new System.Drawing.Point(757, 0);
			this.listBoxSplitter.Name = "listBoxSplitter";
			this.listBoxSplitter.Size = new System.Drawing.Size(3, 694);
			this.listBoxSplitter.TabIndex = 0;
			this.listBoxSplitter.TabStop = false;
			this.listBoxSplitter.Visible = false;
			// 
			// panelDevice
			// 
			this.panelDevice.AutoScroll = true;
			this.panelDevice.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDevice.Location = new System.Drawing.Point(124, 0);
			this.panelDevice.Name = "panelDevice";
			this.panelDevice.Size = new System.Drawing.Size(636, 694);
			this.panelDevice.TabIndex = 1;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(120, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(4, 694);
			this.splitter1.TabIndex = 3;
			this.splitter1.TabStop = false;
			// 
			// listViewComponents
			// 
			this.listViewComponents.CheckBoxes = true;
			this.listViewComponents.ContextMenu = this.contextMenuListView;
			this.listViewComponents.Dock = System.Windows.Forms.DockStyle.Left;
			this.listViewComponents.Location = new System.Drawing.Point(0, 0);
			this.listViewComponents.Name = "listViewComponents";
			this.listViewComponents.Size = new System.Drawing.Size(120, 694);
			this.listViewComponents.SmallImageList = this.imageList;
			this.listViewComponents.TabIndex = 2;
			this.listViewComponents.UseCompatibleStateImageBehavior = false;
			this.listViewComponents.View = System.Windows.Forms.View.List;
			this.listViewComponents.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewComponents_ItemCheck);
			this.listViewComponents.SelectedIndexChanged += new System.EventHandler(this.listViewComponents_SelectedIndexChanged);
			// 
			// contextMenuListView
			// 
			this.contextMenuListView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								 this.menuItemSaveSelection,
																								 this.menuItemLoadSelection});
			// 
			// menuItemSaveSelection
			// 
			this.menuItemSaveSelection.Index = 0;
			this.menuItemSaveSelection.Text = "&Save selection";
			this.menuItemSaveSelection.Click += new System.EventHandler(this.menuItemSaveSelection_Click);
			// 
			// menuItemLoadSelection
			// 
			this.menuItemLoadSelection.Index = 1;
			this.menuItemLoadSelection.Text = "&Load selection";
			this.menuItemLoadSelection.Click += new System.EventHandler(this.menuItemLoadSelection_Click);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "");
			this.imageList.Images.SetKeyName(19, "");
			this.imageList.Images.SetKeyName(20, "");
			this.imageList.Images.SetKeyName(21, "");
			this.imageList.Images.SetKeyName(22, "");
			this.imageList.Images.SetKeyName(23, "");
			this.imageList.Images.SetKeyName(24, "");
			this.imageList.Images.SetKeyName(25, "");
			this.imageList.Images.SetKeyName(26, "");
			this.imageList.Images.SetKeyName(27, "");
			this.imageList.Images.SetKeyName(28, "");
			this.imageList.Images.SetKeyName(29, "");
			this.imageList.Images.SetKeyName(30, "");
			this.imageList.Images.SetKeyName(31, "");
			this.imageList.Images.SetKeyName(32, "");
			this.imageList.Images.SetKeyName(33, "");
			this.imageList.Images.SetKeyName(34, "");
			this.imageList.Images.SetKeyName(35, "");
			this.imageList.Images.SetKeyName(36, "");
			this.imageList.Images.SetKeyName(37, "");
			this.imageList.Images.SetKeyName(38, "");
			this.imageList.Images.SetKeyName(39, "");
			this.imageList.Images.SetKeyName(40, "");
			this.imageList.Images.SetKeyName(41, "");
			this.imageList.Images.SetKeyName(42, "");
			this.imageList.Images.SetKeyName(43, "");
			this.imageList.Images.SetKeyName(44, "");
			this.imageList.Images.SetKeyName(45, "");
			this.imageList.Images.SetKeyName(46, "");
			this.imageList.Images.SetKeyName(47, "");
			this.imageList.Images.SetKeyName(48, "");
			this.imageList.Images.SetKeyName(49, "");
			this.imageList.Images.SetKeyName(50, "");
			this.imageList.Images.SetKeyName(51, "");
			this.imageList.Images.SetKeyName(52, "");
			this.imageList.Images.SetKeyName(53, "");
			this.imageList.Images.SetKeyName(54, "");
			this.imageList.Images.SetKeyName(55, "");
			this.imageList.Images.SetKeyName(56, "");
			this.imageList.Images.SetKeyName(57, "");
			this.imageList.Images.SetKeyName(58, "");
			this.imageList.Images.SetKeyName(59, "");
			this.imageList.Images.SetKeyName(60, "");
			this.imageList.Images.SetKeyName(61, "");
			this.imageList.Images.SetKeyName(62, "");
			this.imageList.Images.SetKeyName(63, "");
			this.imageList.Images.SetKeyName(64, "");
			this.imageList.Images.SetKeyName(65, "");
			this.imageList.Images.SetKeyName(66, "");
			this.imageList.Images.SetKeyName(67, "");
			this.imageList.Images.SetKeyName(68, "");
			this.imageList.Images.SetKeyName(69, "");
			this.imageList.Images.SetKeyName(70, "");
			this.imageList.Images.SetKeyName(71, "");
			this.imageList.Images.SetKeyName(72, "");
			this.imageList.Images.SetKeyName(73, "");
			this.imageList.Images.SetKeyName(74, "");
			this.imageList.Images.SetKeyName(75, "");
			this.imageList.Images.SetKeyName(76, "");
			this.imageList.Images.SetKeyName(77, "");
			this.imageList.Images.SetKeyName(78, "");
			this.imageList.Images.SetKeyName(79, "");
			this.imageList.Images.SetKeyName(80, "");
			this.imageList.Images.SetKeyName(81, "");
			this.imageList.Images.SetKeyName(82, "");
			this.imageList.Images.SetKeyName(83, "");
			this.imageList.Images.SetKeyName(84, "");
			this.imageList.Images.SetKeyName(85, "");
			this.imageList.Images.SetKeyName(86, "");
			this.imageList.Images.SetKeyName(87, "");
			this.imageList.Images.SetKeyName(88, "");
			this.imageList.Images.SetKeyName(89, "");
			this.imageList.Images.SetKeyName(90, "");
			this.imageList.Images.SetKeyName(91, "");
			this.imageList.Images.SetKeyName(92, "");
			this.imageList.Images.SetKeyName(93, "");
			this.imageList.Images.SetKeyName(94, "");
			this.imageList.Images.SetKeyName(95, "");
			this.imageList.Images.SetKeyName(96, "");
			this.imageList.Images.SetKeyName(97, "");
			this.imageList.Images.SetKeyName(98, "");
			this.imageList.Images.SetKeyName(99, "");
			this.imageList.Images.SetKeyName(100, "");
			this.imageList.Images.SetKeyName(101, "");
			// 
			// eventsListBox
			// 
			this.eventsListBox.ContextMenu = this.contextMenuEventListBox;
			this.eventsListBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.eventsListBox.HorizontalExtent = 400;
			this.eventsListBox.HorizontalScrollbar = true;
			this.eventsListBox.Location = new System.Drawing.Point(760, 0);
			this.eventsListBox.Name = "eventsListBox";
			this.eventsListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.eventsListBox.Size = new System.Drawing.Size(256, 693);
			this.eventsListBox.TabIndex = 4;
			this.eventsListBox.Visible = false;
			// 
			// contextMenuEventListBox
			// 
			this.contextMenuEventListBox.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									 this.menuItemTimeStamp,
																									 this.menuItemClear,
																									 this.menuItemSaveToFile});
			// 
			// menuItemTimeStamp
			// 
			this.menuItemTimeStamp.Index = 0;
			this.menuItemTimeStamp.Text = "&Add time stamp";
			this.menuItemTimeStamp.Click += new System.EventHandler(this.menuItemTimeStamp_Click);
			// 
			// menuItemClear
			// 
			this.menuItemClear.Index = 1;
			this.menuItemClear.Text = "&Clear";
			this.menuItemClear.Click += new System.EventHandler(this.menuItemClear_Click);
			// 
			// menuItemSaveToFile
			// 
			this.menuItemSaveToFile.Index = 2;
			this.menuItemSaveToFile.Text = "&Save to file...";
			this.menuItemSaveToFile.Click += new System.EventHandler(this.menuItemSaveToFile_Click);
			// 
			// buttonInitMTB
			// 
			this.buttonInitMTB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonInitMTB.Enabled = false;
			this.buttonInitMTB.Location = new System.Drawing.Point(2, 717);
			this.buttonInitMTB.Name = "buttonInitMTB";
			this.buttonInitMTB.Size = new System.Drawing.Size(96, 23);
			this.buttonInitMTB.TabIndex = 3;
			this.buttonInitMTB.Text = "Init MTB";
			this.buttonInitMTB.Visible = false;
			this.buttonInitMTB.Click += new System.EventHandler(this.buttonInitMTB_Click);
			// 
			// buttonDisconnect
			// 
			this.buttonDisconnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDisconnect.Enabled = false;
			this.buttonDisconnect.Location = new System.Drawing.Point(815, 717);
			this.buttonDisconnect.Name = "buttonDisconnect";
			this.buttonDisconnect.Size = new System.Drawing.Size(96, 23);
			this.buttonDisconnect.TabIndex = 6;
			this.buttonDisconnect.Text = "Disconnect";
			this.buttonDisconnect.Click += new System.EventHandler(this.buttonDisconnect_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.Location = new System.Drawing.Point(919, 717);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(96, 23);
			this.buttonClose.TabIndex = 0;
			this.buttonClose.Text = "Close";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// buttonBuildUI
			// 
			this.buttonBuildUI.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonBuildUI.Enabled = false;
			this.buttonBuildUI.Location = new System.Drawing.Point(210, 717);
			this.buttonBuildUI.Name = "buttonBuildUI";
			this.buttonBuildUI.Size = new System.Drawing.Size(96, 23);
			this.buttonBuildUI.TabIndex = 5;
			this.buttonBuildUI.Text = "Build UI";
			this.buttonBuildUI.Visible = false;
			this.buttonBuildUI.Click += new System.EventHandler(this.buttonBuildUI_Click);
			// 
			// radioButtonSynchronous
			// 
			this.radioButtonSynchronous.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.radioButtonSynchronous.Checked = true;
			this.radioButtonSynchronous.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonSynchronous.Location = new System.Drawing.Point(3, 697);
			this.radioButtonSynchronous.Name = "radioButtonSynchronous";
			this.radioButtonSynchronous.Size = new System.Drawing.Size(88, 19);
			this.radioButtonSynchronous.TabIndex = 1;
			this.radioButtonSynchronous.TabStop = true;
			this.radioButtonSynchronous.Text = "Synchronous";
			this.radioButtonSynchronous.Visible = false;
			this.radioButtonSynchronous.CheckedChanged += new System.EventHandler(this.radioButtonSynchronous_CheckedChanged);
			// 
			// radioButtonAsynchronous
			// 
			this.radioButtonAsynchronous.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.radioButtonAsynchronous.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonAsynchronous.Location = new System.Drawing.Point(91, 697);
			this.radioButtonAsynchronous.Name = "radioButtonAsynchronous";
			this.radioButtonAsynchronous.Size = new System.Drawing.Size(96, 19);
			this.radioButtonAsynchronous.TabIndex = 2;
			this.radioButtonAsynchronous.Text = "Asynchronous";
			this.radioButtonAsynchronous.Visible = false;
			// 
			// buttonGetMTBRoot
			// 
			this.buttonGetMTBRoot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonGetMTBRoot.Location = new System.Drawing.Point(106, 717);
			this.buttonGetMTBRoot.Name = "buttonGetMTBRoot";
			this.buttonGetMTBRoot.Size = new System.Drawing.Size(96, 23);
			this.buttonGetMTBRoot.TabIndex = 4;
			this.buttonGetMTBRoot.Text = "Get MTBRoot";
			this.buttonGetMTBRoot.Visible = false;
			this.buttonGetMTBRoot.Click += new System.EventHandler(this.buttonGetMTBRoot_Click);
			// 
			// contextMenuMain
			// 
			this.contextMenuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.menuItemAbout,
																							 this.menuItemUtilities,
																							 this.menuItemPrintLightpaths});
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Index = 0;
			this.menuItemAbout.Text = "&About...";
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			// 
			// menuItemUtilities
			// 
			this.menuItemUtilities.Enabled = false;
			this.menuItemUtilities.Index = 1;
			this.menuItemUtilities.Text = "&Utilities...";
			this.menuItemUtilities.Click += new System.EventHandler(this.menuItemUtilities_Click);
			// 
			// menuItemPrintLightpaths
			// 
			this.menuItemPrintLightpaths.Enabled = false;
			this.menuItemPrintLightpaths.Index = 2;
			this.menuItemPrintLightpaths.Text = "&Show Lightpaths...";
			this.menuItemPrintLightpaths.Click += new System.EventHandler(this.menuItemPrintLightpaths_Click);
			// 
			// saveFileDialogEventsList
			// 
			this.saveFileDialogEventsList.DefaultExt = "log";
			this.saveFileDialogEventsList.Filter = "Log-Dateien (*.log)|*.log";
			// 
			// buttonConnect
			// 
			this.buttonConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonConnect.Location = new System.Drawing.Point(3, 717);
			this.buttonConnect.Name = "buttonConnect";
			this.buttonConnect.Size = new System.Drawing.Size(120, 23);
			this.buttonConnect.TabIndex = 4;
			this.buttonConnect.Text = "Connect to MTB";
			this.buttonConnect.Click += new System.EventHandler(this.buttonGetMTBRoot_Click);
			// 
			// buttonBuildUIRel
			// 
			this.buttonBuildUIRel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonBuildUIRel.Enabled = false;
			this.buttonBuildUIRel.Location = new System.Drawing.Point(131, 717);
			this.buttonBuildUIRel.Name = "buttonBuildUIRel";
			this.buttonBuildUIRel.Size = new System.Drawing.Size(120, 23);
			this.buttonBuildUIRel.TabIndex = 5;
			this.buttonBuildUIRel.Text = "Build User Interface";
			this.buttonBuildUIRel.Click += new System.EventHandler(this.buttonBuildUI_Click);
			// 
			// saveFileDialogLightpaths
			// 
			this.saveFileDialogLightpaths.DefaultExt = "txt";
			this.saveFileDialogLightpaths.Filter = "Text-Dateien (*.txt)|*.txt";
			// 
			// MTBTestForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1016, 741);
			this.ContextMenu = this.contextMenuMain;
			this.Controls.Add(this.buttonConnect);
			this.Controls.Add(this.buttonBuildUIRel);
			this.Controls.Add(this.radioButtonSynchronous);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonInitMTB);
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.buttonDisconnect);
			this.Controls.Add(this.buttonBuildUI);
			this.Controls.Add(this.radioButtonAsynchronous);
			this.Controls.Add(this.buttonGetMTBRoot);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(300, 0);
			this.Name = "MTBTestForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "MTB2004 Test";
			this.Load += new System.EventHandler(this.MTBTestForm_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MTBTestForm_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MTBTestForm_FormClosing);
			this.panelMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region Main Entry Point

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
			#region WindowsXP - Theming
			//Enables WindowsXP Theming for the app
			Application.EnableVisualStyles();
			// Pumps pending messages once after enabling visual styles and before any form is
			// created.
			Application.DoEvents();
			#endregion
			MTBTestForm mainForm = new MTBTestForm();
			// The optional first argument switches profi mode on only when it parses to the fixed
			// value compared below; any other integer leaves it off.
			if (args.Length > 0)
			{
				// A non-numeric argument makes int.Parse throw. The message is shown and the form
				// still starts with profi mode off.
				try
				{
					mainForm.ProfiModeEnabled = (int.Parse(args[0]) == 37081);
				}
				catch
				{
					MessageBox.Show("Parameter wrong.", "MTBTest", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			Application.Run(mainForm);
		}

		#endregion

		#region Main Event handling Methods

		/// <summary>
		/// Exposes the current client ID so child controls can make calls on this session.
		/// </summary>
		public string ID
		{
			get
			{
				return m_ID;
			}
		}

		/// <summary>
		/// Set from the command line in Main before the form runs.
		/// </summary>
		public bool ProfiModeEnabled
		{
			get
			{
				return m_ProfiModeEnabled;
			}
			set
			{
				m_ProfiModeEnabled = value;
			}
		}

		/// <summary>
		/// Restores the window from the saved settings, then creates the server connection and
		/// hooks its connection events.
		/// </summary>
		private void MTBTestForm_Load(object sender, System.EventArgs e)
		{
			string	processName = Process.GetCurrentProcess().ProcessName;
			// Counts running processes with this executable's name, including this one, to cascade
			// windows. With three instances running, dy = 30 * (3 - 1) = 60, so this window opens
			// 60 pixels right and down from the saved spot.
			int		noProcess = Process.GetProcessesByName(processName).Length;
			int		dy = 30 * (noProcess - 1);
			Point	newLocation = Settings.Default.DialogLocation;

			newLocation.Offset(dy , dy);
			this.Location = newLocation;
			this.Size = Settings.Default.DialogSize;

			// The union of all screens' working areas. Region.IsVisible(Rectangle) is true when
			// any part of the bounds falls inside it.
			Region r = new Region(Screen.PrimaryScreen.WorkingArea);
			foreach (Screen screen in Screen.AllScreens)
				r.Union(screen.WorkingArea); 

			// A saved position that is now off every screen, for example after a monitor was
			// removed, falls back to the cascade offset from the top-left corner.
			if (!r.IsVisible(Bounds))
                Location = new Point(dy, dy);

			FormWindowState wState = Settings.Default.WindowState;
			// A minimized state is saved by the closing handler but skipped here, so the window
			// never opens minimized.
			if (wState != FormWindowState.Minimized)
			    WindowState = wState;		// restore the window state of the previous session

			// MTB-Connection
			try
			{
				// Instantiate MTBConnection Object
				m_MTBConnection = new MTBConnection();
				// Add event handling for connection problems
				m_MTBConnection.MTBConnectionPossibleEvent += new MTBConnectionPossibleHandler(this.OnConnectionPossible);
				// Server callbacks show message boxes with this form as owner, so they depend on
				// the form being alive until FormClosed removes them.
				m_MTBConnection.MTBConfigMismatchEvent += new MTBConfigMismatchHandler(OnMTBConfigMismatch);
				// Created once here and reused for every session; the connect handler sets its
				// ClientID before each Advise.
				m_RootEvents = new MTBRootEventSink();
				// write mtb2004 version number into the form's caption
				m_Caption = this.Text + " (MTB2004 Server version: " + m_MTBConnection.MTBVersion + ")";
				this.Text = m_Caption;
			}
			catch (Exception exc)
			{
				// If the connection cannot be created, m_MTBConnection may stay null and the
				// caption keeps its plain text; the form still opens.
				ErrorMessageBox.Show(exc);
			}
		}

		/// <summary>
		/// Hides the event list before the size is saved, so the saved width excludes the extra
		/// list-box width.
		/// </summary>
		private void MTBTestForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
            ShowEventsListBox(false);
       		Application.DoEvents();
			Thread.Sleep(0);
			// When maximized or minimized, RestoreBounds gives the normal-window bounds, so the
			// next session opens at a usable size instead of the screen size.
			if (WindowState == FormWindowState.Normal)
			{
   		        Settings.Default.DialogLocation = this.Location;	// save dialog position of this session as default
				Settings.Default.DialogSize = this.Size;			// save dialog size of this session as default
			}
			else
			{
   		        Settings.Default.DialogLocation = this.RestoreBounds.Location;	// save dialog position of this session as default
				Settings.Default.DialogSize = this.RestoreBounds.Size;			// save dialog size of this session as default
			}
        	Settings.Default.WindowState = this.WindowState;	// save the window state of this session
			Settings.Default.Save();							// save settings for next session
		}

		private void MTBTestForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// Runs the full disconnect path (dispose controls, unadvise, logout, reset UI) before
			// the connection is closed.
			buttonDisconnect_Click(this, null);
			if (m_MTBConnection != null)
			{
				// The handlers are removed before Close so no callback reaches a closed form.
				m_MTBConnection.MTBConnectionPossibleEvent -= new MTBConnectionPossibleHandler(this.OnConnectionPossible);
				m_MTBConnection.MTBConfigMismatchEvent -= new MTBConfigMismatchHandler(this.OnMTBConfigMismatch);
				m_MTBConnection.Close();
			}
		}

		/// <summary>
		/// Places one component control at the current insert point and advances the point by its
		/// height. It binds the control to the component with an icon and adds a checked list entry
		/// whose Tag points back to the control. The list-view check and selection handlers rely on
		/// that Tag.
		/// </summary>
		protected void AddControlUserInterface(IMTBComponent comp, BaseControl baseCtrl, Hashtable compIcons)
		{
			baseCtrl.Location = m_PanelInsertLocation;
			m_PanelInsertLocation.Y += baseCtrl.Height;
			// A component ID missing from compIcons uses icon index 0 (Unknown) instead of
			// failing.
			int ixIcon = compIcons.Contains(comp.ID) ? ((int)compIcons[comp.ID]) : (int)IconIDs.Unknown;
			baseCtrl.SetMTBComponent(comp, listViewComponents.SmallImageList.Images[ixIcon]);
			panelDevice.Controls.Add(baseCtrl);
			m_MTBControlsToDispose.Add(baseCtrl);
			ListViewItem item = new ListViewItem(comp.Name);
			item.Tag = baseCtrl;
			item.ImageIndex = compIcons.Contains(comp.ID) ? ((int)compIcons[comp.ID]) : (int)IconIDs.Unknown;
			item.Checked = true;
			listViewComponents.Items.Add(item);
		}
		
		/// <summary>
		/// Pairs a server component ID string with the icon shown for it.
		/// </summary>
		public struct ComponentInfo
		{
			public ComponentInfo(string ID, IconIDs iconIx)
			{
				this.ID = ID;
				this.IconIx = iconIx;
			}
			public string ID;
			public IconIDs IconIx;
		}

		/// <summary>
		/// Values are indexes into imageList, which has keys set for 0 through 101. Several names
		/// share a value (Baseport, Sideport and Rearport are all 42, like InfinitySpaceChanger),
		/// so converting an index back to a name yields only one of them.
		/// </summary>
		public enum IconIDs: int
		{
			Unknown = 0,
			AutoConfiguration,					// 1	no auto-configuration icon 
			ActiveConfiguration,				// 2	use-configuration icon
			Config,								// 3	configuration icon
			NewComponent,						// 4	unknown / new component icon
			Microscope,							// 5	microscope
			Stage,								// 6	table
			Objective,							// 7	objective
			Lamp,								// 8	lamp
			Aperture,							// 9	aperture diaphragm
			ReflectorTurret,					// 10	reflector turret 4-fold, named reflector tower in GUI but not correct
			Fieldstop,							// 11	field diaphragm
			Reflector,							// 12	reflector
			Nosepiece,							// 13	nosepiece
			Optovar,							// 14	optovar
			Focus,								// 15	focus
			Shutter,							// 16	shutter
			Eyepiece,							// 17	eyepiece
			LampMirror,							// 18	lamp mirror
			ApoTome,							// 19	ApoTome
			Filterwheel = 35,					// 35	filterwheel
			ContFilterwheel = 40,				// 40	attenuator filter wheel
			Condenser = 33,						// 33	condenser
			ContrastElement = 34,				// 34	condenser contrast element
			Tube = 39,							// 39	tube
			InfinitySpaceChanger = 42,			// 42	base- and sideport changer
			CameraAdapter = 41,					// 41	camera adapter
			TubelensTurret = 44,				// 44	tubelens turret 3-fold
			TransmittedLight = 52,				// 52	transmitted light
			ReflectedLight = 53,				// 53	reflected light
			CfgButtons = 54,					// 54	control buttons
			CfgAutoFunctions = 55,				// 55	auto function configuration
			BeamSplitter = 56,					// 56	beam splitter
			HBOLamp = 57,						// 57   HBO lamp
			Baseport = 42,						// 42	baseport 1
			Sideport = 42,						// 42	sideport 1
			Rearport = 42,						// 42	rearport
			BaseportElement = 56,				// 56	baseport beam slider (only image)
			SideportElement = 56,				// 56	sideport beam slider (only image)
			Camera = 59,						// 59	camera (only image)
			DICChanger = 60,					// 60	DIC prism changer
			Monochromator = 61,					// 61	monochromator
			MAC5000Module = 62,					// 62	MAC 5000 filterwheel controller
			Piezofocus = 63,					// 63	Piezo nosepiece
			FilterWheelsShutters = 64,			// 64	Filterwheels and shutters come from MAC 5000
			Incubation = 71,					// 71	Incubation main component (only image)
			IncubationTemp = 72,				// 72	Incubation temperature channel
			IncubationCO2 = 73,					// 73	Incubation airflow/CO2 concentration channel
			IncubationO2 = 74,					// 74	Incubation airflow/O2 concentration channel
			IncubationAirHeater = 75,			// 75	Incubation air heater element
			IncubationTempSwitch = 76,			// 76	Incubation temperature switch
			CfgEthernet = 77,					// 77	Ethernet configuration
			FLLEDController = 78,				// 78	Fluorescence LED controller
			FLLED = 79,							// 79	Fluorescence LED
			FLLEDFilter = 80,					// 80	Fluorescence LED filter
			FLLEDCombiner = 81,					// 81	Fluorescence LED combiner
			CondenserFocus = 90,				// 90	Condenser focus
			FocusStabilizer = 91,				// 91	Focus stabilizer
			AnalyzerIntermediateTube = 92,		// 92	Intermediate tube AV5
			PhotoIntermediateTube = 93,			// 93	Intermediate tube PH3
			TIRFAngleControl = 98,				// 98	TIRF Angle Control
			TIRFLaserChannelControl = 99,		// 99	TIRF Laser Channel Control

			NoMicroscope = 20,					// 20	microscope was not found
			NoStage = 21,						// 21	table not found/not licensed
			NoObjective = 22,					// 22	no objective
			NoLamp = 23,						// 23	no lamp
			NoAperture = 24,					// 24	no aperture diaphragm
			NoReflectorTurret = 25,				// 25	reflector turret 4-fold, named reflector tower in GUI but not correct
			NoFieldstop = 26,					// 26	no field diaphragm
			NoReflector = 27,					// 27	no reflector
			NoFocus = 28,						// 28	no focus
			NoShutter = 29,						// 29	no shutter
			NoEyepiece = 30,					// 30	no eyepiece
			NoLampMirror = 31,					// 31	no lamp mirror
			NoApoTome = 32,						// 32	no ApoTome
			NoFilterwheel = 38,					// 38	no filterwheel
			NoContFilterwheel = 51,				// 51	no attenuator filter wheel
			NoCondenser = 36,					// 36	no condenser
			NoContrastElement = 37,				// 37	no condenser contrast element
			NoTube = 47,						// 47	no tube
			NoInfinitySpaceChanger = 49,		// 49	no base- and sideport changer
			NoCameraAdapter = 50,				// 50	no camera adapter
			NoTubelensTurret = 48,				// 48	no tubelens turret 3-fold
			NoOptovar = 46,						// 46	no tube lens
			NoBeamSplitter = 43,				// 43	no beam splitter
			NoHBOLamp = 45,						// 45	no HBO lamp
			NoNosepiece = 58,					// 58	no nosepiece
			NoBaseport = 49,					// 49	no baseport 1
			NoSideport = 49,					// 49	no sideport 1
			NoRearport = 49,					// 49	no rearport
			NoBaseportElement = 43,				// 43	no baseport beam slider (only image)
			NoSideportElement = 43,				// 43	no sideport beam slider (only image)

			NoCamera = 65,						// 65	no camera (only image)
			NoDICChanger = 66,					// 66	no DIC prism changer
			NoMonochromator = 67,				// 67	no monochromator
			NoMAC5000Module = 68,				// 68	no MAC 5000 filterwheel controller
			NoPiezofocus = 69,					// 69	no Piezo nosepiece
			NoFilterWheelsShutters = 70,		// 70	no Filterwheels and shutters come from MAC 5000
			NoIncubation = 82,					// 82	no Incubation main component (only image)
			NoIncubationTemp = 82,				// 82	no Incubation temperature channel
			NoIncubationCO2 = 83,				// 83	no Incubation CO2 concentration channel
			NoIncubationO2 = 84,				// 84	no Incubation O2 concentration channel
			NoIncubationAirHeater = 85,			// 85	no Incubation air heater element
			NoIncubationTempSwitch = 86,		// 86	no Incubation temperature switch
			NoFLLED = 87,						// 87	no Fluorescence LED
			NoFLLEDFilter = 88,					// 88	no Fluorescence LED filter
			NoCondenserFocus = 94,				// 94	no Condenser focus
			NoFocusStabilizer = 95,				// 95	no Focus stabilizer
			NoAnalyzerIntermediateTube = 96,	// 96	no Intermediate tube AV5
			NoPhotoIntermediateTube = 97,		// 97	no Intermediate tube PH3
			NoTIRFAngleControl = 100,			// 100	no TIRF Angle Control
			NoTIRFLaserChannelControl = 101		// 101	no TIRF Laser Channel Control
		}

		/// <summary>
		/// Drives both the icon lookup in BuildUserInterface and the list of found components
		/// printed after connecting. The IDs must stay distinct because they are added to a
		/// Hashtable with Add.
		/// </summary>
		public static ComponentInfo[] MTBComponentIDs = new ComponentInfo[]
		{
			new ComponentInfo("MTBMicroscopeManager",					IconIDs.Microscope),
			new ComponentInfo("MTBFocus",								IconIDs.Focus),
			new ComponentInfo("MTBStage",								IconIDs.Stage),
			new ComponentInfo("MTBRLHalogenLamp",						IconIDs.Lamp),
			new ComponentInfo("MTBTLHalogenLamp",						IconIDs.Lamp),
			new ComponentInfo("MTBFluoLamp",							IconIDs.HBOLamp),
			new ComponentInfo("MTBReoRLLamp",							IconIDs.Lamp),
			new ComponentInfo("MTBReoTLLamp",							IconIDs.Lamp),
			new ComponentInfo("MTBRLFieldStop",							IconIDs.Fieldstop),
			new ComponentInfo("MTBTLFieldStop",							IconIDs.Fieldstop),
			new ComponentInfo("MTBRLApertureStop",						IconIDs.Aperture),
			new ComponentInfo("MTBTLApertureStop",						IconIDs.Aperture),
			new ComponentInfo("MTBRLAttenuator",						IconIDs.ContFilterwheel),
			new ComponentInfo("MTBTLAttenuator",						IconIDs.ContFilterwheel),
			new ComponentInfo("MTBZoom",								IconIDs.Unknown),
			new ComponentInfo("MTBLightZoom",							IconIDs.Unknown),
			new ComponentInfo("MTBRLApoTome",							IconIDs.ApoTome),
			new ComponentInfo("MTBReflectorChanger",					IconIDs.ReflectorTurret),
			new ComponentInfo("MTBObjectiveChanger",					IconIDs.Nosepiece),
			new ComponentInfo("MTBTubeShutter",							IconIDs.Shutter),
			new ComponentInfo("MTBRLShutter",							IconIDs.Shutter),
			new ComponentInfo("MTBTLShutter",							IconIDs.Shutter),
			new ComponentInfo("MTBRLVirtualFilterChanger",				IconIDs.Filterwheel),
			new ComponentInfo("MTBRLFilterChanger1",					IconIDs.Filterwheel),
			new ComponentInfo("MTBRLFilterChanger2",					IconIDs.Filterwheel),
			new ComponentInfo("MTBTLVirtualFilterChanger",				IconIDs.Filterwheel),
			new ComponentInfo("MTBTLFilterChanger1",					IconIDs.Filterwheel),
			new ComponentInfo("MTBTLFilterChanger2",					IconIDs.Filterwheel),
			new ComponentInfo("MTBCondenserContrastChanger",			IconIDs.Condenser),
			new ComponentInfo("MTBDICChanger",							IconIDs.DICChanger),
			new ComponentInfo("MTBOptovarChanger",						IconIDs.Optovar),
			new ComponentInfo("MTBLampChanger",							IconIDs.LampMirror),
			new ComponentInfo("MTBCondenserFrontLensChanger",			IconIDs.Condenser),
			new ComponentInfo("MTBInfinitySpacePortChanger",			IconIDs.InfinitySpaceChanger),
			new ComponentInfo("MTBTLPortLSMChanger",					IconIDs.Unknown),
			new ComponentInfo("MTBRLPortLSMChanger",					IconIDs.Unknown),
			new ComponentInfo("MTBEyePiece",							IconIDs.Eyepiece),
			new ComponentInfo("MTBObject",								IconIDs.Unknown),
			new ComponentInfo("MTBLampChangerPortRight",				IconIDs.LampMirror),
			new ComponentInfo("MTBLampChangerPortLeft",					IconIDs.LampMirror),
			new ComponentInfo("MTBCameraPort",							IconIDs.CameraAdapter),
			new ComponentInfo("MTBCameraAdapter",						IconIDs.CameraAdapter),
			new ComponentInfo("MTBTube",								IconIDs.Tube),
			new ComponentInfo("MTB2TVCamerasChanger",					IconIDs.CameraAdapter),
			new ComponentInfo("MTB2TVVisCamChanger",					IconIDs.CameraAdapter),
			new ComponentInfo("MTBCoupledZoom",							IconIDs.Unknown),
			new ComponentInfo("MTBRLTLSwitch",							IconIDs.Unknown),
			new ComponentInfo("MTBFLAttenuator",						IconIDs.ContFilterwheel),
			new ComponentInfo("MTBDICShift",							IconIDs.DICChanger),		// normal not virtual
			new ComponentInfo("MTBDICAzimuth",							IconIDs.DICChanger),		// normal not virtual
			new ComponentInfo("MTBRLExtFilterChanger",					IconIDs.Filterwheel),		// IL filter cube changer
			new ComponentInfo("MTBRLLampChanger",						IconIDs.LampMirror),		// IL lamp mirror changer
			new ComponentInfo("MTBTLLampChanger",						IconIDs.LampMirror),		// TL lamp mirror changer

			new ComponentInfo("MTBBaseportChanger",						IconIDs.InfinitySpaceChanger),
			new ComponentInfo("MTBSideportChanger",						IconIDs.InfinitySpaceChanger),
			new ComponentInfo("MTBIncubationTemperatureChannel1",		IconIDs.IncubationTemp),
			new ComponentInfo("MTBIncubationTemperatureChannel2",		IconIDs.IncubationTemp),
			new ComponentInfo("MTBIncubationTemperatureChannel3",		IconIDs.IncubationTemp),
			new ComponentInfo("MTBIncubationTemperatureChannel4",		IconIDs.IncubationTemp),
			new ComponentInfo("MTBIncubationAirHeaterChannel",			IconIDs.IncubationAirHeater),
			new ComponentInfo("MTBIncubationTemperatureSwitchChannel1",	IconIDs.IncubationTempSwitch),
			new ComponentInfo("MTBIncubationTemperatureSwitchChannel2",	IconIDs.IncubationTempSwitch),
			new ComponentInfo("MTBIncubationTemperatureSwitch",			IconIDs.IncubationTempSwitch),
			new ComponentInfo("MTBIncubationCalibrationSensor",			IconIDs.Incubation),
			new ComponentInfo("MTBIncubationHumiditySensor",			IconIDs.Incubation),
			new ComponentInfo("MTBIncubationCO2Channel",				IconIDs.IncubationCO2),
			new ComponentInfo("MTBIncubationO2Channel",					IconIDs.IncubationO2),

			new ComponentInfo("MTBFLLEDController",						IconIDs.FLLEDController),
			new ComponentInfo("MTBFLLEDShutter",						IconIDs.Shutter),
			new ComponentInfo("MTBFLLEDCombiner1234",					IconIDs.FLLEDCombiner),
			new ComponentInfo("MTBFLLEDCombiner12",						IconIDs.FLLEDCombiner),
			new ComponentInfo("MTBFLLEDCombiner34",						IconIDs.FLLEDCombiner),
			new ComponentInfo("MTBLED1",								IconIDs.FLLED),
			new ComponentInfo("MTBLED2",								IconIDs.FLLED),
			new ComponentInfo("MTBLED3",								IconIDs.FLLED),
			new ComponentInfo("MTBLED4",								IconIDs.FLLED),

			new ComponentInfo("MTBFocusStabilizer",						IconIDs.FocusStabilizer),
			new ComponentInfo("MTBCondenserFocus",						IconIDs.CondenserFocus),
			new ComponentInfo("MTBObservationModeChanger",				IconIDs.Nosepiece),
			new ComponentInfo("MTBLaserModuleFilterChanger",			IconIDs.Filterwheel),

			new ComponentInfo("MTBApoTomeSDFilterChanger",				IconIDs.Filterwheel),
			new ComponentInfo("MTBApoTomeSDShutter",					IconIDs.Shutter),
			new ComponentInfo("MTBApoTomeSDOnOffChanger",				IconIDs.Unknown),
			new ComponentInfo("MTBApoTomeSDGridChanger",				IconIDs.Unknown),
			new ComponentInfo("MTBApoTomeSDCalibrationOnOffChanger",	IconIDs.Unknown),

			new ComponentInfo("MTBCSUDiskSpeed",						IconIDs.Unknown),
			new ComponentInfo("MTBCSUShutter",							IconIDs.Shutter),
			new ComponentInfo("MTBCSULeftEmissionFilterChanger",		IconIDs.Filterwheel),
			new ComponentInfo("MTBCSUUpperEmissionFilterChanger",		IconIDs.Filterwheel),
			new ComponentInfo("MTBCSUDichroicChanger",					IconIDs.Filterwheel),
			new ComponentInfo("MTBCSUPortSwitch",						IconIDs.LampMirror)
		};

		/// <summary>
		/// Adds one control for each component of the device that has a matching control type.
		/// Components that match no branch, and servo or axis parts that belong to another
		/// component, get no control.
		/// </summary>
		private void BuildUserInterface(IMTBDevice device)
		{
			// fill icon hashtable
			Hashtable compIcons = new Hashtable(MTBComponentIDs.Length);
			int i;
			for (i = 0; i < MTBComponentIDs.Length; ++i)
			{
				// Hashtable.Add throws on a repeated key, so a duplicated ID in MTBComponentIDs
				// would abort the whole build.
				compIcons.Add(MTBComponentIDs[i].ID, (int)MTBComponentIDs[i].IconIx);
			}
			// fill UI
			int count = device.GetComponentCount();
			// BeginUpdate and EndUpdate suppress list repaints while items are added. An exception
			// in between skips EndUpdate, and the build handler then disconnects.
			listViewComponents.BeginUpdate();
			for (int ix = 0; ix < count; ++ix)
			{
				IMTBComponent comp = device.GetComponent(ix);
				BaseControl baseCtrl = null;
				// The checks run top to bottom and the first matching interface wins, so a
				// component implementing several of them gets the earliest control listed.
				// Reordering changes which control is built.
				if (comp is IMTBFluorescenceLEDShutter)
				{
					baseCtrl = new FLLEDShutterControl(this);
				}
				else if (comp is IMTBChanger)
				{
					baseCtrl = new ChangerControl(this);
				}
				else if (comp is IMTBServo)
				{
					// These servos are skipped here and no control is built for them.
					if ((comp is IMTBApoTomeServo) || (comp is IMTBCoupledZoomZoom))										// not necessary because this is belonging to ApoTome
					{
						continue;
					}
					baseCtrl = new ServoControl(this);
				}
				else if (comp is IMTBFluorescenceLED)
				{
					baseCtrl = new FLLEDControl(this);
				}
				else if (comp is IMTBLamp)
				{
					baseCtrl = new LampControl(this);
				}
				else if (comp is IMTBAxis)
				{
					// Stage axes are skipped; the check must come before the AxisControl branch,
					// which would otherwise catch them.
					if (comp is IMTBStageAxis)
					{
						continue;																							// not necessary because this is belonging to stages
					}
					baseCtrl = new AxisControl(this);
				}
				else if (comp is IMTBStage)
				{
					baseCtrl = new StageControl(this);
				}
				else if (comp is IMTBEyepiece)
				{
					baseCtrl = new EyepieceControl(this);
				}
				else if (comp is IMTBDigiport)
				{
					baseCtrl = new DigiportControl(this);
				}
				else if (comp is IMTBCameraAdapter)
				{
					baseCtrl = new CameraAdapterControl(this);
				}
				else if (comp is IMTBMicroscopeManager)
				{
					baseCtrl = new MicroscopeManagerControl(this);
				}
				else if (comp is IMTBApoTome)
				{
					baseCtrl = new ApoTomeControl(this);
				}
				else if (comp is IMTBCoupledZoom)
				{
					baseCtrl = new CoupledZoomControl(this);
				}
				else if (comp is IMTBFluorescenceLamp)
				{
					baseCtrl = new FluorescenceLampControl(this);
				}
				else if (comp is IMTBIncubationSensor)
				{
					baseCtrl = new IncubationControl(this);
				}
				else if (comp is IMTBBeamCombiner)
				{
					baseCtrl = new BeamCombinerControl(this);
				}
				else if (comp is IMTBFluorescenceLEDControl)																// single LED control
				{
					baseCtrl = new FLLEDControlControl(this);
				}
				else if (comp is IMTBFocusStabilizer)
				{
					baseCtrl = new FocusStabilizerControl(this);
				}
				else if (comp is IMTBCSUSpinningDisk)
				{
					baseCtrl = new CSUSpinningDiskControl(this);
				}
				else
				{
					continue;																								// no control for this component
				}
				AddControlUserInterface(comp, baseCtrl, compIcons);
			}
			listViewComponents.EndUpdate();
		}

		/// <summary>
		/// Handler for the hidden Init button. It logs in if needed and calls Init on the
		/// connection. Any failure runs the full disconnect path and then shows the error.
		/// </summary>
		private void buttonInitMTB_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				if (m_ID.Length == 0)
				{
					m_MTBConnection.Login("en", out m_ID);
				}
				m_MTBConnection.Init(m_ID);

				buttonDisconnect.Enabled		= true;
				buttonInitMTB.Enabled			= false;
				buttonGetMTBRoot.Enabled		= true;
				radioButtonSynchronous.Enabled	= false;
				radioButtonAsynchronous.Enabled	= false;
			}
			catch (Exception exc)
			{
				buttonDisconnect_Click(this, null);
				ErrorMessageBox.Show(exc);
			}
		}

		/// <summary>
		/// Also handles buttonConnect. It logs in if no session exists, fetches the root and
		/// advises the event sink with the session ID. It then replaces the device panel with a
		/// read-only text box listing every known component ID the root returns. The menu items and
		/// build button are enabled only after all of this succeeds.
		/// </summary>
		private void buttonGetMTBRoot_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				if (m_ID.Length == 0)
				{
					m_MTBConnection.Login("en", out m_ID);
				}
				m_MTBRoot = m_MTBConnection.GetRoot(m_ID);
				// The sink needs the client ID before Advise.
				m_RootEvents.ClientID = m_ID;
				m_RootEvents.Advise(m_MTBRoot);
				m_RootEvents.MTBConfigChanged += new MTBRootConfigChangedHandler(OnMTBConfigChanged);
				// Clears whatever the panel held from an earlier build; the text box added below
				// is removed again by the build handler.
				panelDevice.Controls.Clear();
				TextBox resultTextBox = new TextBox();
				resultTextBox.Multiline = true;
				resultTextBox.ReadOnly = true;
				resultTextBox.BorderStyle = BorderStyle.None;
				resultTextBox.Size = panelDevice.Size;

				StringBuilder sb = new StringBuilder("Connection to MTB successfully established.\r\n\r\nComponents found:\r\n");
				foreach (ComponentInfo idInfo in MTBComponentIDs)
				{
					// Only IDs from MTBComponentIDs are probed, so components the server has but
					// the table lacks are not listed here.
					if (m_MTBRoot.GetComponent(idInfo.ID) != null)
					{
						sb.Append("\r\n" + idInfo.ID);
					}
				}
				resultTextBox.Text = sb.ToString();
				panelDevice.Controls.Add(resultTextBox);

				buttonDisconnect.Enabled		= true;
				buttonGetMTBRoot.Enabled		= false;
				buttonInitMTB.Enabled			= false;
				buttonBuildUI.Enabled			= true;
				radioButtonSynchronous.Enabled	= false;
				radioButtonAsynchronous.Enabled	= false;

				buttonConnect.Enabled			= false;
				buttonBuildUIRel.Enabled		= true;
				menuItemUtilities.Enabled = true;
				menuItemPrintLightpaths.Enabled = true;
			}
			catch (Exception exc)
			{
				buttonDisconnect_Click(this, null);
				ErrorMessageBox.Show(exc);
			}
		}

		/// <summary>
		/// Also handles buttonBuildUIRel. It lays out one DeviceControl per device, each followed
		/// by its component controls, all stacked from the top of the panel through the shared
		/// insert point. Any exception runs the disconnect path, which clears whatever was built.
		/// </summary>
		private void buttonBuildUI_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				panelDevice.Controls.Clear();
				// The insert point restarts at the top because the panel was just cleared.
				m_PanelInsertLocation = new Point(0, 0);
				int count = m_MTBRoot.GetDeviceCount();
				for (int ix = 0; ix < count; ++ix)
				{
					IMTBDevice device = m_MTBRoot.GetDevice(ix);
					DeviceControl deviceControl = new DeviceControl(this);
					deviceControl.Location = m_PanelInsertLocation;
					m_PanelInsertLocation.Y += deviceControl.Height;
					deviceControl.SetDevice(device);
					panelDevice.Controls.Add(deviceControl);
					// Device controls are added to the panel before their components.
					// EnableEventMonitoring depends on this order to know which component controls
					// follow which device.
					m_MTBControlsToDispose.Add(deviceControl);
					BuildUserInterface(device);
				}
				buttonBuildUI.Enabled = false;
				buttonBuildUIRel.Enabled		= false;
			}
			catch (Exception exc)
			{
				buttonDisconnect_Click(this, null);
				ErrorMessageBox.Show(exc);
			}
		}

		/// <summary>
		/// Tears down the session and, in finally, resets the UI to the not-connected state even if
		/// DisposeMTB threw. Clearing m_ID here makes the next connect log in again.
		/// </summary>
		private void buttonDisconnect_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				DisposeMTB();
			}
			catch (Exception exc)
			{
				ErrorMessageBox.Show(exc);
			}
		
			finally
			{
                ShowEventsListBox(false);
				// In synchronous mode the Init step is not offered, matching the radio button
				// handler.
				if (radioButtonSynchronous.Checked)
				{
					buttonInitMTB.Enabled = false;
				}
				else
				{
					buttonInitMTB.Enabled = true;
				}
				buttonGetMTBRoot.Enabled		= true;
				buttonDisconnect.Enabled		= false;
				buttonBuildUI.Enabled			= false;
				radioButtonSynchronous.Enabled	= true;
				radioButtonAsynchronous.Enabled	= true;
				buttonConnect.Enabled			= true;
				buttonBuildUIRel.Enabled		= false;
				menuItemUtilities.Enabled = false;
				menuItemPrintLightpaths.Enabled = false;
				panelDevice.Controls.Clear();
				listViewComponents.Clear();
				m_MTBRoot = null;
				m_ID = "";
				// Drops an invalid-configuration suffix that OnMTBConfigChanged may have added.
				this.Text = m_Caption;
			}
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void radioButtonSynchronous_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonSynchronous.Checked)
			{
				buttonInitMTB.Enabled = false;
			}
			else
			{
				buttonInitMTB.Enabled = true;
			}
		}

		/// <summary>
		/// Callback from the root event sink with the IDs of changed components. It tells the user
		/// to disconnect and marks the caption; the caption stays marked until disconnect.
		/// </summary>
		public void OnMTBConfigChanged(string[] componentIDs)
		{
			StringBuilder strCIDs = new StringBuilder();
			strCIDs.Append("The configuration of the MTB has been changed. Please disconnect.\r\n\r\n");
			strCIDs.Append("Components changed:\r\n");
			for (int i = 0; i < componentIDs.Length; i++)
			{
				strCIDs.Append("\t" + componentIDs[i].ToString() + "\r\n");
			}
			MessageBox.Show(this, strCIDs.ToString(), MsgFromServerString); 
			this.Text = m_Caption + " (Invalid MTB configuration!)";
		}

		private void OnConnectionPossible()
		{
			MessageBox.Show(this, "Server is ready for connection with new configuration.", MsgFromServerString); 
		}

		/// <summary>
		/// Lists the mismatched component IDs in a message box without changing the caption or the
		/// session.
		/// </summary>
		public void OnMTBConfigMismatch(string[] componentIDs)
		{
			StringBuilder strCIDs = new StringBuilder();
			strCIDs.Append("A mismatch between configuration of the MTB and connected hardware was detected.\r\nPlease disconnect and create valid configuration with a configuration program.\r\n\r\n");
			strCIDs.Append("Components changed:\r\n");
			for (int i = 0; i < componentIDs.Length; i++)
			{
				strCIDs.Append("\t" + componentIDs[i].ToString() + "\r\n");
			}
			MessageBox.Show(this, strCIDs.ToString(), MsgFromServerString); 
		}

		/// <summary>
		/// Shows or hides the checked item's control and shifts every control after it in
		/// panelDevice by that control's height. Example: unchecking a 120-pixel control moves a
		/// following control at Y=300 to Y=180, and checking it again moves it back to 300. X is
		/// always set to 0.
		/// </summary>
		private void listViewComponents_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			UserControl item = (UserControl)listViewComponents.Items[e.Index].Tag;
			// The shift uses the panel's child order, so the controls must have been added in the
			// same top-to-bottom order as their Y positions.
			int indexItem = panelDevice.Controls.GetChildIndex(item);
			Point location = new Point(0, 0);

			panelDevice.SuspendLayout();
			if (e.NewValue == CheckState.Checked)				// item becomes visible
			{
				for (int i = indexItem + 1; i < panelDevice.Controls.Count; i++)
				{
					Point p = panelDevice.Controls[i].Location;
					location.Y = p.Y + item.Height;
					panelDevice.Controls[i].Location = location;
				}
				item.Show();
			}
			else												// item becomes invisible
			{
				item.Hide();
				for (int i = indexItem + 1; i < panelDevice.Controls.Count; i++)
				{
					location.Y = panelDevice.Controls[i].Location.Y - item.Height;
					panelDevice.Controls[i].Location = location;
				}
			}
			panelDevice.ResumeLayout();
		}

		/// <summary>
		/// Scrolls the first selected item's control into view in the device panel.
		/// </summary>
		private void listViewComponents_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listViewComponents.SelectedItems.Count > 0)
			{
				panelDevice.ScrollControlIntoView((UserControl)listViewComponents.SelectedItems[0].Tag);
			}
		}

		/// <summary>
		/// Stores each item's checked state in the registry keyed by its displayed name, 1 for
		/// shown and 0 for hidden. Items sharing a name share one value.
		/// </summary>
		private void menuItemSaveSelection_Click(object sender, System.EventArgs e)
		{
			if (listViewComponents.Items.Count <= 0)
			{
				return;
			}
			MTBRegistry reg = new MTBRegistry("MTBTest");
			for (int i = 0; i < listViewComponents.Items.Count; i++)
			{
				reg.SetValue(listViewComponents.Items[i].Text, listViewComponents.Items[i].Checked ? 1 : 0); 
			}
		}

		/// <summary>
		/// Items with no stored value default to 1, so they become checked. Each change of Checked
		/// fires the ItemCheck handler, which moves the panel controls.
		/// </summary>
		private void menuItemLoadSelection_Click(object sender, System.EventArgs e)
		{
			if (listViewComponents.Items.Count <= 0)
			{
				return;
			}
			MTBRegistry reg = new MTBRegistry("MTBTest");
			for (int i = 0; i < listViewComponents.Items.Count; i++)
			{
				listViewComponents.Items[i].Checked = ((int)reg.GetValue(listViewComponents.Items[i].Text, 1)) == 1 ? true : false  ; 
			}
		}

		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			AboutForm aboutForm = new AboutForm(m_MTBConnection);
			aboutForm.ShowDialog(this);
			aboutForm.Dispose();
		}

		/// <summary>
		/// Widens or narrows the form by the list-box width in ten steps, then sets the exact width
		/// because the integer step can leave a remainder. Example: a 256-pixel list gives steps of
		/// 25, reaching +250 after ten steps, and the final set adds the last 6 pixels. Calls that
		/// ask for the state already shown return at once.
		/// </summary>
		private void ShowEventsListBox(bool show)
		{
			if (show && eventsListBox.Visible)
			{
				return;
			}
			if (!show && !eventsListBox.Visible)
			{
				return;
			}
			if (!show)
			{
				int w = this.Width - eventsListBox.Width;
				// The list is hidden before shrinking so the shrinking form does not squeeze it,
				// and its items are cleared once it is hidden.
				eventsListBox.Visible = false;
				listBoxSplitter.Visible = false;
				for (int i = 10; i > 0; --i)
				{
					this.Size = new System.Drawing.Size(w + eventsListBox.Width / 10 * i, this.Size.Height);
				}
				this.Size = new System.Drawing.Size(w, this.Size.Height);
				eventsListBox.Items.Clear();
				return;
			}
			int w0 = this.Width;
			for (int i = 1; i < 11; ++i)
			{
				this.Size = new System.Drawing.Size(w0 + eventsListBox.Width / 10 * i, this.Size.Height);
			}
			this.Size = new System.Drawing.Size(w0 + eventsListBox.Width, this.Size.Height);
			eventsListBox.Visible = true;
			listBoxSplitter.Visible = true;
		}

		/// <summary>
		/// Called by child controls. theControl is matched against the DeviceControls in the panel,
		/// and the requested state applies to the IEventMonitor controls that follow that device.
		/// </summary>
		public void EnableEventMonitoring(Control theControl, bool enable)
		{
			bool evMonEnabled = false;
			bool handleDevice = false;
			bool enableDevice = false;
			// The result evMonEnabled is true if the matched device is being enabled, or if any
			// IEventMonitor met in the walk still has monitoring on. The event list box is shown or
			// hidden to match.
			EnableEventMonitoring(theControl, this.panelDevice.Controls, enable, ref evMonEnabled, ref handleDevice, ref enableDevice);
			ShowEventsListBox(evMonEnabled);
		}

		/// <summary>
		/// The walk is depth-first, and handleDevice carries across siblings and nesting levels.
		/// After the target DeviceControl is met, every IEventMonitor reached before the next
		/// DeviceControl takes enableDevice. The target's own children are not walked because of
		/// the continue.
		/// </summary>
		private void EnableEventMonitoring(Control theControl, Control.ControlCollection controls, bool enable, ref bool evMonEnabled, ref bool handleDevice, ref bool enableDevice)
		{
			foreach (Control c in controls)
			{
				if (c is DeviceControl)
				{
					if (c == theControl)
					{
						handleDevice   = true;
						enableDevice   = enable;
						evMonEnabled = evMonEnabled || enable;
						continue;
					}
					else
					{
						handleDevice = false;
					}
				}
				if (c is IEventMonitor)
				{
					if (handleDevice)
					{
						((IEventMonitor)c).EventMonitoringEnabled = enableDevice;
					}
					// Any monitor still enabled anywhere keeps the event list visible, so
					// disabling one device leaves it shown while another device still monitors.
					if (((IEventMonitor)c).EventMonitoringEnabled)
					{
						evMonEnabled = true;
					}
				}
				EnableEventMonitoring(theControl, c.Controls, enable, ref evMonEnabled, ref handleDevice, ref enableDevice);
			}
		}

		/// <summary>
		/// Appends an entry to the event list and selects it so the newest entry is shown. With the
		/// default format the entry gets a prefix such as "[07.1234] " (seconds and
		/// ten-thousandths), formatted with the invariant culture.
		/// </summary>
		public void MonitorEvent(string eventDescription)
		{
			StringBuilder sb = new StringBuilder(eventDescription);
			if (m_EventsWithTimeStamp)
			{
				sb.Insert(0, System.DateTime.Now.ToString("[" + m_TimeStampFormat + "] ", System.Globalization.DateTimeFormatInfo.InvariantInfo));
			}

			eventsListBox.Items.Add(sb.ToString());
			// Leaves exactly one item selected, which makes the save handler write the whole list
			// unless the user selects more.
			eventsListBox.ClearSelected();
			eventsListBox.SelectedIndex = eventsListBox.Items.Count - 1;
		}

		private void menuItemClear_Click(object sender, System.EventArgs e)
		{
			eventsListBox.Items.Clear();
		}

		/// <summary>
		/// Writes a header with the server version and the current time, then the entries. More
		/// than one selected entry means only those are written; otherwise all entries are written.
		/// </summary>
		private void menuItemSaveToFile_Click(object sender, System.EventArgs e)
		{
			DialogResult result = saveFileDialogEventsList.ShowDialog(this);
			if (result == DialogResult.OK)
			{
				Stream stream;
				if ((stream = saveFileDialogEventsList.OpenFile()) != null)
				{
					StreamWriter sw = new StreamWriter(stream);
					// A failed write is shown, and the file is closed all the same.
					try
					{
						try
						{
							sw.WriteLine("MTB2004 " + m_MTBConnection.MTBVersion + " event logging (" + DateTime.Now + ")");
							sw.WriteLine();
							int count = eventsListBox.SelectedItems.Count;
							// One selected item counts as "all", because MonitorEvent always
							// leaves the newest entry selected.
							if (count > 1)			// only selected items in list box will be written
							{
								for (int i = 0; i < count; ++i)
								{
									sw.WriteLine(eventsListBox.SelectedItems[i]);
								}
							}
							else					// all items in list box will be written
							{
								for (int i = 0; i < eventsListBox.Items.Count; i++)
								{
									sw.WriteLine(eventsListBox.Items[i]);
								}
							}
						}
						finally
						{
							sw.Close();
							stream.Close();
						}
					}
					catch (Exception ex)
					{
						ErrorMessageBox.Show(ex);
					}
				}
			}
		}

		/// <summary>
		/// Toggles timestamps. Turning them on asks for a format, tries it once with
		/// DateTime.ToString and falls back to ss.ffff if that throws. An empty entry keeps the
		/// previous format but still switches timestamps on.
		/// </summary>
		private void menuItemTimeStamp_Click(object sender, System.EventArgs e)
		{
			if (m_EventsWithTimeStamp)
			{
				m_EventsWithTimeStamp = false;
				menuItemTimeStamp.Checked = false;
			}
			else
			{
				ValueInputDialog timeStampFormatDlg = new ValueInputDialog("ss.ffff", "Enter time stamp format string", MessageBoxButtons.OK);
				timeStampFormatDlg.Location = new Point(Cursor.Position.X - timeStampFormatDlg.Width, Cursor.Position.Y);
				timeStampFormatDlg.ShowDialog(this);
				if (timeStampFormatDlg.Value != string.Empty)
				{
					try
					{
						// The result is discarded; the call only checks that the format string is
						// valid before storing it.
						System.DateTime.Now.ToString(timeStampFormatDlg.Value);
						m_TimeStampFormat = timeStampFormatDlg.Value;
					}
					catch
					{
						MessageBox.Show(this, "This is an invalid time stamp format, ss.ffff is used.", "Time stamp format \"" + timeStampFormatDlg.Value + "\"");
						m_TimeStampFormat = "ss.ffff";
					}
				}
				timeStampFormatDlg.Dispose();
				m_EventsWithTimeStamp = true;
				menuItemTimeStamp.Checked = true;
			}
		}

		/// <summary>
		/// Opens the utilities dialog for this session, passing the reflector and objective
		/// changers looked up by ID. The menu item is enabled only while connected, so m_MTBRoot is
		/// set when this runs.
		/// </summary>
		private void menuItemUtilities_Click(object sender, System.EventArgs e)
		{
			UtilitiesForm utilForm = new UtilitiesForm(m_MTBConnection.GetUtil(m_ID), (IMTBReflectorChanger)m_MTBRoot.GetComponent("MTBReflectorChanger"), (IMTBObjectiveChanger)m_MTBRoot.GetComponent("MTBObjectiveChanger"));
			utilForm.ShowDialog(this);
			utilForm.Dispose();
		}

		/// <summary>
		/// Opens the light path dialog modally on the current root and disposes it after it closes.
		/// </summary>
		private void menuItemPrintLightpaths_Click(object sender, System.EventArgs e)
		{
			LightPathForm lightPathForm = new LightPathForm(m_MTBRoot);
			lightPathForm.ShowDialog(this);
			lightPathForm.Dispose();
		}
		#endregion
	}
}
