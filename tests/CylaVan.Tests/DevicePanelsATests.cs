/*
 * Drives each reader's settings manager through a scripted conversation with no device attached.
 * DoExchange hands the manager a send callback that records every command and, when a reply is
 * scripted for that command, pushes the reply lines into the data handler the manager returned,
 * then waits for the completion callback. DoEchoed builds such scripts for readers that echo each
 * command line before answering it. Each test checks the decoded values and also the exact order
 * of the commands sent, so a change to a manager's command sequence fails here even when the
 * values still decode.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using CylaVan;
using Xunit;

namespace CylaVan.Tests
{
    public class DevicePanelsATests
    {
        /// <summary>
        /// Runs a settings read as MainForm starts it: every command it sends (bytes as one-character strings) is
        /// answered with the lines AReplies holds for it, fed into the handler the read returned. Returns what the
        /// read completed with; ASent gets the commands it sent.
        /// </summary>
        private static T DoExchange<T>(Func<Action<string>, Action<T>, MainForm.DeviceManager_DataReceivedEventHandler> AStart, Dictionary<string, string[]> AReplies, out List<string> ASent)
        {
            // The list is locked because the send callback runs on whatever thread the manager
            // sends from.
            List<string> ACommands = new List<string>();
            TaskCompletionSource<T> AResult = new TaskCompletionSource<T>();
            MainForm.DeviceManager_DataReceivedEventHandler AHandler = null;
            // The send callback can run before AStart returns, while AHandler is still null;
            // declaring the variable first lets the closure pick up the handler once it is
            // assigned.
            AHandler = AStart(ACommand =>
            {
                lock (ACommands)
                    ACommands.Add(ACommand);
                if (AReplies.TryGetValue(ACommand, out string[] ALines))
                {
                    // Waits up to 2 s for that assignment, then feeds the replies synchronously
                    // inside the send call, on the sending thread.
                    SpinWait.SpinUntil(() => Volatile.Read(ref AHandler) != null, 2000);
                    foreach (string ALine in ALines)
                        AHandler(ALine);
                }
            }, AResult.SetResult);
            // 20 s bounds a manager that never completes; a command with no scripted reply relies
            // on the manager's own timeout to end the read.
            Assert.True(AResult.Task.Wait(20000));
            ASent = ACommands;
            return AResult.Task.Result;
        }

        /// <summary>Replies of an HPR Lite / GPR Plus: each command line echoed, then its answer lines.</summary>
        private static Dictionary<string, string[]> DoEchoed(params string[][] AExchanges)
        {
            Dictionary<string, string[]> AReplies = new Dictionary<string, string[]>();
            foreach (string[] AExchange in AExchanges)
            {
                // Cloned so that trimming the first element leaves the caller's array unchanged.
                string[] ALines = (string[])AExchange.Clone();
                // The echo is the command without its carriage return, so "rdt\r" is echoed as
                // "rdt".
                ALines[0] = ALines[0].TrimEnd('\r');
                // A command that already ends in "\r" is used as the key unchanged; others get
                // "\r\n". So {"rut", "HPR Lite"} becomes key "rut\r\n" with reply lines "rut",
                // "HPR Lite".
                AReplies[AExchange[0] + (AExchange[0].EndsWith("\r") ? "" : "\r\n")] = ALines;
            }
            return AReplies;
        }

        [Fact]
        public void HPRPlusReadsListingThenFirmwareVersion()
        {
            // Single bytes the manager writes reach ASend as one-character strings, so they appear
            // in ASent and can match a key.
            var AResult = DoExchange<Tuple<bool, SettingsManager_HPRPlus.tSettings>>((ASend, ADone) => SettingsManager_HPRPlus.StartReadingSettingsAsync(CancellationToken.None,
                b => ASend(((char)b).ToString()), ASend, null, (F_Success, ASettings) => ADone(Tuple.Create(F_Success, ASettings))),
                new Dictionary<string, string[]>
                {
                    ["sla\r"] = new[] { "1. Reader ID = 0A", "8. Tag Format = 1 (DEC)", "45. Fastag Enable = Yes" },
                    ["\rRFV\r"] = new[] { "Software version: 3.12.4" },
                }, out List<string> ASent);

            Assert.True(AResult.Item1);
            SettingsManager_HPRPlus.tSettings AValues = AResult.Item2;
            // The listing value "0A" is read as hex, giving 10.
            Assert.Equal(10M, AValues.ReaderID.ParamValue);
            Assert.Equal(1M, AValues.TagDisplayFormat.ParamValue);
            Assert.True(AValues.FastagDetection.ParamValue);
            // The listing has no Tag Record Format line, yet the test expects "Full".
            Assert.Equal("Full", AValues.TagRecordFormat.ParamValueStr);
            Assert.Equal(new[] { 3, 12, 4 }, new[] { AValues.ReaderInformation.FirmwareVersionMajor, AValues.ReaderInformation.FirmwareVersionMinor, AValues.ReaderInformation.FirmwareVersionBuild });
            // The firmware query goes out only after the listing has been answered.
            Assert.Equal(new[] { "sla\r", "\rRFV\r" }, ASent);
        }

        [Fact]
        public void HPRPlusUnansweredReadEndsInUnableToCommunicate()
        {
            // There is no byte sender and no scripted reply, so every command goes unanswered.
            var AResult = DoExchange<Tuple<bool, SettingsManager_HPRPlus.tSettings>>((ASend, ADone) => SettingsManager_HPRPlus.StartReadingSettingsAsync(CancellationToken.None,
                null, ASend, null, (F_Success, ASettings) => ADone(Tuple.Create(F_Success, ASettings))),
                new Dictionary<string, string[]>(), out List<string> ASent);

            Assert.False(AResult.Item1);
            Assert.Equal("HPR Plus reader not responding.", AResult.Item2.ErrorMessage);
            // The listing command is sent twice before the read gives up.
            Assert.Equal(new[] { "sla\r", "sla\r" }, ASent);
        }

        [Fact]
        public void HPRLiteAnswersAfterEchoGiveIdentitySettingsAndClock()
        {
            var AResult = DoExchange<Tuple<bool, SettingsManager_HPRLite.tSettings>>((ASend, ADone) => SettingsManager_HPRLite.StartReadingSettingsAsync(CancellationToken.None,
                null, ASend, null, null, (F_Success, ASettings) => ADone(Tuple.Create(F_Success, ASettings))),
                DoEchoed(new[] { "---", "OK" }, new[] { "rut", "HPR Lite" }, new[] { "++", "OK" }, new[] { ">read_pgm 10", "OK(30012-0A2)" },
                    new[] { "rfv", "2.10.3" }, new[] { "rdt\r", "03/07/2025 10:20:30" },
                    new[] { "sla\r", "2. Unit Name = Barn", "4. Timestamp Format = 2 (MDY)", "12. Beeper Enable = No", "17. Bluetooth Password = 4321" }),
                out List<string> ASent);

            Assert.True(AResult.Item1);
            SettingsManager_HPRLite.tSettings AValues = AResult.Item2;
            Assert.Equal("30012-0A2", AValues.ReaderInformation.PartNumber);
            Assert.Equal(new[] { 2, 10, 3 }, new[] { AValues.ReaderInformation.FirmwareVersionMajor, AValues.ReaderInformation.FirmwareVersionMinor, AValues.ReaderInformation.FirmwareVersionBuild });
            Assert.Equal("Barn", AValues.UnitName.ParamValue);
            // The listing's "2 (MDY)" decodes to DateFormat 1. The clock reply 03/07/2025 is read
            // month first, giving 7 March.
            Assert.Equal(1M, AValues.DateFormat.ParamValue);
            Assert.False(AValues.Beeper.ParamValue);
            Assert.Equal("4321", AValues.BluetoothPinCode.ParamValue);
            Assert.Equal(new DateTime(2025, 3, 7, 10, 20, 30), AValues.ReaderInformation.PresentDateTime);
            // "---" is sent again after the part number. "sla\r" and "rdt\r" end in a bare
            // carriage return, unlike the earlier line commands.
            Assert.Equal(new[] { "---\r\n", "rut\r\n", "++\r\n", ">read_pgm 10\r\n", "---\r\n", "rfv\r\n", "sla\r", "rdt\r" }, ASent);
        }

        [Fact]
        public void GPRPlusReadsPartNumberVersionAndSettings()
        {
            var AResult = DoExchange<Tuple<bool, SettingsManager_GPRPlus.tSettings>>((ASend, ADone) => SettingsManager_GPRPlus.StartReadingSettingsAsync(CancellationToken.None,
                null, ASend, null, null, (F_Success, ASettings) => ADone(Tuple.Create(F_Success, ASettings))),
                DoEchoed(new[] { "---", "OK" }, new[] { "rut", "GPR Plus" }, new[] { "++", "OK" }, new[] { ">read_pgm 10", "OK(30005-0A2)" },
                    new[] { ">ri", "FW version:2.10.3,1" }, new[] { "rdt\r", "03/07/2025 10:20:30" },
                    new[] { "sla\r", "1. Reader ID = 07", "4. Timestamp Format = 2 (MDY)", "9. Memory = 1 (Disabled)", "15. Bluetooth Password = 1234" }),
                out List<string> ASent);

            Assert.True(AResult.Item1);
            SettingsManager_GPRPlus.tSettings AValues = AResult.Item2;
            Assert.Equal("30005-0A2", AValues.ReaderInformation.PartNumber);
            // The version comes from "FW version:2.10.3,1"; the number after the comma is not part
            // of the three compared.
            Assert.Equal(new[] { 2, 10, 3 }, new[] { AValues.ReaderInformation.FirmwareVersionMajor, AValues.ReaderInformation.FirmwareVersionMinor, AValues.ReaderInformation.FirmwareVersionBuild });
            Assert.Equal(7M, AValues.ReaderID.ParamValue);
            // "1 (Disabled)" must decode as false.
            Assert.False(AValues.MemoryEnabled.ParamValue);
            Assert.Equal(new DateTime(2025, 3, 7, 10, 20, 30), AValues.ReaderInformation.PresentDateTime);
            // The GPR Plus asks ">ri" for its version where the HPR Lite sends "rfv", and it does
            // so before the second "---".
            Assert.Equal(new[] { "---\r\n", "rut\r\n", "++\r\n", ">read_pgm 10\r\n", ">ri\r\n", "---\r\n", "sla\r", "rdt\r" }, ASent);
        }

        [Fact]
        public void RS601DecodesLetterRepliesAfterItsBanner()
        {
            SettingsManager_RS601.tSettings AValues = DoExchange<SettingsManager_RS601.tSettings>((ASend, ADone) => SettingsManager_RS601.StartReadingSettingsAsync(CancellationToken.None,
                b => ASend(((char)b).ToString()), ASend, null, ADone),
                new Dictionary<string, string[]>
                {
                    ["\rP"] = new[] { "*A-9", "*Valbelio Portable Reader", "*A-5", "*Z-12", "*O-1E", "*I-4001", "*Y-01", "*S-04", "*B-0900CC", "*F-0105" },
                    ["u"] = new[] { "*U-01" },
                }, out List<string> ASent);

            Assert.True(AValues.AllValid);
            // Only replies after the banner line count, so the earlier "*A-9" must not become a
            // ReadTime of 9.
            Assert.Equal(5M, AValues.ReadTime.ParamValue);
            Assert.Equal(1M, AValues.DateFormat.ParamValue);
            Assert.Equal(2M, AValues.DateSeparator.ParamValue);
            Assert.Equal(30M, AValues.PowerOffTime.ParamValue);
            Assert.True(AValues.WirelessSync.ParamValue);
            Assert.Equal(1M, AValues.PowerOnReadState.ParamValue);
            Assert.True(AValues.SendTimestamp.ParamValue);
            // The leading "\r" has no scripted reply. ESC goes out after the "\rP" listing and
            // before "u".
            Assert.Equal(new[] { "\r", "\rP", "\u001b", "u" }, ASent);
        }

        [Fact]
        public void PocketReadsConsoleStatusAndLeavesConsole()
        {
            SettingsManager_Pocket.tSettings AValues = DoExchange<SettingsManager_Pocket.tSettings>((ASend, ADone) => SettingsManager_Pocket.StartReadingSettingsAsync(CancellationToken.None,
                b => ASend(((char)b).ToString()), ASend, null, ADone),
                new Dictionary<string, string[]>
                {
                    ["\u001b"] = new[] { "Pocket Reader Console" },
                    ["s"] = new[] { "  BIO-THERMO: disabled", "  Memory: enabled", "  Store temperature in memory: enabled", "  Language: English" },
                }, out List<string> ASent);

            Assert.True(AValues.AllValid);
            Assert.False(AValues.BioThermDetection.ParamValue);
            Assert.True(AValues.MemoryEnabled.ParamValue);
            Assert.True(AValues.StoreTempToMemoryEnabled.ParamValue);
            // "x" is sent before ESC opens the console and again last to leave it.
            Assert.Equal(new[] { "x", "\u001b", "s", "x" }, ASent);
        }

        [Fact]
        public void IS1001ClockIsSetWithColonsWhateverTheComputerCulture()
        {
            // DefaultThreadCurrentCulture is process-wide and applies to threads that have no
            // culture set, so the old value is kept and restored in finally. Test parallelization
            // is off, so no other test runs under it.
            CultureInfo ACulture = CultureInfo.DefaultThreadCurrentCulture;
            // fi-FI writes times with dots, so a culture-formatted time would read 14.05.09 and
            // match no scripted key.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("fi-FI");
            try
            {
                // 2 January 2026 must go out month first as 01.02.2026. Any command that differs
                // from both keys gets no reply, and the set then fails.
                bool F_Success = DoExchange<bool>((ASend, ADone) => SettingsManager_IS1001.StartSettingDateTimeAsync(CancellationToken.None,
                    new DateTime(2026, 1, 2, 14, 5, 9), ASend, null, (F_Set, AMessage) => ADone(F_Set)),
                    new Dictionary<string, string[]>
                    {
                        ["RDS01.02.2026\r"] = new[] { "INF: New Reader Date: 01/02/2026" },
                        ["RTS14:05:09\r"] = new[] { "INF: New Reader Time: 14:05:09" },
                    }, out List<string> ASent);

                Assert.True(F_Success);
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = ACulture;
            }
        }
    }
}
