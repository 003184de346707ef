/*
 * Checks core pieces through the app's own types: the two frame receivers of the comm protocol
 * object, the CRC8 and CRC16 routines they use, the UInt64 repeat lookup, settings copied and
 * round-tripped through XML, and the licence startup gate. DoFeed builds a fresh protocol object
 * for each call, so each frame is judged by a receiver with no earlier state. The licence test
 * runs DoProcessStartup on the test thread while a WinForms timer finds and answers the agreement
 * form, so it depends on DoProcessStartup running a message loop while the form is open.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using CylaVan;
using Xunit;
using static CylaVan.Tests.tTestHelpers;

namespace CylaVan.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Feeds ABytes one at a time to the named receive method and returns the last frame
        /// reported, or null when none completed. The Agrident handler gets two arrays and keeps
        /// the second, f; the other handler keeps its only array.
        /// </summary>
        private static byte[] DoFeed(string AMethod, byte[] ABytes)
        {
            object AProtocol = Activator.CreateInstance(CommProtocol, true);
            byte[] AResult = null;
            foreach (byte AByte in ABytes)
            {
                object AHandler = (AMethod == "AgridentProtocol") ? (object)new Action<byte[], byte[]>((d, f) => AResult = f) : new Action<byte[]>(d => AResult = d);
                tTestHelpers.DoFeed(AProtocol, AMethod, AByte, AHandler);
            }
            return AResult;
        }

        [Fact]
        public void AgridentFrameCrc8IsSeededBySTXAndAcceptedByTheReceiver()
        {
            // CRC8 from zero over STX alone is pinned to 0xC8.
            Assert.Equal(0xC8, tCRC8.DoCRC8_CCITT(0, 0x02));

            byte[] AFrame = SettingsManager_ASR650.CreateASR650Frame(new byte[] { 0x41, 0x42, 0x43 });
            Assert.Equal(AFrame, DoFeed("AgridentProtocol", AFrame));

            // Flipping one bit of a frame byte must make the receiver reject the whole frame.
            AFrame[4] ^= 0x01;
            Assert.Null(DoFeed("AgridentProtocol", AFrame));
        }

        [Fact]
        public void LowLevelFrameCrc16IsReflectedFromZeroAndAcceptedByTheReceiver()
        {
            // 0xBB3D is the CRC over the ASCII check string "123456789".
            Assert.Equal(0xBB3D, tCRC16.CalcArray(Encoding.ASCII.GetBytes("123456789"), 0, 9));

            byte[] AFrame = DoLowLevelFrame(0x08, 0x01, 0x02);
            Assert.Equal(new byte[] { 0x08, 0x01, 0x02 }, DoFeed("VelnoriaLowLevelProtocol", AFrame));

            AFrame[6] ^= 0x01;
            Assert.Null(DoFeed("VelnoriaLowLevelProtocol", AFrame));
        }

        [Fact]
        public void LookupMarksOnlyRepeatsAndQueriesDoNotRecord()
        {
            tFastUInt64Lookup ALookup = new tFastUInt64Lookup();
            // A query with false never records the value. The first call with true records it but
            // still reports it as unseen, and later calls report true until ResetLookup clears it.
            Assert.False(ALookup.LookupValue(0x3D9236B43BD15UL, false));
            Assert.False(ALookup.LookupValue(0x3D9236B43BD15UL, true));
            Assert.True(ALookup.LookupValue(0x3D9236B43BD15UL, true));
            Assert.True(ALookup.LookupValue(0x3D9236B43BD15UL, false));
            ALookup.ResetLookup();
            Assert.False(ALookup.LookupValue(0x3D9236B43BD15UL, false));
        }

        [Fact]
        public void SettingsTakenFromTheDialogSurviveStoreAndLoad()
        {
            // The ¡ character separates site IDs inside one string.
            tAppSettings AEdited = new tAppSettings() { DateFormat = 2, Reader_Index = 9, ScanIn_SiteIDs = "North¡South", ScanInTagReceivedSound = (int)tSound.SoundType.Hand };
            tAppSettings ASettings = new tAppSettings();
            ASettings.CopyFrom(AEdited);

            XmlSerializer ASerializer = new XmlSerializer(typeof(tAppSettings));
            XmlSerializerNamespaces ANamespaces = new XmlSerializerNamespaces();
            ANamespaces.Add("BioLogger", "BioLogger.Settings");
            StringWriter AWriter = new StringWriter();
            ASerializer.Serialize(AWriter, ASettings, ANamespaces);
            tAppSettings ALoaded = (tAppSettings)ASerializer.Deserialize(new StringReader(AWriter.ToString()));

            Assert.Equal(2, ALoaded.DateFormat);
            Assert.Equal(9, ALoaded.Reader_Index);
            Assert.Equal(new[] { "North", "South" }, ALoaded.ScanIn_SiteIDs.Split('¡'));
            Assert.Equal((int)tSound.SoundType.Hand, ALoaded.ScanInTagReceivedSound);
            // ScanIn_CustomColumn10 is never set, and it must come back as an empty string, not
            // null.
            Assert.Equal(string.Empty, ALoaded.ScanIn_CustomColumn10);
        }

        /// <summary>
        /// The timer stops before calling AAnswer, so each visible form is answered only once.
        /// </summary>
        private static bool DoStartupAnswering(Action<FLicenseAgreement> AAnswer)
        {
            using (Timer ATimer = new Timer() { Interval = 50 })
            {
                ATimer.Tick += (s, e) =>
                {
                    FLicenseAgreement AForm = Application.OpenForms.OfType<FLicenseAgreement>().FirstOrDefault(x => x.Visible);
                    if (AForm != null)
                    {
                        ATimer.Stop();
                        AAnswer(AForm);
                    }
                };
                ATimer.Start();
                return new tLicense().DoProcessStartup();
            }
        }

        private static void DoClick(FLicenseAgreement AForm, string AButton)
        {
            DoGet<Button>(AForm, AButton).PerformClick();
        }

        [Fact]
        public void LicenceGatePassesOnlyOnAccept()
        {
            Assert.False(DoStartupAnswering(f => DoClick(f, "buttonDecline")));
            Assert.False(DoStartupAnswering(f => f.Close()));
            Assert.True(DoStartupAnswering(f => DoClick(f, "buttonAccept")));
        }
    }
}
