/*
 * Finds newer IS1001 firmware for the Master Controller, its gateway board and the node readers,
 * and runs the interactive update. DeviceManager_IS1001MC_CheckNewerFirmware compares the
 * compatible S19 files with the versions held in Settings_IS1001MC and records each device's
 * up-to-date flag. When the user agrees, it passes the newest matching file to
 * DeviceManager_IS1001MC_StartReaderUpdate. That method lists the present firmware and lets the
 * user pick a file in FFirmwareUpdate. It warns about mismatched or older files, then programs the
 * file through FormAppProg over the current connection and, on success, waits for the restart and
 * re-reads the settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static CylaVan.SettingsManager_IS1001MC;
using System.Linq;

namespace CylaVan
{
    partial class MainForm
    {
        /// <summary>
        /// Checks for Firmware updates and shows a MessageBox asking for updates.
        /// Only loads files that are compatible with the processor and firmware version combination.
        /// </summary>
        /// <returns>True if a new Firmware load is needed on the controller</returns>
        bool DeviceManager_IS1001MC_CheckNewerFirmware()
        {
            // Any exception, including one raised while reading device information, is swallowed
            // and the method falls through to return false.
            try
            {
                // Without settings from the controller there is nothing to compare against, so no
                // device is checked and false is returned.
                if (Settings_IS1001MC != null)
                {
                    // Only the first twelve entries of NodeReaderInformation are examined in the
                    // node loop below.
                    const int NUM_NODES = 12;

                    // The compatible list is fetched once and shared by the controller, gateway
                    // and node checks; when it is empty, every up-to-date flag keeps its previous
                    // value.
                    List<TS19> AvailableFirmware = DeviceManager_IS1001MC_GetCompatibleUpdates();

                    if (AvailableFirmware.Count > 0)
                    {
                        // Master Controller
                        if (Settings_IS1001MC.ControllerInformation.AppCode != 0 && Settings_IS1001MC.ControllerInformation.FirmwareVersionAvailable)
                        {
                            // Candidates must share the controller's app code and be strictly
                            // newer; for example, with a present JoinedVersion of 100 and files at
                            // 100, 101 and 105, only 101 and 105 remain.
                            List<TS19> AvailableControllerFirmware = AvailableFirmware.Where(x => x.Application.AppCode == Settings_IS1001MC.ControllerInformation.AppCode).
                                                                                       Where(x => x.Application.JoinedVersion > Settings_IS1001MC.ControllerInformation.JoinedVersion).ToList();
                            if (AvailableControllerFirmware.Count > 0)
                            {
                                Settings_IS1001MC.ControllerInformation.FirmwareUpToDate = false;
                                // The largest JoinedVersion wins, so in the example above the 105
                                // file is offered; FirstOrDefault always finds it because Max came
                                // from the same list, and among equal versions the earliest in
                                // list order is taken.
                                ulong Max = AvailableControllerFirmware.Max(x => x.Application.JoinedVersion);
                                TS19 ControllerFirmware = AvailableControllerFirmware.FirstOrDefault(x => x.Application.JoinedVersion == Max);

                                // Answering No does not stop the scan: the gateway and then each
                                // node are still checked and may each raise their own prompt.
                                if (MessageBox.Show("Newer IS1001 Master Controller firmware version is available:\r\n   " + ControllerFirmware.Application.VersionStr + "\r\n\r\nDo you want to update firmware now?",
                                                    "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                {
                                    // The check ends at the first accepted update, so later
                                    // devices are not examined in this call and their flags keep
                                    // their previous values.
                                    DeviceManager_IS1001MC_StartReaderUpdate(ControllerFirmware);
                                    return true;
                                }
                            }
                            else
                                Settings_IS1001MC.ControllerInformation.FirmwareUpToDate = true;
                        }

                        // Gateway
                        if (Settings_IS1001MC.GatewayInformation.AppCode != 0 && Settings_IS1001MC.GatewayInformation.FirmwareVersionAvailable)
                        {
                            // Same selection as for the controller, matched against the gateway's
                            // app code and JoinedVersion.
                            List<TS19> AvailableGatewayFirmware = AvailableFirmware.Where(x => x.Application.AppCode == Settings_IS1001MC.GatewayInformation.AppCode).
                                                                                    Where(x => x.Application.JoinedVersion > Settings_IS1001MC.GatewayInformation.JoinedVersion).ToList();
                            if (AvailableGatewayFirmware.Count > 0)
                            {
                                Settings_IS1001MC.GatewayInformation.FirmwareUpToDate = false;
                                ulong Max = AvailableGatewayFirmware.Max(x => x.Application.JoinedVersion);
                                TS19 GatewayFirmware = AvailableGatewayFirmware.FirstOrDefault(x => x.Application.JoinedVersion == Max);

                                if (MessageBox.Show("Newer IS1001 CBG Board firmware version is available:\r\n   " + GatewayFirmware.Application.VersionStr + "\r\n\r\nDo you want to update firmware now?",
                                                    "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                {
                                    DeviceManager_IS1001MC_StartReaderUpdate(GatewayFirmware);
                                    return true;
                                }
                            }
                            else
                                Settings_IS1001MC.GatewayInformation.FirmwareUpToDate = true;
                        }

                        // Nodes
                        for (int i = 0; i < NUM_NODES; i++)
                        {
                            // Nodes with a zero app code or no known firmware version are skipped
                            // and keep their previous up-to-date flag.
                            if (Settings_IS1001MC.NodeReaderInformation[i].AppCode != 0 && Settings_IS1001MC.NodeReaderInformation[i].FirmwareVersionAvailable)
                            {
                                // The lambdas read NodeReaderInformation[i] while ToList runs
                                // inside the same iteration, so each one sees the current node
                                // index.
                                List<TS19> AvailableNodeFirmware = AvailableFirmware.Where(x => x.Application.AppCode == Settings_IS1001MC.NodeReaderInformation[i].AppCode).
                                                                                     Where(x => x.Application.JoinedVersion > Settings_IS1001MC.NodeReaderInformation[i].JoinedVersion).ToList();
                                if (AvailableNodeFirmware.Count > 0)
                                {
                                    Settings_IS1001MC.NodeReaderInformation[i].FirmwareUpToDate = false;
                                    ulong Max = AvailableNodeFirmware.Max(x => x.Application.JoinedVersion);
                                    TS19 NodeFirmware = AvailableNodeFirmware.FirstOrDefault(x => x.Application.JoinedVersion == Max);

                                    // Every node with a newer file gets its own prompt, so
                                    // declining several nodes means several dialogs in one call.
                                    if (MessageBox.Show("Newer IS1001 Node firmware version is available:\r\n   " + NodeFirmware.Application.VersionStr + "\r\n\r\nDo you want to update firmware now?",
                                                        "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                    {
                                        DeviceManager_IS1001MC_StartReaderUpdate(NodeFirmware);
                                        return true;
                                    }
                                }
                                else
                                    Settings_IS1001MC.NodeReaderInformation[i].FirmwareUpToDate = true;
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // Reached when nothing newer exists, every prompt was declined, settings were missing
            // or an exception occurred.
            return false;
        }

        /// <summary>
        /// Lets the user choose and program an S19 file, with SuggestedLocalFirmwareUpdate
        /// preselected; a null suggestion falls back to the first compatible file.
        /// </summary>
        void DeviceManager_IS1001MC_StartReaderUpdate(TS19 SuggestedLocalFirmwareUpdate)
        {
            try
            {
                // Collects the present firmware lines shown in the update form; it stays empty
                // when device information is missing or when the user continues past one of the
                // warnings below.
                List<tPresentFirmwareListItem> PresentFirmwareList = new List<tPresentFirmwareListItem>();

                // Each confirmation below defaults to No, and declining it returns without opening
                // the update form.
                if (Settings_IS1001MC != null && 
                    Settings_IS1001MC.ControllerInformation.AppCode != 0 && Settings_IS1001MC.ControllerInformation.FirmwareVersionAvailable)
                {
                    // The listing is built only when the controller reports the app code the code
                    // labels Master Controller; the gateway and node lines are added only if the
                    // gateway also reports its expected code.
                    if (Settings_IS1001MC.ControllerInformation.AppCode == 0x1820)   // Master Controller
                    {
                        PresentFirmwareList.Add(new tPresentFirmwareListItem()
                        {
                            Firmware = TS19.TApplication.DecodeVersionStr(Settings_IS1001MC.ControllerInformation.AppCode, Settings_IS1001MC.ControllerInformation.FirmwareVersionMajor,
                                                                          Settings_IS1001MC.ControllerInformation.FirmwareVersionMinor, Settings_IS1001MC.ControllerInformation.FirmwareVersionBuild),
                            UpToDate = Settings_IS1001MC.ControllerInformation.FirmwareUpToDate
                        });

                        if (Settings_IS1001MC.GatewayInformation.AppCode == 0x1840) // Gateway board
                        {
                            PresentFirmwareList.Add(new tPresentFirmwareListItem()
                            {
                                Firmware = TS19.TApplication.DecodeVersionStr(Settings_IS1001MC.GatewayInformation.AppCode, Settings_IS1001MC.GatewayInformation.FirmwareVersionMajor,
                                                                              Settings_IS1001MC.GatewayInformation.FirmwareVersionMinor, Settings_IS1001MC.GatewayInformation.FirmwareVersionBuild),
                                UpToDate = Settings_IS1001MC.GatewayInformation.FirmwareUpToDate
                            });

                            if (Settings_IS1001MC.NodeReaderInformation.Length > 0)    // Node Readers
                            {
                                for (int i = 0; i < Settings_IS1001MC.NodeReaderInformation.Length; i++)
                                {
                                    // Only nodes reporting the node app code and a non-null
                                    // up-to-date flag are listed.
                                    if (Settings_IS1001MC.NodeReaderInformation[i].AppCode == 0x1830)
                                    {
                                        if (Settings_IS1001MC.NodeReaderInformation[i].FirmwareUpToDate != null)
                                        {
                                            // The label uses the one-based index as two hex
                                            // digits, so index 9 becomes "Node 0A: " followed by
                                            // the decoded version.
                                            PresentFirmwareList.Add(new tPresentFirmwareListItem()
                                            {
                                                Firmware = "Node " + (i + 1).ToString("X2") + ": " + TS19.TApplication.DecodeVersionStr(Settings_IS1001MC.NodeReaderInformation[i].AppCode, Settings_IS1001MC.NodeReaderInformation[i].FirmwareVersionMajor,
                                                                                                                                                  Settings_IS1001MC.NodeReaderInformation[i].FirmwareVersionMinor, Settings_IS1001MC.NodeReaderInformation[i].FirmwareVersionBuild),
                                                UpToDate = Settings_IS1001MC.NodeReaderInformation[i].FirmwareUpToDate
                                            });
                                        }
                                    }
                                }
                            }
                        }
                        else if (MessageBox.Show("CBG Board installed in the Master Controller is not supported by Device Manager.\r\nDo you want to continue and try to update firmware?",
                                                 "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                            return;
                    }
                    else if (MessageBox.Show("Connected device type is different from the selected one in Device Manager.\r\nDo you want to continue and try to update firmware?",
                                             "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        return;
                }
                else if (MessageBox.Show("Device Managed was unable to read information from currently connected Master Controller.\r\nDo you want to continue and try to update firmware?",
                                         "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;

                // The compatible files are queried again rather than reused from the check, and
                // only their application paths are handed to the form.
                List<string> AvailableUpdateFilePathList = DeviceManager_IS1001MC_GetCompatibleUpdates().Select(x => x.Application.ApplicationPath).ToList();

                // Set default OpenFiledialog selection
                string DefaultSelection = "";
                // Preselection falls back from the suggested file to the first compatible path,
                // and stays empty when neither exists.
                if (SuggestedLocalFirmwareUpdate != null)
                    DefaultSelection = SuggestedLocalFirmwareUpdate.Application.ApplicationPath;
                else if (AvailableUpdateFilePathList.Count > 0)
                    DefaultSelection = AvailableUpdateFilePathList[0];

                // WinForms filter syntax is the display text, a pipe, then the pattern, so only
                // .s19 files are offered.
                string FileFilter = ".s19 files (*.s19)|*.s19";

                // Creates "FirmwareUpdate" FORM object
                FFirmwareUpdate FirmwareUpdate = new FFirmwareUpdate(PresentFirmwareList, AvailableUpdateFilePathList, DefaultSelection, FileFilter);

                // Describes a firmware file by its version string
                FirmwareUpdate.FormatUpdateDescription += (string AFileName) =>
                {
                    // An empty result from LoadFromFile is treated as a successful load, so a
                    // readable file is described by its version string and an unreadable one by
                    // null.
                    TS19 S19 = new TS19();
                    if (S19.LoadFromFile(AFileName).Length == 0)
                        return S19.Application.VersionStr;
                    return null;
                };

                // Validates a firmware file by loading it
                FirmwareUpdate.ValidateFirmwareFile += (string AFileName) =>
                {
                    // The form receives LoadFromFile's result directly; the description handler
                    // above and the loop below treat an empty result as success.
                    TS19 S19 = new TS19();
                    return S19.LoadFromFile(AFileName);
                };

                // The form is shown again after every declined warning (continue) or invalid file,
                // and the loop ends only on Cancel or after a programming attempt.
                while (true)
                {
                    // Shows the FirmwareUpdate form.
                    if (FirmwareUpdate.ShowDialog() == DialogResult.OK)
                    {
                        TS19 S19 = new TS19();
                        // The chosen file is loaded once more here because only this S19 instance
                        // is later handed to the programmer.
                        if (FirmwareUpdate.SelectedFilePath != null && FirmwareUpdate.SelectedFilePath.Length > 0 && S19.LoadFromFile(FirmwareUpdate.SelectedFilePath).Length == 0)
                        {
                            // When no device settings are held, all compatibility and version
                            // warnings are skipped and the file goes straight to programming.
                            if (Settings_IS1001MC != null)
                            {
                                if (S19.Application.AppCode == 0x1820) // Master Controller
                                {
                                    if (Settings_IS1001MC.ControllerInformation.AppCode != 0 && Settings_IS1001MC.ControllerInformation.FirmwareVersionAvailable)
                                    {
                                        // Warns only when the controller reports an app code
                                        // different from the file's; a matching code passes
                                        // without a prompt.
                                        if (S19.Application.AppCode != Settings_IS1001MC.ControllerInformation.AppCode && MessageBox.Show("Selected firmware is not compatible with the connected Master Controller.\r\n" +
                                                                                                                                          "Are you sure you want to program this firmware?",
                                                                                                                                          "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                                            continue;

                                        // Only a strictly older JoinedVersion warns, so
                                        // reprogramming the same version goes ahead without a
                                        // prompt.
                                        if (S19.Application.JoinedVersion < Settings_IS1001MC.ControllerInformation.JoinedVersion &&
                                            MessageBox.Show("Selected firmware version is older than present version.\r\nAre you sure you want to program an older version?",
                                                            "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                                            continue;
                                    }
                                }
                                else if (S19.Application.AppCode == 0x1840) // Gateway board
                                {
                                    if (Settings_IS1001MC.GatewayInformation.AppCode != 0 && Settings_IS1001MC.GatewayInformation.FirmwareVersionAvailable)
                                    {
                                        if (S19.Application.AppCode != Settings_IS1001MC.GatewayInformation.AppCode && MessageBox.Show("Selected firmware is not compatible with the Gateway board in the connected Master Controller.\r\n" +
                                                                                                                                           "Are you sure you want to program this firmware?",
                                                                                                                                           "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                                            continue;

                                        if (S19.Application.JoinedVersion < Settings_IS1001MC.GatewayInformation.JoinedVersion &&
                                            MessageBox.Show("Selected firmware version is older than present version.\r\nAre you sure you want to program an older version?",
                                                            "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                                            continue;
                                    }
                                }
                                else if (S19.Application.AppCode == 0x1830) // Node
                                {
                                    // With a valid power mode, a value of 0 accepts only node
                                    // major versions 1 and 3, and a value of 1 accepts only 2 and
                                    // 4; for example, mode 1 with a major-version 3 file raises
                                    // the warning, and any other mode value passes without one.
                                    if (Settings_IS1001MC.PowerMode.ParamValid &&
                                        ((Settings_IS1001MC.PowerMode.ParamValue == 0m && S19.Application.AppMajVersion != 1 && S19.Application.AppMajVersion != 3) ||
                                         (Settings_IS1001MC.PowerMode.ParamValue == 1m && S19.Application.AppMajVersion != 2 && S19.Application.AppMajVersion != 4)) &&
                                        MessageBox.Show("Selected firmware is not compatible with the configured Master Controller input power mode.\r\n" +
                                                        "Are you sure you want to program this firmware?",
                                                        "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                                        continue;
                                }
                                else if (MessageBox.Show("Selected firmware is not compatible with the connected Master Controller.\r\nAre you sure you want to program this firmware?",
                                                         "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                                    continue;
                            }

                            // Programming reuses the main connection: the form sends through
                            // _doSendArray, asks IsConnected for link state and gets incoming data
                            // through ApplicationProgrammingDataReceivedEvent.
                            FormAppProg AppProgForm = new FormAppProg();
                            AppProgForm.S19 = S19;
                            AppProgForm.CommPortSettings.ComPort = CurrentCommunicationPortStr;
                            AppProgForm.CommPortSettings.ComSpeed = CurrentCommunicationSpeedStr;
                            AppProgForm.IsConnectedEvent += () => { return IsConnected; };
                            AppProgForm.DataSendEvent += (byte[] AData, int ALen) => { _doSendArray(AData, ALen); };
                            ApplicationProgrammingDataReceivedEvent += AppProgForm.DataReceivedEvent;

                            // Initiate data programming
                            DialogResult Result = AppProgForm.ShowDialog(this);
                            // Unsubscribing right after the modal dialog closes keeps later
                            // received data from being routed to the finished form.
                            ApplicationProgrammingDataReceivedEvent -= AppProgForm.DataReceivedEvent;
                            // When the programmer asks for reconnection, communication is stopped
                            // and no restart wait or settings refresh is done.
                            if (AppProgForm.F_ReconnectReq)  // Reconnection required: stop communication
                            {
                                DoStop();
                            }
                            else if (Result == DialogResult.OK)
                            {
                                // Check if connection not closed
                                if (IsConnected)
                                {
                                    // Wait for Controller to restart
                                    DateTime Endtime = AppProgForm.ProgrammingEndTime;
                                    // The wait runs until a fixed number of seconds after
                                    // ProgrammingEndTime, chosen by the programmed part; a file
                                    // with any other app code gets no wait.
                                    if (S19.Application.AppCode == 0x1820)  // Master Controller
                                    {
                                        DoWaitWithProcessForm("Firmware Update", "Waiting for IS1001-MC to finish restarting ...", Endtime.AddSeconds(15));
                                    }
                                    else if (S19.Application.AppCode == 0x1840)  // Gateway
                                    {
                                        DoWaitWithProcessForm("Firmware Update", "Waiting for CBG Board to finish restarting ...", Endtime.AddSeconds(20));
                                    }
                                    else if (S19.Application.AppCode == 0x1830)  // Node
                                    {
                                        DoWaitWithProcessForm("Firmware Update", "Waiting for node to finish restarting ...", Endtime.AddSeconds(10));
                                    }

                                    // Fresh settings replace the pre-update values and the
                                    // parameters are refreshed without warnings before the
                                    // restarted device is read again.
                                    Settings_IS1001MC = new tSettings();
                                    DeviceManager_IS1001MC_UpdateParamsEvent?.Invoke(false);
                                    DeviceManager_IS1001MC_GetSettingsAsync();
                                }
                                else
                                    DeviceManager_IS1001MC_DoUponConnection();
                            }
                            // The loop ends after any programming attempt, whether it succeeded,
                            // was cancelled or required reconnection.
                            break;
                        }
                        else
                            MessageBox.Show(DeviceManager_InvalidFirmwareMessage, "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        break;
                }
            }
            catch (Exception e)
            {
                // Any exception during selection or programming ends the update and is shown to
                // the user with its message.
                MessageBox.Show("Error updating firmware:\r\n" + e.Message, "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
