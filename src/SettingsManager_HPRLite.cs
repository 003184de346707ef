/*
 * Drives a serial-style text dialogue with a reader to read, set and reset its settings. Nested
 * parameter classes each turn a value into a set command and pick their own value out of lines in
 * the reader's settings listing. tSettings groups them so that one listing line can be offered to
 * all of them at once. The static Start…Async methods each return a handler that only queues
 * received lines. A background task then sends commands through the caller's callbacks, waits for
 * echoes and replies within fixed timeouts, and reports the outcome once through OnComplete.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Globalization;

namespace CylaVan
{
    /// <summary>
    /// Holds the parameter definitions for this reader type and the static routines that talk to
    /// it; it keeps no instance state of its own.
    /// </summary>
    public class SettingsManager_HPRLite
    {
        /// <summary>
        /// Reader ID is sent as two uppercase hex digits; the 1–255 range always fits in two
        /// digits.
        /// </summary>
        public class tReaderID : SettingsManager_HexParam
        {
            public override string Title { get { return "Reader ID:"; } }
            public override decimal MinimumValue { get { return 1M; } }
            public override decimal MaximumValue { get { return 255M; } }
            public override decimal DefaultValue { get { return 1M; } }
            /// <summary>
            /// The value is truncated to int before formatting, so 26 gives "s 1 1A\r" and 255
            /// gives "s 1 FF\r".
            /// </summary>
            public override string Command(decimal AValue) { return "s 1 " + ((int)AValue).ToString("X2") + "\r"; }
            /// <summary>
            /// The listing line that starts with this text carries the reader ID.
            /// </summary>
            public override string[] ParsingStrings { get { return new string[] { "1. Reader ID = " }; } }
        }

        /// <summary>
        /// Free-text unit name with no length or character limits applied here.
        /// </summary>
        public class tUnitName : SettingsManager_TextParam
        {
            public override string Title { get { return "Unit Name:"; } }
            /// <summary>
            /// The text is appended unchanged after "s 2 ", so any spaces or control characters in
            /// it go to the reader as they are.
            /// </summary>
            public override string Command(string AValue) { return "s 2 " + AValue + "\r"; }
            public override string[] ParsingStrings { get { return new string[] { "2. Unit Name = " }; } }
        }

        /// <summary>
        /// Choice parameters store a zero-based index into Values, while the reader numbers its
        /// options from 1.
        /// </summary>
        public class tTagDisplayFormat : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Tag ID Display Format:"; } }
            public override decimal DefaultValue { get { return 1M; } }
            public override string[] Values { get { return new string[] { "DEC", "HEX" }; } }
            /// <summary>
            /// The index is shifted by one for the reader, so index 0 (DEC) sends "s 5 1\r" and
            /// index 1 (HEX) sends "s 5 2\r".
            /// </summary>
            public override string Command(decimal AValue) { return "s 5 " + (AValue + 1M).ToString() + "\r"; }

            /// <summary>
            /// Each listing line is offered to every parameter, so lines without this prefix are
            /// ignored and leave ParamValue as it was; any exception, such as a null line, is
            /// swallowed.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("5. Tag Format ="))
                    {
                        // DEC is tested first, so a line containing both words resolves to index
                        // 0.
                        if (AString.Contains("DEC")) ParamValue = 0M;
                        else if (AString.Contains("HEX")) ParamValue = 1M;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Celsius is index 0 and is sent as option 1.
        /// </summary>
        public class tTemperatureFormat : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Temperature Format:"; } }
            public override decimal DefaultValue { get { return 0M; } }
            public override string[] Values { get { return new string[] { "Celsius", "Fahrenheit" }; } }
            /// <summary>
            /// Index 1 (Fahrenheit) gives "s 6 2\r".
            /// </summary>
            public override string Command(decimal AValue) { return "s 6 " + (AValue + 1M).ToString() + "\r"; }

            public override void ParseValue(string AString)
            {
                try
                {
                    // The value is recognised by the "(C)" or "(F)" marker rather than by the full
                    // unit name.
                    if (AString.Contains("6. Temperature unit = "))
                    {
                        if (AString.Contains("(C)")) ParamValue = 0M;
                        else if (AString.Contains("(F)")) ParamValue = 1M;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// There are three options, so valid indexes are 0 to 2; the default index 1 is MMDDYY.
        /// </summary>
        public class tDateFormat : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Date/Time Format:"; } }
            public override decimal DefaultValue { get { return 1M; } }
            public override string[] Values { get { return new string[] { "DDMMYY", "MMDDYY", "ISO 8601" }; } }
            /// <summary>
            /// Index 2 (ISO 8601) gives "s 4 3\r".
            /// </summary>
            public override string Command(decimal AValue) { return "s 4 " + (AValue + 1M).ToString() + "\r"; }

            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("4. Timestamp Format = "))
                    {
                        // Markers are tested in order, and a line that matches none leaves the
                        // stored index unchanged.
                        if (AString.Contains("(DMY)")) ParamValue = 0M;
                        else if (AString.Contains("(MDY)")) ParamValue = 1M;
                        else if (AString.Contains("(ISO 8601)")) ParamValue = 2M;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Toggle parameters hold a bool, and Values gives the labels for false and true in that
        /// order.
        /// </summary>
        public class tBeeper : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Beeper:"; } }
            public override string[] Values { get { return new string[] { "Disabled", "Enabled" }; } }
            /// <summary>
            /// true is sent as "1" and false as "0", so enabling the beeper gives "s 12 1\r".
            /// </summary>
            public override string Command(bool AValue) { return "s 12 " + (AValue ? "1" : "0") + "\r"; }

            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("12. Beeper Enable = "))
                    {
                        // "No" is tested before "Yes", so the first marker found in the line
                        // decides the value.
                        if (AString.Contains("No")) ParamValue = false;
                        else if (AString.Contains("Yes")) ParamValue = true;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Same pattern as the beeper, using setting number 11 and its own listing prefix.
        /// </summary>
        public class tVibration : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Vibration:"; } }
            public override string[] Values { get { return new string[] { "Disabled", "Enabled" }; } }
            /// <summary>
            /// Enabling gives "s 11 1\r".
            /// </summary>
            public override string Command(bool AValue) { return "s 11 " + (AValue ? "1" : "0") + "\r"; }

            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("11. Vibration Enable = "))
                    {
                        if (AString.Contains("No")) ParamValue = false;
                        else if (AString.Contains("Yes")) ParamValue = true;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Same pattern, using setting number 7 for power saving.
        /// </summary>
        public class tPowerSaving : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Power Saving Mode:"; } }
            public override string[] Values { get { return new string[] { "Disabled", "Enabled" }; } }
            public override string Command(bool AValue) { return "s 7 " + (AValue ? "1" : "0") + "\r"; }

            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("7. Power Saving Mode = "))
                    {
                        if (AString.Contains("No")) ParamValue = false;
                        else if (AString.Contains("Yes")) ParamValue = true;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Integer seconds between 30 and 7200, with a default of 90.
        /// </summary>
        public class tAutoShutdownTime : SettingsManager_IntParam
        {
            public override string Title { get { return "Auto Shutdown Time in Seconds:"; } }
            public override decimal MinimumValue { get { return 30M; } }
            public override decimal MaximumValue { get { return 7200M; } }
            public override decimal DefaultValue { get { return 90M; } }
            /// <summary>
            /// The decimal is written with ToString() and no format, so 90 gives "s 8 90\r".
            /// </summary>
            public override string Command(decimal AValue) { return "s 8 " + AValue.ToString() + "\r"; }
            public override string[] ParsingStrings { get { return new string[] { "8. Auto Shutdown Time = " }; } }
        }

        /// <summary>
        /// Integer seconds between 5 and 7200, with a default of 10.
        /// </summary>
        public class tBacklightTime : SettingsManager_IntParam
        {
            public override string Title { get { return "Backlight Time in Seconds:"; } }
            public override decimal MinimumValue { get { return 5M; } }
            public override decimal MaximumValue { get { return 7200M; } }
            public override decimal DefaultValue { get { return 10M; } }
            /// <summary>
            /// A value of 10 gives "s 9 10\r".
            /// </summary>
            public override string Command(decimal AValue) { return "s 9 " + AValue.ToString() + "\r"; }
            public override string[] ParsingStrings { get { return new string[] { "9. Backlight Time = " }; } }
        }

        /// <summary>
        /// Toggle on setting 13; false sends "s 13 0\r".
        /// </summary>
        public class tBluetoothEnabled : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Bluetooth:"; } }
            public override string[] Values { get { return new string[] { "Disabled", "Enabled" }; } }
            public override string Command(bool AValue) { return "s 13 " + (AValue ? "1" : "0") + "\r"; }

            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("13. Bluetooth Enable = "))
                    {
                        if (AString.Contains("No")) ParamValue = false;
                        else if (AString.Contains("Yes")) ParamValue = true;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Toggle on setting 14, parsed from the authentication line of the listing.
        /// </summary>
        public class tBluetoothAuthentication : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Bluetooth Authentication:"; } }
            public override string[] Values { get { return new string[] { "Disabled", "Enabled" }; } }
            public override string Command(bool AValue) { return "s 14 " + (AValue ? "1" : "0") + "\r"; }

            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("14. Bluetooth Authentication = "))
                    {
                        if (AString.Contains("No")) ParamValue = false;
                        else if (AString.Contains("Yes")) ParamValue = true;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Index 0 is Slave and index 1 is Master, sent as options 1 and 2.
        /// </summary>
        public class tBluetoothMode : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Bluetooth Connection Mode:"; } }
            public override decimal DefaultValue { get { return 1M; } }
            public override string[] Values { get { return new string[] { "Slave", "Master" }; } }
            /// <summary>
            /// Master (index 1) gives "s 15 2\r".
            /// </summary>
            public override string Command(decimal AValue) { return "s 15 " + (AValue + 1M).ToString() + "\r"; }

            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("15. Bluetooth Connection Mode = "))
                    {
                        // Matching relies on the bracketed mode names in the listing line.
                        if (AString.Contains("(Slave)")) ParamValue = 0M;
                        else if (AString.Contains("(Master)")) ParamValue = 1M;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// The PIN text is sent unchanged after "s 17 ", and its listing line is the one headed
        /// "Bluetooth Password".
        /// </summary>
        public class tBluetoothPinCode : SettingsManager_TextParam
        {
            public override string Title { get { return "Bluetooth PIN Code:"; } }
            /// <summary>
            /// Any text is accepted here; no length or digit check is made.
            /// </summary>
            public override string Command(string AValue) { return "s 17 " + AValue + "\r"; }
            public override string[] ParsingStrings { get { return new string[] { "17. Bluetooth Password = " }; } }
        }

        /// <summary>
        /// Three options: 0 disabled, 1 all tags, 2 unique tags, with a default of 1.
        /// </summary>
        public class tMemoryEnabled : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Memory:"; } }
            public override decimal DefaultValue { get { return 1M; } }
            public override string[] Values { get { return new string[] { "Disabled", "All Tags", "Unique Tags" }; } }
            /// <summary>
            /// Unique Tags (index 2) gives "s 10 3\r".
            /// </summary>
            public override string Command(decimal AValue) { return "s 10 " + (AValue + 1M).ToString() + "\r"; }

            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("10. Memory = "))
                    {
                        // Listing markers "(On All)" and "(On Unique)" map to the "All Tags" and
                        // "Unique Tags" labels.
                        if (AString.Contains("(Disabled)")) ParamValue = 0M;
                        else if (AString.Contains("(On All)")) ParamValue = 1M;
                        else if (AString.Contains("(On Unique)")) ParamValue = 2M;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Gathers one instance of every parameter so that a whole settings listing can be parsed
        /// line by line and then checked for completeness.
        /// </summary>
        public class tSettings
        {
            public tReaderID ReaderID = new tReaderID();
            public tUnitName UnitName = new tUnitName();
            public tTagDisplayFormat TagDisplayFormat = new tTagDisplayFormat();
            public tTemperatureFormat TemperatureFormat = new tTemperatureFormat();
            public tDateFormat DateFormat = new tDateFormat();
            public tBeeper Beeper = new tBeeper();
            public tVibration Vibration = new tVibration();
            public tPowerSaving PowerSaving = new tPowerSaving();
            public tAutoShutdownTime AutoShutdownTime = new tAutoShutdownTime();
            public tBacklightTime BacklightTime = new tBacklightTime();
            public tBluetoothEnabled BluetoothEnabled = new tBluetoothEnabled();
            public tBluetoothAuthentication BluetoothAuthentication = new tBluetoothAuthentication();
            public tBluetoothMode BluetoothMode = new tBluetoothMode();
            public tBluetoothPinCode BluetoothPinCode = new tBluetoothPinCode();
            public tMemoryEnabled MemoryEnabled = new tMemoryEnabled();

            /// <summary>
            /// Reader information is filled directly by the reading routine and is left out of
            /// ParamsList, so it takes no part in the detection and validity checks.
            /// </summary>
            public tValbelioReaderInformation ReaderInformation = new tValbelioReaderInformation();

            private List<SettingsManager_BaseParam> ParamsList;

            public tSettings()
            {
                // Every parameter that should count toward AllDetected, AnyDetected and AllValid
                // must be added here; a field left out of the list is never parsed.
                ParamsList = new List<SettingsManager_BaseParam>
				{
					ReaderID,
					UnitName,
					TagDisplayFormat,
					TemperatureFormat,
					DateFormat,
					Beeper,
					Vibration,
					PowerSaving,
					AutoShutdownTime,
					BacklightTime,
					BluetoothEnabled,
					BluetoothAuthentication,
					BluetoothMode,
					BluetoothPinCode,
					MemoryEnabled,
				};
            }

            /// <summary>
            /// True only when every listed parameter found its line; an empty list would make this
            /// true.
            /// </summary>
            public bool AllDetected { get { return ParamsList.All(x => x.ParamDetected); } }
            /// <summary>
            /// False when no listed parameter was found, which ErrorMessage reports as no response.
            /// </summary>
            public bool AnyDetected { get { return ParamsList.Any(x => x.ParamDetected); } }
            public bool AllValid { get { return ParamsList.All(x => x.ParamValid); } }

            /// <summary>
            /// Offers the same line to every parameter, and each one reacts only to its own prefix,
            /// so the order of the list does not affect the result.
            /// </summary>
            public void ParseValue(string AString)
            {
                foreach (var iParam in ParamsList)
                    iParam.ParseValue(AString);
            }

            private string errorMessage = string.Empty;
            public string ErrorMessage
            {
                get
                {
                    // An explicitly set message wins. Otherwise the checks run from no detection,
                    // to partial detection, to invalid values, and fall back to a generic text
                    // when all three checks pass.
                    if (errorMessage.Length > 0) return errorMessage;
                    else if (!AnyDetected) return "HPR Lite reader not responding.";
                    else if (!AllDetected) return "Connected reader’s type is incorrect or reader’s firmware version is not supported by Velnoria Device Manager.";
                    else if (!AllValid) return "Some HPR Lite reader settings were reported not available.";
                    else return "Unknown error.";
                }
                set
                {
                    errorMessage = value;
                }
            }
        }

        /// <summary>
        /// Start reading reader settings
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartReadingSettingsAsync(CancellationToken ct, Action<byte> OnSendByte, Action<string> OnSendString, Action<bool> OnActiveChanged, Action OnHiddenSettingsCompleted, Action<bool, tSettings> OnComplete)
        {
            // The settings object is created here and handed to OnComplete whether or not the
            // dialogue succeeds, so it may be only partly filled.
            tSettings readerSettings = new tSettings();
            // isSuccess gates each stage in turn and is reset at the start of each stage. isStart
            // records that the echo of the current command has been seen, so replies that arrive
            // before the echo are ignored.
            bool isSuccess = false, isStart = false;
            var RecQue = new ConcurrentQueue<string>();

            // The caller must attach the returned handler to its data-received event. Until it
            // does, no lines reach the queue and every stage times out.
            MainForm.DeviceManager_DataReceivedEventHandler DataReceivedHandler = (AString) => {
                RecQue.Enqueue(AString);
            };

            // The dialogue runs on a background task, so the method returns the handler at once
            // and all callbacks are invoked from that task's thread.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    OnActiveChanged?.Invoke(true);

                    // Discards leftover input until ten polls in a row, about 100 ms, find the
                    // queue empty; each line that arrives restarts the count.
                    int emptyCount = 0;
                    while (emptyCount < 10)
                    {
                        emptyCount++;
                        Thread.Sleep(10);
                        if (ct.IsCancellationRequested) return;

                        if (RecQue.TryDequeue(out string readAnswer))
                            emptyCount = 0;
                    }

                    // The first command is tried at most twice, with a 1.5-second window each
                    // time; it counts as success only if "OK" follows the echoed "---".
                    int tryCount = 2;
                    while (!isSuccess && tryCount > 0)
                    {
                        tryCount--;
                        DateTime timeOut = DateTime.Now;
                        string str = "---";
                        OnSendString?.Invoke(str + "\r\n");
                        // The deadline is fixed when the stage starts, so a steady stream of
                        // unrelated lines cannot extend the wait.
                        while (timeOut.AddMilliseconds(1500) > DateTime.Now)
                        {
                            if (ct.IsCancellationRequested) return;
                            if (!RecQue.TryDequeue(out string readAnswer)) { Thread.Sleep(50); continue; }

                            if (readAnswer.Equals(str)) isStart = true;
                            else if (isStart && readAnswer.Equals("OK")) { isSuccess = true; break; }
                        }
                    }

                    if (isSuccess)
                    {
                        isStart = false;
                        isSuccess = false;
                        DateTime timeOut = DateTime.Now;
                        string str = "rut";
                        OnSendString?.Invoke(str + "\r\n");
                        while (timeOut.AddMilliseconds(2000) > DateTime.Now)
                        {
                            if (ct.IsCancellationRequested) return;
                            if (!RecQue.TryDequeue(out string readAnswer)) { Thread.Sleep(50); continue; }

                            // After the echo, only one of three exact model strings is accepted;
                            // any other reply is skipped until the 2-second window ends.
                            if (readAnswer.Equals(str)) isStart = true;
                            else if (isStart)
                            {
                                if (readAnswer.Equals("HPR-Lite")
                                    || readAnswer.Equals("HPR Lite")
                                    || readAnswer.Equals("HPRLite"))
                                { isSuccess = true; break; }
                            }
                        }
                    }

                    if (isSuccess)
                    {
                        isStart = false;
                        isSuccess = false;
                        DateTime timeOut = DateTime.Now;
                        // Each stage follows the same pattern: send the command, wait for its
                        // exact echo, then wait for the expected reply within the window.
                        string str = "++";
                        OnSendString?.Invoke(str + "\r\n");
                        while (timeOut.AddMilliseconds(2000) > DateTime.Now)
                        {
                            if (ct.IsCancellationRequested) return;
                            if (!RecQue.TryDequeue(out string readAnswer)) { Thread.Sleep(50); continue; }

                            if (readAnswer.Equals(str)) isStart = true;
                            else if (isStart && readAnswer.Equals("OK")) { isSuccess = true; break; }
                        }
                    }

					if (isSuccess)
					{
						isStart = false;
						isSuccess = false;
						DateTime timeOut = DateTime.Now;
						string str = ">read_pgm 10";
						OnSendString?.Invoke(str + "\r\n");
						while (timeOut.AddMilliseconds(2000) > DateTime.Now)
						{
							if (ct.IsCancellationRequested) return;
							if (!RecQue.TryDequeue(out string readAnswer)) { Thread.Sleep(50); continue; }

							// Here the reply only has to contain "OK" rather than equal it.
							if (readAnswer.Equals(str)) isStart = true;
							else if (isStart && readAnswer.Contains("OK"))
							{
								// The part number is whatever is left once "OK" and the
								// parentheses are removed, so a reply such as "(X12)OK" stores
								// "X12".
								readerSettings.ReaderInformation.PartNumber = readAnswer.Replace("OK", "").Replace("(", "").Replace(")", "");
								isSuccess = true;
								break;
							}
						}
					}

					if (isSuccess)
					{
						isStart = false;
						isSuccess = false;
						DateTime timeOut = DateTime.Now;
						// The same command as the first stage is sent again and must again be
						// answered with "OK" after its echo.
						string str = "---";
						OnSendString?.Invoke(str + "\r\n");
						while (timeOut.AddMilliseconds(2000) > DateTime.Now)
						{
							if (ct.IsCancellationRequested) return;
							if (!RecQue.TryDequeue(out string readAnswer)) { Thread.Sleep(50); continue; }

							if (readAnswer.Equals(str)) isStart = true;
							else if (isStart && readAnswer.Equals("OK")) { isSuccess = true; break; }
						}
					}

					// Signalled here once the earlier stages are over, whatever their result; the
					// finally block signals it again on every exit, including cancellation and
					// exceptions.
					OnHiddenSettingsCompleted?.Invoke();

					if (isSuccess)
					{
						isStart = false;
						isSuccess = false;
						DateTime timeOut = DateTime.Now;
						string str = "rfv";
						OnSendString?.Invoke(str + "\r\n");
						while (timeOut.AddMilliseconds(2000) > DateTime.Now)
						{
							if (ct.IsCancellationRequested) return;
							if (!RecQue.TryDequeue(out string readAnswer)) { Thread.Sleep(50); continue; }

							if (readAnswer.Equals(str)) isStart = true;
							else if ((isStart) && (readAnswer.Length >= 4))
							{
								// "1.23" gives major 1, minor 23 and build 0, while "1.2.3" gives
								// 1, 2 and 3. A three-character reply such as "1.2" is never
								// examined.
								var version = readAnswer.Split('.');
								if (version.Length == 2)
								{
									if (
											int.TryParse(version[0], out int ver1) &&
											int.TryParse(version[1], out int ver2)
										)
									{
										readerSettings.ReaderInformation.FirmwareVersionMajor = ver1;
										readerSettings.ReaderInformation.FirmwareVersionMinor = ver2;
										readerSettings.ReaderInformation.FirmwareVersionBuild = 0;
										isSuccess = true;
										break;
									}
								}
								else if (version.Length == 3)
								{
									if (
											int.TryParse(version[0], out int ver1) &&
											int.TryParse(version[1], out int ver2) &&
											int.TryParse(version[2], out int ver3)
										)
									{
										readerSettings.ReaderInformation.FirmwareVersionMajor = ver1;
										readerSettings.ReaderInformation.FirmwareVersionMinor = ver2;
										readerSettings.ReaderInformation.FirmwareVersionBuild = ver3;
										isSuccess = true;
										break;
									}
								}
							}
						}
					}

					// isSuccess is reset here and set again only when the listing ends. This
					// command is sent with a bare "\r", unlike the earlier ones, which end in
					// "\r\n".
					if (isSuccess)
					{
						isSuccess = false;
                        DateTime timeOut = DateTime.Now;
						string str = "sla\r";
						OnSendString?.Invoke(str);
						while (timeOut.AddMilliseconds(5000) > DateTime.Now)
						{
							if (ct.IsCancellationRequested) return;
							if (!RecQue.TryDequeue(out string readAnswer)) { Thread.Sleep(50); continue; }

							// Every line received during the listing is parsed, echo included, and
							// each parameter keeps only the lines that match its own prefix.
							readerSettings.ParseValue(readAnswer);
							// The line for setting 17 ends the listing and marks success. If it
							// does not arrive within 5 seconds, the settings read so far are still
							// returned, with isSuccess false.
							if (readAnswer.Contains("17. Bluetooth Password = "))
							{ isSuccess = true; break; }
						}
					}

					// The date/time read runs only when the date-format line was found and
					// accepted. Its outcome never changes isSuccess, so a missing or unparsable
					// clock still leaves the read successful.
					if (isSuccess && 
						readerSettings.DateFormat.ParamDetected && 
						readerSettings.DateFormat.ParamValid)
					{
						var timeOut = DateTime.Now;
                        var cultureInfo = CultureInfo.InvariantCulture;
                        OnSendString?.Invoke("rdt\r");
						while (timeOut.AddMilliseconds(2000) > DateTime.Now)
						{
							if (ct.IsCancellationRequested) return;
							if (!RecQue.TryDequeue(out string readAnswer)) { Thread.Sleep(50); continue; }

							// Only lines matching month/day/year with 24-hour time in invariant
							// form are taken, and all other lines are skipped until the 2-second
							// window ends.
							if (DateTime.TryParseExact(readAnswer,
                                                       "MM/dd/yyyy HH:mm:ss",
                                                       cultureInfo,
                                                       DateTimeStyles.None,
                                                       out DateTime dt))
							{
								readerSettings.ReaderInformation.PresentDateTime = dt;
								break;
							}
						}
					}
				}
                catch (Exception ex)
                {
					// Setting an explicit message means it is reported in place of the derived
					// detection messages.
					readerSettings.ErrorMessage = "Exception while reading HPR Lite reader settings:\r\n" + ex.Message;
				}
				finally
                {
					// Cancellation overrides any earlier message. Because each stage returns from
					// inside the try block, this finally block still runs after a cancel.
					if (ct.IsCancellationRequested)
						readerSettings.ErrorMessage = "Operation canceled.";

					OnActiveChanged?.Invoke(false);
					OnHiddenSettingsCompleted?.Invoke();
					// OnComplete runs last, after the activity flag is cleared, and reports the
					// isSuccess of the last stage that ran.
					OnComplete?.Invoke(isSuccess, readerSettings);
				}
            });
            return DataReceivedHandler;
        }

		/// <summary>
		/// Start setting reader date/time
		/// </summary>
		public static MainForm.DeviceManager_DataReceivedEventHandler StartSettingDateTimeAsync(CancellationToken ct, DateTime ADateTime, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<bool, string> OnComplete)
		{
			// The result message starts as a generic text and is replaced by the outcome or by the
			// exception or cancellation text.
			bool IsSuccess = false;
			string MessageStr = "Unknown error.";
			var RecQue = new ConcurrentQueue<string>();

			MainForm.DeviceManager_DataReceivedEventHandler DataReceivedHandler = (AString) => {
				RecQue.Enqueue(AString);
			};

			Task.Factory.StartNew(() =>
			{
				try
				{
					string readAnswer;
					DateTime timeOut;
					// execCount is a bit set: bit 1 means the date was confirmed and bit 2 means
					// the time was confirmed, so 3 means both.
					ushort execCount = 0;

					OnActiveChanged?.Invoke(true);

					if (!ct.IsCancellationRequested)
					{
						// A bare carriage return is sent first, and replies are discarded until a
						// 100 ms pause passes with nothing new arriving, so old lines cannot be
						// taken as confirmations.
						OnSendString?.Invoke("\r");
						while (true)
						{
							while (RecQue.TryDequeue(out readAnswer)) ;
							Thread.Sleep(100);

							if (RecQue.IsEmpty) break;

							if (ct.IsCancellationRequested) break;
						}
					}

					if (!ct.IsCancellationRequested)
                    {
						timeOut = DateTime.Now;
						// The date is written month/day/year with invariant separators, so the
						// slashes do not depend on the local culture.
						OnSendString?.Invoke("rds " + ADateTime.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "\r");
						while ((!ct.IsCancellationRequested) && (timeOut.AddMilliseconds(5000) > DateTime.Now))
						{
							if (RecQue.TryDequeue(out readAnswer))
							{
								// Only an exact "Date changed" line sets bit 1; other lines are
								// consumed and ignored.
								if (readAnswer.Equals("Date changed")) execCount |= 1;
							}
							else
							{
								// Once confirmed, the loop keeps reading until the queue is empty
								// and then stops, instead of waiting out the full 5 seconds.
								if (execCount == 1) break;
								else Thread.Sleep(50);
							}
						}
					}

                    // The time is sent only after the date was confirmed, so a failed date step
                    // leaves execCount at 0.
                    if ((execCount == 1) && (!ct.IsCancellationRequested))
					{
						timeOut = DateTime.Now;
						// The "\r" inside the format string is a literal carriage return copied
						// into the output, so the command ends with it, for example "rts
						// 14:05:09\r".
						OnSendString?.Invoke("rts " + ADateTime.ToString("HH:mm:ss\r", CultureInfo.InvariantCulture));
						while ((!ct.IsCancellationRequested) && (timeOut.AddMilliseconds(5000) > DateTime.Now))
						{
							if (RecQue.TryDequeue(out readAnswer))
							{
								if (readAnswer.Equals("Time changed")) execCount |= 2;
							}
							else
							{
								if (execCount == 3) break;
								else Thread.Sleep(50);
							}
						}
					}

                    // A value of 3 means both steps were confirmed, 0 means the date step got no
                    // confirmation, and 1 means the date changed but the time step did not
                    // confirm.
                    if (execCount == 3) 
					{
						MessageStr = "HPR Lite reader date/time updated successfully.\r\nNew date/time: " + ADateTime.ToString("MM/dd/yyyy HH:mm:ss");
						IsSuccess = true;
					}
                    else if (execCount == 0) MessageStr = "HPR Lite reader not responding.";
                    else MessageStr = "HPR Lite reader stopped responding";
				}
                catch (Exception ex)
                {
					MessageStr = "Exception while setting HPR Lite reader date/time:\r\n" + ex.Message;
				}
				finally
                {
					if (ct.IsCancellationRequested)
						MessageStr = "Operation canceled";

					OnActiveChanged?.Invoke(false);
					OnComplete?.Invoke(IsSuccess, MessageStr);
				}
			});
            return DataReceivedHandler;
		}

		/// <summary>
		/// Start resetting reader parameters to default
		/// </summary>
		public static MainForm.DeviceManager_DataReceivedEventHandler StartResettingParametersToDefaultAsync(CancellationToken ct, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<string> OnStatusString, Action<bool, string> OnComplete)
		{
			// Follows the same drain, command and confirmation pattern as setting the date/time,
			// with execCount bits for the prompt and for the completion message.
			bool IsSuccess = false;
			string MessageStr = "Unknown error.";
			var RecQue = new ConcurrentQueue<string>();

			MainForm.DeviceManager_DataReceivedEventHandler DataReceivedHandler = (AString) => {
				RecQue.Enqueue(AString);
            };

            Task.Factory.StartNew(() =>
			{
				try
                {
					string readAnswer;
					DateTime timeOut;
					ushort execCount = 0;

					OnActiveChanged?.Invoke(true);

					if (!ct.IsCancellationRequested)
					{
						OnSendString?.Invoke("\r");
						while (true)
						{
							while (RecQue.TryDequeue(out readAnswer)) ;
							Thread.Sleep(100);

							if (RecQue.IsEmpty) break;

							if (ct.IsCancellationRequested) break;
						}
					}

					if (!ct.IsCancellationRequested)
					{
						// The status text is reported before the command is sent, so the caller
						// can show progress while the reset runs.
						OnStatusString?.Invoke("Resetting parameters...");
						timeOut = DateTime.Now;
						OnSendString?.Invoke("RDP\r");
						while ((!ct.IsCancellationRequested) && (timeOut.AddMilliseconds(5000) > DateTime.Now))
						{
							if (RecQue.TryDequeue(out readAnswer))
							{
								// The confirmation prompt is answered with a single "y" and no
								// line ending, and seeing the prompt is what sets bit 1.
								if (readAnswer.Contains("Are you sure? y/n")) { 
									OnSendString?.Invoke("y"); 
									execCount |= 1; }
							}
							else
							{
								// The loop stops once the queue is empty after the prompt has been
								// answered.
								if (execCount == 1) break;
								else Thread.Sleep(50);
							}
						}
					}

					if ((execCount == 1) && (!ct.IsCancellationRequested))
					{
						timeOut = DateTime.Now;
						// No command is sent in this stage; it only waits up to 5 seconds for the
						// reader's completion line.
						while ((!ct.IsCancellationRequested) && (timeOut.AddMilliseconds(5000) > DateTime.Now))
						{
							if (RecQue.TryDequeue(out readAnswer))
							{
								// Completion needs the exact text; a partial match does not count.
								if (readAnswer.Equals("Default settings loaded")) execCount |= 2;
							}
							else
							{
								if (execCount == 3) break;
								else Thread.Sleep(50);
							}
						}
					}

					if (execCount == 3)
					{
						IsSuccess = true;
						MessageStr = "Reset parameters successfully completed.";
					}
					else if (execCount == 0) MessageStr = "HPR Lite Reader not responding.";
					else MessageStr = "HPR Lite reader stopped responding";
				}
                catch (Exception ex)
                {
					MessageStr = "Exception while resetting HPR Lite reader parameters:\r\n" + ex.Message;
				}
				finally
                {
					if (ct.IsCancellationRequested)
						MessageStr = "Operation canceled";

					OnActiveChanged?.Invoke(false);
					OnComplete?.Invoke(IsSuccess, MessageStr);
				}
			});

            return DataReceivedHandler;
		}

		/// <summary>
		/// Start erasing reader memory
		/// </summary>
		public static MainForm.DeviceManager_DataReceivedEventHandler StartErasingEntireMemoryAsync(CancellationToken ct, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<bool, string> OnComplete)
		{
			// Same pattern as the reset routine, but the answer to the confirmation goes out with
			// the command itself, and completion gets a longer wait.
			bool IsSuccess = false;
			string MessageStr = "Unknown error.";
			var RecQue = new ConcurrentQueue<string>();

			MainForm.DeviceManager_DataReceivedEventHandler DataReceivedHandler = (AString) => {
				RecQue.Enqueue(AString);
			};

			Task.Factory.StartNew(() =>
			{
				try
				{
					string readAnswer;
					DateTime timeOut;
					ushort execCount = 0;

					OnActiveChanged?.Invoke(true);

					if (!ct.IsCancellationRequested)
					{
						OnSendString?.Invoke("\r");
						while (true)
						{
							while (RecQue.TryDequeue(out readAnswer)) ;
							Thread.Sleep(100);

							if (RecQue.IsEmpty) break;

							if (ct.IsCancellationRequested) break;
						}
					}

					if (!ct.IsCancellationRequested)
					{
						timeOut = DateTime.Now;
						// The command and the "y" answer are sent in one write, so no prompt is
						// waited for; the "Erasing Entire Memory..." line alone marks the start.
						OnSendString?.Invoke("MEE\ry");
						while ((!ct.IsCancellationRequested) && (timeOut.AddMilliseconds(5000) > DateTime.Now))
						{
							if (RecQue.TryDequeue(out readAnswer))
							{
								if (readAnswer.Contains("Erasing Entire Memory...")) execCount |= 1;
							}
							else
							{
								if (execCount == 1) break;
								else Thread.Sleep(50);
							}
						}
					}

					if ((execCount == 1) && (!ct.IsCancellationRequested))
					{
						timeOut = DateTime.Now;
						// Erasing is given up to 25 seconds to report completion, which is longer
						// than the 5-second windows used elsewhere.
						while ((!ct.IsCancellationRequested) && (timeOut.AddMilliseconds(25000) > DateTime.Now))
						{
							if (RecQue.TryDequeue(out readAnswer))
							{
								if (readAnswer.Contains("Memory Erasing Complete")) execCount |= 2;
							}
							else
							{
								if (execCount == 3) break;
								else Thread.Sleep(50);
							}
						}
					}

					// Success needs both the start line and the completion line; seeing only the
					// start line yields the "stopped responding" message.
					if (execCount == 3)
					{
						MessageStr = "HPR Lite reader memory erased.";
						IsSuccess = true;
					}
					else if (execCount == 0) MessageStr = "HPR Lite reader not responding.";
					else MessageStr = "HPR Lite reader stopped responding";
				}
				catch (Exception ex)
				{
					MessageStr = "Exception while erasing reader memory:\r\n" + ex.Message;
				}
				finally
				{
					// Cancellation overrides any result message, including success, and OnComplete
					// is still called exactly once after the activity flag is cleared.
					if (ct.IsCancellationRequested)
						MessageStr = "Operation canceled";

					OnActiveChanged?.Invoke(false);
					OnComplete?.Invoke(IsSuccess, MessageStr);
				}
			});

			// The handler is returned while the task may still be running, and it must stay
			// attached until OnComplete has fired.
			return DataReceivedHandler;
		}
	}
}
