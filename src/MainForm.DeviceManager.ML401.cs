/*
 * Places the ML401 device-control panel in the Device Manager host panel; its connection, tab,
 * timer, data and settings hooks do nothing.
 */
using System;
using System.Windows.Forms;

namespace CylaVan
{
    partial class MainForm
    {
        void DeviceManager_ML401_InitializeGUI(Panel APanel)
        {
            try
            {
                // The existing panel field is added as is to the given host, and any exception is
                // ignored.
                APanel.Controls.Add(panelDeviceControlML401);
            }
            catch
            { }
        }

        void DeviceManager_ML401_AccordionCheckBoxCheckedChanged(object sender, EventArgs e)
        {
        }

        void DeviceManager_ML401_SystemTimerTick()
        {
        }

        void DeviceManager_ML401_DoUponConnection()
        {
        }

        void DeviceManager_ML401_DoUponDisconnection()
        {
        }

        void DeviceManager_ML401_DoUponEnteringDMTab()
        {
        }

        void DeviceManager_ML401_DoUponLeavingDMTab()
        {
        }

        void DeviceManager_ML401_ProcessReceived(string AString)
        {
        }

        void DeviceManager_ML401_RefreshSettings()
        {
        }
    }
}
