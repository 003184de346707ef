/*
 * Builds the RS601 reader's settings and memory panels, reads the reader's current settings into
 * them, and loads, migrates and saves the app settings and the tag database. Each settings control
 * gets a callback that stores the user's choice in Settings_RS601 and sends a command string
 * through DoSendString. Each panel also subscribes to DeviceManager_RS601_UpdateParamsEvent, which
 * refreshes its controls whenever Settings_RS601 is replaced, as
 * DeviceManager_RS601Reader_GetSettingsAsync does after a read. App settings are XML-serialized
 * under local app data. The tag dataset is read from and written to an XML file under roaming app
 * data, with F_DatabaseLoadFailed carried from load to save, and each save is also zipped into a
 * dated history folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;

namespace CylaVan
{
    public partial class MainForm : Form
    {
        //===============================================================
        private Control[] DeviceManager_RS601Comm_InitializeSettings()
        {
            // Running index handed to each control. The post-increment passes the current value
            // and then advances, so the fifteen controls below get 0 through 14 in the order they
            // are declared, which is also the order of the returned array.
            int d = 0;

            // BitRate is the only setting here sent with the S command. Every other setting in
            // this panel sends the B command instead.
            SettingsManager_Layouts.ComboBoxParameter BitRateParam = new SettingsManager_Layouts.ComboBoxParameter
            (
                d++,
                Settings_RS601.BitRate,
                delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue)
                {
                    // The new choice is stored before the command is built, so the value formatted
                    // on the next line already includes it.
                    Settings_RS601.BitRate.ParamValue = SetValue;
                    // X2 gives at least two uppercase hex digits, so a value of 26 is sent as
                    // "S1A" followed by a carriage return.
                    DoSendString("S" + Settings_RS601.GetSParamValue().ToString("X2") + "\r");
                }
            );

            // From here to TagTypeIdentifier, every callback ends with the same B command. It is
            // built from GetBParamValue after the one changed field has been stored, so each
            // change resends the full B value rather than a command specific to that setting.
            SettingsManager_Layouts.ComboBoxParameter TransmitFormatParam = new SettingsManager_Layouts.ComboBoxParameter
            (
                d++,
                Settings_RS601.TransmitFormat,
                delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue)
                {
                    Settings_RS601.TransmitFormat.ParamValue = SetValue;
                    // X6 pads to six uppercase hex digits, so 0x1234 is sent as "B001234" followed
                    // by a carriage return.
                    DoSendString("B" + Settings_RS601.GetBParamValue().ToString("X6") + "\r");
                }
            );

            // Toggle controls pass a bool to their callback, where the combo box controls pass an
            // int choice index. Apart from that, the store-then-send order is the same.
            SettingsManager_Layouts.ToggleSwitchParameter SendDuplicatesParam = new SettingsManager_Layouts.ToggleSwitchParameter
            (
                d++,
                Settings_RS601.SendDuplicates,
                delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
                {
                    // The field is assigned before GetBParamValue is called, for the same reason
                    // as in the combo box callbacks above.
                    Settings_RS601.SendDuplicates.ParamValue = SetValue;
                    DoSendString("B" + Settings_RS601.GetBParamValue().ToString("X6") + "\r");
                }
            );

            SettingsManager_Layouts.ToggleSwitchParameter SendTimestampParam = new SettingsManager_Layouts.ToggleSwitchParameter
            (
                d++,
                Settings_RS601.SendTimestamp,
                delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
                {
                    Settings_RS601.SendTimestamp.ParamValue = SetValue;
                    DoSendString("B" + Settings_RS601.GetBParamValue().ToString("X6") + "\r");
                }
            );

            SettingsManager_Layouts.ToggleSwitchParameter DataBlockFlagParam = new SettingsManager_Layouts.ToggleSwitchParameter
            (
                d++,
                Settings_RS601.DataBlockFlag,
                delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
                {
                    Settings_RS601.DataBlockFlag.ParamValue = SetValue;
                    DoSendString("B" + Settings_RS601.GetBParamValue().ToString("X6") + "\r");
                }
            );

            SettingsManager_Layouts.ToggleSwitchParameter ExtendedCodeParam = new SettingsManager_Layouts.ToggleSwitchParameter
            (
                d++,
                Settings_RS601.ExtendedCode,
                delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
                {
                    Settings_RS601.ExtendedCode.ParamValue = SetValue;
                    DoSendString("B" + Settings_RS601.GetBParamValue().ToString("X6") + "\r");
                }
            );

            // A combo box placed among the toggles. Its int choice index is stored directly as
            // ParamValue, and the same B command follows.
            SettingsManager_Layouts.ComboBoxParameter SendCountryCodeParam = new SettingsManager_Layouts.ComboBoxParameter
            (
                d++,
                Settings_RS601.SendCountryCode,
                delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue)
                {
                    Settings_RS601.SendCountryCode.ParamValue = SetValue;
                    DoSendString("B" + Settings_RS601.GetBParamValue().ToString("X6") + "\r");
                }
            );

            SettingsManager_Layouts.ToggleSwitchParameter SendLeadingZerosParam = new SettingsManager_Layouts.ToggleSwitchParameter
            (
                d++,
                Settings_RS601.SendLeadingZeros,
                delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
                {
                    Settings_RS601.SendLeadingZeros.ParamValue = SetValue;
                    DoSendString("B" + Settings_RS601.GetBParamValue().ToString("X6") + "\r");
                }
            );

            SettingsManager_Layouts.ToggleSwitchParameter RawFormatParam = new SettingsManager_Layouts.ToggleSwitchParameter
            (
                d++,
                Settings_RS601.RawFormat,
                delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
                {
                    Settings_RS601.RawFormat.ParamValue = SetValue;
                    DoSendString("B" + Settings_RS601.GetBParamValue().ToString("X6") + "\r");
                }
            );

            SettingsManager_Layouts.ToggleSwitchParameter SendCommandPromptParam = new SettingsManager_Layouts.ToggleSwitchParameter
            (
                d++,
                Settings_RS601.SendCommandPrompt,
                delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
                {
                    Settings_RS601.SendCommandPrompt.ParamValue = SetValue;
                    DoSendString("B" + Settings_RS601.GetBParamValue().ToString("X6") + "\r");
                }
            );

            SettingsManager_Layouts.ToggleSwitchParameter RetaggingCounterParam = new SettingsManager_Layouts.ToggleSwitchParameter
            (
                d++,
                Settings_RS601.RetaggingCounter,
                delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
                {
                    Settings_RS601.RetaggingCounter.ParamValue = SetValue;
                    DoSendString("B" + Settings_RS601.GetBParamValue().ToString("X6") + "\r");
                }
            );

            SettingsManager_Layouts.ToggleSwitchParameter UserCodeParam = new SettingsManager_Layouts.ToggleSwitchParameter
            (
                d++,
                Settings_RS601.UserCode,
                delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
                {
                    Settings_RS601.UserCode.ParamValue = SetValue;
                    DoSendString("B" + Settings_RS601.GetBParamValue().ToString("X6") + "\r");
                }
            );

            // The last three settings are combo boxes, and each resends the B command in the same
            // way as the toggles.
            SettingsManager_Layouts.ComboBoxParameter InitialCharacterParam = new SettingsManager_Layouts.ComboBoxParameter
            (
                d++,
                Settings_RS601.InitialCharacter,
                delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue)
                {
                    Settings_RS601.InitialCharacter.ParamValue = SetValue;
                    DoSendString("B" + Settings_RS601.GetBParamValue().ToString("X6") + "\r");
                }
            );

            SettingsManager_Layouts.ComboBoxParameter RecordDelimiterParam = new SettingsManager_Layouts.ComboBoxParameter
            (
                d++,
                Settings_RS601.RecordDelimiter,
                delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue)
                {
                    Settings_RS601.RecordDelimiter.ParamValue = SetValue;
                    DoSendString("B" + Settings_RS601.GetBParamValue().ToString("X6") + "\r");
                }
            );

            SettingsManager_Layouts.ComboBoxParameter TagTypeIdentifierParam = new SettingsManager_Layouts.ComboBoxParameter
            (
                d++,
                Settings_RS601.TagTypeIdentifier,
                delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue)
                {
                    Settings_RS601.TagTypeIdentifier.ParamValue = SetValue;
                    DoSendString("B" + Settings_RS601.GetBParamValue().ToString("X6") + "\r");
                }
            );

            //===============================================================
            //===============================================================
            DeviceManager_RS601_UpdateParamsEvent += new DeviceManager_UpdateParamsEventHandler
            (
                delegate (bool F_ShowWarnings)
                {
                    // Runs whenever the update event is raised. Each control is refreshed from the
                    // matching field of Settings_RS601, which the anonymous method reads at call
                    // time through the form, so a replaced settings object is picked up.
                    // F_ShowWarnings is passed unchanged to every control.
                    BitRateParam.UpdateValue(Settings_RS601.BitRate, F_ShowWarnings);
                    TransmitFormatParam.UpdateValue(Settings_RS601.TransmitFormat, F_ShowWarnings);
                    SendDuplicatesParam.UpdateValue(Settings_RS601.SendDuplicates, F_ShowWarnings);
                    SendTimestampParam.UpdateValue(Settings_RS601.SendTimestamp, F_ShowWarnings);
                    DataBlockFlagParam.UpdateValue(Settings_RS601.DataBlockFlag, F_ShowWarnings);
                    ExtendedCodeParam.UpdateValue(Settings_RS601.ExtendedCode, F_ShowWarnings);
                    SendCountryCodeParam.UpdateValue(Settings_RS601.SendCountryCode, F_ShowWarnings);
                    SendLeadingZerosParam.UpdateValue(Settings_RS601.SendLeadingZeros, F_ShowWarnings);
                    RawFormatParam.UpdateValue(Settings_RS601.RawFormat, F_ShowWarnings);
                    SendCommandPromptParam.UpdateValue(Settings_RS601.SendCommandPrompt, F_ShowWarnings);
                    RetaggingCounterParam.UpdateValue(Settings_RS601.RetaggingCounter, F_ShowWarnings);
                    UserCodeParam.UpdateValue(Settings_RS601.UserCode, F_ShowWarnings);
                    InitialCharacterParam.UpdateValue(Settings_RS601.InitialCharacter, F_ShowWarnings);
                    RecordDelimiterParam.UpdateValue(Settings_RS601.RecordDelimiter, F_ShowWarnings);
                    TagTypeIdentifierParam.UpdateValue(Settings_RS601.TagTypeIdentifier, F_ShowWarnings);
                }
            );
            

            // The array lists the same fifteen controls in the same order as the indices assigned
            // above. The caller receives the controls in this order.
            return new Control[]
            {
                BitRateParam,
                TransmitFormatParam,
                SendDuplicatesParam,
                SendTimestampParam,
                DataBlockFlagParam,
                ExtendedCodeParam,
                SendCountryCodeParam,
                SendLeadingZerosParam,
                RawFormatParam,
                SendCommandPromptParam,
                RetaggingCounterParam,
                UserCodeParam,
                InitialCharacterParam,
                RecordDelimiterParam,
                TagTypeIdentifierParam
            };
        }

        //===============================================================
        private Control[] DeviceManager_RS601Memory_InitializeSettings()
        {
            // Memory panel with four buttons, indexed 0 to 3. Each button sends a fixed command
            // and does not touch Settings_RS601.
            int d = 0;

            SettingsManager_Layouts.SingleButtonParameter DownloadMemoryParam = new SettingsManager_Layouts.SingleButtonParameter
            (
                d++,
                "Download Entire Memory",
                "Start",
                delegate (string Str)
                {
                    // Sends "G" with no trailing carriage return. None of the four button
                    // callbacks uses its string argument.
                    DoSendString("G");
                }
            );

            SettingsManager_Layouts.SingleButtonParameter EraseMemoryParam = new SettingsManager_Layouts.SingleButtonParameter
            (
                d++,
                "Erase Entire Memory",
                "Start",
                delegate (string Str)
                {
                    // Of the four memory commands, only this one ends with a carriage return.
                    DoSendString("C\r");
                }
            );

            SettingsManager_Layouts.SingleButtonParameter FillLevelParam = new SettingsManager_Layouts.SingleButtonParameter
            (
                d++,
                "Check Memory Fill Level",
                "Start",
                delegate (string Str)
                {
                    // Lowercase "l", sent with no terminator.
                    DoSendString("l");
                }
            );

            SettingsManager_Layouts.SingleButtonParameter FreeLevelParam = new SettingsManager_Layouts.SingleButtonParameter
            (
                d++,
                "Check Memory Free Level",
                "Start",
                delegate (string Str)
                {
                    // Lowercase "f", also sent with no terminator.
                    DoSendString("f");
                }
            );


            //===============================================================
            DeviceManager_RS601_UpdateParamsEvent += new DeviceManager_UpdateParamsEventHandler
            (
                delegate (bool F_ShowWarnings)
                {

                }
            );

            // This panel's handler on the update event has an empty body, so raising that event
            // changes nothing here. It still adds one more subscriber each time this method runs.
            return new Control[]
            {
                DownloadMemoryParam,
                EraseMemoryParam,
                FillLevelParam,
                FreeLevelParam
            };
        }

        //===============================================================
        //===============================================================
        private void DeviceManager_RS601Reader_GetSettingsAsync()
        {
            // A new token source is made for each read. Only the dialog's cancel callback signals
            // it, and StartReadingSettingsAsync receives its token.
            CancellationTokenSource cts = new CancellationTokenSource();

            // AProcessForm is a form field, so the callbacks below reach the dialog through it and
            // guard with ?. against it being null. Cancelling updates the message, signals the
            // token and returns false to FProcess.
            AProcessForm = new FProcess("Reader Settings")
            {
                Message = "Reading present settings...",
                OnCancel = new FProcess.OnCancelDelegate((delegate () { AProcessForm.SetMessage("Cancelling..."); cts.Cancel(); return false; }))
            };

            
            // StartReadingSettingsAsync takes the token plus four callbacks: send a byte, send a
            // string, show activity, and deliver finished settings. It returns a received-data
            // handler, which only gets data while it is attached to the RS601 data event further
            // down.
            DeviceManager_DataReceivedEventHandler dm = SettingsManager_RS601.StartReadingSettingsAsync
            (
                cts.Token,
                delegate (Byte AByte)
                {
                    // Outgoing data from the settings reader goes through the DoThread send
                    // helpers, not the DoSendString used by the panel controls.
                    DoThreadSendByte(AByte);
                },
                delegate (String AString)
                {
                    DoThreadSendString(AString);
                },
                delegate (Boolean IsActive)
                {
                    // Showing or hiding the animation is a UI change, so it is marshalled to the
                    // form's thread. Invoke blocks the caller until the delegate has run.
                    Invoke
                    (
                        new MethodInvoker(
                        delegate ()
                        {
                            AProcessForm?.AnimationVisible(IsActive);
                        }
                    ));
                },
                delegate (SettingsManager_RS601.tSettings ASettings)
                {
                    // The dialog is closed in its own Invoke before the settings are applied. Any
                    // error message box that follows therefore appears after the progress dialog
                    // has gone.
                    Invoke
                    (
                        new MethodInvoker(
                        delegate ()
                        {
                            AProcessForm?.Close();
                        }
                    ));
                    Invoke
                    (
                        new MethodInvoker(
                        delegate ()
                        {
                            // The received object replaces Settings_RS601 as a whole. Raising the
                            // update event with warnings enabled then makes every subscribed panel
                            // refresh its controls from it.
                            Settings_RS601 = ASettings;

                            DeviceManager_RS601_UpdateParamsEvent?.Invoke(true);

                            // Settings that failed validation are still applied and displayed. The
                            // user is only told, with ASettings.ErrorMessage first, that the
                            // values shown may be wrong.
                            if (ASettings.AllValid == false)
                            {
                                MessageBox.Show(ASettings.ErrorMessage + "\r\n\r\nDisplayed settings may be inaccurate.", "Reader Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    ));
                }
            );

            // The handler is attached only while the modal dialog is open. ShowDialog blocks until
            // the dialog closes, and the handler is removed right after, so data arriving later is
            // no longer passed to the settings reader.
            DeviceManager_RS601_DataReceivedEvent += dm;
            AProcessForm.ShowDialog();
            DeviceManager_RS601_DataReceivedEvent -= dm;
        }

        //===============================================================
        //===============================================================
        private String AppSettings_GetSettingsPath()
        {
            // The path is a directory under the per-user local application data folder, ending in
            // a folder named xml_datasetsettings_001. The load and store methods place
            // Settings.records inside it.
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                 + Path.DirectorySeparatorChar + "Velnoria"
                 + Path.DirectorySeparatorChar + "CylaVan"
                 + Path.DirectorySeparatorChar + "Settings"
                 + Path.DirectorySeparatorChar + "xml_datasetsettings_001";
        }

        //===============================================================
        private void AppSettings_Load()
        {
            try
            {
                string AppSettingsPath = AppSettings_GetSettingsPath();

                DirectoryInfo AppSettingsInfo = new DirectoryInfo(AppSettingsPath);
                // The directory is created even when only loading, so a first run leaves an empty
                // settings folder behind.
                if (!AppSettingsInfo.Exists)
                {
                    AppSettingsInfo.Create();
                }

                string AppSettingsFilename = AppSettingsPath + Path.DirectorySeparatorChar + "Settings.records";
                // With no file, a new tAppSettings with its defaults is used. A file that exists
                // but fails to deserialize falls to the catch instead.
                if (File.Exists(AppSettingsFilename))
                {
                    XmlSerializer SettingsSerializer = new XmlSerializer(typeof(tAppSettings));
                    using (StreamReader StatsDeSerializationReader = new StreamReader(AppSettingsFilename))
                    {
                        // The cast assumes the root element matches tAppSettings. A mismatch
                        // throws inside the try and is handled like any other read failure.
                        AppSettings = (tAppSettings)SettingsSerializer.Deserialize(StatsDeSerializationReader);
                    }
                }
                else
                {
                    AppSettings = new tAppSettings();
                }
            }
            catch
            {
                // Every path through this method assigns AppSettings, so after a failure of any
                // kind, including creating the directory, it holds a fresh default instance.
                AppSettings = new tAppSettings();
                MessageBox.Show("Error loading settings", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //===============================================================
        private void AppSettings_Store()
        {
            try
            {
                string AppSettingsPath = AppSettings_GetSettingsPath();

                DirectoryInfo AppSettingsInfo = new DirectoryInfo(AppSettingsPath);
                if (!AppSettingsInfo.Exists)
                {
                    AppSettingsInfo.Create();
                }

                string AppSettingsFilename = AppSettingsPath + Path.DirectorySeparatorChar + "Settings.records";
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                XmlSerializer SettingsSerializer = new XmlSerializer(typeof(tAppSettings));
                // The namespaces object only adds a prefix declaration to the written XML. Element
                // names still come from tAppSettings, and Load uses the same serializer type to
                // read the file back.
                namespaces.Add("BioLogger", "BioLogger.Settings");

                // Passing false for append truncates the file and rewrites it in full on every
                // store.
                using (StreamWriter SettingsSerializationWriter = new StreamWriter(AppSettingsFilename, false))
                {
                    SettingsSerializer.Serialize(SettingsSerializationWriter, AppSettings, namespaces);
                }
            }
            catch
            {
                MessageBox.Show("Error saving statistics", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //===============================================================
        //===============================================================
        private static String DataBaseManager_GetAllDataPath()
        {
            // Root of the roaming per-user data tree. The database path below sits inside it, and
            // DataBaseManager_CommonToUserTransition uses it as its copy destination and existence
            // test.
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + @"Velnoria" + Path.DirectorySeparatorChar + @"TagManager";
        }

        //===============================================================
        private static String DataBaseManager_GetDatabasePath()
        {
            try
            {
                // The last folder name is "xml_" plus 1 formatted with D2, which is "xml_01". Like
                // the settings path, this is a directory, and tags.records is placed inside it.
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                        + Path.DirectorySeparatorChar + @"Velnoria"
                        + Path.DirectorySeparatorChar + @"TagManager"
                        + Path.DirectorySeparatorChar + @"Data"
                        + Path.DirectorySeparatorChar + @"xml_" + 1.ToString("D2");
            }
            catch
            {
                // An empty string signals failure. Both database methods check Length > 0 and skip
                // all file work when it is empty.
                return String.Empty;
            }
        }

        // Set when the stored database could not be read, so that a save does not overwrite it.
        private bool F_DatabaseLoadFailed = false;

        //===============================================================
        private void DataBaseManager_DoLoadDatabase()
        {
            //---------------------------------------------------------------
            //Load all the records into the dataset

            try
            {
                // The dataset is emptied first, so the steps below never run on rows left over
                // from an earlier load.
                dataSetTags.Clear();
                // The flag is reset on every load, so a later successful load allows saving again
                // after an earlier failure.
                F_DatabaseLoadFailed = false;

                string databasePath = DataBaseManager_GetDatabasePath();
                if (databasePath.Length > 0)
                {
                    DirectoryInfo databaseInfo = new DirectoryInfo(databasePath);
                    if (!databaseInfo.Exists)
                    {
                        databaseInfo.Create();
                    }

                    String filename = databasePath + Path.DirectorySeparatorChar + "tags.records";
                    // A missing file is not an error. The dataset stays empty and the flag stays
                    // false, so the first save creates the file.
                    if (File.Exists(filename))
                    {
                        // ReadXml fills the existing typed tables of dataSetTags. Any exception
                        // here sets the flag in the catch below, and the migration and correction
                        // steps still run on whatever is in the dataset.
                        dataSetTags.ReadXml(filename);
                    }
                }
            }
            catch
            {
                //Issue loading database
                //Continue automatically
                F_DatabaseLoadFailed = true;
                MessageBox.Show("Error loading database. The stored database will not be overwritten.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            //---------------------------------------------------------------
            //Add data from custom columns to their rightful fields

            try
            {
                // All three checks are taken before anything below changes the rows, so they
                // describe the file as it was read. Length and Weight count as used only when some
                // row holds a non-null, non-zero value; Notes counts when some row holds a
                // non-empty string.
                bool wasLengthUsed = dataSetTags.DataTableScanIn.Any(x => !x.IsLengthNull() && x.Length != 0);
                bool wasWeightUsed = dataSetTags.DataTableScanIn.Any(x => !x.IsWeightNull() && x.Weight != 0);
                bool wasNotesUsed = dataSetTags.DataTableScanIn.Any(x => !x.IsNotesNull() && x.Notes.Length > 0);
                bool lengthMoved = false, weightMoved = false, notesMoved = false;

                // For example, with ScanIn_CustomColumns as { "Site", null, "" } and all three
                // fields in use, Length claims slot 1 and Weight claims slot 2. Notes then finds
                // no free slot, so notesMoved stays false.
                if (wasLengthUsed || wasWeightUsed || wasNotesUsed)
                {
                    if (wasLengthUsed)
                    {
                        // The first null or empty slot in ScanIn_CustomColumns is claimed for this
                        // field and then the loop stops. If every slot is already named, the
                        // values are not copied anywhere and are left in place below.
                        if (ScanIn_CustomColumns.Length > 0)
                        {
                            for (int i = 0; i < ScanIn_CustomColumns.Length; i++)
                            {
                                // ScanIn_CustomColumns is shared form state. Naming a slot here
                                // changes the column names used elsewhere, not just in this
                                // migration.
                                if (ScanIn_CustomColumns[i] == null || ScanIn_CustomColumns[i].Equals(String.Empty))
                                {
                                    ScanIn_CustomColumns[i] = "Length";
                                    lengthMoved = true;

                                    foreach (DataSetTags.DataTableScanInRow row in dataSetTags.DataTableScanIn.Rows)
                                    {
                                        if (!row.IsLengthNull() && row.Length != 0)
                                        {
                                            // The slot index i tells
                                            // DataBaseManager_WriteToCustomColumn which column to
                                            // fill. Rows whose Length is null or zero are skipped
                                            // and keep whatever that column already held.
                                            DataBaseManager_WriteToCustomColumn(row, i, row.Length.ToString());
                                        }
                                    }
                                    // break ends the slot search once a slot is claimed, so each
                                    // field takes at most one slot.
                                    break;
                                }
                            }
                        }
                    }

                    if (wasWeightUsed)
                    {
                        // Weight is searched after Length has claimed its slot, so it takes the
                        // next free one, if any.
                        if (ScanIn_CustomColumns.Length > 0)
                        {
                            for (int i = 0; i < ScanIn_CustomColumns.Length; i++)
                            {
                                if (ScanIn_CustomColumns[i] == null || ScanIn_CustomColumns[i].Equals(String.Empty))
                                {
                                    ScanIn_CustomColumns[i] = "Weight";
                                    weightMoved = true;

                                    foreach (DataSetTags.DataTableScanInRow row in dataSetTags.DataTableScanIn.Rows)
                                    {
                                        if (!row.IsWeightNull() && row.Weight != 0)
                                        {
                                            DataBaseManager_WriteToCustomColumn(row, i, row.Weight.ToString());
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }

                    if (wasNotesUsed)
                    {
                        // Notes is searched last and only gets a slot if both earlier fields left
                        // one free.
                        if (ScanIn_CustomColumns.Length > 0)
                        {
                            for (int i = 0; i < ScanIn_CustomColumns.Length; i++)
                            {
                                if (ScanIn_CustomColumns[i] == null || ScanIn_CustomColumns[i].Equals(String.Empty))
                                {
                                    ScanIn_CustomColumns[i] = "Notes";
                                    notesMoved = true;

                                    foreach (DataSetTags.DataTableScanInRow row in dataSetTags.DataTableScanIn.Rows)
                                    {
                                        if (!row.IsNotesNull() && 0 < row.Notes.Length)
                                        {
                                            // Notes is copied as its original string, where Length
                                            // and Weight are converted with ToString.
                                            DataBaseManager_WriteToCustomColumn(row, i, row.Notes);
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }

                // A legacy field is cleared on every row once it was copied or was never used, so
                // the migration runs only once for any given file.
                foreach (DataSetTags.DataTableScanInRow row in dataSetTags.DataTableScanIn)
                {
                    // Example: if Weight was used but no slot was free, weightMoved is false and
                    // Weight is kept on every row. If Length was never used, it is nulled even
                    // though nothing was copied.
                    if (!wasLengthUsed || lengthMoved) row.SetLengthNull();
                    if (!wasWeightUsed || weightMoved) row.SetWeightNull();
                    if (!wasNotesUsed || notesMoved) row.SetNotesNull();
                }
            }
            catch
            {
                //Continue automatically
            }

            //---------------------------------------------------------------
            //Go through the database and make corrections

            try
            {
                //-------------------------
                foreach (DataSetTags.DataTableScanInRow row in dataSetTags.DataTableScanIn)
                {
                    // Each row has its own try with an empty catch, so an exception on one row
                    // skips only that row's remaining fixes.
                    try
                    {
                        // A row without a TagID is deleted. The checks that follow are still
                        // attempted on it within the same try.
                        if (row.IsTagIDNull())
                        {
                            row.Delete();
                        }
                        if (row.IsScanDateTimeNull())
                        {
                            // Typed row properties throw on DBNull, so nulls are replaced with
                            // fixed defaults: DateTime.MinValue for times, false for IsDuplicate,
                            // empty strings for text, and MAX_DEV_LEN for both GPS coordinates.
                            row.ScanDateTime = DateTime.MinValue;
                        }
                        if (row.IsIsDuplicateNull())
                        {
                            row.IsDuplicate = false;
                        }
                        if (row.IsSiteIDNull())
                        {
                            row.SiteID = String.Empty;
                        }
                        if (row.IsSpeciesNull())
                        {
                            row.Species = String.Empty;
                        }
                        if (row.IsGPS_LongitudeNull())
                        {
                            row.GPS_Longitude = MAX_DEV_LEN;
                        }
                        if (row.IsGPS_LatitudeNull())
                        {
                            row.GPS_Latitude = MAX_DEV_LEN;
                        }
                        // All ten custom columns get an empty string, so a column claimed during
                        // the migration above holds either a copied value or an empty string on
                        // every row.
                        if (row.IsCustColumn01Null())
                        {
                            row.CustColumn01 = String.Empty;
                        }
                        if (row.IsCustColumn02Null())
                        {
                            row.CustColumn02 = String.Empty;
                        }
                        if (row.IsCustColumn03Null())
                        {
                            row.CustColumn03 = String.Empty;
                        }
                        if (row.IsCustColumn04Null())
                        {
                            row.CustColumn04 = String.Empty;
                        }
                        if (row.IsCustColumn05Null())
                        {
                            row.CustColumn05 = String.Empty;
                        }
                        if (row.IsCustColumn06Null())
                        {
                            row.CustColumn06 = String.Empty;
                        }
                        if (row.IsCustColumn07Null())
                        {
                            row.CustColumn07 = String.Empty;
                        }
                        if (row.IsCustColumn08Null())
                        {
                            row.CustColumn08 = String.Empty;
                        }
                        if (row.IsCustColumn09Null())
                        {
                            row.CustColumn09 = String.Empty;
                        }
                        if (row.IsCustColumn10Null())
                        {
                            row.CustColumn10 = String.Empty;
                        }
                        // ReaderID and AntennaID default to 0 when missing.
                        if (row.IsReaderIDNull())
                        {
                            row.ReaderID = 0;
                        }
                        if (row.IsAntennaIDNull())
                        {
                            row.AntennaID = 0;
                        }

                        // NewTemperature is derived only when it is missing. An old Temperature
                        // above 1 becomes (Temperature + 200) / 10, so 50 gives 25.0, while 0, 1
                        // or a null old value give 0.0. An existing NewTemperature is kept as it
                        // is.
                        if (row.IsNewTemperatureNull())
                        {
                            row.NewTemperature = 0.0;
                            if (!row.IsTemperatureNull() && row.Temperature > 1)
                            {
                                row.NewTemperature = (row.Temperature + 200.0) / 10.0;
                            }
                        }
                        // The old Temperature is cleared whether or not it was converted, so the
                        // conversion can run at most once per row.
                        if (!row.IsTemperatureNull())
                        {
                            row.SetTemperatureNull();
                        }

                        if (row.IsSignalLevelNull())
                        {
                            // A missing SignalLevel is set to 65535, the largest unsigned 16-bit
                            // value.
                            row.SignalLevel = 65535;
                        }
                    }
                    catch
                    {
                        //Continue automatically
                    }
                }

                //-------------------------
                foreach (DataSetTags.DataTableLookupRow row in dataSetTags.DataTableLookup)
                {
                    try
                    {
                        // Lookup rows only need a TagID and Notes. The same delete-then-default
                        // pattern and per-row catch apply.
                        if (row.IsTagIDNull())
                        {
                            row.Delete();
                        }
                        if (row.IsNotesNull())
                        {
                            row.Notes = String.Empty;
                        }
                    }
                    catch
                    {
                        //Continue automatically
                    }
                }

                //-------------------------
                foreach (DataSetTags.DataTableDownloadRow row in dataSetTags.DataTableDownload)
                {
                    // Download rows get the same TagID, date, duplicate, GPS, ID, temperature and
                    // signal fixes as ScanIn rows, plus defaults for DownloadDateTime and
                    // FileName.
                    try
                    {
                        if (row.IsTagIDNull())
                        {
                            row.Delete();
                        }
                        if (row.IsScanDateTimeNull())
                        {
                            row.ScanDateTime = DateTime.MinValue;
                        }
                        if (row.IsDownloadDateTimeNull())
                        {
                            row.DownloadDateTime = DateTime.MinValue;
                        }
                        if (row.IsIsDuplicateNull())
                        {
                            row.IsDuplicate = false;
                        }
                        if (row.IsGPS_LongitudeNull())
                        {
                            row.GPS_Longitude = MAX_DEV_LEN;
                        }
                        if (row.IsGPS_LatitudeNull())
                        {
                            row.GPS_Latitude = MAX_DEV_LEN;
                        }
                        if (row.IsFileNameNull())
                        {
                            row.FileName = String.Empty;
                        }
                        if (row.IsReaderIDNull())
                        {
                            row.ReaderID = 0;
                        }
                        if (row.IsAntennaIDNull())
                        {
                            row.AntennaID = 0;
                        }

                        // Same conversion as for ScanIn rows: an old value of 50 gives 25.0, and
                        // the old field is then cleared.
                        if (row.IsNewTemperatureNull())
                        {
                            row.NewTemperature = 0.0;
                            if (!row.IsTemperatureNull() && row.Temperature > 1)
                            {
                                row.NewTemperature = (row.Temperature + 200.0) / 10.0;
                            }
                        }
                        if (!row.IsTemperatureNull())
                        {
                            row.SetTemperatureNull();
                        }

                        if (row.IsSignalLevelNull())
                        {
                            row.SignalLevel = 65535;
                        }
                    }
                    catch
                    {
                        //Continue automatically
                    }
                }
            }
            catch
            {
                //Continue automatically
            }
        }

        //===============================================================
        private void DataBaseManager_DoSaveDatabase()
        {
            try
            {
                // The save runs on the calling thread, so Update forces the status strip to
                // repaint now and the message is visible while the write blocks.
                toolStripStatusLabelActivityStatus.ForeColor = Color.Red;
                toolStripStatusLabelActivityStatus.Text = "Saving database...";
                statusStrip.Update();

                string databasePath = DataBaseManager_GetDatabasePath();
                // When the last load failed, nothing is written or backed up, so the file on disk
                // is left as it was. The status text is still cleared below.
                if (databasePath.Length > 0 && !F_DatabaseLoadFailed)
                {
                    string databaseDirectory = databasePath;
                    if (!Directory.Exists(databaseDirectory))
                    {
                        Directory.CreateDirectory(databaseDirectory);
                    }

                    String filename = databasePath + Path.DirectorySeparatorChar + "tags.records";
                    // The live file is written before the backup is made, so the zip always holds
                    // what was just saved. If the write throws, the outer catch skips the backup
                    // and reports the failure.
                    dataSetTags.WriteXml(filename);

                    // One timestamp names both the day folder and the zip, so they always agree. A
                    // save at 14:05:09 goes into History, then a folder for that day, as a file
                    // named with that day's yyyyMMdd followed by _140509.zip.
                    DateTime currentTime = DateTime.Now;

                    //------------------------------------------------------------------
                    string databaseHistoryPath = databasePath + Path.DirectorySeparatorChar + "History" + Path.DirectorySeparatorChar + currentTime.ToString("yyyyMMdd");
                    if (!Directory.Exists(databaseHistoryPath))
                    {
                        Directory.CreateDirectory(databaseHistoryPath);
                    }

                    String zipFilename = databaseHistoryPath + Path.DirectorySeparatorChar + currentTime.ToString("yyyyMMdd_HHmmss") + ".zip";
                    // Backup failures are swallowed. The database file has already been written,
                    // so a failed zip does not produce the save error message.
                    try
                    {
                        // The archive holds a single entry named by the file name alone, so the
                        // history folder path is not stored inside the zip.
                        ZipStorer zip = ZipStorer.Create(zipFilename, "CylaVan Records Backup " + currentTime.ToLocalTime().ToString());
                        zip.EncodeUTF8 = true;

                        // Add files to the zip file
                        zip.AddFile(ZipStorer.Compression.Deflate, filename, Path.GetFileName(filename), "");
                        zip.Close();
                    }
                    catch
                    {

                    }
                }

                // On success the status text is cleared but the red colour is left set until the
                // next message changes it.
                toolStripStatusLabelActivityStatus.Text = "";
                statusStrip.Update();
            }
            catch
            {
                //Continue automatically
                toolStripStatusLabelActivityStatus.Text = "";
                // Reached if building the path, creating a directory, or WriteXml throws. The user
                // sees one generic message.
                MessageBox.Show("Error saving database", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //---------------------------------------------------------------
        //---------------------------------------------------------------
        private void DataBaseManager_CommonToUserTransition()
        {
            // Three locations are involved: the user's roaming data root as the destination, the
            // machine-wide common data root as the source, and a DatabaseLocked folder inside the
            // source that serves as a marker.
            String databasePath = DataBaseManager_GetAllDataPath();
            String commonDatabasePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + @"Velnoria" + Path.DirectorySeparatorChar + @"TagManager";
            String DatabaseLockedPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + @"Velnoria" + Path.DirectorySeparatorChar + @"TagManager" + Path.DirectorySeparatorChar + @"DatabaseLocked";

            DirectoryInfo dataBasePathDir = new DirectoryInfo(databasePath);
            DirectoryInfo commonDatabasePathDir = new DirectoryInfo(commonDatabasePath);
            DirectoryInfo DatabaseLockedPathDir = new DirectoryInfo(DatabaseLockedPath);

            // Copies only when the user has no data folder yet, the shared folder exists, and no
            // marker exists. Because the marker lives in the shared tree, once one copy finishes,
            // every other user skips this step too.
            if (!dataBasePathDir.Exists && commonDatabasePathDir.Exists && !DatabaseLockedPathDir.Exists)
            {
                // Directories are recreated first so each file copy has its target folder. Target
                // paths are made by replacing the source root string with the destination root, so
                // Data\xml_01\tags.records under the common root lands at Data\xml_01\tags.records
                // under the user root. The marker is created only after all copies succeed.
                try
                {
                    //Iterate over the directory
                    foreach (string dirPath in Directory.GetDirectories(commonDatabasePath, "*", SearchOption.AllDirectories))
                        Directory.CreateDirectory(dirPath.Replace(commonDatabasePath, databasePath));

                    // true lets a copy overwrite an existing file, and the destination tree did
                    // not exist when the check above ran.
                    foreach (string newPath in Directory.GetFiles(commonDatabasePath, "*.*", SearchOption.AllDirectories))
                        File.Copy(newPath, newPath.Replace(commonDatabasePath, databasePath), true);

                    //Create the database lock
                    DatabaseLockedPathDir.Create();
                }
                catch
                {
                    //Continue automatically
                }
            }
        }
    }
}
