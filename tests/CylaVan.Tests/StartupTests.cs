/*
 * Runs MainForm as a whole program on its own STA thread with Application.Run, stepping it through
 * startup from a timer. Each step may accept or decline the license, wait for the "Ready" status,
 * act, and close the window. The first test runs the program twice to check that the chosen reader
 * and a scanned tag survive a restart. The second checks that declining disposes the window and
 * still writes the tag and settings record files under the test user folder. Steps are retried on
 * each tick until they return true.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CylaVan;
using Xunit;
using static CylaVan.Tests.tTestHelpers;

namespace CylaVan.Tests
{
    [Collection("User folders")]
    public class StartupTests : tUserFolderTest
    {
        public StartupTests() : base("cylavan-startup-")
        {
        }

        public override void Dispose()
        {
            DoForgetClosedWindows();
            base.Dispose();
        }

        private static Form DoOpenForm(string AType)
        {
            // !InvokeRequired limits the search to forms owned by the calling thread, so windows
            // left on other threads are skipped.
            return Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && !x.InvokeRequired && x.GetType().Name == AType);
        }

        private static bool DoClickIn(string AType, string AButton)
        {
            Form AForm = DoOpenForm(AType);
            if (AForm != null)
                DoGet<Button>(AForm, AButton).PerformClick();
            return AForm != null;
        }

        private static bool DoReady(MainForm AForm)
        {
            // The status label reading "Ready" is the sign that startup has finished.
            return DoGet<ToolStripStatusLabel>(AForm, "toolStripStatusLabelStatus").Text == "Ready";
        }

        // Runs the main window as Program.Main does, on a thread of its own, taking one step per
        // timer tick; a step that returns false is tried again on the next tick.
        private static MainForm DoRun(params Func<MainForm, bool>[] ASteps)
        {
            DoForgetClosedWindows();
            MainForm AForm = null;
            int AStep = 0;
            Exception AError = null;
            Thread AThread = new Thread(() =>
            {
                try
                {
                    AForm = new MainForm();
                    // After 60 seconds the message loop is ended. A stuck step then fails the
                    // AStep count instead of hanging the test.
                    DateTime ADeadline = DateTime.Now.AddSeconds(60);
                    using (System.Windows.Forms.Timer ATimer = new System.Windows.Forms.Timer() { Interval = 50 })
                    {
                        ATimer.Tick += (s, e) =>
                        {
                            if (DateTime.Now > ADeadline)
                                Application.ExitThread();
                            if (AStep < ASteps.Length && ASteps[AStep](AForm))
                                AStep++;
                        };
                        ATimer.Start();
                        Application.Run(AForm);
                    }
                }
                catch (Exception e)
                {
                    // An exception on the run thread is kept and surfaced by Assert.Null on the
                    // test thread.
                    AError = e;
                }
            });
            // Windows Forms needs a single-threaded apartment. Join waits until the form closes or
            // the deadline ends the loop.
            AThread.SetApartmentState(ApartmentState.STA);
            AThread.Start();
            AThread.Join();
            Assert.Null(AError);
            Assert.Equal(ASteps.Length, AStep);
            return AForm;
        }

        [Fact]
        public void AcceptedStartReachesReadyAndKeepsTagsAndSettingsOverRestart()
        {
            bool F_TimerSystem = false;
            ulong[] ATags = null;
            DoRun(
                f => DoClickIn("FLicenseAgreement", "buttonAccept"),
                f =>
                {
                    if (!DoReady(f))
                        return false;
                    F_TimerSystem = DoGet<System.Windows.Forms.Timer>(f, "timerSystem").Enabled;
                    DoGet<ComboBox>(f, "comboBoxReader").SelectedIndex = 3;
                    // BeginInvoke lets the tick handler return before the click opens the modal
                    // FEnterID. The next step, on a later tick, can then find that dialog.
                    f.BeginInvoke((Action)DoGet<Button>(f, "buttonScanInManualEnter").PerformClick);
                    return true;
                },
                f =>
                {
                    Form AEnterID = DoOpenForm("FEnterID");
                    if (AEnterID == null)
                        return false;
                    DoGet<TextBox>(AEnterID, "textBoxTagID").Text = "900.226000123456";
                    DoGet<Button>(AEnterID, "buttonOk").PerformClick();
                    return true;
                },
                f =>
                {
                    // This step repeats until the entered ID appears in the scan-in table, then
                    // closes the form so the data is saved.
                    ATags = DoGet<DataSetTags>(f, "dataSetTags").DataTableScanIn.Select(x => x.TagID).ToArray();
                    if (ATags.Length == 0)
                        return false;
                    f.Close();
                    return true;
                });
            // timerSystem must already be running once the status reads Ready.
            Assert.True(F_TimerSystem);
            Assert.Single(ATags);
            Assert.NotEqual(0UL, ATags[0]);

            int AReader = -1;
            ulong[] ALoaded = null;
            DoRun(
                f => DoClickIn("FLicenseAgreement", "buttonAccept"),
                f =>
                {
                    if (!DoReady(f))
                        return false;
                    AReader = DoGet<ComboBox>(f, "comboBoxReader").SelectedIndex;
                    ALoaded = DoGet<DataSetTags>(f, "dataSetTags").DataTableScanIn.Select(x => x.TagID).ToArray();
                    f.Close();
                    return true;
                });
            Assert.Equal(3, AReader);
            // The second run must load exactly the tag IDs present when the first run closed.
            Assert.Equal(ATags, ALoaded);
        }

        [Fact]
        public void DeclineClosesTheProgramAndStillSaves()
        {
            // Declining ends Application.Run with the form disposed, yet both record files must
            // exist afterwards.
            MainForm AForm = DoRun(f => DoClickIn("FLicenseAgreement", "buttonDecline"));

            Assert.True(AForm.IsDisposed);
            Assert.True(File.Exists(Path.Combine(UserFolder, "config", "Velnoria", "TagManager", "Data", "xml_01", "tags.records")));
            Assert.True(File.Exists(Path.Combine(UserFolder, "data", "Velnoria", "CylaVan", "Settings", "xml_datasetsettings_001", "Settings.records")));
        }
    }
}
