/*
 * Builds the device-manager controls and workflows for two reader families inside the main form.
 * For the HPRPlus reader it builds the memory and report panels, reads settings and erases memory
 * behind a modal progress dialog, and offers to save a newer firmware file. For the IS1001 reader
 * it fills the accordion panels, reacts to connection and tab changes, and builds the reader
 * settings panel. Each Initialize method creates controls whose callbacks send text commands
 * through DoSendString. It also subscribes a lambda to an UpdateParams event that reloads those
 * controls from the shared Settings_HPRPlus or Settings_IS1001 object. The async operations
 * subscribe the handler they get back to a data-received event only while their dialog is shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;


namespace CylaVan {
	public partial class MainForm : Form {
		#region ... Device Manager ...
		#region ... HPRPlus ...
		/// <summary>
		/// ACounter++ gives each control a consecutive index from 0 in declaration order, so moving
		/// a declaration changes the indices. Initial values are read from Settings_HPRPlus as it
		/// is at build time, and the UpdateParams subscription below refreshes them later.
		/// </summary>
		private Control[] DeviceManager_HPRPlusMemory_InitializeSettings() {
			int ACounter = 0;

			SettingsManager_Layouts.SingleButtonParameter DownloadMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(
				ACounter++,
				"Download Entire Memory",
				"Start",
				(string AButtonText) => {
					// The download command is sent at once with no confirmation, unlike erase,
					// which goes through the confirmation dialog in
					// DeviceManager_HPRPlus_EraseEntireMemory.
					DoSendString("fda\r");
				}
			);

			SettingsManager_Layouts.SingleButtonParameter EraseMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(
				ACounter++,
				"Erase Entire Memory",
				"Start",
				(string AButtonText) => {
					DeviceManager_HPRPlus_EraseEntireMemory();
				}
			);

			SettingsManager_Layouts.ToggleSwitchParameter StoreTagsParam = new SettingsManager_Layouts.ToggleSwitchParameter(
				ACounter++,
				Settings_HPRPlus.StoreTags,
				(SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) => {
					// Value callbacks only forward the new value through the parameter's Command
					// to the reader and never write Settings_HPRPlus. In this file, that object is
					// replaced only when a settings read succeeds.
					DoSendString(SettingsParam.Command(SetValue));
				}
			);

			SettingsManager_Layouts.NumericParameter FileNumberParam = new SettingsManager_Layouts.NumericParameter(
				ACounter++,
				Settings_HPRPlus.FileNumber,
				(SettingsManager_BaseParam SettingsParam, decimal SetValue) => {
					DoSendString(SettingsParam.Command(SetValue));
				}
			);

			SettingsManager_Layouts.ComboBoxParameter SearchModeParam = new SettingsManager_Layouts.ComboBoxParameter(
				ACounter++,
				Settings_HPRPlus.SearchMode,
				(SettingsManager_ChoiceParam SettingsParam, int SetValue) => {
					DoSendString(SettingsParam.Command(SetValue));
				}
			);

			SettingsManager_Layouts.NumericParameter SearchFileNumberParam = new SettingsManager_Layouts.NumericParameter(
				ACounter++,
				Settings_HPRPlus.SearchFileNumber,
				(SettingsManager_BaseParam SettingsParam, decimal SetValue) => {
					DoSendString(SettingsParam.Command(SetValue));
				}
			);

			SettingsManager_Layouts.ComboBoxParameter SearchIndicatorParam = new SettingsManager_Layouts.ComboBoxParameter(
				ACounter++,
				Settings_HPRPlus.SearchIndicator,
				(SettingsManager_ChoiceParam SettingsParam, int SetValue) => {
					DoSendString(SettingsParam.Command(SetValue));
				}
			);

			SettingsManager_Layouts.ComboBoxParameter SendSearchToParam = new SettingsManager_Layouts.ComboBoxParameter(
				ACounter++,
				Settings_HPRPlus.SendSearchTo,
				(SettingsManager_ChoiceParam SettingsParam, int SetValue) => {
					DoSendString(SettingsParam.Command(SetValue));
				}
			) { ParamWidth = 200 };

			// The subscription uses +=, so every call of this method adds another handler that
			// captures these control instances. The two button parameters hold no reader value and
			// are not refreshed.
			DeviceManager_HPRPlus_UpdateParamsEvent += (bool F_ShowWarnings) => {
				StoreTagsParam.UpdateValue(Settings_HPRPlus.StoreTags, F_ShowWarnings);
				FileNumberParam.UpdateValue(Settings_HPRPlus.FileNumber, F_ShowWarnings);
				SearchModeParam.UpdateValue(Settings_HPRPlus.SearchMode, F_ShowWarnings);
				SearchFileNumberParam.UpdateValue(Settings_HPRPlus.SearchFileNumber, F_ShowWarnings);
				SearchIndicatorParam.UpdateValue(Settings_HPRPlus.SearchIndicator, F_ShowWarnings);
				SendSearchToParam.UpdateValue(Settings_HPRPlus.SendSearchTo, F_ShowWarnings);
			};

			// The array order matches the ACounter indices given above.
			return new Control[] {
				DownloadMemoryParam,
				EraseMemoryParam,
				StoreTagsParam,
				FileNumberParam,
				SearchModeParam,
				SearchFileNumberParam,
				SearchIndicatorParam,
				SendSearchToParam
			};
		}

		private Control[] DeviceManager_HPRPlusReports_InitializeSettings() {
			int ACounter = 0;

			// Each report button sends a fixed carriage-return-terminated command. The reply
			// arrives through the normal receive path, not through this control.
			SettingsManager_Layouts.SingleButtonParameter SettingsReportParam = new SettingsManager_Layouts.SingleButtonParameter(
				ACounter++,
				"Settings Report",
				"Send",
				(string AButtonText) => {
					DoSendString("sla\r");
				}
			);

			SettingsManager_Layouts.SingleButtonParameter FirmwareVersionParam = new SettingsManager_Layouts.SingleButtonParameter(
				ACounter++,
				"Firmware Version Report",
				"Send",
				(string AButtonText) => {
					DoSendString("rfv\r");
				}
			);

			SettingsManager_Layouts.SingleButtonParameter HardwareVersionParam = new SettingsManager_Layouts.SingleButtonParameter(
				ACounter++,
				"Hardware Version Report",
				"Send",
				(string AButtonText) => {
					DoSendString("rhv\r");
				}
			);

			SettingsManager_Layouts.SingleButtonParameter PowerInfoParam = new SettingsManager_Layouts.SingleButtonParameter(
				ACounter++,
				"Power Information Report",
				"Send",
				(string AButtonText) => {
					DoSendString("pow\r");
				}
			);

			SettingsManager_Layouts.NumericParameter StatusReportIntervalParam = new SettingsManager_Layouts.NumericParameter(
				ACounter++,
				Settings_HPRPlus.StatusReportInterval,
				(SettingsManager_BaseParam SettingsParam, decimal SetValue) => {
					DoSendString(SettingsParam.Command(SetValue));
				}
			);

			SettingsManager_Layouts.NumericParameter NoiseReportIntervalParam = new SettingsManager_Layouts.NumericParameter(
				ACounter++,
				Settings_HPRPlus.NoiseReportInterval,
				(SettingsManager_BaseParam SettingsParam, decimal SetValue) => {
					DoSendString(SettingsParam.Command(SetValue));
				}
			);

			// This is a second subscriber to the same event as the memory panel, so one Invoke
			// refreshes both panels.
			DeviceManager_HPRPlus_UpdateParamsEvent += (bool F_ShowWarnings) => {
				StatusReportIntervalParam.UpdateValue(Settings_HPRPlus.StatusReportInterval, F_ShowWarnings);
				NoiseReportIntervalParam.UpdateValue(Settings_HPRPlus.NoiseReportInterval, F_ShowWarnings);
			};

			return new Control[] {
				SettingsReportParam,
				FirmwareVersionParam,
				HardwareVersionParam,
				PowerInfoParam,
				StatusReportIntervalParam,
				NoiseReportIntervalParam
			};
		}

		private void DeviceManager_HPRPlus_GetSettingsAsync() {
			// The token is shared by the cancel button and the reading task. It is a new source
			// per call, so an earlier cancellation does not carry over.
			CancellationTokenSource cts = new CancellationTokenSource();

			AProcessForm = new FProcess("HPRPlus Settings") {
				Message = "Reading present HPR Plus reader settings...",
				OnCancel = () => {
					AProcessForm.SetMessage("Cancelling...");

					// This only signals the token. In this method the dialog is closed by the
					// completion callback, not here.
					cts.Cancel();

					return false;
				}
			};

			// The returned handler must receive incoming reader data for the read to make
			// progress, which is why it is subscribed before ShowDialog.
			DeviceManager_DataReceivedEventHandler ADataReceiverEventHandler = SettingsManager_HPRPlus.StartReadingSettingsAsync(
				cts.Token,
				(byte AByte) => {
					// Byte and string output use the thread-side senders. The callbacks that touch
					// the form marshal to the UI thread with Invoke.
					DoThreadSendByte(AByte);
				},
				(string AString) => {
					DoThreadSendString(AString);
				},
				(bool IsActive) => {
					Invoke(new MethodInvoker(() => {
						// The null-conditional call skips the update if AProcessForm has been
						// cleared.
						AProcessForm?.AnimationVisible(IsActive);
					}));
				},
				(bool IsSuccess, SettingsManager_HPRPlus.tSettings ASettings) => {
					// The dialog is closed first, so ShowDialog can return and the result message
					// boxes appear without the progress dialog behind them.
					Invoke(new MethodInvoker(() => {
						AProcessForm?.Close();
					}));

					Invoke(new MethodInvoker(() => {
						if(IsSuccess) {
							// The shared settings object is replaced only on success. The update
							// event then reloads every HPRPlus control with warnings enabled
							// (true).
							Settings_HPRPlus = ASettings;

							DeviceManager_HPRPlus_UpdateParamsEvent?.Invoke(true);

							// Partially valid settings are still applied and shown, but the user
							// is told which ones failed.
							if(!ASettings.AllValid) {
								MessageBox.Show(ASettings.ErrorMessage + "\r\n\r\nDisplayed settings may be inaccurate.", "HPR Plus Reader Settings", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							}

							// The firmware check returns true only after the user has saved a
							// newer firmware file. DoStop is then called.
							if(DeviceManager_HPRPlus_CheckNewerFirmware()) {
								DoStop();
							}
						} else {
							// On failure Settings_HPRPlus and the controls keep their previous
							// values.
							MessageBox.Show("Unable to communicate with HPR Plus reader or connected device is of an incorrect type.\r\n\r\nVerify selected reader type and connection settings.", "HPR Plus Reader Settings", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}
					}));
				}
			);

			DeviceManager_HPRPlus_DataReceivedEvent += ADataReceiverEventHandler;

			// ShowDialog blocks here until the dialog closes. The handler is then removed, so
			// later data no longer reaches this finished read.
			AProcessForm.ShowDialog();

			DeviceManager_HPRPlus_DataReceivedEvent -= ADataReceiverEventHandler;
		}

		private void DeviceManager_HPRPlus_EraseEntireMemory() {
			string ATitle = "HPR Plus Reader Memory Erase";

			// Button1 (Yes) is the default button. Answering No does nothing and creates no
			// dialog.
			if(MessageBox.Show("Erase entire reader memory?", ATitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
				CancellationTokenSource cts = new CancellationTokenSource();

				AProcessForm = new FProcess(ATitle) {
					Message = "Erasing memory...",
					OnCancel = () => {
						AProcessForm.SetMessage("Cancelling...");

						cts.Cancel();

						return false;
					}
				};

				// This uses the same dialog and subscription pattern as the settings read, but the
				// eraser only needs a string sender. It reports a message text that is shown as
				// is.
				DeviceManager_DataReceivedEventHandler ADataReceiverEventHandler = SettingsManager_HPRPlus.StartErasingEntireMemoryAsync(
					cts.Token,
					(string AString) => {
						DoThreadSendString(AString);
					},
					(bool IsActive) => {
						Invoke(new MethodInvoker(() => {
							AProcessForm?.AnimationVisible(IsActive);
						}));
					},
					(bool IsSuccess, string MessageStr) => {
						Invoke(new MethodInvoker(() => {
							AProcessForm?.Close();
						}));

						Invoke(new MethodInvoker(() => {
							// The icon is Information on success and Error on failure, with the
							// same title as the confirmation.
							MessageBox.Show(MessageStr, ATitle, MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
						}));
					}
				);

				DeviceManager_HPRPlus_DataReceivedEvent += ADataReceiverEventHandler;

				AProcessForm.ShowDialog();

				DeviceManager_HPRPlus_DataReceivedEvent -= ADataReceiverEventHandler;
			}
		}

		/// <summary>
		/// Each entry in DeviceManager_FirmwareAutoUpdates.Reader_HPRPlus becomes a tFirmwareUpdate
		/// carrying its version parts and local path. The description is an empty string and the
		/// date is DateTime.MinValue. The list is filled only when both Settings_HPRPlus and the
		/// update set are non-null. Any exception yields an empty list, so callers get a list and
		/// never null.
		/// </summary>
		private List<tFirmwareUpdate> DeviceManager_HPRPlus_GetCompatibleUpdates() {
			try {
				List<tFirmwareUpdate> Result = new List<tFirmwareUpdate>();

				if(Settings_HPRPlus != null && DeviceManager_FirmwareAutoUpdates != null) {
					foreach(Velnoria_FirmwareAutoUpdateFile AFirmwareAutoUpdateFile in DeviceManager_FirmwareAutoUpdates.Reader_HPRPlus) {
						Result.Add(new tFirmwareUpdate(AFirmwareAutoUpdateFile.FirmwareVersionMajor, AFirmwareAutoUpdateFile.FirmwareVersionMinor, AFirmwareAutoUpdateFile.FirmwareVersionBuild, "", DateTime.MinValue) {
							UpdateFilePath = AFirmwareAutoUpdateFile.LocalFilePath
						});
					}
				}

				return Result;
			} catch { }

			return new List<tFirmwareUpdate>();
		}

		/// <summary>
		/// This returns true only when a newer entry exists, its local file exists, the user
		/// answers Yes and picks a target, and the copy succeeds. FirmwareUpToDate is set false
		/// when a newer entry exists and true when entries exist but none are newer. It is left
		/// unchanged when there are no entries or no reader version.
		/// </summary>
		private bool DeviceManager_HPRPlus_CheckNewerFirmware() {
			try {
				if(Settings_HPRPlus != null && Settings_HPRPlus.ReaderInformation.FirmwareVersionAvailable) {
					List<tFirmwareUpdate> ReaderUpdates = DeviceManager_HPRPlus_GetCompatibleUpdates();

					if(ReaderUpdates.Count > 0) {
						// Entries are compared by JoinedVersion. For example, with a reader at 100
						// and entries 90, 105 and 110, NewerUpdates holds 105 and 110.
						List<tFirmwareUpdate> NewerUpdates = ReaderUpdates.Where(x => x.JoinedVersion > Settings_HPRPlus.ReaderInformation.JoinedVersion).ToList();

						if(NewerUpdates.Count > 0) {
							Settings_HPRPlus.ReaderInformation.FirmwareUpToDate = false;

							// Continuing the example, AMax is 110 and that entry is the one
							// offered.
							ulong AMax = NewerUpdates.Max(x => x.JoinedVersion);

							// This finds a match because AMax was taken from the same NewerUpdates
							// list.
							tFirmwareUpdate ANewestFirmwareAutoUpdateFile = NewerUpdates.FirstOrDefault(x => x.JoinedVersion == AMax);

							// File.Exists is checked first, so the prompt appears only when the
							// local copy is present. No and Cancel both fall through and return
							// false.
							if(File.Exists(ANewestFirmwareAutoUpdateFile.UpdateFilePath) && MessageBox.Show("Newer HPR Plus reader firmware version is available.\r\nIt is recommended to update the reader to ensure proper operation.\r\n\r\nDownload the new firmware now?", "Firmware Update", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information) == DialogResult.Yes) {
								SaveFileDialog ADialog = new SaveFileDialog {
									InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments),
									Filter = "Firmware Files (*.bin)|*.bin|All files (*.*)|*.*",
									FilterIndex = 1,
									RestoreDirectory = true,
									CheckFileExists = false,
									AddExtension = true,
									DefaultExt = "bin",
									OverwritePrompt = true,
									Title = "HPR Plus Firmware Download",
									FileName = Path.GetFileName(ANewestFirmwareAutoUpdateFile.UpdateFilePath)
								};

								if(ADialog.ShowDialog() == DialogResult.OK) {
									// Overwrite is true because the dialog has already asked for
									// overwrite confirmation. A copy exception goes to the catch,
									// which shows the error and returns false.
									File.Copy(ANewestFirmwareAutoUpdateFile.UpdateFilePath, ADialog.FileName, true);

									return true;
								}
							}
						} else {
							Settings_HPRPlus.ReaderInformation.FirmwareUpToDate = true;
						}
					}
				}
			} catch(Exception AException) {
				MessageBox.Show("Unable to download firmware file:\r\n" + AException.Message, "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return false;
		}
		#endregion

		#region ... IS1001 ...
		#region ... Methods ...
		/// <summary>
		/// The IS1001 accordion is added to APanel. Then every Panel lying directly on a tab page
		/// of tabControlDeviceControlIS1001 is matched by Name to one of five settings builders.
		/// Each panel is wrapped in an accordion section whose checkbox is remembered in
		/// DeviceControlAccordionControls_IS1001. A panel with an unmatched name still gets a
		/// section, but no settings. Any exception stops the loop silently.
		/// </summary>
		private void DeviceManager_IS1001_InitializeGUI(Panel APanel) {
			try {
				APanel.Controls.Add(DeviceControlAccordion_IS1001);

				foreach(TabPage ATabPage in tabControlDeviceControlIS1001.TabPages) {
					foreach(Control AControl in ATabPage.Controls) {
						if(AControl is Panel) {
							Panel APanel1 = AControl as Panel;

							// Layout is suspended while many controls are added and is resumed at
							// the end of each panel.
							APanel1.SuspendLayout();

							if(APanel1.Name.Equals(panelDeviceControlIS1001Reader.Name)) {
								// The built array is reversed before AddRange, so the last-built
								// control comes first in the Controls collection.
								APanel1.Controls.AddRange(DeviceManager_IS1001Reader_InitializeSettings().Reverse().ToArray());
							} else if(APanel1.Name.Equals(panelDeviceControlIS1001Antenna.Name)) {
								APanel1.Controls.AddRange(DeviceManager_IS1001Antenna_InitializeSettings().Reverse().ToArray());
							} else if(APanel1.Name.Equals(panelDeviceControlIS1001Comm.Name)) {
								APanel1.Controls.AddRange(DeviceManager_IS1001Comm_InitializeSettings().Reverse().ToArray());
							} else if(APanel1.Name.Equals(panelDeviceControlIS1001Memory.Name)) {
								APanel1.Controls.AddRange(DeviceManager_IS1001Memory_InitializeSettings().Reverse().ToArray());
							} else if(APanel1.Name.Equals(panelDeviceControlIS1001Reports.Name)) {
								APanel1.Controls.AddRange(DeviceManager_IS1001Reports_InitializeSettings().Reverse().ToArray());
							}

							CheckBox ACheckBox = DeviceManager_AddDeviceAccordionPanel(DeviceControlAccordion_IS1001, APanel1, ATabPage.Text);

							DeviceControlAccordionControls_IS1001.Add(ACheckBox);

							// Tag holds the panel name, which the IS1001 checked-changed handler
							// compares against the five panel names.
							ACheckBox.Tag = APanel1.Name;
							ACheckBox.CheckedChanged += DeviceManager_AccordionCheckBoxCheckedChanged;

							APanel1.ResumeLayout();
						}
					}
				}
			} catch { }
		}

		/// <summary>
		/// A settings read starts only when a section is checked open for one of the five IS1001
		/// panels and Settings_IS1001.AllValid is false. Unchecking, or opening while the settings
		/// are valid, does nothing. Exceptions are swallowed.
		/// </summary>
		private void DeviceManager_IS1001_AccordionCheckBoxCheckedChanged(object sender, EventArgs e) {
			try {
				if(sender is CheckBox) {
					CheckBox ACheckBox = sender as CheckBox;

					if(ACheckBox != null && ACheckBox.Tag is string) {
						string TagName = ACheckBox.Tag as string;

						if(TagName != null) {
							if(TagName.Equals(panelDeviceControlIS1001Reader.Name) ||
							   TagName.Equals(panelDeviceControlIS1001Antenna.Name) ||
							   TagName.Equals(panelDeviceControlIS1001Comm.Name) ||
							   TagName.Equals(panelDeviceControlIS1001Memory.Name) ||
							   TagName.Equals(panelDeviceControlIS1001Reports.Name)) {

								if(ACheckBox.Checked && !Settings_IS1001.AllValid) {
									DeviceManager_IS1001Reader_GetSettingsAsync();
								}
							}
						}
					}
				}
			} catch { }
		}

		/// <summary>
		/// No periodic work is done for this reader on timer ticks.
		/// </summary>
		private void DeviceManager_IS1001_SystemTimerTick() {
		}

		/// <summary>
		/// Settings are reset and the controls reloaded with warnings off before the read starts,
		/// so the panels are cleared first.
		/// </summary>
		private void DeviceManager_IS1001_DoUponConnection() {
			F_EnableVelnoriaLowLevelProtocol = true;

			Settings_IS1001 = new SettingsManager_IS1001.tSettings();

			DeviceManager_IS1001_UpdateParamsEvent?.Invoke(false);

			DeviceManager_IS1001Reader_GetSettingsAsync();
		}

		private void DeviceManager_IS1001_DoUponDisconnection() {
			F_EnableVelnoriaLowLevelProtocol = false;

			// Every accordion section is collapsed. Because the checked-changed handler acts only
			// on checking, this does not start a read.
			foreach(CheckBox ACheckBox in DeviceControlAccordionControls_IS1001) {
				if(ACheckBox != null) {
					ACheckBox.Checked = false;
				}
			}

			Settings_IS1001 = new SettingsManager_IS1001.tSettings();

			// The controls are reloaded from a fresh settings object with warnings off, leaving
			// nothing from the disconnected reader.
			DeviceManager_IS1001_UpdateParamsEvent?.Invoke(false);
		}

		private void DeviceManager_IS1001_DoUponEnteringDMTab() {
			// Sections start collapsed on entry, so a settings read waits until the user opens a
			// panel with invalid settings.
			foreach(CheckBox ACheckBox in DeviceControlAccordionControls_IS1001) {
				if(ACheckBox != null) {
					ACheckBox.Checked = false;
				}
			}
		}

		private void DeviceManager_IS1001_DoUponLeavingDMTab() {
			foreach(CheckBox ACheckBox in DeviceControlAccordionControls_IS1001) {
				if(ACheckBox != null) {
					ACheckBox.Checked = false;
				}
			}
		}

		private void DeviceManager_IS1001_ProcessReceived(string AString) {
			// A line containing the tuning-result text triggers the after-full-tune handling
			// first. Subscribers then get the same line afterwards.
			if(AString.Contains(" Antenna Tuned: TPh = ")) {
				DeviceManager_IS1001Reader_DoAfterFullTune();
			}

			DeviceManager_IS1001_DataReceivedEvent?.Invoke(AString);
		}

		private void DeviceManager_IS1001_ProcessLowLevelReceived(byte[] ABuffer) {
			DeviceManager_IS1001_LowLevelDataReceivedEvent?.Invoke(ABuffer);
		}

		private void DeviceManager_IS1001_RefreshSettings() {
			// The current settings are discarded before the reread, so the values of the previous
			// read are not kept.
			Settings_IS1001 = new SettingsManager_IS1001.tSettings();

			DeviceManager_IS1001Reader_GetSettingsAsync();
		}

		/// <summary>
		/// Builds the twelve reader-panel controls in display order, with indices from ACounter.
		/// Initial values come from Settings_IS1001 at build time.
		/// </summary>
		private Control[] DeviceManager_IS1001Reader_InitializeSettings() {
			int ACounter = 0;

			SettingsManager_Layouts.SingleButtonCommand DateTimeSetCommand = new SettingsManager_Layouts.SingleButtonCommand(
				ACounter++,
				"Set IS1001 Reader Date/Time From Computer Clock",
				() => {
					DeviceManager_IS1001Reader_SetDateTimeAsync();
				}
			);

			SettingsManager_Layouts.ComboBoxParameter OperationModeParam = new SettingsManager_Layouts.ComboBoxParameter(
				ACounter++,
				Settings_IS1001.OperationMode,
				(SettingsManager_ChoiceParam SettingsParam, int SetValue) => {
					DoSendString(SettingsParam.Command(SetValue));
				}
			);

			SettingsManager_Layouts.NumericParameter ReaderIDParam = new SettingsManager_Layouts.NumericParameter(
				ACounter++,
				Settings_IS1001.ReaderID,
				(SettingsManager_BaseParam SettingsParam, decimal SetValue) => {
					DoSendString(SettingsParam.Command(SetValue));
				}
			);

			SettingsManager_Layouts.ToggleSwitchParameter ReaderBeeperParam = new SettingsManager_Layouts.ToggleSwitchParameter(
				ACounter++,
				Settings_IS1001.ReaderBeeper,
				(SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) => {
					DoSendString(SettingsParam.Command(SetValue));
				}
			);

			SettingsManager_Layouts.ComboBoxParameter TagDisplayFormatParam = new SettingsManager_Layouts.ComboBoxParameter(
				ACounter++,
				Settings_IS1001.TagDisplayFormat,
				(SettingsManager_ChoiceParam SettingsParam, int SetValue) => {
					DoSendString(SettingsParam.Command(SetValue));
				}
			);

			SettingsManager_Layouts.ComboBoxParameter SyncModeParam = new SettingsManager_Layouts.ComboBoxParameter(
				ACounter++,
				Settings_IS1001.SyncMode,
				(SettingsManager_ChoiceParam SettingsParam, int SetValue) => {
					DoSendString(SettingsParam.Command(SetValue));
				}
			);

			// Both voltages are edited together because they are sent as one command. For that
			// reason the callback sends its own string instead of calling Command.
			SettingsManager_Layouts.DoubleNumericParameter AutoStandbyVoltagesParam = new SettingsManager_Layouts.DoubleNumericParameter(
				ACounter++,
				"Auto Standby Voltages:",
				Settings_IS1001.AutoStandbyVoltageLow,
				Settings_IS1001.AutoStandbyVoltageHigh,
				(SettingsManager_BaseParam SettingsParam1, decimal SetValue1, SettingsManager_BaseParam SettingsParam2, decimal SetValue2) => {
					// The low value must be 16–24 and the high value 17–25, the low must be below
					// the high, and the high may be at most 5 above the low. For example, 18 and
					// 22 passes and is sent. 16 and 22 fails with "too low" for activation (16 + 5
					// = 21 < 22). 20 and 20 fails with "too low" for deactivation.
					if((SetValue1 >= 16) && (SetValue1 <= 24) && (SetValue2 >= 17) && (SetValue2 <= 25)) {
						if(SetValue1 < SetValue2) {
							if(SetValue1 + 5 >= SetValue2) {
								DoSendString("RSV" + SetValue1.ToString() + "," + SetValue2.ToString() + "\r");
							} else {
								MessageBox.Show("Auto Standby Activation Setting Is Too Low", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							}
						} else {
							MessageBox.Show("Auto Standby Deactivation Setting Is Too Low", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}
					} else {
						MessageBox.Show("Incorrect Parameter, Use 16 - 24, 17 - 25", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
			) { ParamWidth = 80 };

			SettingsManager_Layouts.DateTimeParameter StandbyStartTimeParam = new SettingsManager_Layouts.DateTimeParameter(
				ACounter++,
				"HH:00:00",
				Settings_IS1001.StandbyStartTime,
				(SettingsManager_BaseParam SettingsParam, DateTime SetValue) => {
					// The picked time is stored as hours since DateTimePicker.MinimumDateTime
					// before sending, because the RPS command carries both start and duration. The
					// other value comes from Settings_IS1001. For example, start 7 and duration 3
					// send RPS07,03.
					Settings_IS1001.StandbyStartTime.ParamValue = (decimal)((SetValue - DateTimePicker.MinimumDateTime).TotalHours);

					// The (int) cast truncates fractional hours, and D2 pads each value to two
					// digits.
					DoSendString("RPS" + ((int)Settings_IS1001.StandbyStartTime.ParamValue).ToString("D2") + "," + ((int)Settings_IS1001.StandbyDuration.ParamValue).ToString("D2") + "\r");

				}
			) { ParamWidth = 100 };

			SettingsManager_Layouts.DateTimeParameter StandbyDurationParam = new SettingsManager_Layouts.DateTimeParameter(
				ACounter++,
				"HH:00:00",
				Settings_IS1001.StandbyDuration,
				(SettingsManager_BaseParam SettingsParam, DateTime SetValue) => {
					// This mirrors the start-time callback: it stores the duration, then resends
					// both values.
					Settings_IS1001.StandbyDuration.ParamValue = (decimal)((SetValue - DateTimePicker.MinimumDateTime).TotalHours);

					DoSendString("RPS" + ((int)Settings_IS1001.StandbyStartTime.ParamValue).ToString("D2") + "," + ((int)Settings_IS1001.StandbyDuration.ParamValue).ToString("D2") + "\r");

				}
			) { ParamWidth = 100 };

			SettingsManager_Layouts.NumericParameter IdlingTimeParam = new SettingsManager_Layouts.NumericParameter(
				ACounter++,
				Settings_IS1001.IdlingTime,
				(SettingsManager_BaseParam SettingsParam, decimal SetValue) => {
					DoSendString(SettingsParam.Command(SetValue));
				}
			);

			SettingsManager_Layouts.SingleButtonParameter UpdateFirmwareParam = new SettingsManager_Layouts.SingleButtonParameter(
				ACounter++,
				"Firmware Update:",
				"Update",
				(string AButtonText) => {
					// The reader update is started with a null argument.
					DeviceManager_IS1001_StartReaderUpdate(null);
				}
			);


			SettingsManager_Layouts.SingleButtonParameter RestoreFactoryDefaultsParam = new SettingsManager_Layouts.SingleButtonParameter(
				ACounter++,
				"Reset To Factory Default Parameters:",
				"Reset",
				(string AButtonText) => {
					DeviceManager_IS1001Reader_ResetFactoryDefaults();
				}
			);

			DeviceManager_IS1001_UpdateParamsEvent += (bool F_ShowWarnings) => {
				OperationModeParam.UpdateValue(Settings_IS1001.OperationMode, F_ShowWarnings);
				ReaderIDParam.UpdateValue(Settings_IS1001.ReaderID, F_ShowWarnings);
				ReaderBeeperParam.UpdateValue(Settings_IS1001.ReaderBeeper, F_ShowWarnings);
				TagDisplayFormatParam.UpdateValue(Settings_IS1001.TagDisplayFormat, F_ShowWarnings);
				SyncModeParam.UpdateValue(Settings_IS1001.SyncMode, F_ShowWarnings);

				// For models whose name contains 12V, both voltage ranges are narrowed to the
				// single values 10 and 11 before the values are loaded. The control is also
				// disabled below for those models.
				if(Settings_IS1001.ReaderModel.ParamValid && Settings_IS1001.ReaderModel.ParamValue.Contains("12V")) {
					AutoStandbyVoltagesParam.OverrideMinMax1(10, 10);
					AutoStandbyVoltagesParam.OverrideMinMax2(11, 11);

				}
				AutoStandbyVoltagesParam.UpdateValues(Settings_IS1001.AutoStandbyVoltageLow, Settings_IS1001.AutoStandbyVoltageHigh, F_ShowWarnings);
				// The control is also disabled while ReaderModel is not valid, for example right
				// after a settings reset.
				AutoStandbyVoltagesParam.Enabled = Settings_IS1001.ReaderModel.ParamValid && !Settings_IS1001.ReaderModel.ParamValue.Contains("12V");

				// The conversion turns stored hours back into a picker time by adding them to
				// DateTimePicker.MinimumDateTime. It is the inverse of the conversion in the
				// start-time and duration callbacks.
				StandbyStartTimeParam.UpdateValue(Settings_IS1001.StandbyStartTime, F_ShowWarnings, (decimal x) => DateTimePicker.MinimumDateTime.AddHours((double)x));
				StandbyDurationParam.UpdateValue(Settings_IS1001.StandbyDuration, F_ShowWarnings, (decimal x) => DateTimePicker.MinimumDateTime.AddHours((double)x));

				IdlingTimeParam.UpdateValue(Settings_IS1001.IdlingTime, F_ShowWarnings);
			};

			// The order matches the ACounter indices, and DeviceManager_IS1001_InitializeGUI
			// reverses the array before adding it.
			return new Control[] {
				DateTimeSetCommand,
				OperationModeParam,
				ReaderIDParam,
				ReaderBeeperParam,
				TagDisplayFormatParam,
				SyncModeParam,
				AutoStandbyVoltagesParam,
				StandbyStartTimeParam,
				StandbyDurationParam,
				IdlingTimeParam,
				UpdateFirmwareParam,
				RestoreFactoryDefaultsParam
			};
		}
		#endregion
		#endregion
		#endregion
	}
}
