/*
 * Drives MainForm through reader jobs by reflection: scan-in, download, end-of-download markers,
 * erase, entering a lookup ID, and terminal capture. The constructor shows the form, stops
 * timerChk, and swaps the Bluetooth link for a connected loopback TCP pair. Reader input goes in
 * through DoReceive, and what the form sends is read back by DoSent. Modal dialogs are answered by
 * DoAnswering's timer. Dispose closes the form and resets the static MainForm link fields and
 * CurrentReader, which would otherwise carry into the next test. The "User folders" collection
 * keeps these tests from running in parallel with StartupTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CylaVan;
using InTheHand.Net.Sockets;
using Xunit;
using static CylaVan.Tests.tTestHelpers;

namespace CylaVan.Tests
{
    // The reader jobs through the program's own receive path: reader bytes go into DoRecBytes and
    // are dispatched by DoSystemTimerTick; what the program sends goes out over a loopback link
    // opened as its Bluetooth link and is read back here.
    [Collection("User folders")]
    public class SerialJobsTests : tUserFolderTest
    {
        /// <summary>
        /// Country code 985 goes above bit 40 and the national number below it. The hex form
        /// 3D9.236B43BD15 is the same ID, since 0x3D9 = 985 and 0x236B43BD15 = 152123456789; the
        /// tests expect both forms to give this value.
        /// </summary>
        private const ulong ID_985 = (985UL << 40) | 152123456789UL;
        /// <summary>
        /// The value the test expects from the reader line "5033060B19": that hex number with the
        /// top bit 0x10… set.
        /// </summary>
        private const ulong ID_FDXA = 0x1000000000000000UL | 0x5033060B19UL;
        private const ulong LOOKUP_FLAG = 0x0100000000000000UL;
        private readonly MainForm AMain;
        private readonly DataSetTags ATags;
        private readonly TcpListener AListener;
        private readonly Stream AReader;

        public SerialJobsTests() : base("cylavan-serial-")
        {
            AMain = new MainForm();
            AMain.Show();
            DoGet<Timer>(AMain, "timerChk").Stop();
            ATags = DoGet<DataSetTags>(AMain, "dataSetTags");

            // Port 0 lets the system choose a free port, which is read back on the next line.
            AListener = new TcpListener(IPAddress.Loopback, 0);
            AListener.Start();
            int APort = ((IPEndPoint)AListener.LocalEndpoint).Port;
            Environment.SetEnvironmentVariable("CYLAVAN_BT_DEVICES", "Reader=127.0.0.1:" + APort);
            BluetoothClient AClient = new BluetoothClient();
            TcpClient ATcp = new TcpClient();
            ATcp.Connect(IPAddress.Loopback, APort);
            DoSet(AClient, "F_Client", ATcp);
            AReader = AListener.AcceptTcpClient().GetStream();
            // This timeout is what ends DoSent: once nothing more arrives, Read throws IOException
            // and the text gathered so far is returned.
            AReader.ReadTimeout = 500;
            MainForm.BT_Client = AClient;
            MainForm.BT_Stream = AClient.GetStream();
            MainForm.F_BT_Opened = true;
        }

        public override void Dispose()
        {
            // The form is closed before the static link fields are cleared and the listener
            // stopped.
            AMain.Close();
            MainForm.BT_Client = null;
            MainForm.BT_Stream = null;
            MainForm.CurrentReader = tReader.ReaderType.HPR;
            AListener.Stop();
            DoForgetClosedWindows();
            Environment.SetEnvironmentVariable("CYLAVAN_BT_DEVICES", null);
            base.Dispose();
        }

        private void DoTab(string ATab)
        {
            // Selects the tab page whose field name is given, then calls DoUpdateStatusBar by
            // reflection.
            DoGet<TabControl>(AMain, "tabControl").SelectedTab = DoGet<TabPage>(AMain, ATab);
            DoCall(AMain, "DoUpdateStatusBar");
        }

        // The reader sends these lines; one system timer tick dispatches them.
        private void DoReceive(params string[] ALines)
        {
            // Each line gets CRLF appended. With no lines, DoReceive sends zero bytes but still
            // runs one tick, which the erase test uses to let time pass.
            byte[] ABytes = Encoding.ASCII.GetBytes(string.Concat(ALines.Select(x => x + "\r\n")));
            DoCall(AMain, "DoRecBytes", ABytes, ABytes.Length);
            DoCall(AMain, "DoSystemTimerTick");
            // The tick leaves timerSystem running, so it is stopped again; further ticks then
            // happen only when the test calls for them.
            DoGet<Timer>(AMain, "timerSystem").Stop();
        }

        // What the program has sent to the reader so far.
        private string DoSent()
        {
            StringBuilder AText = new StringBuilder();
            byte[] ABuffer = new byte[4096];
            try
            {
                int ACount;
                // Reads until the peer closes or the read timeout throws. Each call therefore
                // consumes what was sent since the previous call.
                while ((ACount = AReader.Read(ABuffer, 0, ABuffer.Length)) > 0)
                    AText.Append(Encoding.ASCII.GetString(ABuffer, 0, ACount));
            }
            catch (IOException)
            {
            }
            return AText.ToString();
        }

        // Runs AJob while a timer answers its modal dialogs, one step per dialog; a dialog no step
        // takes is closed and counted, so the test fails instead of hanging.
        private static void DoAnswering(Action AJob, params Func<Form, bool>[] ASteps)
        {
            int AStep = 0;
            List<string> AUnexpected = new List<string>();
            HashSet<Form> AAnswered = new HashSet<Form>();
            using (Timer ATimer = new Timer() { Interval = 50 })
            {
                ATimer.Tick += (s, e) =>
                {
                    // Picks the most recently opened visible modal form not yet handled. AAnswered
                    // keeps a dialog that is still closing from being handled on a later tick.
                    Form ADialog = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.Modal && !AAnswered.Contains(x));
                    if (ADialog == null)
                        return;
                    AAnswered.Add(ADialog);
                    // A step returning false means the dialog is not the expected one. It is then
                    // recorded with its title and private msgbox_text, if it has that field, and
                    // closed without advancing AStep.
                    if (AStep < ASteps.Length && ASteps[AStep](ADialog))
                        AStep++;
                    else
                    {
                        AUnexpected.Add(ADialog.Text + ": " + ADialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(ADialog));
                        // BeginInvoke defers the close until the tick handler has returned.
                        ADialog.BeginInvoke((Action)ADialog.Close);
                    }
                };
                ATimer.Start();
                // The job runs on this thread. While it shows a modal dialog, that dialog's
                // message loop keeps the timer ticking.
                AJob();
            }
            // Both checks are needed: an extra dialog fails the first, and an expected dialog that
            // never appeared fails the second.
            Assert.Empty(AUnexpected);
            Assert.Equal(ASteps.Length, AStep);
        }

        private static Func<Form, bool> DoStartDownload(bool ADuplicates, bool ATestTags)
        {
            // A step that accepts only FStartDownload, sets the duplicates and test-tag options,
            // and presses OK.
            return f =>
            {
                if (!(f is FStartDownload ADialog))
                    return false;
                ADialog.F_DownloadDuplicates = ADuplicates;
                ADialog.F_DownloadTestTags = ATestTags;
                DoPress(f, "buttonOk");
                return true;
            };
        }

        [Fact]
        public void ScanInRecordsBecomeRowsMarkedDuplicateAndInLookupWithItsNote()
        {
            // With this option on, a scanned ID found in the lookup list opens FFoundID, whose
            // AUserData carries the lookup note.
            DoGet<tAppSettings>(AMain, "AppSettings").ScanInPopupLookup_Checked = true;
            DoCall(AMain, "DoAddLookupTag", ID_985, "Brown trout");
            DoCall(AMain, "DoUpdateLookups");
            DoCall(AMain, "DoUpdateLookupDataSource");
            MainForm.CurrentReader = tReader.ReaderType.ML401;
            DoTab("tabPageScanIn");
            List<string> ANotes = new List<string>();
            Func<string, Func<Form, bool>> AFound = AButton => f =>
            {
                if (!(f is FFoundID ADialog))
                    return false;
                ANotes.Add(ADialog.AParams.AUserData);
                DoPress(f, AButton);
                return true;
            };
            DataGridView AGrid = DoGet<DataGridView>(AMain, "dataGridViewScanIn");

            // Both lines are dispatched in one tick. The first, in hex form, is in the lookup list
            // and is kept. The second carries a temperature of 37.5 C, which lands in
            // NewTemperature.
            DoAnswering(() => DoReceive("TAG: 01 02 12/25/2024 14:03:07 3D9.236B43BD15", "TAG: 01 01 12/25/2024 14:03:09 5033060B19 37.5 C"), AFound("buttonKeep"));
            Assert.Equal(new[] { ID_985 | LOOKUP_FLAG, ID_FDXA }, ATags.DataTableScanIn.Select(x => x.TagID));
            Assert.Equal(37.5, ATags.DataTableScanIn[1].NewTemperature);
            Assert.Equal(new[] { "3D9.236B43BD15", "5033060B19" }, AGrid.Rows.Cast<DataGridViewRow>().Select(x => (string)x.Cells["HEXTagID"].FormattedValue));

            // The same ID arrives in decimal form and is removed from the lookup list. The lookup
            // bit is then cleared from the first row, that row's ID is flagged as a duplicate, and
            // the lookup grid empties.
            DoAnswering(() => DoReceive("TAG: 01 02 12/25/2024 14:03:08 985.152123456789"), AFound("buttonRemove"));
            Assert.Equal(new[] { "Brown trout", "Brown trout" }, ANotes);
            Assert.Equal(new[] { ID_985, ID_FDXA, ID_985 }, ATags.DataTableScanIn.Select(x => x.TagID));
            Assert.Equal(new[] { false, false, true }, ATags.DataTableScanIn.Select(x => x.IsDuplicate));
            Assert.Equal(new[] { "", "", "Yes" }, AGrid.Rows.Cast<DataGridViewRow>().Select(x => (string)x.Cells["IsDuplicate"].FormattedValue));
            // Its scan time of 14:03:08 is earlier than row 2's 14:03:09, yet it stays last, so
            // rows are kept in arrival order. The time is shown with milliseconds.
            Assert.Equal("14:03:08.000", AGrid.Rows[2].Cells["ScanTime"].FormattedValue);
            Assert.Equal(0, DoGet<DataGridView>(AMain, "dataGridViewLookup").Rows.Count);
        }

        [Fact]
        public void WrongDateFormatIsReportedForEachScanInLineAndOncePerDownload()
        {
            // Here the date comes day first, 25/12/2024. In scan-in each such line gives a message
            // and adds no row.
            MainForm.CurrentReader = tReader.ReaderType.FS2001;
            DoTab("tabPageScanIn");
            DoAnswering(() => DoReceive("TAG: 01 01 25/12/2024 14:03:07 3D9.236B43BD15"), DoMessage("Incorrect reader Date/Time format", "OK"));
            Assert.Equal(0, ATags.DataTableScanIn.Count);

            DoAnswering(() => DoClick(AMain, "buttonsDownloadDownload_Click"), DoStartDownload(false, true));
            // Two bad lines in one download give a single format message, followed by a summary of
            // Total: 0.
            DoAnswering(() => DoReceive("TAG: 01 01 25/12/2024 14:03:07 3D9.236B43BD15", "TAG: 01 01 26/12/2024 14:03:07 3D9.236B43BD16", "Done!"),
                DoMessage("Incorrect reader Date/Time format", "OK"), DoMessage("Total: 0", "OK"));
            Assert.Equal(0, ATags.DataTableDownload.Count);
        }

        [Fact]
        public void DownloadSendsTheReaderCommandListsRecordsWithFileNamesAndStopCancels()
        {
            MainForm.CurrentReader = tReader.ReaderType.FS2001;
            DoTab("tabPageDownload");
            DoAnswering(() => DoClick(AMain, "buttonsDownloadDownload_Click"), DoStartDownload(true, false));
            // For FS2001 the download command is "FdA" plus CRLF.
            Assert.Equal("FdA\r\n", DoSent());
            // "File# 7" sets FileName "7" for the records after it. Of the three records, the
            // repeated ID counts as a duplicate and is kept, while 3E7.0000000001 counts as a test
            // tag and is dropped because test tags were turned off. That gives 3 downloaded and 2
            // added.
            DoAnswering(() => DoReceive("File# 7", "TAG: 01 01 12/25/2024 14:03:07 3D9.236B43BD15", "TAG: 01 02 12/25/2024 14:03:08 3D9.236B43BD15",
                "TAG: 01 01 12/25/2024 14:03:09 3E7.0000000001", "Done!"),
                DoMessage("Downloaded tag IDs:\r\n    Total: 3\r\n    Test Tags: 1\r\n    Duplicates: 1\r\n\r\nAdded to the list:\r\n    Total: 2\r\n    Test Tags: 0\r\n    Duplicates: 1", "OK"));
            Assert.Equal(new[] { ID_985, ID_985 }, ATags.DataTableDownload.Select(x => x.TagID));
            Assert.Equal(new[] { false, true }, ATags.DataTableDownload.Select(x => x.IsDuplicate));
            Assert.Equal(new[] { "7", "7" }, ATags.DataTableDownload.Select(x => x.FileName));

            DoAnswering(() => DoClick(AMain, "buttonsDownloadDownload_Click"), DoStartDownload(true, true));
            // After Stop, the record and "Done!" add nothing and show no dialog; DoAnswering with
            // no steps fails on any dialog.
            DoClick(AMain, "buttonDownloadStop_Click");
            DoAnswering(() => DoReceive("TAG: 01 01 12/25/2024 14:03:10 3D9.236B43BD17", "Done!"));
            Assert.Equal(2, ATags.DataTableDownload.Count);

            DoAnswering(() => DoClick(AMain, "buttonsDownloadDownload_Click"), DoStartDownload(true, true));
            // With nothing downloaded, the summary has only its first block.
            DoAnswering(() => DoReceive("Done!"), DoMessage("Downloaded tag IDs:\r\n    Total: 0\r\n    Test Tags: 0\r\n", "OK"));
        }

        [Fact]
        public void EachReaderEndsItsDownloadOnItsOwnMarker()
        {
            var AMarkers = new (tReader.ReaderType, string)[]
            {
                (tReader.ReaderType.HPR, "Download Complete"), (tReader.ReaderType.HPRLite, "Entire memory file downloaded"),
                (tReader.ReaderType.RS601, "*PR-0003"), (tReader.ReaderType.IS1001, "Download complete"),
                (tReader.ReaderType.IS1001MC, "Memory download complete"), (tReader.ReaderType.PocketReader, "Done"),
                (tReader.ReaderType.AXIZ, "Done!"), (tReader.ReaderType.MUX, "Download complete"),
            };
            foreach (var (AReaderType, AMarker) in AMarkers)
            {
                MainForm.CurrentReader = AReaderType;
                // The flag is reset for each reader, and a non-marker line must leave it unset
                // before that reader's own marker sets it.
                DoSet(AMain, "F_DownloadFinished", false);
                DoCall(AMain, "DoProcessDownloadReceived", "Memory File: TAGS0001.tag");
                Assert.False(DoGet<bool>(AMain, "F_DownloadFinished"));
                DoCall(AMain, "DoProcessDownloadReceived", AMarker);
                Assert.True(DoGet<bool>(AMain, "F_DownloadFinished"), AReaderType + ": " + AMarker);
            }
            // The "Memory File:" line is kept whole as DownloadFileName and is unchanged by the
            // marker lines.
            Assert.Equal("Memory File: TAGS0001.tag", DoGet<string>(AMain, "DownloadFileName"));
        }

        [Fact]
        public void EraseAnswersTheReaderPromptAndReportsErasedOrNotResponding()
        {
            MainForm.CurrentReader = tReader.ReaderType.ML401;
            DoAnswering(() => DoClick(AMain, "buttonDownloadErase_Click"), DoMessage("Do you want to erase logger memory?", "Yes"));
            // After confirmation, ML401 is sent "E0000" between CRLFs, and the reader's "Enter e
            // to erase" prompt is answered with "e".
            Assert.Equal("\r\nE0000\r\n", DoSent());
            DoReceive("Enter e to erase");
            Assert.Equal("e\r\n", DoSent());
            DoAnswering(() => DoReceive("Memory erased!"), DoMessage("Logger memory erased.", "OK"));

            DoAnswering(() => DoClick(AMain, "buttonDownloadErase_Click"), DoMessage("Do you want to erase logger memory?", "Yes"));
            // With EraseTimer at 1, the first silent tick shows nothing and the second reports
            // "Logger not responding." and clears F_EraseActive.
            DoSet(AMain, "EraseTimer", 1);
            DoReceive();
            DoAnswering(() => DoReceive(), DoMessage("Logger not responding.", "OK"));
            Assert.False(DoGet<bool>(AMain, "F_EraseActive"));
        }

        [Fact]
        public void ScannedTagFillsTheEnterIdDialogOfTheLookupList()
        {
            MainForm.CurrentReader = tReader.ReaderType.RS601;
            DoTab("tabPageLookup");
            string AScanned = null;
            DoAnswering(() => DoClick(AMain, "buttonLookupManualEnter_Click"), f =>
            {
                if (!(f is FEnterID))
                    return false;
                // A scan while FEnterID is open fills textBoxTagID with the reader's hex form. OK
                // then adds a lookup row of ID_985 with the typed note.
                DoReceive("TAG: 01 01 12/25/2024 14:03:07 3D9.236B43BD15");
                AScanned = DoGet<TextBox>(f, "textBoxTagID").Text;
                DoGet<TextBox>(f, "textBoxNote").Text = "Brown trout";
                DoPress(f, "buttonOk");
                return true;
            });
            Assert.Equal("3D9.236B43BD15", AScanned);
            Assert.Equal(new[] { (ID_985, "Brown trout") }, ATags.DataTableLookup.Select(x => (x.TagID, x.Notes)));
        }

        [Fact]
        public void TerminalCaptureAppendsReceivedLinesToTheCaptureFileInAFolderNotYetMade()
        {
            // The Desktop folder does not exist yet under the test user folder, so capturing must
            // create it.
            string AFolder = Path.Combine(UserFolder, "Desktop");
            DoSet(AMain, "CapturePath", AFolder);
            DoGet<CheckBox>(DoGet<object>(AMain, "TrafBox"), "checkBoxCapture").Checked = true;
            DoReceive("ID 3D9.236B43BD15", "OK");
            // The capture file is read only after several DeviceManager_SystemTimerTick calls,
            // following the DoReceive that delivered the lines.
            for (int i = 0; i < 8; i++)
                DoCall(AMain, "DeviceManager_SystemTimerTick");
            Assert.Equal(new[] { "ID 3D9.236B43BD15", "OK" }, File.ReadAllLines(Path.Combine(AFolder, DoGet<string>(AMain, "CaptureFileName"))));
        }
    }
}
