/*
 * Places the MUX device-control panel in the Device Manager host panel; its connection, tab,
 * timer, data and settings hooks do nothing.
 */
using System;
using System.Windows.Forms;

namespace CylaVan
{
    partial class MainForm
    {
        void DeviceManager_MUX_InitializeGUI(Panel APanel)
        {
            try
            {
                // The existing panel field is added as is to the given host, and any exception is
                // ignored.
                APanel.Controls.Add(panelDeviceControlMUX);
            }
            catch
            { }
        }

        void DeviceManager_MUX_AccordionCheckBoxCheckedChanged(object sender, EventArgs e)
        {
        }

        void DeviceManager_MUX_SystemTimerTick()
        {
        }

        void DeviceManager_MUX_DoUponConnection()
        {
        }

        void DeviceManager_MUX_DoUponDisconnection()
        {
        }

        void DeviceManager_MUX_DoUponEnteringDMTab()
        {
        }

        void DeviceManager_MUX_DoUponLeavingDMTab()
        {
        }

        void DeviceManager_MUX_ProcessReceived(string AString)
        {
        }

        void DeviceManager_MUX_RefreshSettings()
        {
        }
    }
}
