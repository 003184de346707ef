/*
 * Drives the device settings readers and the firmware programmer form against scripted replies.
 * For the low-level readers, the probe is answered with a framed payload and each command string
 * with text lines. The ASR650 readers get Agrident frames, or raw replies passed to the data
 * handler they return. Reads start on dedicated threads through tOwnThreadScheduler, and the tests
 * wait with timeouts on a TaskCompletionSource or a cancellation flag. The programmer tests step
 * FormAppProg by invoking its timer tick until one more frame is sent, then check each frame in
 * turn, and each test clears MainForm.F_CommToAppProg at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CylaVan;
using Xunit;
using static CylaVan.Tests.tTestHelpers;

namespace CylaVan.Tests
{
    public class DevicePanelsBTests
    {
        /// <summary>The ASR650's reply "02 F0 data CRC8 03" (DLE before 02/03/10, CRC8 over all after STX).</summary>
        private static byte[] DoAgridentFrame(params byte[] AData)
        {
            List<byte> AFrame = new List<byte> { 0x02, 0xF0 };
            foreach (byte AByte in AData)
            {
                if ((AByte == 0x02) || (AByte == 0x03) || (AByte == 0x10))
                    AFrame.Add(0x10);
                AFrame.Add(AByte);
            }
            // CRC8 is folded from zero over the whole frame built so far, including the STX, the
            // F0 and any DLE bytes added.
            byte ACrc = AFrame.Aggregate((byte)0, (c, b) => tCRC8.DoCRC8_CCITT(c, b));
            // When the CRC equals a control byte, a DLE goes in before it and is folded into the
            // CRC. The byte sent is then the CRC over everything before it, that DLE included.
            if ((ACrc == 0x02) || (ACrc == 0x03) || (ACrc == 0x10))
            {
                AFrame.Add(0x10);
                ACrc = tCRC8.DoCRC8_CCITT(ACrc, 0x10);
            }
            AFrame.Add(ACrc);
            AFrame.Add(0x03);
            return AFrame.ToArray();
        }

        /// <summary>Runs each task on a thread of its own: a read started in one starts its loop here too, not in the pool.</summary>
        private sealed class tOwnThreadScheduler : TaskScheduler
        {
            /// <summary>
            /// Each queued task gets a new background thread. Refusing inline execution keeps the
            /// waiting test thread from running the task itself.
            /// </summary>
            protected override void QueueTask(Task ATask) => new Thread(() => TryExecuteTask(ATask)) { IsBackground = true }.Start();
            protected override bool TryExecuteTaskInline(Task ATask, bool F_Queued) => false;
            protected override IEnumerable<Task> GetScheduledTasks() => Enumerable.Empty<Task>();
        }

        private static T DoOnOwnThreads<T>(Func<T> AStart)
        {
            // While AStart runs, TaskScheduler.Current is this scheduler. Tasks it starts through
            // Task.Factory without naming a scheduler therefore get threads of their own, not pool
            // threads.
            return Task.Factory.StartNew(AStart, CancellationToken.None, TaskCreationOptions.None, new tOwnThreadScheduler()).Result;
        }

        /// <summary>
        /// Runs a low-level probed settings read (IS1001, IS1001-MC, BLE logger) as MainForm joins it: the probe
        /// "0D A5 05 A4 70 0D" is answered with APayload framed and passed through the low-level receiver (none when
        /// null), each command string with its lines. ASent gets the command strings.
        /// </summary>
        private static T DoLowLevelRead<T>(Func<Action<byte>, Action<string>, Action<T>, MainForm.tCombinedDataReceivedEvent> AStart, byte[] APayload,
            Dictionary<string, string[]> AReplies, List<string> ASent)
        {
            TaskCompletionSource<T> AResult = new TaskCompletionSource<T>();
            List<byte> ABytes = new List<byte>();
            // The callbacks reach the events object through this captured variable, which is set
            // only once AStart returns. A reply issued before then would find it still null.
            MainForm.tCombinedDataReceivedEvent AEvents = null;
            AEvents = DoOnOwnThreads(() => AStart(AByte =>
            {
                ABytes.Add(AByte);
                // Sent bytes build up across all sends. The probe is answered only while the whole
                // sequence sent so far equals it, so a probe that follows other bytes, or a second
                // probe, gets no answer. A null APayload leaves the probe unanswered.
                if ((APayload != null) && ABytes.SequenceEqual(new byte[] { 0x0D, 0xA5, 0x05, 0xA4, 0x70, 0x0D }))
                {
                    // The payload is framed and run through a fresh low-level receiver, so the
                    // read gets it back through LowLevelDataReceivedEvent.
                    object AProtocol = Activator.CreateInstance(CommProtocol, true);
                    foreach (byte AFrameByte in DoLowLevelFrame(APayload))
                        DoFeed(AProtocol, "VelnoriaLowLevelProtocol", AFrameByte, new Action<byte[]>(d => AEvents.LowLevelDataReceivedEvent(d)));
                }
            }, ACommand =>
            {
                // Every command string is recorded. An exact key match delivers its lines one by
                // one, inside the send call, and an unknown command gets no reply.
                ASent.Add(ACommand);
                if (AReplies.TryGetValue(ACommand, out string[] ALines))
                    foreach (string ALine in ALines)
                        AEvents.DataReceivedEvent(ALine);
            }, AResult.SetResult));
            // The result arrives through ADone, which calls SetResult. After 15 s without a result
            // the test fails instead of blocking.
            Assert.True(AResult.Task.Wait(15000));
            return AResult.Task.Result;
        }

        /// <summary>
        /// Hands the ASR650 reply "01 06 AData" to the read's handler 50 ms later, from a thread of its own; AHandler
        /// gives the handler then, as a command can be sent before the read has returned it.
        /// </summary>
        private static void DoReplyLater(Func<MainForm.DeviceManager_DataReceivedEventHandler> AHandler, params byte[] AData)
        {
            // AHandler is evaluated only after the 50 ms sleep, so it returns the handler variable
            // assigned once the read has started. The reply is the Base64 of 01 06 followed by
            // AData.
            new Thread(() => { Thread.Sleep(50); AHandler()(Convert.ToBase64String(new byte[] { 0x01, 0x06 }.Concat(AData).ToArray())); }).Start();
        }

        /// <summary>
        /// Only the length and the first byte vary between device kinds; every other byte stays
        /// zero.
        /// </summary>
        private static byte[] DoPayload(int ALength, byte AFirst)
        {
            byte[] APayload = new byte[ALength];
            APayload[0] = AFirst;
            return APayload;
        }

        [Fact]
        public void IS1001ReadTakesProbeStatusReportAndClock()
        {
            List<string> ASent = new List<string>();
            // The read sends the probe and takes the 43-byte payload. It then sends RFS and rdt in
            // that order, and their text fills the firmware version, the reader ID, the network
            // mode and the clock.
            var AResult = DoLowLevelRead<Tuple<bool, SettingsManager_IS1001.tSettings>>((ASendByte, ASend, ADone) => SettingsManager_IS1001.StartReadingSettingsAsync(CancellationToken.None,
                ASendByte, ASend, null, (F_Success, ASettings) => ADone(Tuple.Create(F_Success, ASettings))),
                DoPayload(43, 0x02), new Dictionary<string, string[]>
                {
                    ["\rRFS\r"] = new[] { "INF: Full Status Report", "  Application Firmware Version: 2.3.1", "  Reader ID: 05", "  Network Mode: MTS Node", "INF: End Of Full Status Report" },
                    ["rdt\r"] = new[] { "  Date: 03/07/2025", "  Time: 10:20:30" },
                }, ASent);

            Assert.True(AResult.Item1);
            SettingsManager_IS1001.tSettings AValues = AResult.Item2;
            Assert.Equal(6192, (int)AValues.ReaderInformation.AppCode);
            Assert.Equal(new ushort[] { 2, 3, 1 }, new[] { AValues.ReaderInformation.FirmwareVersionMajor, AValues.ReaderInformation.FirmwareVersionMinor, AValues.ReaderInformation.FirmwareVersionBuild });
            Assert.Equal(5M, AValues.ReaderID.ParamValue);
            // The reply line "Network Mode: MTS Node" reads back as 0.
            Assert.Equal(0M, AValues.NetworkMode.ParamValue);
            Assert.Equal(new DateTime(2025, 3, 7, 10, 20, 30), AValues.ReaderInformation.PresentDateTime);
            Assert.Equal(new[] { "\rRFS\r", "rdt\r" }, ASent);
        }

        [Fact]
        public void IS1001UnansweredProbeEndsInUnableToCommunicate()
        {
            List<string> ASent = new List<string>();
            var AResult = DoLowLevelRead<Tuple<bool, SettingsManager_IS1001.tSettings>>((ASendByte, ASend, ADone) => SettingsManager_IS1001.StartReadingSettingsAsync(CancellationToken.None,
                ASendByte, ASend, null, (F_Success, ASettings) => ADone(Tuple.Create(F_Success, ASettings))),
                null, new Dictionary<string, string[]>(), ASent);

            // Without a probe reply the read fails. It returns settings with AppCode 0 and sends
            // no command strings.
            Assert.False(AResult.Item1);
            Assert.Equal(0, (int)AResult.Item2.ReaderInformation.AppCode);
            Assert.Empty(ASent);
        }

        [Fact]
        public void IS1001MCReadTakesVersionsControllerAndNodeSections()
        {
            List<string> ASent = new List<string>();
            // The MC variant asks for RFV before RFS. Node 02 in the replies lands at index 1 of
            // the node arrays, and node index 0, never mentioned, stays unreported with its
            // exciter level undetected.
            var AResult = DoLowLevelRead<Tuple<bool, SettingsManager_IS1001MC.tSettings>>((ASendByte, ASend, ADone) => SettingsManager_IS1001MC.StartReadingSettingsAsync(CancellationToken.None,
                ASendByte, ASend, null, (F_Success, ASettings) => ADone(Tuple.Create(F_Success, ASettings))),
                DoPayload(154, 0x03), new Dictionary<string, string[]>
                {
                    ["\rRFV\r"] = new[] { "  Controller Appl. Firmware Version: 1.4.2", "  Reader Node 02 Appl. Firmware Version: 2.3.1", "INF: End Of Firmware Report" },
                    ["RFS\r"] = new[] { "  ID: 07", "Reader Node 02:", "  Connected: Yes", "  Exciter Voltage Level: 5", "INF: End Of Full Status Report" },
                    ["rdt\r"] = new[] { "  Date: 03/07/2025", "  Time: 10:20:30" },
                }, ASent);

            Assert.True(AResult.Item1);
            SettingsManager_IS1001MC.tSettings AValues = AResult.Item2;
            Assert.Equal(7M, AValues.ControllerID.ParamValue);
            Assert.Equal(new ushort[] { 1, 4, 2 }, new[] { AValues.ControllerInformation.FirmwareVersionMajor, AValues.ControllerInformation.FirmwareVersionMinor, AValues.ControllerInformation.FirmwareVersionBuild });
            Assert.Equal(3, (int)AValues.NodeReaderInformation[1].FirmwareVersionMinor);
            Assert.True(AValues.NodeSettings[1].NodeReported);
            Assert.False(AValues.NodeSettings[0].NodeReported);
            Assert.Equal(5M, AValues.NodeSettings[1].NodeExciterLevel.ParamValue);
            Assert.False(AValues.NodeSettings[0].NodeExciterLevel.ParamDetected);
            Assert.Equal(new[] { "\rRFV\r", "RFS\r", "rdt\r" }, ASent);
        }

        [Fact]
        public void BLELoggerReadTakesStatusReportWithItsClock()
        {
            List<string> ASent = new List<string>();
            // The BLE logger's single RFS reply carries the clock too, so no rdt is sent.
            // "Attached Reader Type: ASR650" reads back as 3.
            SettingsManager_BLE.tSettings AValues = DoLowLevelRead<SettingsManager_BLE.tSettings>((ASendByte, ASend, ADone) => SettingsManager_BLE.StartReadingSettingsAsync(CancellationToken.None,
                ASendByte, ASend, null, ADone),
                DoPayload(7, 0x08), new Dictionary<string, string[]>
                {
                    ["\rRFS\r"] = new[] { "  Application Firmware Version: 1.6.0", "  Unique Delay: 30 sec", "  Attached Reader Type: ASR650", "  Date: 03/07/2025", "  Time: 10:20:30", "INF: End Of Full Status Report" },
                }, ASent);

            Assert.Equal(6230, (int)AValues.LoggerInformation.AppCode);
            Assert.Equal(6, (int)AValues.LoggerInformation.FirmwareVersionMinor);
            Assert.Equal(30M, AValues.UniqueDelay.ParamValue);
            Assert.Equal(3M, AValues.AttachedReader.ParamValue);
            Assert.Equal(new DateTime(2025, 3, 7, 10, 20, 30), AValues.LoggerInformation.PresentDateTime);
            Assert.Equal(new[] { "\rRFS\r" }, ASent);
        }

        [Fact]
        public void ASR650ReadDecodesAgridentRepliesFromTheDirectChannel()
        {
            // Replies are keyed by the Base64 of the exact framed command, so a command framed any
            // other way gets no reply.
            Dictionary<string, byte[]> AReplies = new Dictionary<string, byte[]>();
            void DoReply(byte[] ACommand, params byte[] AData) => AReplies[Convert.ToBase64String(SettingsManager_ASR650.CreateASR650Frame(ACommand))] = new byte[] { 0x01, 0x06 }.Concat(AData).ToArray();
            DoReply(new byte[] { 0x08 }, 0x08, 0, 0, 0, 0, 0x00, 0xBC, 0x61, 0x4E);
            DoReply(new byte[] { 0x09 }, 0x09, (byte)'2', (byte)'.', (byte)'0', (byte)'4');
            DoReply(new byte[] { 0x29, 0x36 }, 0x29, 0x10);
            DoReply(new byte[] { 0x97 }, 0x97, 0x00);
            DoReply(new byte[] { 0x29, 0x33 }, 0x29, 0x02);
            DoReply(new byte[] { 0x29, 0x39 }, 0x29, 0x03);
            DoReply(new byte[] { 0xC4 }, 0xC4, 0x05);
            DoReply(new byte[] { 0x29, 0x45 }, 0x29, 0x46);
            DoReply(new byte[] { 0x29, 0x40 }, 0x29, 0x01);
            DoReply(new byte[] { 0x29, 0x3F }, 0x29, 0x00);
            // ReaderID is asserted as 16 from this reply byte, and ActiveAntennas as 21 from the
            // 0x15 below.
            DoReply(new byte[] { 0xC5 }, 0xC5, 16);
            DoReply(new byte[] { 0xC2 }, 0xC2, 0x15, 0x00);

            object AProtocol = Activator.CreateInstance(CommProtocol, true);
            TaskCompletionSource<SettingsManager_ASR650.tSettings> AResult = new TaskCompletionSource<SettingsManager_ASR650.tSettings>();
            MainForm.DeviceManager_DataReceivedEventHandler AHandler = null;
            // The send callback answers at once. Each reply is wrapped in an Agrident frame and
            // fed through one shared receiver, and the decoded data goes to the read's handler as
            // Base64. AHandler is the handler that StartReadingSettingsAsync returns.
            AHandler = DoOnOwnThreads(() => SettingsManager_ASR650.StartReadingSettingsAsync(CancellationToken.None, null, ACommand =>
            {
                if (AReplies.TryGetValue(Convert.ToBase64String(ACommand), out byte[] AData))
                    foreach (byte AByte in DoAgridentFrame(AData))
                        DoFeed(AProtocol, "AgridentProtocol", AByte, new Action<byte[], byte[]>((d, f) => AHandler(Convert.ToBase64String(d))));
            }, null, AResult.SetResult));
            Assert.True(AResult.Task.Wait(15000));

            SettingsManager_ASR650.tSettings AValues = AResult.Task.Result;
            Assert.True(AValues.AllValid);
            Assert.Equal("12345678", AValues.SerialNumber.ParamValue);
            Assert.Equal("2.04", AValues.FirmwareVersion.ParamValue);
            Assert.Equal(16M, AValues.ReaderID.ParamValue);
            Assert.Equal(1M, AValues.OperationMode.ParamValue);
            Assert.Equal(0M, AValues.TagDetection.ParamValue);
            Assert.Equal(3M, AValues.ScanTime.ParamValue);
            Assert.Equal(5M, AValues.ScanSpeed.ParamValue);
            Assert.Equal(3M, AValues.RFPower.ParamValue);
            Assert.True(AValues.PowerOnTuning.ParamValue);
            Assert.False(AValues.BackgroundTuning.ParamValue);
            Assert.Equal(SettingsManager_ASR650.tMUX16Type, AValues.MUXType.ParamValue);
            Assert.Equal(21M, AValues.ActiveAntennas.ParamValue);
        }

        [Fact]
        public void ASR650DiagnosticsPairEachRoundsSignalWithItsOwnReply()
        {
            byte ASignal = 30;
            List<decimal> ALevels = new List<decimal>();
            CancellationTokenSource ACancel = new CancellationTokenSource();
            MainForm.DeviceManager_DataReceivedEventHandler AHandler = null;
            AHandler = DoOnOwnThreads(() => SettingsManager_ASR650.StartReadingDiags2Async(ACancel.Token, null, ACommand =>
            {
                // Index 3 is the first command byte after the three header bytes, as
                // ARequest.Skip(3) below also shows. Each reply comes later from its own thread,
                // while the read is waiting.
                switch (ACommand[3])
                {
                    case 0x08: DoReplyLater(() => AHandler, 0x08, 0, 0, 0, 0, 0, 0, 0, 1); break;
                    case 0xC5: DoReplyLater(() => AHandler, 0xC5, 8); break;
                    case 0xC2: DoReplyLater(() => AHandler, 0xC2, 0x01, 0x00); break;
                    case 0x8F: DoReplyLater(() => AHandler, 0x8F, 0x04, 0xB0, 5, 40, 0, 0, 0, 0, 50); break;
                    // Each 0x85 request gets a signal 10 higher than the last, so the two rounds
                    // see 30 and 40. The asserted 388 and 517 come from those two values only if
                    // each round is paired with its own reply.
                    case 0x85: DoReplyLater(() => AHandler, 0x85, ASignal); ASignal += 10; break;
                }
            }, ADiags =>
            {
                ALevels.Add(ADiags.AntennaDiags[0].SignalLevel);
                // Cancelling after the second result stops the loop, and the test waits on that
                // same token.
                if (ALevels.Count == 2)
                    ACancel.Cancel();
            }, null));

            // SpinUntil returns false after 10 s, which fails the test instead of leaving it
            // hanging.
            Assert.True(SpinWait.SpinUntil(() => ACancel.IsCancellationRequested, 10000));
            Assert.Equal(new[] { 388M, 517M }, ALevels);
        }

        [Fact]
        public void ASR650SignalRequestEscapesItsBytesAndPassesOnTheTrace()
        {
            byte[] ARequest = null;
            SettingsManager_ASR650.tReaderSignal ASignal = null;
            CancellationTokenSource ACancel = new CancellationTokenSource();
            MainForm.DeviceManager_DataReceivedEventHandler AHandler = null;
            AHandler = DoOnOwnThreads(() => SettingsManager_ASR650.StartReadingSignalAsync(ACancel.Token, null, ACommand =>
            {
                switch (ACommand[3])
                {
                    case 0x08: DoReplyLater(() => AHandler, 0x08, 0, 0, 0, 0, 0, 0, 0, 1); break;
                    case 0xC5: DoReplyLater(() => AHandler, 0xC5, 8); break;
                    case 0xC2: DoReplyLater(() => AHandler, 0xC2, 0x02, 0x00); break;
                    // The 0xA0 request is kept so its escaping can be checked. Its reply carries
                    // 512 bytes that run 0 to 255 twice.
                    case 0xA0: ARequest = ACommand; DoReplyLater(() => AHandler, new byte[] { 0xA0 }.Concat(Enumerable.Range(0, 512).Select(i => (byte)i)).ToArray()); break;
                }
            }, AActive => new SettingsManager_ASR650.tReaderSignalParams { AntennaID = 1, Zoom = 3, Offset = 0x1002 }, ASignalRead =>
            {
                ASignal = ASignalRead;
                ACancel.Cancel();
            }, null));

            Assert.True(SpinWait.SpinUntil(() => ACancel.IsCancellationRequested, 10000));
            // Each 0x10, 0x02 and 0x03 in the request body has a 0x10 before it. The nine bytes
            // after the header are therefore A0 followed by four escaped bytes.
            Assert.Equal(new byte[] { 0xA0, 0x10, 0x10, 0x10, 0x02, 0x10, 0x03, 0x10, 0x02 }, ARequest.Skip(3).Take(9));
            Assert.Equal(Enumerable.Range(0, 512).Select(i => (byte)i), ASignal.Values);
            Assert.Equal(3, ASignal.Zoom);
        }

        [Fact]
        public void FramesUnfinishedInTimeOrBadlyEndedAreDropped()
        {
            object AProtocol = Activator.CreateInstance(CommProtocol, true);
            byte[] AReceived = null;
            Action<byte[], byte[]> AOnFrame = (d, f) => AReceived = d;
            byte[] AFrame = DoAgridentFrame(0x01, 0x06, 0x29, 0x10);
            // Three bytes go in, then 20 timer ticks, then the rest. The stall drops the partial
            // frame, and the remaining bytes alone never make up a frame, so nothing is reported.
            foreach (byte AByte in AFrame.Take(3))
                DoFeed(AProtocol, "AgridentProtocol", AByte, AOnFrame);
            for (int i = 0; i < 20; i++)
                CommProtocol.GetMethod("TimerTick").Invoke(AProtocol, null);
            foreach (byte AByte in AFrame.Skip(3))
                DoFeed(AProtocol, "AgridentProtocol", AByte, AOnFrame);
            Assert.Null(AReceived);
            // The same frame fed whole to the same receiver is then accepted. Its 0x10 data byte,
            // escaped on the wire, comes back unescaped.
            foreach (byte AByte in AFrame)
                DoFeed(AProtocol, "AgridentProtocol", AByte, AOnFrame);
            Assert.Equal(new byte[] { 0x01, 0x06, 0x29, 0x10 }, AReceived);

            byte[] APayload = null;
            Action<byte[]> AOnPayload = d => APayload = d;
            byte[] ALowLevel = DoLowLevelFrame(0x08, 0x01, 0x02);
            // The last byte is overwritten with 0x0A, so the frame ends badly and must be dropped.
            ALowLevel[ALowLevel.Length - 1] = 0x0A;
            foreach (byte AByte in ALowLevel)
                DoFeed(AProtocol, "VelnoriaLowLevelProtocol", AByte, AOnPayload);
            Assert.Null(APayload);
            Assert.True(DoFeed(AProtocol, "VelnoriaLowLevelProtocol", 0xA4, AOnPayload));
            Assert.False(DoFeed(AProtocol, "VelnoriaLowLevelProtocol", 0x02, AOnPayload));
            Assert.False(DoFeed(AProtocol, "VelnoriaLowLevelProtocol", (byte)'T', AOnPayload));
        }

        /// <summary>Hands AReply to the programmer and ticks it until it sends its next frame.</summary>
        private static byte[] DoNextSent(FormAppProg AForm, List<byte[]> ASent, byte[] AReply = null)
        {
            // The reply goes in first. Up to six ticks then run until the send list grows, and the
            // test fails if it has not. Only the last new frame is returned.
            if (AReply != null)
                AForm.DataReceivedEvent(AReply, AReply.Length);
            int ACount = ASent.Count;
            for (int i = 0; (i < 6) && (ASent.Count == ACount); i++)
                DoInvoke(AForm, "timerProg_Tick");
            Assert.True(ASent.Count > ACount);
            return ASent.Last();
        }

        [Fact]
        public void IS1001ProgrammerGoesFromBootloaderToExitOnReaderAcks()
        {
            List<byte[]> ASent = new List<byte[]>();
            using (FormAppProg AForm = DoStartProgramming(0x1830, 128, ASent))
            {
                Assert.Equal(new byte[] { 0x0D, 0xA5, 0x05, 0xA4, 0x90, 0x0D }, DoNextSent(AForm, ASent));
                // ProgTime is set 4 s in the past, so the next tick finds its wait over without a
                // real delay.
                DoSet(AForm, "ProgTime", DateTime.Now.AddSeconds(-4));
                Assert.Equal(new byte[] { 0xA5, 0x05, 0x2B, 0x92, 0x0D }, DoNextSent(AForm, ASent));
                Assert.Equal(new byte[] { 0xA5, 0x05, 0x7C, 0x14, 0x0D }, DoNextSent(AForm, ASent, new byte[] { 0x5A, 0x05, 0x15, 0xF4, 0x0D }));

                byte[] ABlock = DoNextSent(AForm, ASent, new byte[] { 0x5A, 0x05, 0x4E, 0xFA, 0x0D });
                Assert.Equal(new byte[] { 0xA5, 0x8B, 0x63, 0x2E, 0, 0, 0, 0 }, ABlock.Take(8));
                // The block's CRC16 covers the 132 bytes from index 4 and is stored big-endian at
                // indexes 136 and 137.
                Assert.Equal((int)tCRC16.CalcArray(ABlock, 4, 132), (ABlock[136] << 8) | ABlock[137]);

                // An acknowledgement naming another block leaves this one unanswered, so its
                // timeout sends it again.
                DoSet(AForm, "ProgTime", DateTime.Now.AddSeconds(-4));
                Assert.Equal(ABlock, DoNextSent(AForm, ASent, new byte[] { 0x5A, 0x09, 0x24, 0x12, 0, 0, 0, 0x80, 0x0D }));
                // This ack, with zero in its last field where the one above had 0x80, is accepted
                // for the block, and the exit frame follows.
                Assert.Equal(new byte[] { 0xA5, 0x05, 0xE7, 0xF8, 0x0D }, DoNextSent(AForm, ASent, new byte[] { 0x5A, 0x09, 0x24, 0x12, 0, 0, 0, 0, 0x0D }));
            }
            // The flag is cleared after the form is disposed, so later tests start with it false.
            MainForm.F_CommToAppProg = false;
        }

        [Fact]
        public void BLELoggerProgrammerWritesRowsAndConfirmsThemBeforeRestart()
        {
            List<byte[]> ASent = new List<byte[]>();
            using (FormAppProg AForm = DoStartProgramming(0x1856, 16384 + 128, ASent))
            {
                DoSet(AForm, "AAutomate", 10u);
                byte[] DoAck(params byte[] AReply) => DoLowLevelFrame(new byte[] { 0xA7, 0, 0, 0x12, 0x34 }.Concat(AReply).ToArray());

                // The first request carries zeros in bytes 6 and 7. Every frame after the first
                // ack carries the 12 34 that the ack held.
                Assert.Equal(new byte[] { 0xA5, 0x0C, 0xA4, 0xA7, 0, 0, 0, 0, 0xF8 }, DoNextSent(AForm, ASent).Take(9));
                Assert.Equal(new byte[] { 0xA5, 0x0C, 0xA4, 0xA7, 0, 0, 0x12, 0x34, 0xF9 }, DoNextSent(AForm, ASent, DoAck(0xF8)).Take(9));
                byte[] ABlock = DoNextSent(AForm, ASent, DoAck(0xF9, 0));
                // Four rows follow, each numbered in byte 9 and each acked with FA 00. Each row's
                // CRC16 covers index 4 up to the last three bytes and sits big-endian just before
                // the final byte.
                for (int i = 0; i < 4; i++)
                {
                    Assert.Equal(new byte[] { 0xA5, 0x8D, 0xA4, 0xA7, 0, 0, 0x12, 0x34, 0xFA, (byte)i }, ABlock.Take(10));
                    Assert.Equal((int)tCRC16.CalcArray(ABlock, 4, ABlock.Length - 7), (ABlock[ABlock.Length - 3] << 8) | ABlock[ABlock.Length - 2]);
                    ABlock = DoNextSent(AForm, ASent, DoAck(0xFA, 0));
                }
                // After the last row comes the FB frame. An FB ack with status 0 leads to FF.
                Assert.Equal(new byte[] { 0xA5, 0x0F, 0xA4, 0xA7, 0, 0, 0x12, 0x34, 0xFB, 0x00, 0x40, 0x00 }, ABlock.Take(12));
                Assert.Equal(new byte[] { 0xA5, 0x0C, 0xA4, 0xA7, 0, 0, 0x12, 0x34, 0xFF }, DoNextSent(AForm, ASent, DoAck(0xFB, 0)).Take(9));
            }
            MainForm.F_CommToAppProg = false;
        }

        [Fact]
        public void BLELoggerProgrammerRewritesARefusedRowThreeTimesThenFails()
        {
            List<byte[]> ASent = new List<byte[]>();
            using (FormAppProg AForm = DoStartProgramming(0x1856, 16384 + 128, ASent))
            {
                DoSet(AForm, "AAutomate", 10u);
                byte[] DoAck(params byte[] AReply) => DoLowLevelFrame(new byte[] { 0xA7, 0, 0, 0x12, 0x34 }.Concat(AReply).ToArray());

                DoNextSent(AForm, ASent);
                DoNextSent(AForm, ASent, DoAck(0xF8));
                byte[] ASentLast = DoNextSent(AForm, ASent, DoAck(0xF9, 0));
                // Each FB ack with status 1 starts the rows again from row 0. That happens three
                // times, and the fourth refusal, below, ends the update.
                for (int ARewrite = 0; ARewrite <= 3; ARewrite++)
                {
                    for (int i = 0; i < 4; i++)
                        ASentLast = DoNextSent(AForm, ASent, DoAck(0xFA, 0));
                    Assert.Equal(0xFB, ASentLast[8]);
                    if (ARewrite < 3)
                        Assert.Equal(new byte[] { 0xFA, 0 }, DoNextSent(AForm, ASent, DoAck(0xFB, 1)).Skip(8).Take(2));
                }

                // The fourth refusal ends the update with its error; the message box it shows is closed.
                using (System.Windows.Forms.Timer AClose = new System.Windows.Forms.Timer() { Interval = 50 })
                {
                    // The timer closes the last modal form, so the error message box cannot block
                    // the tick that shows it.
                    AClose.Tick += (s, e) => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().LastOrDefault(x => x.Modal)?.Close();
                    AClose.Start();
                    byte[] ARefusal = DoAck(0xFB, 1);
                    // This reply and tick are driven directly, not through DoNextSent, because no
                    // frame follows the failure.
                    AForm.DataReceivedEvent(ARefusal, ARefusal.Length);
                    DoInvoke(AForm, "timerProg_Tick");
                }
                Assert.Contains("Error Code: 56-1", DoGet<System.Windows.Forms.RichTextBox>(AForm, "richTextBoxProgress").Text);
            }
            MainForm.F_CommToAppProg = false;
        }

        [Theory]
        [InlineData(0x1840)]
        [InlineData(0x1841)]
        public void GatewayAndDataLoggerProgrammersWriteFromBootAreaThenCheckAndReset(ushort AAppCode)
        {
            // A reply is AB, the payload length, the payload, and a big-endian CRC16 over
            // everything before the CRC.
            byte[] DoReply(params byte[] APayload)
            {
                byte[] AReply = new byte[] { 0xAB, (byte)APayload.Length }.Concat(APayload).Concat(new byte[2]).ToArray();
                ushort ACRC = tCRC16.CalcArray(AReply, 0, AReply.Length - 2);
                AReply[AReply.Length - 2] = (byte)(ACRC >> 8);
                AReply[AReply.Length - 1] = (byte)ACRC;
                return AReply;
            }
            List<byte[]> ASent = new List<byte[]>();
            using (FormAppProg AForm = DoStartProgramming(AAppCode, 0x2040, ASent))
            {
                Assert.Equal(new byte[] { 0xAA, 0x01, 0x02 }, DoNextSent(AForm, ASent).Take(3));
                byte[] ABlock = DoNextSent(AForm, ASent, DoReply(0x02));
                Assert.Equal(new byte[] { 0xAA, 0x45, 0x03, 0x80, 0x00, 0x20, 0x00 }, ABlock.Take(7));
                // 73 is the length byte 0x45 (69) plus four, the same framing DoReply builds:
                // start byte, length, payload and two CRC bytes.
                Assert.Equal(73, ABlock.Length);

                // An acknowledgement with a wrong CRC is dropped: nothing more is sent for it.
                byte[] ABadAck = DoReply(0x03, 0x00);
                // Byte 5 is the CRC's low byte, so inverting it makes the CRC check fail.
                ABadAck[5] ^= 0xFF;
                AForm.DataReceivedEvent(ABadAck, ABadAck.Length);
                for (int i = 0; i < 3; i++)
                    DoInvoke(AForm, "timerProg_Tick");
                // Two frames are still all that was sent after three ticks: the bad ack neither
                // advanced the step nor caused a resend.
                Assert.Equal(2, ASent.Count);

                // A valid ack for 03 moves on to the 04 request, and the ack for that one leads to
                // the AA 01 01 request.
                Assert.Equal(new byte[] { 0xAA, 0x07, 0x04, 0x00, 0x00, 0x20, 0x40 }, DoNextSent(AForm, ASent, DoReply(0x03, 0x00)).Take(7));
                Assert.Equal(new byte[] { 0xAA, 0x01, 0x01 }, DoNextSent(AForm, ASent, DoReply(0x04, 0x00)).Take(3));
            }
            MainForm.F_CommToAppProg = false;
        }
    }
}
