/*
 * Runs operations on an IS1001 reader attached to a BLE data logger: reading its settings, setting
 * its clock, restoring factory defaults and erasing its memory, plus finding and installing newer
 * firmware for the logger and the reader. Each reader operation creates a cancellation token and a
 * modal FProcess dialog in the shared AProcessForm field, and then starts a SettingsManager_IS1001
 * routine that returns data handlers. Those handlers are attached to the BLE receive events only
 * while the dialog is shown. Completion callbacks close the dialog on the UI thread and report the
 * result, and a settings read can lead on to a network-mode switch, a firmware offer and a clock
 * correction. The firmware methods parse S19 files from the auto-update list, filter them by
 * application code and version, and drive the FFirmwareUpdate and FormAppProg dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace CylaVan
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Reads the attached reader's settings under a modal progress dialog, then acts on them on
        /// the UI thread. It may offer to switch out of MTS Node mode, warn about invalid
        /// parameters, offer a firmware update and offer to correct the reader clock. The method
        /// does not return until the dialog is closed, and the shown Close call for that is in the
        /// completion callback.
        /// </summary>
        private void DeviceManager_BLEIS1001_IS1001Reader_GetSettingsAsync()
        {
            // Each call gets a new token source, and the dialog's cancel handler only signals this
            // token, so stopping the transfer is up to the SettingsManager_IS1001 routine that
            // receives it.
            CancellationTokenSource cts = new CancellationTokenSource();
            // AProcessForm is a shared field that every operation in this file overwrites; the
            // callbacks below read the field when they run rather than keeping this instance.
            AProcessForm = new FProcess("IS1001 Settings")
            {
                Message = "Reading present IS1001 reader settings...",
                OnCancel = new FProcess.OnCancelDelegate(() =>
                {
                    // The handler itself does not close the dialog: it changes the text, signals
                    // the token and returns false to FProcess.
                    AProcessForm.SetMessage("Cancelling...");
                    cts.Cancel();
                    return false;
                }),
            };

            // The routine returns two handlers, one for parsed data and one for low-level data,
            // which are wired to the BLE events below. The four callbacks handle byte output,
            // string output, the busy indicator, and the final result with the parsed settings.
            tCombinedDataReceivedEvent combinedEvents = SettingsManager_IS1001.StartReadingSettingsAsync(cts.Token,
                new Action<byte>((byte AByte) =>
                {
                    DoThreadSendByte(AByte);
                }),
                new Action<string>((string AString) =>
                {
                    DoThreadSendString(AString);
                }),
                new Action<bool>((bool IsActive) =>
                {
                    // Invoke runs the update on the form's UI thread, so the callback works
                    // whichever thread raises it, and the ?. skips it when AProcessForm is null.
                    Invoke(new MethodInvoker(delegate
                    {
                        AProcessForm?.AnimationVisible(IsActive);
                    }));
                }),
                new Action<bool, SettingsManager_IS1001.tSettings>((bool IsSuccess, SettingsManager_IS1001.tSettings ASettings) =>
                {
                    // Closing the dialog in its own Invoke first means it is gone before any of
                    // the message boxes below appear.
                    Invoke(new MethodInvoker(delegate
                    {
                        AProcessForm?.Close();
                    }));
                    Invoke(new MethodInvoker(delegate
                    {
                        // A failed read is reported as a wrong reader type, and
                        // Settings_BLEIS1001_IS1001 is left unchanged in that case.
                        if (IsSuccess)
                        {
                            // Save data.
                            Settings_BLEIS1001_IS1001 = ASettings;
                            // Check for incompatible modes.
                            if (ASettings.NetworkMode.ParamValid && ASettings.NetworkMode.ParamValue == 0 &&
                                MessageBox.Show("Detected present IS1001 reader Network Mode: MTS Node\r\n" +
                                                "In order to all parameters to work properly, IS1001 reader must be set to Standalone.\r\n" +
                                                "Do you want to switch to IS1001 Standalone mode?",
                                                "Incompatible IS1001 Reader Mode", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes
                                )
                            {
                                // When a valid NetworkMode of 0, shown to the user as MTS Node, is
                                // found and the user agrees to switch, the command string is sent
                                // and the whole read starts again. The new settings, not the ones
                                // just saved, then drive the later checks, and the parameter
                                // update, firmware and clock checks of the else branch are skipped
                                // on this pass.
                                DoSendString("\rrnms\r");
                                // The nested call replaces AProcessForm and shows its own modal
                                // dialog from inside this Invoke, so it finishes before this
                                // callback returns.
                                DeviceManager_BLEIS1001_IS1001Reader_GetSettingsAsync();
                            }
                            else
                            {
                                // Force a parameter update to "Invalid".
                                DeviceManager_BLEIS1001_IS1001_UpdateParamsEvent?.Invoke(true);
                                // Alert.
                                if (!ASettings.AllValid)
                                {
                                    // Invalid parameters do not stop the flow: the error text from
                                    // the settings is shown, and the firmware and clock checks
                                    // still run.
                                    MessageBox.Show($"{ASettings.ErrorMessage}\r\n\r\nDisplayed settings may be inaccurate.", "IS1001 Reader Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                // Check for newer firmware.
                                if (!DeviceManager_BLEIS1001_IS1001Reader_CheckNewerFirmware())
                                {
                                    // Check if time is wrong.
                                    if (ASettings.ReaderInformation.PresentDateTime != DateTime.MinValue)
                                    {
                                        {
                                            // The clock is flagged when it differs from the PC by
                                            // more than one minute either way. Example: with the
                                            // PC at 10:00:00 and the reader at 10:01:30, 10:01:00
                                            // < 10:01:30, so the prompt appears; with the reader
                                            // at 09:59:30 both tests fail, since 10:00:00 is not
                                            // later than 10:00:30, and nothing is asked. This runs
                                            // only when the reader time is not DateTime.MinValue
                                            // and the firmware check returned false.
                                            if (DateTime.Now.AddMinutes(1) < ASettings.ReaderInformation.PresentDateTime ||
                                                DateTime.Now > ASettings.ReaderInformation.PresentDateTime.AddMinutes(1)
                                                )
                                            {
                                                if (MessageBox.Show("Present attached IS1001 reader date/time appears to be incorrect.\r\n" +
                                                                    "Do you want to set attached IS1001 reader RTC date/time from computer clock?",
                                                                    "Reader Date/Time Incorrect", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                                {
                                                    // Starts the date/time transaction, which shows its
                                                    // own modal dialog from within this callback.
                                                    DeviceManager_BLEIS1001_IS1001Reader_SetDateTimeAsync();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Device attached to BLE Data Logger is not an IS1001 reader.\r\nVerify proper reader type is selected.", "IS1001 Reader Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }));
                }));

            // The handlers stay attached only while the modal dialog is open: ShowDialog blocks
            // until the dialog closes, and then both are removed so later BLE data no longer
            // reaches this finished transaction.
            DeviceManager_BLEIS1001_DataReceivedEvent += combinedEvents.DataReceivedEvent;
            DeviceManager_BLEIS1001_LowLevelDataReceivedEvent += combinedEvents.LowLevelDataReceivedEvent;
            AProcessForm.ShowDialog();
            DeviceManager_BLEIS1001_DataReceivedEvent -= combinedEvents.DataReceivedEvent;
            DeviceManager_BLEIS1001_LowLevelDataReceivedEvent -= combinedEvents.LowLevelDataReceivedEvent;
        }

        /// <summary>
        /// Writes the PC clock into the reader under a progress dialog. Only string output, the
        /// busy state and a final success flag with a message are exchanged, and a single data
        /// handler is wired to the BLE event.
        /// </summary>
        private void DeviceManager_BLEIS1001_IS1001Reader_SetDateTimeAsync()
        {
            // Init.
            string TitleStr = "IS1001 Reader Date/Time";
            // Cancellation Token for Process dialog.
            CancellationTokenSource cts = new CancellationTokenSource();
            // Init Process form.
            AProcessForm = new FProcess(TitleStr)
            {
                Message = "Syncronizing IS1001 reader date/time...",
                OnCancel = new FProcess.OnCancelDelegate(() =>
                {
                    AProcessForm.SetMessage("Cancelling...");
                    cts.Cancel();
                    return false;
                }),
            };

            // DateTime.Now is read once here, when the transaction starts, and passed as the time
            // to write.
            DeviceManager_DataReceivedEventHandler onDataReceived = SettingsManager_IS1001.StartSettingDateTimeAsync(cts.Token,
                                                                                                                        DateTime.Now,
                                                                                                                        new Action<string>((string AString) =>
                                                                                                                        {
                                                                                                                            DoThreadSendString(AString);
                                                                                                                        }),
                                                                                                                        new Action<bool>((bool IsActive) =>
                                                                                                                        {
                                                                                                                            Invoke(new MethodInvoker(delegate
                                                                                                                            {
                                                                                                                                AProcessForm?.AnimationVisible(IsActive);
                                                                                                                            }));
                                                                                                                        }),
                                                                                                                        new Action<bool, string>((bool IsSuccess, string MessageStr) =>
                                                                                                                        {
                                                                                                                            // In the same order as the other operations, the
                                                                                                                            // dialog is closed first and then the routine's
                                                                                                                            // message is shown, with an information icon on
                                                                                                                            // success and an error icon on failure.
                                                                                                                            Invoke(new MethodInvoker(delegate { AProcessForm?.Close(); }));
                                                                                                                            Invoke(new MethodInvoker(delegate
                                                                                                                            {
                                                                                                                                MessageBox.Show(MessageStr, TitleStr, MessageBoxButtons.OK, (IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error));
                                                                                                                            }));
                                                                                                                        }));
            // Init transaction.
            DeviceManager_BLEIS1001_DataReceivedEvent += onDataReceived;
            // Blocks until the completion callback closes the dialog; the handler is removed
            // afterwards.
            AProcessForm.ShowDialog();
            // Terminate transaction.
            DeviceManager_BLEIS1001_DataReceivedEvent -= onDataReceived;
        }

        /// <summary>
        /// Restores the reader's factory default parameters. It differs from the other transactions
        /// in two ways: a status-message callback rewrites the dialog text while the reset runs,
        /// and a successful reset triggers a new settings read.
        /// </summary>
        private void DeviceManager_BLEIS1001_IS1001Reader_ResetFactoryDefaults()
        {
            // Cancellation Token for Process dialog.
            CancellationTokenSource cts = new CancellationTokenSource();
            // Init Process form.
            AProcessForm = new FProcess("Reset To Factory Default Parameters")
            {
                Message = "Resetting attached IS1001 reader to factory default parameters...",
                OnCancel = new FProcess.OnCancelDelegate(() =>
                {
                    AProcessForm.SetMessage("Cancelling...");
                    cts.Cancel();
                    return false;
                }),
            };
            // Start.
            DeviceManager_DataReceivedEventHandler onDataReceived = SettingsManager_IS1001.StartResettingParametersToDefaultAsync(cts.Token,
                                                                                                                                  new Action<string>((string AString) =>
                                                                                                                                  {
                                                                                                                                      DoThreadSendString(AString);
                                                                                                                                  }),
                                                                                                                                  new Action<bool>((bool IsActive) =>
                                                                                                                                  {
                                                                                                                                      Invoke(new MethodInvoker(delegate
                                                                                                                                      {
                                                                                                                                          AProcessForm?.AnimationVisible(IsActive);
                                                                                                                                      }));
                                                                                                                                  }),
                                                                                                                                  new Action<string>((string StatusMessage) =>
                                                                                                                                  {
                                                                                                                                      // Progress text from the routine replaces the dialog
                                                                                                                                      // message on the UI thread.
                                                                                                                                      Invoke(new MethodInvoker(delegate { AProcessForm?.SetMessage(StatusMessage); }));
                                                                                                                                  }),
                                                                                                                                  new Action<bool, string>((bool IsSuccess, string MessageStr) =>
                                                                                                                                  {
                                                                                                                                      Invoke(new MethodInvoker(delegate { AProcessForm?.Close(); }));
                                                                                                                                      Invoke(new MethodInvoker(delegate
                                                                                                                                      {
                                                                                                                                          MessageBox.Show(MessageStr , "Reset To Factory Default Parameters" , MessageBoxButtons.OK , (IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error));
                                                                                                                                      }));
                                                                                                                                      // On failure only the message is shown, and the
                                                                                                                                      // stored settings are kept.
                                                                                                                                      if (IsSuccess)
                                                                                                                                      {
                                                                                                                                          Invoke(new MethodInvoker(delegate
                                                                                                                                          {
                                                                                                                                              // Re-acquire present settings.
                                                                                                                                              Settings_BLEIS1001_IS1001 = new SettingsManager_IS1001.tSettings();
                                                                                                                                              // The stored settings are replaced with an empty
                                                                                                                                              // tSettings before the re-read. A failed read does
                                                                                                                                              // not save, so nothing from before the reset stays
                                                                                                                                              // in the field. The re-read opens its own dialog
                                                                                                                                              // inside this Invoke.
                                                                                                                                              DeviceManager_BLEIS1001_IS1001Reader_GetSettingsAsync();
                                                                                                                                          }));
                                                                                                                                      }
                                                                                                                                  }));
            // Init transaction.
            DeviceManager_BLEIS1001_DataReceivedEvent += onDataReceived;
            AProcessForm.ShowDialog();
            // Terminate transaction.
            DeviceManager_BLEIS1001_DataReceivedEvent -= onDataReceived;
        }

        /// <summary>
        /// Erases the whole reader memory after a Yes/No confirmation whose default button is Yes.
        /// Any answer other than Yes returns before a token, dialog or handler is created.
        /// </summary>
        private void DeviceManager_BLEIS1001_IS1001Reader_EraseEntireMemory()
        {
            string TitleStr = "Attached IS1001 Reader Memory Erase";
            if (MessageBox.Show("Erase entire IS1001 reader memory?", TitleStr, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
            {
                return;
            }
            // Cancellation Token for Process dialog.
            CancellationTokenSource cts = new CancellationTokenSource();
            // Init Process form.
            AProcessForm = new FProcess(TitleStr)
            {
                Message = "Erasing memory...",
                OnCancel = new FProcess.OnCancelDelegate(() =>
                {
                    AProcessForm.SetMessage("Cancelling...");
                    cts.Cancel();
                    return false;
                }),
            };
            // Start.
            DeviceManager_DataReceivedEventHandler onDataReceived = SettingsManager_IS1001.StartErasingEntireMemoryAsync(cts.Token,
                                                                                                                         new Action<string>((string AString) =>
                                                                                                                         {
                                                                                                                             DoThreadSendString(AString);
                                                                                                                         }),
                                                                                                                         new Action<bool>((bool IsActive) =>
                                                                                                                         {
                                                                                                                             Invoke(new MethodInvoker(delegate
                                                                                                                             {
                                                                                                                                 AProcessForm?.AnimationVisible(IsActive);
                                                                                                                             }));
                                                                                                                         }),
                                                                                                                         new Action<bool, string>((bool IsSuccess, string MessageStr) =>
                                                                                                                         {
                                                                                                                             Invoke(new MethodInvoker(delegate { AProcessForm?.Close(); }));
                                                                                                                             Invoke(new MethodInvoker(delegate
                                                                                                                             {
                                                                                                                                 // TitleStr is captured by the lambda, so the result
                                                                                                                                 // box has the same title as the confirmation and the
                                                                                                                                 // progress dialog.
                                                                                                                                 MessageBox.Show(MessageStr, TitleStr, MessageBoxButtons.OK, (IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error));
                                                                                                                             }));
                                                                                                                         }));
            // Init transaction.
            DeviceManager_BLEIS1001_DataReceivedEvent += onDataReceived;
            // Uses the same pattern as the other transactions: attach the handler, block on the
            // dialog, then detach it.
            AProcessForm.ShowDialog();
            // Terminate transaction.
            DeviceManager_BLEIS1001_DataReceivedEvent -= onDataReceived;
        }

        /// <summary>
        /// Builds the list of BLE logger firmware files from the auto-update list whose application
        /// code matches the connected logger's. A file counts as loaded when LoadFromFile returns
        /// an empty string, and any other result skips it. The list is empty when there are no
        /// logger settings, no update list or a logger AppCode of 0, and any exception also gives
        /// an empty list instead of propagating.
        /// </summary>
        private List<TS19> DeviceManager_BLEIS1001_GetCompatibleUpdates()
        {
            try
            {
                List<TS19> CompatibleUpdates = new List<TS19>();
                // Get local list of logger firmware S19s.
                if ((Settings_BLELogger != null) && (DeviceManager_FirmwareAutoUpdates != null))
                {
                    // Logger images come from Logger_IS1001_BLE, while the reader version of this
                    // method below reads Reader_IS1001.
                    foreach (Velnoria_FirmwareAutoUpdateFile s19info in DeviceManager_FirmwareAutoUpdates.Logger_IS1001_BLE)
                    {
                        TS19 S19 = new();
                        if (S19.LoadFromFile(s19info.LocalFilePath).Length == 0)
                        {
                            // An AppCode of 0 matches no file. Unlike the reader version below, no
                            // major-version or version-availability check is made here.
                            if ((Settings_BLELogger.LoggerInformation.AppCode != 0) &&
                                (S19.Application.AppCode == Settings_BLELogger.LoggerInformation.AppCode))
                            {
                                CompatibleUpdates.Add(S19);
                            }
                        }
                    }
                }
                return CompatibleUpdates;
            }
            catch
            {
            }
            // Reached only through the empty catch.
            return new List<TS19>();
        }

        /// <summary>
        /// Looks for a logger image newer than the running firmware and offers to install it.
        /// Returns true only when the user accepts and the update form is opened; every other path,
        /// exceptions included, returns false. FirmwareUpToDate is set true when compatible files
        /// exist but none is newer, false when one is newer, and left unchanged when there are no
        /// compatible files.
        /// </summary>
        private bool DeviceManager_BLEIS1001_BLELogger_CheckNewerFirmware()
        {
            try
            {
                // Requires a non-zero AppCode and a firmware version that was read, because the
                // comparison below uses JoinedVersion.
                if ((Settings_BLELogger != null) && (Settings_BLELogger.LoggerInformation.AppCode != 0) && Settings_BLELogger.LoggerInformation.FirmwareVersionAvailable)
                {
                    List<TS19> CompatibleUpdates = DeviceManager_BLEIS1001_GetCompatibleUpdates();
                    if (CompatibleUpdates.Count > 0)
                    {
                        // Check if there's a newer firmware version available.
                        List<TS19> CompatibleUpdatesF = CompatibleUpdates
                           .Where(x => x.Application.AppCode == Settings_BLELogger.LoggerInformation.AppCode)
                           .Where(x => x.Application.JoinedVersion > Settings_BLELogger.LoggerInformation.JoinedVersion)
                           .ToList();
                        // The AppCode filter repeats the one in GetCompatibleUpdates, so only the
                        // version filter narrows the list. Example: with a running JoinedVersion
                        // of 120 and files at 100, 120 and 130, only 130 remains, because an equal
                        // version is never offered.
                        if (CompatibleUpdatesF.Count > 0)
                        {
                            Settings_BLELogger.LoggerInformation.FirmwareUpToDate = false;
                            // Get it.
                            ulong HighestCompatibleVersion = CompatibleUpdatesF.Max(x => x.Application.JoinedVersion);
                            // When several files share the highest version, the first one in list
                            // order is offered. Max cannot throw here because the list was checked
                            // to be non-empty.
                            TS19 S19 = CompatibleUpdatesF.FirstOrDefault(x => x.Application.JoinedVersion == HighestCompatibleVersion);
                            // Ask user to decide.
                            if (MessageBox.Show($"Newer BLE Data Logger firmware version is available:\r\n   {S19.Application.VersionStr}\r\n\r\nDo you want to update firmware now?",
                                                "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.Yes
                                )
                            {
                                // Opens the logger update dialog with the chosen image
                                // preselected.
                                DeviceManager_BLEIS1001_StartReaderUpdate(S19);
                                return true;
                            }
                        }
                        else
                        {
                            Settings_BLELogger.LoggerInformation.FirmwareUpToDate = true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Runs the logger firmware update: it builds the present-firmware entry, preselects an
        /// image, and repeats a select-and-program loop until programming finishes or the user
        /// cancels. After a successful update with the link still up, it waits for the logger to
        /// restart and then reads its settings again.
        /// </summary>
        private void DeviceManager_BLEIS1001_StartReaderUpdate(TS19 SuggestedLocalFirmwareUpdate)
        {
            try
            {
                // Create "current" firmware list.
                List<tPresentFirmwareListItem> CurrentFirmware = new();
                // The present-firmware entry is filled only when logger information was read and
                // its AppCode is 6230. Any other code, or missing information, asks the user to
                // confirm with No as the default and then continues with an empty present-firmware
                // list.
                if ((Settings_BLELogger != null) && (Settings_BLELogger.LoggerInformation.AppCode != 0) && Settings_BLELogger.LoggerInformation.FirmwareVersionAvailable)
                {
                    if (Settings_BLELogger.LoggerInformation.AppCode == 6230)
                    {
                        CurrentFirmware.Add(new tPresentFirmwareListItem
                        {
                            Firmware = TS19.TApplication.DecodeVersionStr(Settings_BLELogger.LoggerInformation.AppCode,
                                                                          Settings_BLELogger.LoggerInformation.FirmwareVersionMajor,
                                                                          Settings_BLELogger.LoggerInformation.FirmwareVersionMinor,
                                                                          Settings_BLELogger.LoggerInformation.FirmwareVersionBuild),
                            UpToDate = Settings_BLELogger.LoggerInformation.FirmwareUpToDate,
                        });
                    }
                    else
                    {
                        if (MessageBox.Show("Connected device type is different from the selected one in Device Manager.\r\nDo you want to continue and try to update logger firmware?",
                                            "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    if (MessageBox.Show("Device Manager was unable to read information from currently connected BLE Data Logger.\r\nDo you want to continue and try to update logger firmware?",
                                        "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    {
                        return;
                    }
                }
                // Get list of any available updates.
                List<string> AvailableFirmwareS19Paths = DeviceManager_BLEIS1001_GetCompatibleUpdates().Select(x => x.Application.ApplicationPath).ToList();
                // Select S19 name.
                string NewFirmwareS19Name = "";
                // Preselection order: the suggested image from CheckNewerFirmware, else the first
                // compatible path, else an empty name.
                if (SuggestedLocalFirmwareUpdate != null)
                {
                    NewFirmwareS19Name = SuggestedLocalFirmwareUpdate.Application.ApplicationPath;
                }
                else if (AvailableFirmwareS19Paths.Count > 0)
                {
                    // Select first one.
                    NewFirmwareS19Name = AvailableFirmwareS19Paths[0];
                }
                // Show form.
                string FileExtensionFilter = ".s19 files (*.s19)|*.s19";
                // FFirmwareUpdate receives the present firmware, the compatible paths, the
                // preselected path and a .s19 file filter. The two delegates below let it show a
                // file's version string and validate a file by parsing it.
                FFirmwareUpdate ffirmwareupd = new FFirmwareUpdate(CurrentFirmware,
                                                                   AvailableFirmwareS19Paths,
                                                                   NewFirmwareS19Name,
                                                                   FileExtensionFilter);
                // Returns the image's version text, or null when parsing fails.
                ffirmwareupd.FormatUpdateDescription += new FFirmwareUpdate.FormatUpdateDescriptionDelegate(AFileName =>
                {
                    TS19 s19 = new();
                    string OperationResult = s19.LoadFromFile(AFileName);
                    if (OperationResult.Length == 0)
                    {
                        return s19.Application.VersionStr;
                    }
                    return null;
                });
                // Passes LoadFromFile's result through unchanged: an empty string for a parsed
                // file, otherwise the parser's message.
                ffirmwareupd.ValidateFirmwareFile += new FFirmwareUpdate.ValidateFirmwareFileDelegate(AFileName =>
                {
                    TS19 s19 = new();
                    return s19.LoadFromFile(AFileName);
                });
                // Each pass shows the selection dialog again. An invalid file or a declined
                // warning loops back, while any result other than OK ends the update, and every
                // path that reaches programming ends with break.
                while (ffirmwareupd.ShowDialog() == DialogResult.OK)
                {
                    // Get firmware.
                    TS19 S19 = new();
                    // The selected file is parsed again here whatever the dialog's own validation
                    // found, and this parsed S19 is the one that gets programmed.
                    if ((ffirmwareupd.SelectedFilePath != null) && (ffirmwareupd.SelectedFilePath.Length > 0) &&
                        (S19.LoadFromFile(ffirmwareupd.SelectedFilePath).Length == 0))
                    {
                        // Check for compatibility issues.
                        if ((Settings_BLELogger != null) && (Settings_BLELogger.LoggerInformation.AppCode != 0) && Settings_BLELogger.LoggerInformation.FirmwareVersionAvailable)
                        {
                            // These warnings apply only when logger information was read;
                            // otherwise the file is programmed without AppCode or version checks.
                            // Choosing No reopens the selection dialog.
                            if (S19.Application.AppCode != Settings_BLELogger.LoggerInformation.AppCode)
                            {
                                if (MessageBox.Show("Selected firmware is not compatible with the connected logger type.\r\nAre you sure you want to program this firmware?",
                                                    "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                                {
                                    continue;
                                }
                            }
                            // Equal versions pass without a prompt; only a strictly lower
                            // JoinedVersion asks for confirmation.
                            if (S19.Application.JoinedVersion < Settings_BLELogger.LoggerInformation.JoinedVersion)
                            {
                                if (MessageBox.Show("Selected firmware version is older than present version.\r\nAre you sure you want to program an older version?",
                                                    "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                                {
                                    continue;
                                }
                            }
                        }
                        // Program.
                        FormAppProg AppProgForm = new();
                        // The programming form uses the current port and speed strings, asks this
                        // form for the connection state, and sends through _doSendArray.
                        AppProgForm.S19 = S19;
                        AppProgForm.CommPortSettings.ComPort = CurrentCommunicationPortStr;
                        AppProgForm.CommPortSettings.ComSpeed = CurrentCommunicationSpeedStr;
                        AppProgForm.IsConnectedEvent += new FormAppProg.IsConnectedDelegate(() => IsConnected);
                        AppProgForm.DataSendEvent += new FormAppProg.DataSendDelegate((byte[] AData, int ALen) => _doSendArray(AData, ALen));
                        // The data event is hooked only while the programming dialog is open.
                        // Removing it with a new delegate instance works because delegates compare
                        // equal when they wrap the same method on the same target.
                        ApplicationProgrammingDataReceivedEvent += new ApplicationProgrammingDataReceivedDelegate(AppProgForm.DataReceivedEvent);
                        DialogResult AppProgDialogResult = AppProgForm.ShowDialog(this);
                        ApplicationProgrammingDataReceivedEvent -= new ApplicationProgrammingDataReceivedDelegate(AppProgForm.DataReceivedEvent);
                        // Check for special case: reconnect requested.
                        if (AppProgForm.F_ReconnectReq)
                        {
                            // When the programming form asks for a reconnect, communication is
                            // stopped and the loop ends without the restart wait.
                            DoStop();
                            break;
                        }
                        // Exit loop.
                        if (AppProgDialogResult != DialogResult.OK)
                        {
                            // Any programming result other than OK leaves the loop without
                            // refreshing the settings.
                            break;
                        }
                        // Wait until logger is done restarting.
                        if (IsConnected)
                        {
                            // Waits until two seconds after the programming end time, then
                            // discards the stored logger settings, marks the parameters invalid
                            // through the update event with false, and reads them again.
                            DateTime ProgramingEndTime = AppProgForm.ProgrammingEndTime;
                            DoWaitWithProcessForm("Firmware Update", "Waiting for BLE Data Logger to finish restarting ...", ProgramingEndTime.AddSeconds(2));
                            Settings_BLELogger = new SettingsManager_BLE.tSettings();
                            // Force a parameter update to "Invalid".
                            DeviceManager_BLEIS1001_BLE_UpdateParamsEvent?.Invoke(false);
                            // Get present settings.
                            DeviceManager_BLEIS1001_BLELogger_GetSettingsAsync();
                            break;
                        }
                        else
                        {
                            // When the link is down after programming, the disconnection handler
                            // runs instead of a re-read.
                            DeviceManager_BLEIS1001_DoUponDisconnection();
                            break;
                        }
                    }
                    else
                    {
                        // Shown when no file was selected or it failed to parse; the loop then
                        // reopens the selection dialog.
                        MessageBox.Show(DeviceManager_InvalidFirmwareMessage, "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere in the update flow, including inside the dialogs, ends it
                // with this message box.
                MessageBox.Show($"Error updating firmware:\r\n{ex.Message}", "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reader version of the compatible-update list, with stricter rules. Besides a matching
        /// AppCode, the reader's firmware version must have been read, and the file's major version
        /// must equal the running major version. Example: a reader on major 2 accepts only 2.x
        /// files, so a newer 3.0 file is never offered. Errors, or missing settings or update
        /// lists, give an empty list.
        /// </summary>
        private List<TS19> DeviceManager_BLEIS1001_IS1001Reader_GetCompatibleUpdates()
        {
            try
            {
                List<TS19> CompatibleUpdates = new List<TS19>();
                // Get local list of reader firmware S19s.
                if ((Settings_BLEIS1001_IS1001 != null) && (DeviceManager_FirmwareAutoUpdates != null))
                {
                    foreach (Velnoria_FirmwareAutoUpdateFile s19info in DeviceManager_FirmwareAutoUpdates.Reader_IS1001)
                    {
                        TS19 S19 = new();
                        if (S19.LoadFromFile(s19info.LocalFilePath).Length == 0)
                        {
                            // The condition is checked file by file, so when
                            // FirmwareVersionAvailable is false every file is still parsed but
                            // none is added.
                            if ((Settings_BLEIS1001_IS1001.ReaderInformation.AppCode != 0) &&
                                (S19.Application.AppCode == Settings_BLEIS1001_IS1001.ReaderInformation.AppCode) &&
                                Settings_BLEIS1001_IS1001.ReaderInformation.FirmwareVersionAvailable &&
                                (S19.Application.AppMajVersion == Settings_BLEIS1001_IS1001.ReaderInformation.FirmwareVersionMajor)
                                )
                            {
                                CompatibleUpdates.Add(S19);
                            }
                        }
                    }
                }
                return CompatibleUpdates;
            }
            catch
            {
            }
            return new List<TS19>();
        }

        /// <summary>
        /// Reader counterpart of the logger check, called from the settings read. A true result
        /// means the user accepted and DeviceManager_BLEIS1001_IS1001Reader_StartReaderUpdate was
        /// called, and then the settings read skips its clock check.
        /// </summary>
        private bool DeviceManager_BLEIS1001_IS1001Reader_CheckNewerFirmware()
        {
            try
            {
                if ((Settings_BLEIS1001_IS1001 != null) && (Settings_BLEIS1001_IS1001.ReaderInformation.AppCode != 0) && Settings_BLEIS1001_IS1001.ReaderInformation.FirmwareVersionAvailable)
                {
                    List<TS19> CompatibleUpdates = DeviceManager_BLEIS1001_IS1001Reader_GetCompatibleUpdates();
                    if (CompatibleUpdates.Count > 0)
                    {
                        // Check if there's a newer firmware version available.
                        List<TS19> CompatibleUpdatesF =
                           CompatibleUpdates
                           .Where(x => x.Application.AppCode == Settings_BLEIS1001_IS1001.ReaderInformation.AppCode)
                           .Where(x => x.Application.JoinedVersion > Settings_BLEIS1001_IS1001.ReaderInformation.JoinedVersion)
                           .ToList();
                        // Example: a reader at JoinedVersion 200 with same-major files at 190 and
                        // 200 leaves nothing, so FirmwareUpToDate becomes true; a file at 210
                        // would set it false and bring up the prompt.
                        if (CompatibleUpdatesF.Count > 0)
                        {
                            Settings_BLEIS1001_IS1001.ReaderInformation.FirmwareUpToDate = false;
                            // Get it.
                            ulong HighestCompatibleVersion = CompatibleUpdatesF.Max(x => x.Application.JoinedVersion);
                            // Ties at the highest version go to the first file in list order.
                            TS19 S19 = CompatibleUpdatesF.FirstOrDefault(x => x.Application.JoinedVersion == HighestCompatibleVersion);
                            // Ask user to decide.
                            if (MessageBox.Show($"Newer IS1001 reader firmware version is available:\r\n   {S19.Application.VersionStr}\r\n\r\nDo you want to update firmware now?",
                                                "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.Yes
                                )
                            {
                                // Declining leaves FirmwareUpToDate false and falls through to
                                // return false.
                                DeviceManager_BLEIS1001_IS1001Reader_StartReaderUpdate(S19);
                                return true;
                            }
                        }
                        else
                        {
                            Settings_BLEIS1001_IS1001.ReaderInformation.FirmwareUpToDate = true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }
    }
}
