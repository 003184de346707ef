/*
 * Runs the device manager side of the main form for a reader and a multi-node controller: it looks
 * for newer firmware files, walks the user through choosing, checking and programming an S19 image
 * over the open link, and builds the settings panels shown in an accordion. Each panel builder
 * creates parameter controls whose callbacks send command strings through DoSendString. Each
 * builder also subscribes a lambda to the update-params event, so replacing the settings object
 * and raising that event repaints every control. Connecting, disconnecting and refreshing all
 * replace the settings object, and all but disconnection then request fresh settings
 * asynchronously. Opening an accordion section also requests settings when they are not yet all
 * valid, and node controls always read the node entry picked by the current node index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CylaVan
{
  public partial class MainForm
  {
    /// <summary>
    /// Returns true only when a strictly newer compatible file exists and the user agreed to
    /// update; that means the update dialogs were run, not that programming succeeded. Suppose the
    /// reader reports JoinedVersion 100 and the compatible files carry 90, 105 and 110 with the
    /// same AppCode: 105 and 110 are eligible, FirmwareUpToDate becomes false, and 110 is offered.
    /// If no compatible files exist at all, FirmwareUpToDate is left as it was. Any exception is
    /// swallowed, and the method then returns false.
    /// </summary>
    private bool DeviceManager_IS1001_CheckNewerFirmware()
    {
      try
      {
        // Versions can only be compared once the reader has reported a nonzero AppCode and its
        // firmware version; if it hasn't, nothing is offered and the up-to-date flag is not
        // touched.
        if (Settings_IS1001 != null && Settings_IS1001.ReaderInformation.AppCode != 0 &&
            Settings_IS1001.ReaderInformation.FirmwareVersionAvailable)
        {
          var AFirmwareUpdates = DeviceManager_IS1001_GetCompatibleUpdates();
          if (AFirmwareUpdates.Count > 0)
          {
            // A file must have the same AppCode and a strictly greater JoinedVersion, so a file
            // equal to the installed version is not eligible.
            var AEligableUpdates = (from x in AFirmwareUpdates
                                    where (x.Application.AppCode == Settings_IS1001.ReaderInformation.AppCode)
                                    where (x.Application.JoinedVersion > Settings_IS1001.ReaderInformation.JoinedVersion)
                                    select x).ToList();
            if (AEligableUpdates.Count > 0)
            {
              Settings_IS1001.ReaderInformation.FirmwareUpToDate = false;
              // Takes the highest version first and then the first file carrying it, so when
              // several files share that version, the one earliest in the compatible list is
              // offered.
              var AMaxFirmwareJoinedVersion = (from x in AEligableUpdates select x.Application.JoinedVersion).Max();
              var ALastSuggestedUpdate = (from x in AEligableUpdates where (x.Application.JoinedVersion == AMaxFirmwareJoinedVersion) select x).FirstOrDefault();

              // Answering No still leaves FirmwareUpToDate false and falls through to return
              // false.
              if (MessageBox.Show("Newer IS1001 reader firmware version is available:\r\n   " + ALastSuggestedUpdate.Application.VersionStr + 
                "\r\n\r\nDo you want to update firmware now?", "Firmware Update", 
                MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
              {
                  // The suggested file is passed on so the file dialog opens with it preselected.
                  DeviceManager_IS1001_StartReaderUpdate(ALastSuggestedUpdate);
                return true;
              }
            }
            else
            {
              // Reached only when compatible files exist but none is newer, so the reader is
              // marked current.
              Settings_IS1001.ReaderInformation.FirmwareUpToDate = true;
            }
          }
        }
      }
      catch
      {
      }
      // Reached for every path except an accepted update, including thrown exceptions.
      return false;
    }

    /// <summary>
    /// Argument may be null, in which case the first compatible file is preselected. The method
    /// first collects what is known about the installed firmware, asking for confirmation if the
    /// reader's details are missing or its AppCode differs from the one checked below. It then
    /// loops on the file dialog: a cancel ends it, and an invalid file or a declined warning
    /// reopens the dialog. A programming attempt always ends the loop, after which the method
    /// stops, waits for a restart or runs the connection routine.
    /// </summary>
    private void DeviceManager_IS1001_StartReaderUpdate(TS19 SuggestedLocalFirmwareUpdate)
    {
      try
      {
        // Filled only when the reader's AppCode equals the value tested below; otherwise the
        // dialog gets an empty list of installed firmware.
        List<tPresentFirmwareListItem> APresentFirmwareList = new List<tPresentFirmwareListItem>();
        if (Settings_IS1001 != null && Settings_IS1001.ReaderInformation.AppCode != 0 &&
            Settings_IS1001.ReaderInformation.FirmwareVersionAvailable)
        {
          // For that AppCode the installed version string and the up-to-date flag are shown. Any
          // other nonzero AppCode needs confirmation before going on.
          if (Settings_IS1001.ReaderInformation.AppCode == 6192)
          {
            APresentFirmwareList.Add(new tPresentFirmwareListItem()
            {
              Firmware = TS19.TApplication.DecodeVersionStr(Settings_IS1001.ReaderInformation.AppCode,
                                                            Settings_IS1001.ReaderInformation.FirmwareVersionMajor,
                                                            Settings_IS1001.ReaderInformation.FirmwareVersionMinor,
                                                            Settings_IS1001.ReaderInformation.FirmwareVersionBuild),
              UpToDate = Settings_IS1001.ReaderInformation.FirmwareUpToDate
            });
          }
          else
          {
            // The default button is Button2 (No), so pressing Enter cancels, and anything other
            // than Yes returns before any dialog is opened.
            if (MessageBox.Show("Connected device type is different from the selected one in Device Manager.\r\n" +
                                "Do you want to continue and try to update reader firmware?", "Firmware Update",
                MessageBoxButtons.YesNo, MessageBoxIcon.Information,
                MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
              return;
            }
          }
        }
        else
        {
          // Reached when the settings are missing, the AppCode is zero or no version was read; the
          // same confirmation applies, defaulting to No.
          if (MessageBox.Show("Device Managed was unable to read information from currently connected IS1001 reader.\r\n" +
                              "Do you want to continue and try to update reader firmware?", "Firmware Update",
              MessageBoxButtons.YesNo, MessageBoxIcon.Information,
              MessageBoxDefaultButton.Button2) != DialogResult.Yes)
          {
            return;
          }
        }

        // Only the file paths of compatible updates are handed to the dialog as its list of
        // choices.
        var AFilteredFiles = (from x in DeviceManager_IS1001_GetCompatibleUpdates() select x.Application.ApplicationPath).ToList();
        // The preselected file falls back in order: the suggested file, then the first compatible
        // path, then an empty string when neither exists.
        string AInitInputFile = "";
        if (SuggestedLocalFirmwareUpdate != null)
        {
          AInitInputFile = SuggestedLocalFirmwareUpdate.Application.ApplicationPath;
        }
        else if (AFilteredFiles.Count > 0)
        {
          AInitInputFile = AFilteredFiles[0];
        }
        // Standard file dialog filter format, a description and a pattern separated by a pipe.
        string AFileFilter = ".s19 files (*.s19)|*.s19";

        FFirmwareUpdate AFormFirmwareUpdate = new FFirmwareUpdate(APresentFirmwareList,
                                                                  AFilteredFiles,
                                                                  AInitInputFile,
                                                                  AFileFilter);
        // The dialog calls this to label a file. An empty result from LoadFromFile is treated as a
        // successful parse here, so the parsed version string is returned; otherwise null.
        AFormFirmwareUpdate.FormatUpdateDescription += x =>
        {
          TS19 TempS19 = new TS19();
          if (TempS19.LoadFromFile(x).Length == 0) return TempS19.Application.VersionStr;
            return null;
        };

        // Returns LoadFromFile's result unchanged, so the dialog receives the same value this
        // method treats as success when it is empty.
        AFormFirmwareUpdate.ValidateFirmwareFile += x =>
        {
          TS19 TempS19 = new TS19();
          return TempS19.LoadFromFile(x);
        };
        
        // Repeats until the user cancels, a programming attempt finishes, or a reconnect is
        // requested; continue statements below reopen the file dialog.
        while (true)
        {
          // Cancelling the file dialog ends the update with nothing sent.
          if (AFormFirmwareUpdate.ShowDialog() != DialogResult.OK)
          {
            break;
          }

          // The chosen file is parsed again into a fresh image instead of reusing the dialog's
          // checks. A null or empty path, or a failed parse, goes to the invalid-firmware message
          // and back to the dialog.
          TS19 TempS19 = new TS19();
          if ((AFormFirmwareUpdate.SelectedFilePath != null) &&
              (AFormFirmwareUpdate.SelectedFilePath.Length > 0) &&
              (TempS19.LoadFromFile(AFormFirmwareUpdate.SelectedFilePath).Length == 0))
          {
            // The three compatibility warnings are shown only when the installed firmware is
            // known; otherwise the file is programmed with no version checks.
            if (Settings_IS1001 != null && Settings_IS1001.ReaderInformation.AppCode != 0 &&
                Settings_IS1001.ReaderInformation.FirmwareVersionAvailable) // we've been able to read present firmware
            {
              // AppCode mismatch: any answer other than Yes goes back to the file dialog without
              // programming.
              if (TempS19.Application.AppCode != Settings_IS1001.ReaderInformation.AppCode)
              {
                if (MessageBox.Show("Selected firmware is not compatible with the connected reader type.\r\nAre you sure you want to program this firmware?",
                                    "Firmware Update",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Information,
                                    MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                  continue;
                }
              }


              // A different major version gets the same warning text and the same return to the
              // dialog when declined.
              if (TempS19.Application.AppMajVersion != Settings_IS1001.ReaderInformation.FirmwareVersionMajor)
              {
                if (MessageBox.Show("Selected firmware is not compatible with the connected reader type.\r\nAre you sure you want to program this firmware?",
                                    "Firmware Update",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Information,
                                    MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                  continue;
                }
              }

              // Only a strictly lower JoinedVersion warns, so reinstalling the same version goes
              // through silently.
              if (TempS19.Application.JoinedVersion < Settings_IS1001.ReaderInformation.JoinedVersion)
              {
                if (MessageBox.Show("Selected firmware version is older than present version.\r\nAre you sure you want to program an older version?",
                                    "Firmware Update",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Information,
                                    MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                  continue;
                }
              }
            }

            // The progress form gets the parsed image, the current port and speed strings, and
            // delegates it uses to check the connection and send raw bytes through _doSendArray.
            FormAppProg AFormProgress = new FormAppProg();
            AFormProgress.S19 = TempS19;
            AFormProgress.CommPortSettings.ComPort = CurrentCommunicationPortStr;
            AFormProgress.CommPortSettings.ComSpeed = CurrentCommunicationSpeedStr;
            AFormProgress.IsConnectedEvent += () => { return IsConnected;};
            AFormProgress.DataSendEvent += (AData, ALen) => { _doSendArray(AData, ALen); };
            // Received programming data is routed to the progress form only while its dialog is
            // open; it is unsubscribed as soon as ShowDialog returns, so later data is no longer
            // passed to the closed form.
            ApplicationProgrammingDataReceivedEvent += AFormProgress.DataReceivedEvent;
            DialogResult ADialogResult = AFormProgress.ShowDialog(this);
            ApplicationProgrammingDataReceivedEvent -= AFormProgress.DataReceivedEvent;

            // A reconnect request is checked before the dialog result, so it stops communication
            // and ends the update whatever the result was.
            if (AFormProgress.F_ReconnectReq)
            {
              DoStop();
              break;
            }
            // A failed or cancelled programming run ends the loop without waiting or re-reading
            // settings.
            if (ADialogResult != DialogResult.OK)
            {
              break;
            }

            // If the link is still open, the code waits until two seconds after the programming
            // end time recorded by the progress form. It then clears the settings, repaints with
            // warnings off, and starts an asynchronous settings read so the new firmware version
            // is picked up.
            if (IsConnected)
            {
              // Communication is open, wait for the reader to restart
              DateTime AWaitingUntilTimeStamp = AFormProgress.ProgrammingEndTime;
              DoWaitWithProcessForm("Firmware Update",
                                    "Waiting for IS1001 reader to finish restarting ...",
                                    AWaitingUntilTimeStamp.AddSeconds(2));

              // Reset settings
              Settings_IS1001 = new SettingsManager_IS1001.tSettings();
              // Raised after the settings are replaced, so controls show the cleared values rather
              // than those from before the update.
              DeviceManager_IS1001_UpdateParamsEvent?.Invoke(false);
              DeviceManager_IS1001Reader_GetSettingsAsync();
            }
            else
            {
              // With the link closed, the reader's connection routine is run instead of the direct
              // settings read.
              DeviceManager_IS1001_DoUponConnection();
            }
            // Every programming attempt that got this far ends the loop; the file dialog is not
            // shown again.
            break;
          }
          else
          {
            // The dialog is shown again after this message so the user can pick another file.
            MessageBox.Show(DeviceManager_InvalidFirmwareMessage, "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
      }
      catch (Exception ex)
      {
        // Any exception anywhere in the flow ends it with one error box showing the exception
        // message.
        MessageBox.Show("Error updating firmware:\r\n" + ex.Message, "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Adds the accordion to the given panel, then walks every Panel on every tab page of the
    /// designer tab control. Each known panel is filled from its builder, and every Panel, known or
    /// not, becomes an accordion section titled with its tab's text. Any exception is swallowed,
    /// which stops the remaining panels from being built without a message.
    /// </summary>
    private void DeviceManager_IS1001MC_InitializeGUI(Panel APanel)
    {
      try
      {
        APanel.Controls.Add(DeviceControlAccordion_IS1001MC);
        
        foreach (var tabPage in tabControlDeviceControlIS1001MC.TabPages)
        {
          foreach (Control control in ((TabPage)tabPage).Controls)
          {
            if (control is Panel)
            {
              Panel controlPanel = control as Panel;
              // Layout is suspended while controls are added and resumed at the end of this block,
              // so the panel lays out once instead of after each added control.
              controlPanel.SuspendLayout();
              
              if (controlPanel.Name.Equals(panelDeviceControlIS1001MCMC.Name))
              {
                // Builder arrays are reversed before AddRange, so the control created last is
                // added first. Each builder also subscribes its own refresh lambda to the
                // update-params event.
                controlPanel.Controls.AddRange(DeviceManager_IS1001MC_Controller_InitializeSettings().Reverse().ToArray());
              }
              else if (controlPanel.Name.Equals(panelDeviceControlIS1001MCAllNodes.Name))
              {
                controlPanel.Controls.AddRange(DeviceManager_IS1001MC_AllNodes_InitializeSettings().Reverse().ToArray());
              }
              else if (controlPanel.Name.Equals(panelDeviceControlIS1001MCNodes.Name))
              {
                // This builder places its controls straight into the node child panels and returns
                // an empty array, so this AddRange adds nothing.
                controlPanel.Controls.AddRange(DeviceManager_IS1001MC_IndividualNode_InitializeSettings().Reverse().ToArray());
              }
              else if (controlPanel.Name.Equals(panelDeviceControlIS1001MCComm.Name))
              {
                controlPanel.Controls.AddRange(DeviceManager_IS1001MC_Communication_InitializeSettings().Reverse().ToArray());
              }
              else if (controlPanel.Name.Equals(panelDeviceControlIS1001MCMemory.Name))
              {
                controlPanel.Controls.AddRange(DeviceManager_IS1001MC_Memory_InitializeSettings().Reverse().ToArray());
              }
              else if (controlPanel.Name.Equals(panelDeviceControlIS1001MCReports.Name))
              {
                controlPanel.Controls.AddRange(DeviceManager_IS1001MC_Reports_InitializeSettings().Reverse().ToArray());
              }

              // Creates the section header checkbox for this panel inside the accordion.
              CheckBox ACheckBox = DeviceManager_AddDeviceAccordionPanel(DeviceControlAccordion_IS1001MC,
                                                                                       controlPanel,
                                                                                       ((TabPage)tabPage).Text);
              // Kept in a list so the connection and tab handlers can later collapse every section
              // by unchecking them.
              DeviceControlAccordionControls_IS1001MC.Add(ACheckBox);
              // The panel name in Tag lets the checked-changed handler tell which section was
              // toggled.
              ACheckBox.Tag = controlPanel.Name;
              ACheckBox.CheckedChanged += DeviceManager_AccordionCheckBoxCheckedChanged;
              controlPanel.ResumeLayout();
            }
          }
        }
      }
      catch
      {
      }
    }

 
    /// <summary>
    /// Requests settings when one of the six known sections is checked while the settings are not
    /// all valid. Unchecking never triggers a read, so collapsing sections from code sends nothing.
    /// Checkboxes without a string Tag, or with another tag, are ignored, and exceptions are
    /// swallowed.
    /// </summary>
    private void DeviceManager_IS1001MC_AccordionCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      try
      {
        // The type pattern only matches a non-null string Tag, so the following name comparisons
        // cannot meet null.
        if (sender is CheckBox && (sender as CheckBox)?.Tag is string ATag && ATag != null)
        {
          if (ATag.Equals(panelDeviceControlIS1001MCMC.Name) ||
              ATag.Equals(panelDeviceControlIS1001MCAllNodes.Name) ||
              ATag.Equals(panelDeviceControlIS1001MCNodes.Name) ||
              ATag.Equals(panelDeviceControlIS1001MCComm.Name) ||
              ATag.Equals(panelDeviceControlIS1001MCMemory.Name) ||
              ATag.Equals(panelDeviceControlIS1001MCReports.Name)
             )
          {
            CheckBox ACheckBox = sender as CheckBox;
            if (ACheckBox != null && ACheckBox.Checked && !Settings_IS1001MC.AllValid)
            {
              DeviceManager_IS1001MC_GetSettingsAsync();
            }
          }
        }
      }
      catch
      {
      }
    }

    private void DeviceManager_IS1001MC_SystemTimerTick()
    {
    }

    /// <summary>
    /// The settings object is replaced before the update event is raised, so controls show default
    /// values instead of the previous device's values until the asynchronous read arrives.
    /// </summary>
    private void DeviceManager_IS1001MC_DoUponConnection()
    {
      F_EnableVelnoriaLowLevelProtocol = true;
      Settings_IS1001MC = new SettingsManager_IS1001MC.tSettings();
      DeviceManager_IS1001MC_UpdateParamsEvent?.Invoke(false);
      DeviceManager_IS1001MC_GetSettingsAsync();
    }

    /// <summary>
    /// Disables the low-level protocol flag, collapses every section, then clears the settings and
    /// repaints with warnings off. No read is requested, since there is no link to read from.
    /// </summary>
    private void DeviceManager_IS1001MC_DoUponDisconnection()
    {
      F_EnableVelnoriaLowLevelProtocol = false;
      foreach (var ADeviceControlAccordionControl_IS1001MC in DeviceControlAccordionControls_IS1001MC)
      {
        // Null entries in the checkbox list are skipped.
        if (ADeviceControlAccordionControl_IS1001MC != null)
        {
          ADeviceControlAccordionControl_IS1001MC.Checked = false;
        }
      }
      Settings_IS1001MC = new SettingsManager_IS1001MC.tSettings();
      DeviceManager_IS1001MC_UpdateParamsEvent?.Invoke(false);
    }

    /// <summary>
    /// Entering the tab collapses all sections, so a section has to be reopened before its settings
    /// are fetched again.
    /// </summary>
    private void DeviceManager_IS1001MC_DoUponEnteringDMTab()
    {
      foreach (var ADeviceControlAccordionControl_IS1001MC in DeviceControlAccordionControls_IS1001MC)
      {
        if (ADeviceControlAccordionControl_IS1001MC != null)
        {
          ADeviceControlAccordionControl_IS1001MC.Checked = false;
        }
      }

    }

    /// <summary>
    /// Leaving the tab collapses all sections the same way as entering it.
    /// </summary>
    private void DeviceManager_IS1001MC_DoUponLeavingDMTab()
    {
      foreach (var ADeviceControlAccordionControl_IS1001MC in DeviceControlAccordionControls_IS1001MC)
      {
        if (ADeviceControlAccordionControl_IS1001MC != null)
        {
          ADeviceControlAccordionControl_IS1001MC.Checked = false;
        }
      }
    }

    /// <summary>
    /// The null-conditional call drops the text when nothing is subscribed.
    /// </summary>
    private void DeviceManager_IS1001MC_ProcessReceived(String AString)
    {
      DeviceManager_IS1001MC_DataReceivedEvent?.Invoke(AString);
    }

    /// <summary>
    /// Raw buffers are forwarded the same way, and dropped when nothing is subscribed.
    /// </summary>
    private void DeviceManager_IS1001MC_ProcessLowLevelReceived(byte[] ABuffer)
    {
      DeviceManager_IS1001MC_LowLevelDataReceivedEvent?.Invoke(ABuffer);
    }

    /// <summary>
    /// Unlike the connection routine, this does not raise the update-params event, so controls keep
    /// showing their old values until something else repaints them.
    /// </summary>
    private void DeviceManager_IS1001MC_RefreshSettings()
    {
      Settings_IS1001MC = new SettingsManager_IS1001MC.tSettings();
      DeviceManager_IS1001MC_GetSettingsAsync();
    }

    /// <summary>
    /// Builds the controller section as fifteen controls. Positions come from AIndex, which is
    /// post-incremented and so runs from 0 to 14 in creation order. Each parameter's callback turns
    /// the new value into a command with SettingsParam.Command and sends it through DoSendString.
    /// The refresh lambda subscribed at the end covers the eleven value controls; the four buttons
    /// hold no value and are not refreshed.
    /// </summary>
    private Control[] DeviceManager_IS1001MC_Controller_InitializeSettings()
    {
      var AIndex = 0;
      // The button runs the asynchronous set-date/time routine; it holds no setting value.
      var btSetControllerClockFromNetworkClock = new SettingsManager_Layouts.SingleButtonCommand(AIndex++,
                                                                                                  "Set Controller Date/Time From Computer Clock",
                                                                                                  () =>
                                                                                                  {
                                                                                                    DeviceManager_IS1001MC_SetDateTimeAsync();
                                                                                                  });

      // Built from the ControllerID setting; the refresh lambda casts it to
      // SettingsManager_HexParam before updating.
      var ControllerIDParam = new SettingsManager_Layouts.NumericParameter(AIndex++,
                                                                           Settings_IS1001MC.ControllerID,
                                                                           (SettingsParam, SetValue) =>
                                                                           {
                                                                             DoSendString(SettingsParam.Command(SetValue));
                                                                           });

      var ControllerBeeperParam = new SettingsManager_Layouts.ToggleSwitchParameter(AIndex++,
                                                                                    Settings_IS1001MC.ControllerBeeper,
                                                                                    (SettingsParam, SetValue) =>
                                                                                    {
                                                                                     DoSendString(SettingsParam.Command(SetValue));
                                                                                    });

      // Combo box callbacks convert SetValue to decimal before building the command, while the
      // toggle and numeric callbacks pass it as is.
      var TagDisplayFormatParam = new SettingsManager_Layouts.ComboBoxParameter(AIndex++,
                                                                                Settings_IS1001MC.TagDisplayFormat,
                                                                                (SettingsParam, SetValue) =>
                                                                                {
                                                                                  DoSendString(SettingsParam.Command((decimal)SetValue));
                                                                                });

      var OperationModeParam = new SettingsManager_Layouts.ComboBoxParameter(AIndex++,
                                                                             Settings_IS1001MC.OperationMode,
                                                                             (SettingsParam, SetValue) =>
                                                                             {
                                                                               DoSendString(SettingsParam.Command((decimal)SetValue));
                                                                             });

      var DetectionCounterParam = new SettingsManager_Layouts.ComboBoxParameter(AIndex++,
                                                                                Settings_IS1001MC.DetectionCounter,
                                                                                (SettingsParam, SetValue) =>
                                                                                {
                                                                                  DoSendString(SettingsParam.Command((decimal)SetValue));
                                                                                });


      var HDXDetectionParam = new SettingsManager_Layouts.ToggleSwitchParameter(AIndex++,
                                                                                Settings_IS1001MC.HDXDetection,
                                                                                (SettingsParam, SetValue) =>
                                                                                {
                                                                                  DoSendString(SettingsParam.Command(SetValue));
                                                                                });

      var FastagDetectionParam = new SettingsManager_Layouts.ToggleSwitchParameter(AIndex++,
                                                                                   Settings_IS1001MC.FastagDetection,
                                                                                   (SettingsParam, SetValue) =>
                                                                                   {
                                                                                     DoSendString(SettingsParam.Command(SetValue));
                                                                                   });

      var BioThermDetectionParam = new SettingsManager_Layouts.ToggleSwitchParameter(AIndex++,
                                                                                     Settings_IS1001MC.BioThermDetection,
                                                                                     (SettingsParam, SetValue) =>
                                                                                     {
                                                                                       DoSendString(SettingsParam.Command(SetValue));
                                                                                     });

      var TagSignalDetectionParam = new SettingsManager_Layouts.ToggleSwitchParameter(AIndex++,
                                                                                      Settings_IS1001MC.TagSignalDetection,
                                                                                      (SettingsParam, SetValue) =>
                                                                                      {
                                                                                        DoSendString(SettingsParam.Command(SetValue));
                                                                                      });

      var FDXBScanTimeParam = new SettingsManager_Layouts.NumericParameter(AIndex++,
                                                                           Settings_IS1001MC.FDXBScanTime,
                                                                           (SettingsParam, SetValue) =>
                                                                           {
                                                                             DoSendString(SettingsParam.Command(SetValue));
                                                                           });


      var VTTDelayParam = new SettingsManager_Layouts.NumericParameter(AIndex++,
                                                                       Settings_IS1001MC.VTTDelay,
                                                                       (SettingsParam, SetValue) =>
                                                                       {
                                                                         DoSendString(SettingsParam.Command(SetValue));
                                                                       });

      // Sends a fixed command string ending in a carriage return, the same terminator the other
      // literal commands use, without going through a settings parameter.
      var btNetworkReset = new SettingsManager_Layouts.SingleButtonParameter(AIndex++,
                                                                             "Reset Network:",
                                                                             "Reset",
                                                                             (AButtonText) =>
                                                                             {
                                                                               DoSendString("NRS\r");
                                                                             });


      // Passes null, so no suggested file is given to the update routine.
      var btFirmwareUpdate = new SettingsManager_Layouts.SingleButtonParameter(AIndex++,
                                                                              "Firmware Update:",
                                                                              "Update",
                                                                              (AButtonText) =>
                                                                              {
                                                                               DeviceManager_IS1001MC_StartReaderUpdate(null);
                                                                              });

      var btFactoryReset = new SettingsManager_Layouts.SingleButtonParameter(AIndex++,
                                                                             "Reset To Factory Default Parameters:",
                                                                             "Reset",
                                                                             (AButtonText) =>
                                                                             {
                                                                              DeviceManager_IS1001MC_ResetFactoryDefaults();
                                                                             });

      // Subscribed every time this builder runs; the connection, disconnection and firmware paths
      // raise it with false, so these updates show no warnings.
      DeviceManager_IS1001MC_UpdateParamsEvent += (F_ShowWarnings) =>
      {
        ControllerIDParam.UpdateValue((SettingsManager_HexParam)Settings_IS1001MC.ControllerID, F_ShowWarnings);
        ControllerBeeperParam.UpdateValue(Settings_IS1001MC.ControllerBeeper, F_ShowWarnings);
        TagDisplayFormatParam.UpdateValue(Settings_IS1001MC.TagDisplayFormat, F_ShowWarnings);
        OperationModeParam.UpdateValue(Settings_IS1001MC.OperationMode, F_ShowWarnings);
        DetectionCounterParam.UpdateValue(Settings_IS1001MC.DetectionCounter, F_ShowWarnings);
        HDXDetectionParam.UpdateValue(Settings_IS1001MC.HDXDetection, F_ShowWarnings);
        FastagDetectionParam.UpdateValue(Settings_IS1001MC.FastagDetection, F_ShowWarnings);
        BioThermDetectionParam.UpdateValue(Settings_IS1001MC.BioThermDetection, F_ShowWarnings);
        TagSignalDetectionParam.UpdateValue(Settings_IS1001MC.TagSignalDetection, F_ShowWarnings);
        FDXBScanTimeParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.FDXBScanTime, F_ShowWarnings);
        VTTDelayParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.VTTDelay, F_ShowWarnings);
      };

      // Returned in creation order; the caller reverses the array before adding it to the panel.
      return new Control[]
      {
        btSetControllerClockFromNetworkClock,
        ControllerIDParam,
        ControllerBeeperParam,
        TagDisplayFormatParam,
        OperationModeParam,
        DetectionCounterParam,
        HDXDetectionParam,
        FastagDetectionParam,
        BioThermDetectionParam,
        TagSignalDetectionParam,
        FDXBScanTimeParam,
        VTTDelayParam,
        btNetworkReset,
        btFirmwareUpdate,
        btFactoryReset
      };
    }

    /// <summary>
    /// Builds the all-nodes section: a tune button that sends a fixed command string, then three
    /// value controls. Positions again come from a post-incremented AIndex, so they run from 0 to
    /// 3, and the refresh lambda updates only the three value controls.
    /// </summary>
    private Control[] DeviceManager_IS1001MC_AllNodes_InitializeSettings()
    {
      var AIndex = 0;
      var btAntennaTune = new SettingsManager_Layouts.SingleButtonCommand(AIndex++,
                                                                          "Perform All Nodes Antenna Full Tune",
                                                                          () =>
                                                                          {
                                                                            DoSendString("NFTA\r");
                                                                          });

      var VTTParam = new SettingsManager_Layouts.ComboBoxParameter(AIndex++,
                                                                              Settings_IS1001MC.VTT,
                                                                              (SettingsParam, SetValue) =>
                                                                              {
                                                                                DoSendString(SettingsParam.Command((decimal)SetValue));
                                                                              });

      var UniqueModeParam = new SettingsManager_Layouts.ComboBoxParameter(AIndex++,
                                                                            Settings_IS1001MC.UniqueMode,
                                                                            (SettingsParam, SetValue) =>
                                                                            {
                                                                              DoSendString(SettingsParam.Command((decimal)SetValue));
                                                                            });

      var UniqueDelayParam = new SettingsManager_Layouts.NumericParameter(AIndex++,
                                                                          Settings_IS1001MC.UniqueDelay,
                                                                          (SettingsParam, SetValue) =>
                                                                          {
                                                                            DoSendString(SettingsParam.Command(SetValue));
                                                                          });
      // The two numeric values are cast to SettingsManager_IntParam for UpdateValue, while the
      // combo values are passed as stored.
      DeviceManager_IS1001MC_UpdateParamsEvent += (F_ShowWarnings) =>
      {
        VTTParam.UpdateValue(Settings_IS1001MC.VTT, F_ShowWarnings);
        UniqueModeParam.UpdateValue(Settings_IS1001MC.UniqueMode, F_ShowWarnings);
        UniqueDelayParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.UniqueDelay, F_ShowWarnings);
      };

      return new Control[]
      {
        btAntennaTune,
        VTTParam,
        UniqueModeParam,
        UniqueDelayParam
      };
    }

    /// <summary>
    /// Builds the per-node controls, each bound to NodeSettings at the current node index, plus a
    /// navigator listing twelve nodes. Some commands are prefixed with the node number, index plus
    /// one, written as a single hex digit. The controls are placed straight into the designer's
    /// child panels, and the method returns an empty array.
    /// </summary>
    private Control[] DeviceManager_IS1001MC_IndividualNode_InitializeSettings()
    {
      var AIndex = 0;
      // The starting values come from whichever node index is current when the builder runs; later
      // changes arrive only through the navigator or the update event.
      var SerialNumberParam = new SettingsManager_Layouts.StatusParameter(AIndex++,
                                                                          Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeSerialNumber);
      var NodeConnectedParam = new SettingsManager_Layouts.StatusParameter(AIndex++,
                                                                           Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeConnected);

      var btNodeAntennaTune = new SettingsManager_Layouts.SingleButtonCommand(AIndex++,
                                                                                "Perforn Antenna Full Tune",
                                                                                () =>
                                                                                {
                                                                                  // Index 0 sends "1FT\r" and index 11 sends "CFT\r";
                                                                                  // the navigator's twelve entries keep the number to
                                                                                  // one hex digit.
                                                                                  DoSendString((Settings_IS1001MC_CurrentNodeIndex + 1).ToString("X1") + "FT\r");
                                                                                });

      var ExciterLevelParam = new SettingsManager_Layouts.NumericParameter(AIndex++,
                                                                              Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeExciterLevel,
                                                                              (SettingsParam, SetValue) =>
                                                                              {
                         // Exciter level, target phase, deviation and VTT level carry the node
                         // prefix; for index 9 the command is "A" followed by the parameter's
                         // command text.
                         DoSendString((Settings_IS1001MC_CurrentNodeIndex + 1).ToString("X1") + SettingsParam.Command(SetValue));
                                                                              });
      var TargetPhaseParam = new SettingsManager_Layouts.NumericParameter(AIndex++,
                                                                            Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeTargetPhase,
                                                                            (SettingsParam, SetValue) =>
                                                                            {
                                                                              DoSendString((Settings_IS1001MC_CurrentNodeIndex + 1).ToString("X1") + SettingsParam.Command(SetValue));
                                                                            });
      var DeviationParam = new SettingsManager_Layouts.NumericParameter(AIndex++,
                                                                          Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeDeviation,
                                                                          (SettingsParam, SetValue) =>
                                                                          {
                         DoSendString((Settings_IS1001MC_CurrentNodeIndex + 1).ToString("X1") + SettingsParam.Command(SetValue));
                                                                          });
      var UniqueModeParam = new SettingsManager_Layouts.ComboBoxParameter(AIndex++,
                                                                            Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeUniqueMode,
                                                                            (SettingsParam, SetValue) =>
                                                                            {
                                                                              // Unique mode, unique delay and the beeper toggle
                                                                              // send the parameter's command text without the
                                                                              // node-number prefix.
                                                                              DoSendString(SettingsParam.Command((decimal)SetValue));
                                                                            });
      var UniqueDelayParam = new SettingsManager_Layouts.NumericParameter(AIndex++,
                                                                            Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeUniqueDelay,
                                                                            (SettingsParam, SetValue) =>
                                                                            {
                                                                              DoSendString(SettingsParam.Command(SetValue));
                                                                            });

      var VTTLevelParam = new SettingsManager_Layouts.NumericParameter(AIndex++,
                                                                          Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeVTTLevel,
                                                                          (SettingsParam, SetValue) =>
                                                                          {
                         DoSendString((Settings_IS1001MC_CurrentNodeIndex + 1).ToString("X1") + SettingsParam.Command(SetValue));
                                                                          });

      var NodeBeeperParam = new SettingsManager_Layouts.ToggleSwitchParameter(AIndex++,
                                                                                Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeBeeper,
                                                                                (SettingsParam, SetValue) =>
                                                                                {
                                                                                  DoSendString(SettingsParam.Command(SetValue));
                                                                                });

      // Entry labels run in hex from 01 to 0C, matching the command prefix: choosing index 10,
      // labelled "Node 0B", makes later node commands start with "B".
      var NodeSelector = new SettingsManager_Layouts.NavigatorPanel(AIndex++,
                                                                    components,
                                                                    new string[]
                                                                    {
                                                                      "Node 01", "Node 02", "Node 03", "Node 04",
                                                                      "Node 05", "Node 06", "Node 07", "Node 08",
                                                                      "Node 09", "Node 0A", "Node 0B", "Node 0C"
                                                                    },
                                                                    (ASelectedIndex) =>
                                                                    {
                                                                      // The index is stored first, so every read below and
                                                                      // every later command uses the newly selected node.
                                                                      Settings_IS1001MC_CurrentNodeIndex = ASelectedIndex;

                                                                      // Device Control 1001MC - Node Settings (panelSettingsNode) - Serial Number read-only
                                                                      SerialNumberParam.UpdateValue(Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeSerialNumber);

                                                                      // Device Control 1001MC - Node Settings (panelSettingsNode) - Connected read-only
                                                                      NodeConnectedParam.UpdateValue(Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeConnected);

                                                                      // Device Control 1001MC - Node Settings (panelSettingsNode) - Exciter Level
                                                                      ExciterLevelParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeExciterLevel, true);

                                                                      // Device Control 1001MC - Node Settings (panelSettingsNode) - Target Phase
                                                                      TargetPhaseParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeTargetPhase, true);

                                                                      // Device Control 1001MC - Node Settings (panelSettingsNode) - Deviation
                                                                      DeviationParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeDeviation, true);

                                                                      // Device Control 1001MC - Node Settings (panelSettingsNode) - Unique Mode
                                                                      UniqueModeParam.UpdateValue(Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeUniqueMode, true);

                                                                      // Device Control 1001MC - Node Settings (panelSettingsNode) - Unique Delay
                                                                      UniqueDelayParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeUniqueDelay, true);

                                                                      // Device Control 1001MC - Node Settings (panelSettingsNode) - VTT Threshold
                                                                      VTTLevelParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeVTTLevel, true);

                                                                      // Device Control 1001MC - Node Settings (panelSettingsNode) - Enable Seek Tone Beeper
                                                                      NodeBeeperParam.UpdateValue(Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeBeeper, true);
                                                                    });

      // Repaints only the node picked by the current index; other nodes' values are shown when the
      // navigator selects them.
      DeviceManager_IS1001MC_UpdateParamsEvent += (F_ShowWarnings) =>
      {
        // Device Control 1001MC - Node Settings (panelSettingsNode) - Serial Number read-only
        SerialNumberParam.UpdateValue(Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeSerialNumber);

        // Device Control 1001MC - Node Settings (panelSettingsNode) - Connected read-only
        NodeConnectedParam.UpdateValue(Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeConnected);

        // Device Control 1001MC - Node Settings (panelSettingsNode) - Exciter Level
        ExciterLevelParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeExciterLevel, F_ShowWarnings);

        // Device Control 1001MC - Node Settings (panelSettingsNode) - Target Phase
        TargetPhaseParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeTargetPhase, F_ShowWarnings);

        // Device Control 1001MC - Node Settings (panelSettingsNode) - Deviation
        DeviationParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeDeviation, F_ShowWarnings);

        // Device Control 1001MC - Node Settings (panelSettingsNode) - Unique Mode
        UniqueModeParam.UpdateValue(Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeUniqueMode, F_ShowWarnings);

        // Device Control 1001MC - Node Settings (panelSettingsNode) - Unique Delay
        UniqueDelayParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeUniqueDelay, F_ShowWarnings);

        // Device Control 1001MC - Node Settings (panelSettingsNode) - VTT Threshold
        VTTLevelParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeVTTLevel, F_ShowWarnings);

        // Device Control 1001MC - Node Settings (panelSettingsNode) - Enable Seek Tone Beeper
        NodeBeeperParam.UpdateValue(Settings_IS1001MC.NodeSettings[Settings_IS1001MC_CurrentNodeIndex].NodeBeeper, F_ShowWarnings);
      };

      // The navigator goes into its own child panel, and the parent gets a fixed height of 32.
      panelDeviceControlIS1001MCNodesNavigatorChild.Controls.Add(NodeSelector);
      panelDeviceControlIS1001MCNodesNavigatorParent.Height = 32;

      panelDeviceControlIS1001MCNodesConnectedChild.Controls.AddRange(new Control[]
      {
        NodeConnectedParam,
        SerialNumberParam
      });
      // The parent is sized to fit exactly the two status rows.
      panelDeviceControlIS1001MCNodesConnectedParent.Height = NodeConnectedParam.Height + SerialNumberParam.Height;

      // Added in reverse of creation order, matching the reversal done for the other sections, so
      // the beeper toggle comes first and the tune button last.
      panelDeviceControlIS1001MCNodesParamsChild.Controls.AddRange(new Control[]
      {
        NodeBeeperParam,
        VTTLevelParam,
        UniqueDelayParam,
        UniqueModeParam,
        DeviationParam,
        TargetPhaseParam,
        ExciterLevelParam,
        btNodeAntennaTune
      });
      // 32 pixels per row: the eight controls above give a height of 256.
      panelDeviceControlIS1001MCNodesParamsParent.Height = 32 * panelDeviceControlIS1001MCNodesParamsChild.Controls.Count;

      // The controls already sit in the child panels, so the caller's AddRange on the nodes panel
      // receives nothing.
      return new Control[0];
    }
  }
}
