/*
 * Drives the host side of a BLE data logger and an ASR650 reader: reading and writing settings,
 * diagnostics, signal level, status reports, tag lines and firmware update offers. Most sequences
 * follow one pattern. A local CancellationTokenSource is created and a modal form whose cancel
 * action triggers it. A SettingsManager Start…Async call is given send callbacks and result
 * callbacks, and it returns a handler. That handler is attached to
 * DeviceManager_BLEASR650_DataReceivedEvent only while the modal dialog is open. Result callbacks
 * reach the UI through Invoke, and the InitializeSettings builders subscribe refresh lambdas to
 * the UpdateParams and UpdateDiags events that those results raise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Threading;
using System.Management;
using System.Text;

namespace CylaVan
{
    #region BLE/ASR650 in related sections
    public partial class MainForm : Form
    {
        #region SETTINGS/STATUS/DIAGS ACTIONS
        #region SETTINGS/STATUS/DIAGS ACTIONS: BLE DATA LOGGER
        /// <summary>
        /// Reads the BLE logger settings behind a modal progress form and blocks until ShowDialog
        /// returns, despite the Async name. On completion it stores the settings, refreshes the
        /// bound controls, and reports invalid values or a reader mismatch. It then offers a
        /// firmware update and, only if none was started, checks the logger clock.
        /// </summary>
        private void DeviceManager_BLEASR650_BLELogger_GetSettingsAsync()
        {
            // The source is local to this call, and only the progress form's cancel action
            // triggers it.
            var ACancellationTokenSource = new CancellationTokenSource();
            AProcessForm = new FProcess("BLE Data Logger Settings");
            AProcessForm.Message = "Reading present BLE Data Logger settings...";
            // Cancel only requests cancellation through the token and changes the message. The
            // form itself is closed from the settings callback below.
            AProcessForm.OnCancel = () =>
            {
                AProcessForm.SetMessage("Cancelling...");
                ACancellationTokenSource.Cancel();
                return false;
            };
            //
            var AHandlers = SettingsManager_BLE.StartReadingSettingsAsync(ACancellationTokenSource.Token,
              AByte =>
              {
                  // Send callbacks use the DoThread… variants, while every UI change in the other
                  // callbacks is marshalled with Invoke.
                  DoThreadSendByte(AByte);
              },
              AString =>
              {
                  DoThreadSendString(AString);
              },
              AIsActive =>
              {
                  // Invoke is synchronous, so the reading task waits until the animation state has
                  // been applied on the UI thread.
                  Invoke(new MethodInvoker(() =>
                  {
                      // AProcessForm is a shared field that each sequence in this file reassigns,
                      // hence the null-conditional access.
                      AProcessForm?.AnimationVisible(AIsActive);
                  }));
              },
              ASettings =>
              {
                  // The progress form is closed in its own Invoke before any of the message boxes
                  // below can appear.
                  Invoke(new MethodInvoker(() =>
                  {
                      AProcessForm?.Close();
                  }));
                  //
                  Invoke(new MethodInvoker(() =>
                  {
                      // The whole settings object is replaced, and the event is raised with true
                      // so that subscribers run with warnings enabled.
                      Settings_BLELogger = ASettings;
                      //
                      DeviceManager_BLEASR650_BLE_UpdateParamsEvent?.Invoke(true);
                      //
                      if (!ASettings.AllValid)
                      {
                          MessageBox.Show(ASettings.ErrorMessage + "\r\n\r\nDisplayed settings may be inaccurate.", "BLE Data Logger Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                      }
                      // Any attached-reader value other than 3 produces the mismatch box, which
                      // names ReaderTypeStr[9] as the selected reader.
                      if (ASettings.AttachedReader.ParamValue != 3)
                      {
                          MessageBox.Show("Reader type mismatch detected:\r\n\r\n  Selected reader: " + tReader.ReaderTypeStr[9] + "\r\n  BLE Logger reported attached reader: " + ASettings.AttachedReader.ParamValueStr, "BLE Data Logger Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                      }
                      // A true result means the user accepted a firmware update and it was
                      // started, so the clock check is skipped.
                      if (!DeviceManager_BLEASR650_BLELogger_CheckNewerFirmware())
                      {
                          // DateTime.MinValue marks a logger time that was not reported, and no
                          // clock comparison is made for it.
                          if (ASettings.LoggerInformation.PresentDateTime != DateTime.MinValue)
                          {
                              // Allows a drift of one minute either way. Example: the PC reads
                              // 12:00:00 and the logger 12:00:50, so neither test holds and no
                              // prompt appears; with the logger at 12:01:30, 12:01:00 < 12:01:30
                              // and the prompt appears.
                              if ((DateTime.Now.AddMinutes(1) < ASettings.LoggerInformation.PresentDateTime) ||
                                (DateTime.Now > ASettings.LoggerInformation.PresentDateTime.AddMinutes(1)))
                              {
                                  if (MessageBox.Show("Present BLE Data Logger date/time appears to be incorrect.\r\nDo you want to set BLE Data Logger RTC date/time from computer clock?", "BLE Data Logger Date/Time Incorrect", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                  {
                                      // Starts a second modal sequence from inside this UI
                                      // callback, and that sequence replaces AProcessForm with its
                                      // own form.
                                      DeviceManager_BLEASR650_BLELogger_SetDateTimeAsync();
                                  }
                              }
                          }
                      }
                  }));
              });
            //
            DeviceManager_BLEASR650_DataReceivedEvent += AHandlers.DataReceivedEvent;
            // Both handlers stay attached only while the dialog is open and are removed once
            // ShowDialog returns, so later traffic no longer reaches this reading sequence.
            DeviceManager_BLEASR650_LowLevelDataReceivedEvent += AHandlers.LowLevelDataReceivedEvent;
            //
            AProcessForm.ShowDialog();
            //
            DeviceManager_BLEASR650_DataReceivedEvent -= AHandlers.DataReceivedEvent;
            DeviceManager_BLEASR650_LowLevelDataReceivedEvent -= AHandlers.LowLevelDataReceivedEvent;
        }

        /// <summary>
        /// Sends the PC clock, captured once as DateTime.Now at the start of the call, to the
        /// logger behind a modal progress form. The completion callback receives a success flag and
        /// a message, and shows that message after closing the form.
        /// </summary>
        private void DeviceManager_BLEASR650_BLELogger_SetDateTimeAsync()
        {
            var ACancellationTokenSource = new CancellationTokenSource();
            AProcessForm = new FProcess("BLE Data Logger Date/Time");
            AProcessForm.Message = "Syncronizing BLE Data Logger date/time...";
            AProcessForm.OnCancel = () =>
            {
                AProcessForm.SetMessage("Cancelling...");
                ACancellationTokenSource.Cancel();
                return false;
            };
            //
            DeviceManager_DataReceivedEventHandler AHandler = SettingsManager_BLE.StartSettingDateTimeAsync(ACancellationTokenSource.Token, DateTime.Now,
              AString =>
              {
                  DoThreadSendString(AString);
              },
              AIsActive =>
              {
                  Invoke(new MethodInvoker(() =>
                  {
                      AProcessForm?.AnimationVisible(AIsActive);
                  }));
              },
              (AIsSuccess, AMessageStr) =>
              {
                  Invoke(new MethodInvoker(() =>
                  {
                      AProcessForm?.Close();
                  }));
                  //
                  Invoke(new MethodInvoker(() =>
                  {
                      // The same message box serves both outcomes; only the icon changes between
                      // Information and Error.
                      MessageBox.Show(AMessageStr, "BLE Data Logger Date/Time", MessageBoxButtons.OK, (AIsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error));
                  }));
              });
            //
            DeviceManager_BLEASR650_DataReceivedEvent += AHandler;
            //
            AProcessForm.ShowDialog();
            //
            DeviceManager_BLEASR650_DataReceivedEvent -= AHandler;
        }

        /// <summary>
        /// Has no effect when not connected. Otherwise it sends "\rcdc\r", optionally keeps the UI
        /// responsive for a short time, and then swaps the two protocol flags and records that the
        /// direct connection is open.
        /// </summary>
        private void DeviceManager_BLEASR650_BLELogger_OpenDirectConnection(bool F_WaitForGUI)
        {
            if (IsConnected)
            {
                DoSendString("\rcdc\r");
                if (F_WaitForGUI)
                {
                    // Five passes of 50 ms give about 250 ms, with DoEvents letting the UI repaint
                    // between sleeps; with F_WaitForGUI false no delay is added.
                    for (int n = 0; n < 5; n += 1)
                    {
                        Thread.Sleep(50);
                        Application.DoEvents();
                    }
                }
                //
                F_EnableVelnoriaLowLevelProtocol = false;
                // The flags change only after the command string has been sent and the optional
                // wait is over.
                F_EnableAgridentBytesProtocol = true;
                //
                Settings_BLEASR650_DirectConnectionOpened = true;
            }
        }

        /// <summary>
        /// Undoes OpenDirectConnection in reverse order when connected. It clears the opened flag
        /// and restores the protocol flags first, then sends CR, the QUIT sequence and CR, and then
        /// optionally waits. When not connected, nothing changes, including the opened flag.
        /// </summary>
        private void DeviceManager_BLEASR650_BLELogger_CloseDirectConnection(bool F_WaitForGUI)
        {
            if (IsConnected)
            {
                Settings_BLEASR650_DirectConnectionOpened = false;
                //
                F_EnableAgridentBytesProtocol = false;
                F_EnableVelnoriaLowLevelProtocol = true;
                //
                DoSendByte(0x0D);
                //
                DoSendQUIT();
                DoSendByte(0x0D);
                //
                if (F_WaitForGUI)
                {
                    for (int n = 0; n < 5; n += 1)
                    {
                        Thread.Sleep(50);
                        Application.DoEvents();
                    }
                }
            }
        }
        #endregion

        #region SETTINGS/STATUS/DIAGS ACTIONS: ASR650
        #region ASR650: SETTINGS
        /// <summary>
        /// Builds the ten ASR650 reader controls, indexed 0 to 9 by n, which places them in order.
        /// Each editable control compares the new value with the model and, only on a change,
        /// stores it and sends ASender.Command decoded from Base64 to raw bytes. Every call adds
        /// one more refresh lambda to DeviceManager_BLEASR650_ASR650_UpdateParamsEvent.
        /// </summary>
        private Control[] DeviceManager_BLEASR650_ASR650Reader_InitializeSettings(Panel ParentPanel)
        {
            int n = 0;
            // Declared before construction because the OperationMode callback captures both
            // variables, and they are assigned before any user change can run that callback.
            SettingsManager_Layouts.ComboBoxParameter ScanTimeParam = null, RFPowerParam = null;
            //
            var SerialNumberParam = new SettingsManager_Layouts.StatusParameter((n++), Settings_BLEASR650_ASR650Reader.SerialNumber);
            var FirmwareVersionParam = new SettingsManager_Layouts.StatusParameter((n++), Settings_BLEASR650_ASR650Reader.FirmwareVersion);
            // The callback saves the model's ReaderID, narrowed to a byte, as the selected reader
            // ID in the app settings.
            var ReaderIDParam = new SettingsManager_Layouts.NumericParameter((n++), Settings_BLEASR650_ASR650Reader.ReaderID,
                     (ASender, AValue) =>
                     {
                         Settings_BLEASR650_ASR650ReaderSelectedID = (byte)Settings_BLEASR650_ASR650Reader.ReaderID.ParamValue;
                         tUtils.AppSettings_SectionWrite<int>("SelectedReaderID", Settings_BLEASR650_ASR650ReaderSelectedID);
                     });
            var OperationModeParam = new SettingsManager_Layouts.ComboBoxParameter((n++), Settings_BLEASR650_ASR650Reader.OperationMode,
                     (ASender, AItemIndex) =>
                     {
                         // Changing the mode is skipped when the selection did not change, which
                         // avoids an unneeded send.
                         if (Settings_BLEASR650_ASR650Reader.OperationMode.ParamValue != AItemIndex)
                         {
                             // Choosing mode index 1 also resets the
                             // AgridentFileNameEnableTag_Index app setting to 0.
                             if (AItemIndex == 1)
                             {
                                 tUtils.AppSettings_SectionWrite<int>("AgridentFileNameEnableTag_Index", 0);
                             }
                             Settings_BLEASR650_ASR650Reader.OperationMode.ParamValue = AItemIndex;
                             tUtils.AppSettings_SectionWrite<int>("Settings.BLEASR650.ASR650.Reader.ReadMode", AItemIndex);
                             //
                             RFPowerParam.Enabled = (AItemIndex == 0);
                             ScanTimeParam.Enabled = (AItemIndex == 0);
                             // The send happens after the model and app settings are updated, so a
                             // failed send still leaves the new mode stored locally.
                             DoSendArray(Convert.FromBase64String(ASender.Command(AItemIndex)));
                         }
                     });
            var TagDetectionParam = new SettingsManager_Layouts.ComboBoxParameter((n++), Settings_BLEASR650_ASR650Reader.TagDetection,
                     (ASender, AItemIndex) =>
                     {
                         if (Settings_BLEASR650_ASR650Reader.TagDetection.ParamValue != AItemIndex)
                         {
                             Settings_BLEASR650_ASR650Reader.TagDetection.ParamValue = AItemIndex;
                             DoSendArray(Convert.FromBase64String(ASender.Command(AItemIndex)));
                         }
                     });
            // Assigns the variable declared above rather than a new local, so the OperationMode
            // closure sees this control.
            ScanTimeParam = new SettingsManager_Layouts.ComboBoxParameter((n++), Settings_BLEASR650_ASR650Reader.ScanTime,
                     (ASender, AItemIndex) =>
                     {
                         if (Settings_BLEASR650_ASR650Reader.ScanTime.ParamValue != AItemIndex)
                         {
                             Settings_BLEASR650_ASR650Reader.ScanTime.ParamValue = AItemIndex;
                             DoSendArray(Convert.FromBase64String(ASender.Command(AItemIndex)));
                         }
                     })
            {
                ParamWidth = 200
            };
            // The formatter displays the raw slider value as text.
            var ScanSpeedParam = new SettingsManager_Layouts.SliderParameter((n++), true, Settings_BLEASR650_ASR650Reader.ScanSpeed,
                     (AValue) =>
                     {
                         return AValue.ToString();
                     },
                     (ASender, AValue) =>
                     {
                         if (Settings_BLEASR650_ASR650Reader.ScanSpeed.ParamValue != AValue)
                         {
                             // The value is narrowed to a byte for both storage and command, so in
                             // the default unchecked context a value of 300 would become 44.
                             Settings_BLEASR650_ASR650Reader.ScanSpeed.ParamValue = (byte)AValue;
                             DoSendArray(Convert.FromBase64String(ASender.Command((byte)AValue)));
                         }
                     })
            {
                ParamWidth = 134,
                StatusWidth = 26
            };
            // Assigned to the earlier-declared variable for the same closure reason as
            // ScanTimeParam.
            RFPowerParam = new SettingsManager_Layouts.ComboBoxParameter((n++), Settings_BLEASR650_ASR650Reader.RFPower,
                     (ASender, AItemIndex) =>
                     {
                         if (Settings_BLEASR650_ASR650Reader.RFPower.ParamValue != AItemIndex)
                         {
                             Settings_BLEASR650_ASR650Reader.RFPower.ParamValue = AItemIndex;
                             DoSendArray(Convert.FromBase64String(ASender.Command(AItemIndex)));
                         }
                     })
            {
                ParamWidth = 150
            };
            // The two tuning switches work alike: an unchanged boolean sends nothing.
            var PowerOnTuningParam = new SettingsManager_Layouts.ToggleSwitchParameter((n++), Settings_BLEASR650_ASR650Reader.PowerOnTuning,
                     (ASender, AValue) =>
                     {
                         if (Settings_BLEASR650_ASR650Reader.PowerOnTuning.ParamValue != AValue)
                         {
                             Settings_BLEASR650_ASR650Reader.PowerOnTuning.ParamValue = AValue;
                             DoSendArray(Convert.FromBase64String(ASender.Command(AValue)));
                         }
                     });
            var BackgroundTuningParam = new SettingsManager_Layouts.ToggleSwitchParameter((n++), Settings_BLEASR650_ASR650Reader.BackgroundTuning,
                     (ASender, AValue) =>
                     {
                         if (Settings_BLEASR650_ASR650Reader.BackgroundTuning.ParamValue != AValue)
                         {
                             Settings_BLEASR650_ASR650Reader.BackgroundTuning.ParamValue = AValue;
                             DoSendArray(Convert.FromBase64String(ASender.Command(AValue)));
                         }
                     });

            // Status-only fields refresh without the warnings flag, and the editable ones pass it
            // through.
            DeviceManager_BLEASR650_ASR650_UpdateParamsEvent += (F_ShowWarnings) =>
            {
                SerialNumberParam.UpdateValue(Settings_BLEASR650_ASR650Reader.SerialNumber);
                FirmwareVersionParam.UpdateValue(Settings_BLEASR650_ASR650Reader.FirmwareVersion);
                ReaderIDParam.UpdateValue(Settings_BLEASR650_ASR650Reader.ReaderID, F_ShowWarnings);
                OperationModeParam.UpdateValue(Settings_BLEASR650_ASR650Reader.OperationMode, F_ShowWarnings);
                TagDetectionParam.UpdateValue(Settings_BLEASR650_ASR650Reader.TagDetection, F_ShowWarnings);
                ScanTimeParam.UpdateValue(Settings_BLEASR650_ASR650Reader.ScanTime, F_ShowWarnings);
                ScanSpeedParam.UpdateValue(Settings_BLEASR650_ASR650Reader.ScanSpeed, F_ShowWarnings);
                RFPowerParam.UpdateValue(Settings_BLEASR650_ASR650Reader.RFPower, F_ShowWarnings);
                PowerOnTuningParam.UpdateValue(Settings_BLEASR650_ASR650Reader.PowerOnTuning, F_ShowWarnings);
                BackgroundTuningParam.UpdateValue(Settings_BLEASR650_ASR650Reader.BackgroundTuning, F_ShowWarnings);
            };
            //
            return new Control[]
            {
                SerialNumberParam,
                FirmwareVersionParam,
                ReaderIDParam,
                OperationModeParam,
                TagDetectionParam,
                ScanTimeParam,
                ScanSpeedParam,
                RFPowerParam,
                PowerOnTuningParam,
                BackgroundTuningParam
            };
        }
        #endregion

        #region ASR650: ANTENNAS SETTINGS
        /// <summary>
        /// Builds the MUX status line and an antenna checkbox grid of 8 items per column with
        /// AColumnsNumber columns. Changes touch only the low 16 bits of the stored active-antenna
        /// mask.
        /// </summary>
        private Control[] DeviceManager_BLEASR650_ASR650Antennas_InitializeSettings(Panel ParentPanel, int AColumnsNumber)
        {
            int i = 0;
            var MUXTypeParam = new SettingsManager_Layouts.StatusParameter((i++), Settings_BLEASR650_ASR650Reader.MUXType);
            var ASR650ActiveAntennasParam = new SettingsManager_Layouts.ASR650ActiveAntennasParameter((i++), 8, AColumnsNumber, Settings_BLEASR650_ASR650Reader.ActiveAntennas,
                  (AIndex) =>
                  {
                      // Labels are 1-based: item index 0 shows "1" and index 15 shows "16".
                      return (AIndex + 1).ToString();
                  },
                  (ASender, AValue) =>
                  {
                      // Only the low 16 bits are compared, so a difference in the upper bits alone
                      // triggers no send.
                      if ((ushort)Settings_BLEASR650_ASR650Reader.ActiveAntennas.ParamValue != (ushort)AValue)
                      {
                          // Keeps the upper 16 bits of the stored mask and replaces the lower 16.
                          // Example: stored 0xABCD0003 with new value 0x0005 gives 0xABCD0005.
                          Settings_BLEASR650_ASR650Reader.ActiveAntennas.ParamValue = ((uint)Settings_BLEASR650_ASR650Reader.ActiveAntennas.ParamValue & 0xFFFF0000) | (((uint)AValue) & 0x0000FFFF); ;
                          DoSendArray(Convert.FromBase64String(ASender.Command(AValue)));
                      }
                  })
            {
                RowHeight = 28,
                ColumnWidth = 50
            };
            //
            DeviceManager_BLEASR650_ASR650_UpdateParamsEvent += (ASettings) =>
            {
                // Despite its name, ASettings here is the show-warnings flag passed to the event.
                MUXTypeParam.UpdateValue(Settings_BLEASR650_ASR650Reader.MUXType);
                ASR650ActiveAntennasParam.UpdateValue(Settings_BLEASR650_ASR650Reader.ActiveAntennas, ASettings);
                int n = 0;
                // Checkbox index is column r times 8 plus row c. With two columns the outer loop
                // visits indices 8–15 first, then 0–7.
                for (int r = AColumnsNumber - 1; r >= 0; r -= 1)
                {
                    for (int c = 0; c < ASR650ActiveAntennasParam.RowsNumber; c += 1)
                    {
                        bool F_Unavailable = false;
                        if (!F_Unavailable)
                        {
                            ASR650ActiveAntennasParam.ItemCheckboxes[(r * 8) + c].Enabled = true;
                        }
                        else
                        {
                            ASR650ActiveAntennasParam.ItemCheckboxes[(r * 8) + c].Enabled = false;
                            ASR650ActiveAntennasParam.ItemCheckboxes[(r * 8) + c].CheckState = CheckState.Unchecked;
                        }
                        n += 1;
                    }
                }
            };
            //
            return new Control[]
            {
                MUXTypeParam,
                ASR650ActiveAntennasParam
            };
        }
        #endregion

        #region ASR650: DIAGS & SIGNAL
        /// <summary>
        /// Creates a seven-column antenna diagnostics list and subscribes a handler that rebuilds
        /// every row whenever DeviceManager_BLEASR650_ASR650_UpdateDiagsEvent is raised.
        /// </summary>
        private Control[] DeviceManager_BLEASR650_ASR650Diags1_InitializeSettings()
        {
            int i = 0;
            var AntennaDiagsParam = new SettingsManager_Layouts.ListViewParameter((i++),
              new ColumnHeader[7]
              {
                  new ColumnHeader() { Text = "Ant", TextAlign = HorizontalAlignment.Center },
                  new ColumnHeader() { Text = "Ant.V", TextAlign = HorizontalAlignment.Center },
                  new ColumnHeader() { Text = " Ph ", TextAlign = HorizontalAlignment.Center },
                  new ColumnHeader() { Text = "Caps ", TextAlign = HorizontalAlignment.Center },
                  new ColumnHeader() { Text = "  Signal   ", TextAlign = HorizontalAlignment.Center },
                  new ColumnHeader() { Text = "Imped.", TextAlign = HorizontalAlignment.Center },
                  new ColumnHeader() { Text = "      Status      ", TextAlign = HorizontalAlignment.Center }
              },
              ColumnHeaderStyle.Nonclickable);
            DeviceManager_BLEASR650_ASR650_UpdateDiagsEvent += (AObject) =>
            {
                // Any object that is not a tReaderDiags, null included, takes the else branch
                // below.
                if (AObject is SettingsManager_ASR650.tReaderDiags)
                {
                    SettingsManager_ASR650.tReaderDiags ADiags = (AObject as SettingsManager_ASR650.tReaderDiags);
                    List<List<string>> ALines = new List<List<string>>();
                    // A fixed count of 16 is read, so AntennaDiags must hold at least 16 entries.
                    // Antennas not reported are left out rather than shown blank.
                    for (int n = 0; n < 16; n += 1)
                    {
                        if (ADiags.AntennaDiags[n].ParamReported)
                        {
                            // Row order matches the column headers. The antenna number is 1-based,
                            // with units added as "V" for amplitude and "mV" for signal level.
                            ALines.Add(new List<string>()
                      {
                          (n+1).ToString(),
                          ADiags.AntennaDiags[n].Amplitude.ToString() + "V",
                          ADiags.AntennaDiags[n].Phase.ToString(),
                          ADiags.AntennaDiags[n].CP.ToString(),
                          ADiags.AntennaDiags[n].SignalLevel.ToString() + "mV",
                          ADiags.AntennaDiags[n].Impedance.ToString(),
                          ADiags.AntennaDiags[n].StatusStr
                      });
                        }
                    }
                    AntennaDiagsParam.UpdateAllLines(ALines);
                }
                else
                {
                    // Passes null instead of a line list when the event carries no diagnostics
                    // object.
                    AntennaDiagsParam.UpdateAllLines(null);
                }
            };
            //
            return new Control[]
            {
                AntennaDiagsParam
            };
        }

        /// <summary>
        /// Two command buttons, each starting its own modal sequence when clicked.
        /// </summary>
        private Control[] DeviceManager_BLEASR650_ASR650Diags2_InitializeSettings()
        {
            int n = 0;
            var Diags2_StartReadingCommand = new SettingsManager_Layouts.SingleButtonCommand((n++), "Start Reading Antenna Diagsnostics", () =>
            {
                DeviceManager_BLEASR650_ASR650Reader_GetDiags2Async();
            });
            var Signal_StartReadingCommand = new SettingsManager_Layouts.SingleButtonCommand((n++), "Start Reading FDXB Signal Level", () =>
            {
                DeviceManager_BLEASR650_ASR650Reader_GetSignalAsync();
            });

            //
            return new Control[]
            {
                Diags2_StartReadingCommand,
                Signal_StartReadingCommand
            };
        }
        #endregion

        #region ASR650: REPORT
        /// <summary>
        /// A single button that starts the status report sequence.
        /// </summary>
        private Control[] DeviceManager_BLEASR650_ASR650Reports2_InitializeSettings()
        {
            int n = 0;
            var Reports_StartReadingCommand = new SettingsManager_Layouts.SingleButtonCommand((n++), "Get ASR650 Status Report", () =>
            {
                DeviceManager_BLEASR650_ASR650Reader_GetReportAsync();
            });

            //
            return new Control[]
            {
                Reports_StartReadingCommand
            };
        }
        #endregion

        #endregion

        #region ASR650 PROCESS SEQUENCES
        #region ASR650: PROCESS SEQUENCES: SETTINGS
        /// <summary>
        /// Reads ASR650 settings behind a modal progress form, following the same pattern as the
        /// BLE logger read. When the reported MUX type changes, it rebuilds the antenna panel
        /// before refreshing all bound controls.
        /// </summary>
        private void DeviceManager_BLEASR650_ASR650Reader_GetSettingsAsync()
        {
            var ACancellationTokenSource = new CancellationTokenSource();
            AProcessForm = new FProcess("ASR650 Settings");
            AProcessForm.Message = "Reading present ASR650 settings...";
            AProcessForm.OnCancel = () =>
            {
                AProcessForm.SetMessage("Cancelling...");
                ACancellationTokenSource.Cancel();
                return false;
            };
            //
            var AHandler = SettingsManager_ASR650.StartReadingSettingsAsync(ACancellationTokenSource.Token,
              (AByte) =>
              {
                  DoThreadSendByte(AByte);
              },
              (AArray) =>
              {
                  DoThreadSendArray(AArray);
              },
              (AIsActive) =>
              {
                  Invoke(new MethodInvoker(() =>
                  {
                      AProcessForm?.AnimationVisible(AIsActive);
                  }));
              },
              (ASettings) =>
              {
                  Invoke(new MethodInvoker(() =>
                  {
                      AProcessForm?.Close();
                  }));
                  //
                  Invoke(new MethodInvoker(() =>
                  {
                      // The rebuild is skipped unless the MUX type was detected, is valid and
                      // differs from the installed type, so an unchanged MUX keeps the existing
                      // antenna controls.
                      Settings_BLEASR650_ASR650Reader = ASettings;
                      //
                      if (ASettings.MUXType.ParamDetected && ASettings.MUXType.ParamValid && (!Settings_BLEASR650_ASR650Reader_InstalledMuxType.Equals(ASettings.MUXType.ParamValue)))
                      {
                          Settings_BLEASR650_ASR650Reader_InstalledMuxType = ASettings.MUXType.ParamValue;
                          // Two checkbox columns (16 antennas) for tMUX16Type and one column (8)
                          // for any other type.
                          int ANumberOfAntennaColumns = (Settings_BLEASR650_ASR650Reader_InstalledMuxType.Equals(SettingsManager_ASR650.tMUX16Type) ? 2 : 1);
                          panelDeviceControlBLEASR650ASR650Antennas.Controls.Clear();
                          // The new controls are added to the panel in reverse of the order the
                          // builder returns.
                          panelDeviceControlBLEASR650ASR650Antennas.Controls.AddRange(Enumerable.Reverse(DeviceManager_BLEASR650_ASR650Antennas_InitializeSettings(panelDeviceControlBLEASR650ASR650Antennas, ANumberOfAntennaColumns)).ToArray());
                      }
                      // Raised after any rebuild, so newly created antenna controls also receive
                      // the current values.
                      DeviceManager_BLEASR650_ASR650_UpdateParamsEvent?.Invoke(true);
                      //
                      if (!ASettings.AllValid)
                      {
                          MessageBox.Show(ASettings.ErrorMessage + "\r\n\r\nDisplayed settings may be inaccurate.", "ASR650 Reader Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                      }
                  }));
              });
            //
            DeviceManager_BLEASR650_DataReceivedEvent += AHandler;
            //
            AProcessForm.ShowDialog();
            //
            DeviceManager_BLEASR650_DataReceivedEvent -= AHandler;
        }
        #endregion

        #region ASR650: PROCESS SEQUENCES: DIAGS
        /// <summary>
        /// Starts a diagnostics read with no dialog. It uses the shared cancellation field and
        /// keeps the returned handler in a field so the result callback can detach it. The result
        /// reaches the UpdateDiags event only while DeviceManager_BLEASR650_ASR650_DiagsActive is
        /// true.
        /// </summary>
        private void DeviceManager_BLEASR650_ASR650Reader_GetDiags1Async()
        {
            DeviceManager_BLEASR650_ASR650_DiagsReceivedEvent = SettingsManager_ASR650.StartReadingDiags1Async(DeviceManager_BLEASR650_ASR650_DiagsCancellationToken.Token,
              (AByte) =>
              {
                  DoThreadSendByte(AByte);
              },
              (AArray) =>
              {
                  DoThreadSendArray(AArray);
              },
              (ADiags) =>
              {
                  // Invoke throws once the form's handle is gone; the empty catch ignores that and
                  // any other error in the callback.
                  try
                  {
                      Invoke(new MethodInvoker(() =>
                      {
                          // The handler detaches itself before the result is forwarded, and the
                          // field is cleared afterwards, so each call delivers at most one result.
                          DeviceManager_BLEASR650_DataReceivedEvent -= DeviceManager_BLEASR650_ASR650_DiagsReceivedEvent;
                          if (DeviceManager_BLEASR650_ASR650_DiagsActive)
                          {
                              DeviceManager_BLEASR650_ASR650_UpdateDiagsEvent?.Invoke(ADiags);
                          }
                          DeviceManager_BLEASR650_ASR650_DiagsReceivedEvent = null;
                      }));
                  }
                  catch { }
              });
            //
            DeviceManager_BLEASR650_DataReceivedEvent += DeviceManager_BLEASR650_ASR650_DiagsReceivedEvent;
        }

        /// <summary>
        /// Opens the antenna diagnostics dialog and streams each diagnostics update into it. The
        /// final message callback shows a non-empty message as an error, then allows and performs
        /// the close.
        /// </summary>
        private void DeviceManager_BLEASR650_ASR650Reader_GetDiags2Async()
        {
            var ACancellationTokenSource = new CancellationTokenSource();
            var ADiagsForm = new FDiagsASR650();
            ADiagsForm.OnCancel = () =>
            {
                ACancellationTokenSource.Cancel();
            };
            //
            var AHandler = SettingsManager_ASR650.StartReadingDiags2Async(ACancellationTokenSource.Token,
              (AByte) =>
              {
                  DoThreadSendByte(AByte);
              },
              (AArray) =>
              {
                  DoThreadSendArray(AArray);
              },
              (ADiags) =>
              {
                  try
                  {
                      Invoke(new MethodInvoker(() =>
                      {
                          // May run many times before the final callback; each call redraws the
                          // dialog with the latest diagnostics.
                          ADiagsForm.UpdateDiags(ADiags);
                      }));
                  }
                  catch { }
              },
              (AResultMessage) =>
              {
                  try
                  {
                      Invoke(new MethodInvoker(() =>
                      {
                          if (AResultMessage.Length > 0)
                          {
                              MessageBox.Show(AResultMessage, "ASR650 Antenna Diagnostics", MessageBoxButtons.OK, MessageBoxIcon.Error);
                          }
                          //
                          ADiagsForm.CanClose = true;
                          ADiagsForm.Close();
                      }));
                  }
                  catch { }
              });
            //
            DeviceManager_BLEASR650_DataReceivedEvent += AHandler;
            //
            ADiagsForm.ShowDialog();
            //
            DeviceManager_BLEASR650_DataReceivedEvent -= AHandler;
        }

        /// <summary>
        /// Opens the FDXB signal dialog. Besides the update and final callbacks, the reading task
        /// can ask the dialog for signal parameters for a set of active antennas.
        /// </summary>
        private void DeviceManager_BLEASR650_ASR650Reader_GetSignalAsync()
        {
            var ACancellationTokenSource = new CancellationTokenSource();
            var ASignalForm = new FSignalASR650();
            ASignalForm.OnCancel = () =>
            {
                ACancellationTokenSource.Cancel();
            };
            //
            var AHandler = SettingsManager_ASR650.StartReadingSignalAsync(ACancellationTokenSource.Token,
              (AByte) =>
              {
                  DoThreadSendByte(AByte);
              },
              (AArray) =>
              {
                  DoThreadSendArray(AArray);
              },
              (AActiveAntennas) =>
              {
                  // Because Invoke is synchronous, AParams has been set by the time it returns.
                  // Any exception, such as a closed form, yields null for the reading task.
                  SettingsManager_ASR650.tReaderSignalParams AParams = null;
                  try
                  {
                      Invoke(new MethodInvoker(() =>
                      {
                          AParams = ASignalForm.GetSignalParams(AActiveAntennas);
                      }));
                  }
                  catch { AParams = null; }
                  return AParams;
              },
              (ASignal) =>
              {
                  try
                  {
                      Invoke(new MethodInvoker(() =>
                      {
                          // Each signal sample is pushed into the open dialog on the UI thread.
                          ASignalForm.UpdateSignal(ASignal);
                      }));
                  }
                  catch { }
              },
              (AResultMessage) =>
              {
                  try
                  {
                      Invoke(new MethodInvoker(() =>
                      {
                          // An empty message means no error box; the dialog is closed either way.
                          if (AResultMessage.Length > 0)
                          {
                              MessageBox.Show(AResultMessage, "ASR650 FDXB Signal Level", MessageBoxButtons.OK, MessageBoxIcon.Error);
                          }
                          //
                          ASignalForm.CanClose = true;
                          ASignalForm.Close();
                      }));
                  }
                  catch { }
              });
            //
            DeviceManager_BLEASR650_DataReceivedEvent += AHandler;
            //
            ASignalForm.ShowDialog();
            //
            DeviceManager_BLEASR650_DataReceivedEvent -= AHandler;
        }
        #endregion

        #region ASR650: PROCESS SEQUENCES: REPORT
        /// <summary>
        /// Builds an ASR650 status report behind a progress form. If not cancelled, it opens the
        /// HTML report in its own dialog on success, or shows the error otherwise; after
        /// cancellation nothing is shown.
        /// </summary>
        private void DeviceManager_BLEASR650_ASR650Reader_GetReportAsync()
        {
            var ACancellationTokenSource = new CancellationTokenSource();
            AProcessForm = new FProcess("ASR650 Status Report");
            AProcessForm.Message = "Creating ASR650 Status Report...";
            AProcessForm.OnCancel = () =>
            {
                AProcessForm.SetMessage("Cancelling...");
                ACancellationTokenSource.Cancel();
                return false;
            };
            //
            var AHandler = SettingsManager_ASR650.StartReadingStatusReportAsync(ACancellationTokenSource.Token,
              (AByte) =>
              {
                  DoThreadSendByte(AByte);
              },
              (AArray) =>
              {
                  DoThreadSendArray(AArray);
              },
              (AReport) =>
              {
                  Invoke(new MethodInvoker(() =>
                  {
                      AProcessForm?.Close();
                  }));
                  //
                  Invoke(new MethodInvoker(() =>
                  {
                      // Checking the token here suppresses both the report and the error box when
                      // the user cancelled while the report was being built.
                      if (!ACancellationTokenSource.IsCancellationRequested)
                      {
                          if (AReport.IsSuccess)
                          {
                              var AReportForm = new FReportASR650();
                              // Example: serial number 12345 gives the default file name
                              // "ASR650_12345".
                              AReportForm.DefaultFileName = "ASR650_" + AReport.SerialNumber;
                              AReportForm.HTMLPage = AReport.HTMLPage;
                              AReportForm.ShowDialog();
                              // This return only leaves the lambda, so the report dialog runs
                              // modally inside the Invoke.
                              return;
                          }
                          else
                          {
                              MessageBox.Show(AReport.ErrorMessage, "ASR650 Status Report Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                          }
                      }
                  }));
              });
            //
            DeviceManager_BLEASR650_DataReceivedEvent += AHandler;
            //
            AProcessForm.ShowDialog();
            //
            DeviceManager_BLEASR650_DataReceivedEvent -= AHandler;
        }
        #endregion
        #endregion

        #region ASR650 READER TAG
        /// <summary>
        /// Turns one Base64-encoded reader frame into a text line of the form "TAG: &lt;pan&gt;
        /// &lt;antenna&gt; &lt;date time&gt; &lt;tag id&gt; [temp C]" followed by CRLF, and queues
        /// its UTF-8 bytes on TrafBox.TrafQueue. Invalid Base64 and frames failing the shape check
        /// are dropped silently.
        /// </summary>
        private void DeviceManager_BLEASR650_ASR650Reader_ProcessForTag(string AString)
        {
            byte[] ABytes = { };
            try
            {
                ABytes = Convert.FromBase64String(AString);
            }
            catch { return; }
            //
            if (
              (ABytes.Length == 19) &&
              (ABytes[1] == (byte)'#') &&
              (ABytes[2] == 0x0E) &&
              (ABytes[16] == 0x02) &&
              (ABytes[18] == 0x00))
            {
                DateTime ANow = DateTime.Now;
                string ADateTimeStr = String.Empty;
                // Date format 0 gives MM/dd/yyyy, 1 gives dd/MM/yyyy and 2 gives yyyy/MM/dd. Any
                // other value leaves the string empty, so two spaces end up side by side in the
                // line.
                switch (AppSettings.DateFormat)
                {
                    case 1:
                        ADateTimeStr = ANow.ToString("dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case 0:
                        ADateTimeStr = ANow.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case 2:
                        ADateTimeStr = ANow.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
                //
                string APANStr;
                // Byte 0 is shown as three decimal digits when AntennaIDFormat is 1, otherwise as
                // two hex digits. Example: 0x1A gives "026" or "1A".
                Byte APAN = ABytes[0];
                if (AppSettings.AntennaIDFormat == 1)
                {
                    APANStr = APAN.ToString("D3");
                }
                else
                {
                    APANStr = APAN.ToString("X2");
                }
                // The antenna is the high nibble of byte 17, with 0 mapped to 16. Example: 0x30
                // gives 3 and 0x05 gives 16.
                Byte Antenna = (Byte)(ABytes[17] >> 4);
                if (Antenna == 0) { Antenna = 16; }
                string AAntennaStr;
                if (AppSettings.AntennaIDFormat == 1)
                {
                    AAntennaStr = Antenna.ToString("D3");
                }
                else
                {
                    AAntennaStr = Antenna.ToString("X2");
                }
                //
                string ATagIDStr;
                // AntennaIDFormat also selects decimal or hex display for the tag ID.
                if (AppSettings.AntennaIDFormat == 1)
                {
                    ATagIDStr = tTagClass.DoIsoTagIDToStr(tUtils.SubArray<byte>(ABytes, 3, 6), tTagClass.tTagDisplayFormat.DEC);
                }
                else
                {
                    ATagIDStr = tTagClass.DoIsoTagIDToStr(tUtils.SubArray<byte>(ABytes, 3, 6), tTagClass.tTagDisplayFormat.HEX);
                }
                //
                UInt16 ATemperature = tTagClass.DoTemperatureFromISOTag(ABytes[13], ABytes[14]);
                // Fields are joined with single spaces in a fixed order.
                string ALastReadStr = "TAG: " + APANStr + " " + AAntennaStr + " " + ADateTimeStr + " " + ATagIDStr;
                // The temperature is in tenths of a degree, and 0 means it is omitted. Example:
                // 253 appends " 25.3 C".
                if (ATemperature != 0)
                {
                    ALastReadStr += " " + (ATemperature / 10.0).ToString("f1") + " C";
                }
                var ATempBytes = Encoding.UTF8.GetBytes(ALastReadStr + "\r\n");
                if (ATempBytes.Length > 0)
                {
                    for (int n = 0; n < ATempBytes.Length; n += 1)
                    {
                        // Bytes are queued one by one, in order, with the CRLF last.
                        TrafBox.TrafQueue.Enqueue(ATempBytes[n]);
                    }
                }
            }
        }
        #endregion
        #endregion

        #region FW UPDATE RELATED SECTIONS
        #region DeviceManager_BLEASR650_GetCompatibleUpdates
        /// <summary>
        /// Collects the firmware images from the Logger_IS1001_BLE update list whose AppCode
        /// matches the logger's nonzero AppCode. A missing logger settings object or update list
        /// gives an empty list, and so does any exception.
        /// </summary>
        private List<TS19> DeviceManager_BLEASR650_GetCompatibleUpdates()
        {
            try
            {
                List<TS19> AReturn = new List<TS19>();
                if ((Settings_BLELogger != null) && (DeviceManager_FirmwareAutoUpdates != null))
                {
                    foreach (Velnoria_FirmwareAutoUpdateFile ARecord in DeviceManager_FirmwareAutoUpdates.Logger_IS1001_BLE)
                    {
                        var AImageContents = new TS19();
                        // Only images whose LoadFromFile result has zero length are used; other
                        // files are skipped without a message.
                        if ((AImageContents.LoadFromFile(ARecord.LocalFilePath).Length == 0))
                        {
                            // An AppCode of 0 matches nothing, so that logger gets no updates.
                            if ((Settings_BLELogger.LoggerInformation.AppCode != 0) && (AImageContents.Application.AppCode == Settings_BLELogger.LoggerInformation.AppCode))
                            {
                                AReturn.Add(AImageContents);
                            }
                        }
                    }
                }
                return AReturn;
            }
            catch { }
            return new List<TS19>();
        }
        #endregion

        #region DeviceManager_BLEASR650_BLELogger_CheckNewerFirmware
        /// <summary>
        /// Returns true only when a newer image exists and the user agreed to update it, in which
        /// case the update has been started. It sets FirmwareUpToDate when compatible images exist
        /// and otherwise leaves it unchanged. Any exception gives false.
        /// </summary>
        private bool DeviceManager_BLEASR650_BLELogger_CheckNewerFirmware()
        {
            try
            {
                // Needs loaded settings, a nonzero AppCode and a reported firmware version before
                // any file is examined.
                if ((Settings_BLELogger != null) &&
              (Settings_BLELogger.LoggerInformation.AppCode != 0) &&
              (Settings_BLELogger.LoggerInformation.FirmwareVersionAvailable))
                {
                    var ACompatibleUpdates = DeviceManager_BLEASR650_GetCompatibleUpdates();
                    if (ACompatibleUpdates.Count > 0)
                    {
                        // FILTER LIST BY PRODUCT CODE AND LARGER THAN PRESENT

                        var AFilteredUpdates = ACompatibleUpdates.Where(x => x.Application.AppCode == Settings_BLELogger.LoggerInformation.AppCode).Where(x => x.Application.JoinedVersion > Settings_BLELogger.LoggerInformation.JoinedVersion).ToList();
                        // Only strictly newer versions remain, so an image equal to the installed
                        // version marks the firmware as up to date.
                        if (AFilteredUpdates.Count > 0)
                        {
                            // SHOW MESSAGEBOX REQUIRING USER'S ACTION AND UPDATE
                            //
                            Settings_BLELogger.LoggerInformation.FirmwareUpToDate = false;
                            // Example: installed version 5 with candidates 4, 6 and 7 leaves 6 and
                            // 7, and 7 is offered.
                            ulong AMaxVersion = AFilteredUpdates.Max(x => x.Application.JoinedVersion);
                            var ABestMatch = AFilteredUpdates.FirstOrDefault(x => x.Application.JoinedVersion == AMaxVersion);
                            // If the user says No, FirmwareUpToDate stays false and the method
                            // returns false, so callers continue as if no update had been started.
                            if (MessageBox.Show("Newer BLE Data Logger firmware version is available:\r\n   " + ABestMatch.Application.VersionStr + "\r\n\r\nDo you want to update firmware now?", "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                            {
                                DeviceManager_BLEASR650_StartReaderUpdate(ABestMatch);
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
            catch { }
            //
            return false;
        }
        #endregion
        #endregion
    }
    #endregion
}
