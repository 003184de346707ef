/*
 * Shows a Bluetooth device picker while a tBTDiscovererClass instance, created with this form,
 * runs discovery. MessageUI, StatusUI and DeviceUI use BeginInvoke to post their work onto the UI
 * thread, where found devices are merged into KnownDevices. A timer polls the discoverer. While it
 * is alive, each tick drops stale devices, switches the searching animation and brings the list
 * view into line with KnownDevices. Once it is no longer alive, the tick copies the discoverer's
 * device, client and opened flag into public fields and sets DialogResult. Double-click and the
 * context menu put the chosen device on the discoverer's connect queue.
 */
using System;
using System.Deployment.Application;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;

using System.Net.Sockets;
using InTheHand.Net.Sockets;
using System.Linq;

namespace CylaVan
  {
    public partial class FormBluetooth : Form
      {
        #region Variables...

        /// <summary>
        /// Constructed with this form as its argument; only DoStart, DoStop, IsAlive, BTMode,
        /// BT_PinCode, DevicesConnectQueue and the result fields are used here.
        /// </summary>
        tBTDiscovererClass BTDiscoverer;
        /// <summary>
        /// Touched only on the UI thread: by the DeviceUI invoker, the timer tick and list
        /// routines. One address can have two entries, one in range and one not, because DeviceUI
        /// matches on both the address and F_InRange.
        /// </summary>
        List<tBTDevice> KnownDevices;

        /// <summary>
        /// These three results are copied from the discoverer in the tick that finds it no longer
        /// alive, just before DialogResult is set, so the caller reads them after the dialog
        /// closes.
        /// </summary>
        public BluetoothDeviceInfo BT_Device;
        public BluetoothClient     BT_Client;
        public Boolean             F_BT_Opened;

        /// <summary>
        /// The mode last applied to the searching picture; it starts at 0, and the picture is
        /// changed only in a tick where the discoverer reports a different mode.
        /// </summary>
        public int BTMode;

        #endregion
        #region Housekeeping...

        #region Assembly Attribute Accessors

        /// <summary>
        /// Used for the window caption; falls back to the executable name taken from CodeBase when
        /// there is no Title attribute or it is empty.
        /// </summary>
        private string AssemblyTitle
          {
            get
              {
                // Get all Title attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                // If there is at least one Title attribute
                if (attributes.Length > 0)
                  {
                    // Select the first one
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // If it is not an empty string, return it
                    if (titleAttribute.Title != "")
                        return titleAttribute.Title;
                  }
                // If there was no Title attribute, or if the Title attribute was the empty string, return the .exe name
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
              }
          }

        private string AssemblyVersion
          {
            get
              {
                return Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString();
              }
          }

        private string AssemblyDescription
          {
            get
              {
                // Get all Description attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                // If there aren't any Description attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Description attribute, return its value
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
              }
          }

        private string AssemblyProduct
          {
            get
              {
                // Get all Product attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                // If there aren't any Product attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Product attribute, return its value
                return ((AssemblyProductAttribute)attributes[0]).Product;
              }
          }

        private string AssemblyCopyright
          {
            get
              {
                // Get all Copyright attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                // If there aren't any Copyright attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Copyright attribute, return its value
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
              }
          }

        private string AssemblyCompany
          {
            get
              {
                // Get all Company attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                // If there aren't any Company attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Company attribute, return its value
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
              }
          }

        #endregion

        /// <summary>
        /// The discoverer is only created here; discovery starts in the Load handler.
        /// </summary>
        public FormBluetooth()
          {
            InitializeComponent();

            KnownDevices = new List<tBTDevice>();
            BTDiscoverer = new tBTDiscovererClass(this);
          }

        #endregion

        #region Class Form Events Handling...

        private void FormBluetooth_Load(object sender, EventArgs e)
          {
            // Setup "Select Device Form"...
            Text = string.Format("{0} - Bluetooth Connection Utilities", AssemblyTitle);
            // Details view is needed for the columns to show; the header row is hidden, so the
            // columns have no visible titles.
            listViewDevices.View          = View.Details;
            listViewDevices.LabelEdit     = false;
            listViewDevices.AllowColumnReorder = false;
            listViewDevices.CheckBoxes    = false;
            listViewDevices.FullRowSelect = true;
            listViewDevices.GridLines     = false;
            listViewDevices.HeaderStyle   = ColumnHeaderStyle.None;

            // Column 0 holds only the icon; columns 1 to 3 receive the name, the address and the
            // status text from DoUpdateDevice. The -2 auto-size width is replaced by the fixed
            // widths below.
            listViewDevices.Columns.Add("", -2, HorizontalAlignment.Left);
            listViewDevices.Columns.Add("", -2, HorizontalAlignment.Left);
            listViewDevices.Columns.Add("", -2, HorizontalAlignment.Left);
            listViewDevices.Columns.Add("", -2, HorizontalAlignment.Left);

            listViewDevices.Columns[0].Width = 130;
            listViewDevices.Columns[1].Width = 130;
            listViewDevices.Columns[2].Width = 130;
            listViewDevices.Columns[3].Width = 240;

            // A single 128×128 image at index 0, which DoAddDevice gives every row; as the small
            // image list it also sets the row height.
            ImageList il = new ImageList();
            il.ImageSize = new Size(128, 128);
            il.Images.Add(Properties.Resources.BT_Large);
            listViewDevices.SmallImageList = il;

            // Start Bluetooth Discovery process and timer refreshing the list...
            BTDiscoverer.DoStart();
            // The designer sets no Interval, so the Windows Forms default of 100 ms applies
            // between list refreshes.
            timerSystem.Start();
          }

        private void FormBluetooth_FormClosing(object sender, FormClosingEventArgs e)
          {
            // Stop Bluetooth Discovery process...
            if (BTDiscoverer.IsAlive())
              {
                // Closing is cancelled while the discoverer is alive. The form closes later, when
                // a tick finds IsAlive false and sets DialogResult.
                BTDiscoverer.DoStop();
                //Cancelling...
                e.Cancel = true;
              }
          }

        private void timerSystem_Tick(object sender, EventArgs e)
          {
            // Check if Bluetooth Discovery process is completed...
            if (!BTDiscoverer.IsAlive())
              {
                // Release Bluetooth Discovery process...
                timerSystem.Stop();

                // If success, return "Form.Result:"...
                BT_Device = BTDiscoverer.BT_Device;
                // Copied in this order before DialogResult is set, so the OK or Cancel choice
                // matches the opened flag just read.
                BT_Client = BTDiscoverer.BT_Client;
                F_BT_Opened = BTDiscoverer.F_BT_Opened;
                if (F_BT_Opened)
                    DialogResult = DialogResult.OK;
                else
                    // If not, return Cancel...
                    DialogResult = DialogResult.Cancel;

              }
            else
              {
                // Drop old devices, that are no more found...
                Boolean discDone = false;
                // Removes one stale entry per pass and then rescans, because removing inside the
                // foreach would break the enumerator. For example, an entry last updated 121 s ago
                // is removed, while one updated 119 s ago stays.
                while (!discDone)
                  {
                    Boolean devFound = false;
                    int index = 0;
                    foreach (tBTDevice device in KnownDevices)
                      if ((DateTime.Now - device.Updated) > TimeSpan.FromSeconds(120))
                        {
                          // tBTDevice does not override Equals, so IndexOf finds this exact
                          // instance.
                          index = KnownDevices.IndexOf(device);
                          devFound = true;
                          break;
                        }
                    if (devFound)
                        KnownDevices.RemoveAt(index);
                    else
                        discDone = true;
                  }

                // Show Searching mode...
                if (BTMode != BTDiscoverer.BTMode)
                  {
                    BTMode = BTDiscoverer.BTMode;
                    // Mode 1 shows the fountain image and mode 2 the arrows image; any other value
                    // hides the picture.
                    switch (BTMode)
                      {
                        case 1 :  // Fountaining mode
                                  pictureBoxSearching.Image = Properties.Resources.FountainBlueTransparrent;
                                  pictureBoxSearching.Visible = true;
                                  break;

                        case 2 :  // Turnover mode
                                  pictureBoxSearching.Image = Properties.Resources.ArrowsBlueTransparrent;
                                  pictureBoxSearching.Visible = true;
                                  break;

                        default:  // Idle mode
                                  pictureBoxSearching.Visible = false;
                                  break;
                      }
                  }

                // Manage Devices List...
                DoUpdateList();
              }
          }

        #endregion

        #region Discovering routines...

        /// <summary>
        /// Requires AItem to have at least four subitems, as DoAddDevice creates. Each cell is
        /// written only when its text differs, so rows that have not changed are left untouched on
        /// each tick.
        /// </summary>
        private void DoUpdateDevice(ListViewItem AItem, BluetoothDeviceInfo ADevice)
          {
            string  DeviceName    = ADevice.DeviceName;
            // The address bytes in big-endian order, as two-digit hex joined by dots, e.g. bytes
            // 00 1A 7D DA 71 13 give "00.1A.7D.DA.71.13".
            string  DeviceAddress = String.Join(".", ADevice.DeviceAddress.ToByteArrayBigEndian().Select(x => x.ToString("X2")).ToArray());
            int     DeviceRSSILevel = ADevice.Rssi;
            string  DeviceConnected = "";
            string  DeviceAuthenticated = "";
            if (ADevice.Connected)
                DeviceConnected = "Connected";
            else
                DeviceConnected = "Not connected";
            if (ADevice.Authenticated)
                DeviceAuthenticated = "Authenticated";
            else
                DeviceAuthenticated = "Not authenticated";

            if (!AItem.SubItems[1].Text.Equals(DeviceName))
                AItem.SubItems[1].Text = DeviceName;
            if (!AItem.SubItems[2].Text.Equals(DeviceAddress))
                AItem.SubItems[2].Text = DeviceAddress;
            // Gives text such as "Authenticated, Not connected".
            if (!AItem.SubItems[3].Text.Equals(DeviceAuthenticated + ", " + DeviceConnected))
                AItem.SubItems[3].Text = DeviceAuthenticated + ", " + DeviceConnected;

          }

        private void DoAddDevice(BluetoothDeviceInfo ADevice)
          {
            ListViewItem ltem = new ListViewItem("", 0);
            // The Tag is the key that DoUpdateList, FindDeviceByTag and the double-click handler
            // compare with DeviceAddress.ToString(); it is a different format from the dotted
            // address shown in column 2.
            ltem.Tag = ADevice.DeviceAddress.ToString();
            ltem.SubItems.Add("");
            ltem.SubItems.Add("");
            ltem.SubItems.Add("");

            DoUpdateDevice(ltem, ADevice);
            listViewDevices.Items.Add(ltem);
          }

        /// <summary>
        /// Updates rows in place unless the rows and the visible known devices no longer match one
        /// to one. It rebuilds when a visible device has no row or more than one row, or when a
        /// tagged row matches no visible device.
        /// </summary>
        private void DoUpdateList()
          {
            // Detect, if the list have to fully update or after smooth updating...
            Boolean F_NeedToFullyUpdateList = false;

            // Check devices in list, if it is not empty...
            foreach (tBTDevice device in KnownDevices)
              if (IsDeviceVisible(device))
                {
                  Boolean F_DevFound = false;
                  foreach (ListViewItem listitem in listViewDevices.Items)
                    if ((listitem.Tag != null) && (listitem.Tag.Equals(device.Device.DeviceAddress.ToString())))
                        if (!F_DevFound)
                            F_DevFound = true;
                        else
                          {
                            // A second row with the same address forces a rebuild, which leaves
                            // one row per visible device.
                            F_NeedToFullyUpdateList = true;
                            break;
                          }
                  if (!F_DevFound)
                    {
                      F_NeedToFullyUpdateList = true;
                      // One missing row is enough to force a rebuild, so the rest of the check is
                      // skipped.
                      break;
                    }
                }

            // Check items in list, if we need it...
            if (!F_NeedToFullyUpdateList)
                foreach (ListViewItem listitem in listViewDevices.Items)
                    if (listitem.Tag != null)
                      {
                        Boolean F_ListItemFound = false;
                        foreach (tBTDevice device in KnownDevices)
                          if ((IsDeviceVisible(device)) && (listitem.Tag.Equals(device.Device.DeviceAddress.ToString())))
                            {
                              F_ListItemFound = true;
                              break;
                            }
                        if (!F_ListItemFound)
                          {
                            F_NeedToFullyUpdateList = true;
                            break;
                          }
                      }

            // Update the list after all...
            if (!F_NeedToFullyUpdateList)
                foreach (ListViewItem listitem in listViewDevices.Items)
                  foreach (tBTDevice device in KnownDevices)
                    if ((listitem.Tag != null) && (listitem.Tag.Equals(device.Device.DeviceAddress.ToString())))
                      {
                        // Uses the first known entry with this address, whether or not it is
                        // visible. When in-range and out-of-range entries share an address, list
                        // order decides which one fills the row.
                        DoUpdateDevice(listitem, device.Device);
                        break;
                      }

            // ...or do full update...
            if (F_NeedToFullyUpdateList)
                DoRefreshList();
          }

        /// <summary>
        /// When checked, only in-range entries show; when unchecked, only entries whose F_InRange
        /// is false show.
        /// </summary>
        private bool IsDeviceVisible(tBTDevice ADevice)
          {
            // Check if we need to show all...
            return checkBoxOnlyNew.Checked == ADevice.F_InRange;
          }

        /// <summary>
        /// Rows are rebuilt in KnownDevices order, one per visible entry.
        /// </summary>
        private void DoRefreshList()
          {
            // Clean list...
            listViewDevices.Items.Clear();

            // Add devices to the list...
            foreach (tBTDevice device in KnownDevices)
              if (IsDeviceVisible(device))
                  DoAddDevice(device.Device);
          }

        /// <summary>
        /// Returns null when the tag is not a string or no entry matches; otherwise it returns the
        /// first entry with that address, whatever its in-range flag.
        /// </summary>
        private tBTDevice FindDeviceByTag(object ATag)
          {
            // Find the device in list by its address string...
            string bt_addr_str = ATag as string;
            if (bt_addr_str == null)
                return null;
            return KnownDevices.Find(device => device.Device.DeviceAddress.ToString().Equals(bt_addr_str));
          }

        #endregion

        private void listViewDevices_MouseDoubleClick(object sender, MouseEventArgs e)
          {
            // A double-click on empty space gives a null item, and the resulting exception is
            // swallowed by the empty catch, so nothing happens.
            try
              {
                // Get the clicked item via hit testing.
                ListViewItem item = ((ListView)sender).HitTest(e.Location).Item;

                // Get device address as string
                if (item.Tag is string)
                  {
                    string bt_addr_str = item.Tag as string;
                    if (bt_addr_str.Length > 0)
                      {
                        // Find the device in list by its address string...
                        foreach (tBTDevice device in KnownDevices)
                          if (device.Device.DeviceAddress.ToString().Equals(bt_addr_str))
                            {
                              // Check if it is a DorleLorMicroLogger with a predefined Bluetooth pinkode...
                              if (device.Device.DeviceName.Contains("MicroLogger."))
                                {
                                  // Pair by predefined Bluetooth pinkode...
                                  BTDiscoverer.BT_PinCode = "7254";
                                  // Devices whose name contains "MicroLogger." are queued with a
                                  // fixed pin code and no prompt. The pin is set on the discoverer
                                  // before the device is enqueued.
                                  BTDiscoverer.DevicesConnectQueue.Enqueue(device.Device);
                                }
                              else
                                {
                                  // Pair by inputted Bluetooth pinkode...
                                  string InputValue = "1234";
                                  // The prompt starts with a default value. If it is cancelled,
                                  // neither the pin nor the queue changes.
                                  if (tCustomDialogs.InputBox("Bluetooth Pin Code", "Pin Code:", "Ok", ref InputValue) == DialogResult.OK)
                                    {
                                      BTDiscoverer.BT_PinCode = InputValue;
                                      BTDiscoverer.DevicesConnectQueue.Enqueue(device.Device);
                                    }
                                }
                              // Only the first entry with the clicked address is acted on.
                              break;
                            }
                      }
                  }
              }
            catch
              {
              }
          }

        #region Callings From Discoverer...

        /// <summary>
        /// BeginInvoke only posts the work to the UI thread and returns at once; it needs the
        /// form's window handle to exist.
        /// </summary>
        public void MessageUI(String AMessage)
          {
            var UI_Helper = new MethodInvoker(() => listBoxMessages.Items.Add(AMessage + Environment.NewLine));
            BeginInvoke(UI_Helper);
          }

        public void StatusUI(String AMessage)
          {
            var UI_Helper = new MethodInvoker(() => labelStatus.Text = AMessage);
            BeginInvoke(UI_Helper);
          }

        public void DeviceUI(tBTDevice ReceivedDevice)
          {
            // Matches on both the in-range flag and the address. On a match it refreshes the
            // stored device info and resets Updated, which keeps the entry from being dropped
            // after 120 s; otherwise it stores the received object itself.
            var UI_Helper = new MethodInvoker(() => {
                                                      Boolean F_FoundDev = false;
                                                      foreach (tBTDevice device in KnownDevices)
                                                          if ((device.F_InRange == ReceivedDevice.F_InRange) && (device.Device.DeviceAddress.Equals(ReceivedDevice.Device.DeviceAddress)))
                                                            {
                                                              device.Device = ReceivedDevice.Device;
                                                              device.Updated = DateTime.Now;
                                                              F_FoundDev = true;
                                                              break;
                                                            }
                                                      if (!F_FoundDev)
                                                          KnownDevices.Add(ReceivedDevice);
                                                    });
            // Posting the merge to the UI thread means KnownDevices is changed only where the
            // timer tick also reads it.
            BeginInvoke(UI_Helper);
          }

        #endregion

        #region Routines...

        /// <summary>
        /// Acts only when exactly one row is selected. Unlike the double-click path, it sets no pin
        /// code, so the discoverer keeps the BT_PinCode it already has.
        /// </summary>
        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
          {
            try
              {
                if (listViewDevices.SelectedItems.Count == 1)
                  {
                    // Get a selected item...
                    tBTDevice device = FindDeviceByTag(listViewDevices.SelectedItems[0].Tag);
                    if (device != null)
                        BTDiscoverer.DevicesConnectQueue.Enqueue(device.Device);
                  }
              }
            catch
              {
              }
          }

        /// <summary>
        /// Calls the selected device's own ShowDialog; any exception is swallowed, as in the other
        /// handlers.
        /// </summary>
        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
          {
            try
              {
                if (listViewDevices.SelectedItems.Count == 1)
                  {
                    // Get a selected item...
                    tBTDevice device = FindDeviceByTag(listViewDevices.SelectedItems[0].Tag);
                    if (device != null)
                        device.Device.ShowDialog();
                  }
              }
            catch
              {
              }
          }

        /// <summary>
        /// Rebuilds at once with the new filter instead of waiting for the next tick.
        /// </summary>
        private void checkBoxOnlyNew_CheckedChanged(object sender, EventArgs e)
          {
            DoRefreshList();
          }

        #endregion

      }

    #region Classes...

    /// <summary>
    /// One discovery result. F_InRange is fixed by the constructor; Updated is set at creation and
    /// reset by DeviceUI, and the timer tick removes entries whose Updated is more than 120 s old.
    /// </summary>
    public class tBTDevice
      {
        public Boolean F_InRange;
        public DateTime Updated;    // If not updated for the specified time period, we can drop it from the list...
        public BluetoothDeviceInfo Device;

        public tBTDevice(BluetoothDeviceInfo ADevice, bool AInRange)
          {
            Updated = DateTime.Now;
            F_InRange = AInRange;
            Device = ADevice;
          }
      }

    #endregion
  }
