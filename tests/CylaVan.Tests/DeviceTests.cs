/*
 * Drives the reader programming form and the firmware update downloader without real hardware. The
 * form is fed device replies through DataReceivedEvent and moved on by running its programming
 * timer handler. Every frame it writes is captured in a list, and the tests compare that list's
 * last entry. The downloader is pointed, through an environment variable, at a local HttpListener
 * that serves a serialized catalogue and a zip built in memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using CylaVan;
using Xunit;
using static CylaVan.Tests.tTestHelpers;

namespace CylaVan.Tests
{
    public class DeviceTests
    {
        /// <summary>
        /// Delivers the bytes and then runs one programming timer tick, because the assertions that
        /// follow expect the reply to be handled, and any answer written, by the time this returns.
        /// </summary>
        private static void DoReceive(FormAppProg AForm, params byte[] AData)
        {
            AForm.DataReceivedEvent(AData, AData.Length);
            DoInvoke(AForm, "timerProg_Tick");
        }

        [Fact]
        public void ProgrammerFollowsDeviceAcknowledgementsToProgramStart()
        {
            List<byte[]> ASent = new List<byte[]>();
            using FormAppProg AForm = DoStartProgramming(0x1820, 128, ASent);
            DoInvoke(AForm, "timerProg_Tick");
            DoInvoke(AForm, "timerProg_Tick");
            // More than a second passes before the third tick, and only after that tick does the
            // test expect the next command frame in ASent.
            Thread.Sleep(1100);
            DoInvoke(AForm, "timerProg_Tick");
            Assert.Equal(new byte[] { 0xA5, 0x05, 0x2B, 0x91, 0x0D }, ASent.Last());

            // This reply arrives in two chunks and only the second is followed by a tick, so the
            // next assertion holds only if the form joins the chunks before decoding them.
            AForm.DataReceivedEvent(new byte[] { 0x00, 0x5A, 0x05 }, 3);
            DoReceive(AForm, 0x15, 0xF4, 0x0D);
            Assert.Equal(new byte[] { 0xA5, 0x05, 0x17, 0x54, 0x0D }, ASent.Last());

            DoReceive(AForm, 0x5A, 0x05, 0x51, 0xAC, 0x0D);
            DoInvoke(AForm, "timerProg_Tick");
            Assert.Equal(139, ASent.Last().Length);
            Assert.Equal(new byte[] { 0xA5, 0x8B, 0x63, 0x1E, 0, 0, 0, 0 }, ASent.Last().Take(8));

            int ACount = ASent.Count;
            // A reply that differs from the accepted one in a single byte must leave the sequence
            // where it is, which the unchanged frame count checks; the all-zero version then moves
            // it on.
            DoReceive(AForm, 0x5A, 0x09, 0x24, 0x12, 0x00, 0x00, 0x01, 0x00, 0x0D);
            Assert.Equal(ACount, ASent.Count);
            DoReceive(AForm, 0x5A, 0x09, 0x24, 0x12, 0x00, 0x00, 0x00, 0x00, 0x0D);
            Assert.Equal(new byte[] { 0xA5, 0x05, 0xDF, 0xB4, 0x0D }, ASent.Last());
        }

        [Fact]
        public void BusReplyIsDecodedIntoLocalBusPacket()
        {
            List<byte[]> ASent = new List<byte[]>();
            using FormAppProg AForm = DoStartProgramming(0x1830, 128, ASent);
            DoInvoke(AForm, "timerProg_Tick");

            DoReceive(AForm, 0x5A, 0x0A, 0x41, 0x0C, 0x04, 0x44, 0xD2, 0x01, 0x02, 0x0D);

            TLocalBusPacket APacket = DoGet<TLocalBusPacket>(AForm, "LocalBusPacket");
            Assert.True(APacket.F_StreamReceived);
            Assert.Equal(1, APacket.StreamMessage.Message);
            Assert.Equal(1, APacket.StreamMessage.SubNumber);
            Assert.Equal(1234, APacket.StreamMessage.SerialNum);
            Assert.Equal(2, APacket.StreamMessage.DataLength);
            Assert.Equal(new byte[] { 0x01, 0x02 }, APacket.StreamData.Take(2));
            Assert.Equal(new byte[] { 0x0D, 0xA5, 0x05, 0xA4, 0x90, 0x0D }, ASent.Last());
        }

        [Fact]
        public void CatalogueAndFirmwareAreDownloadedFromUpdateServer()
        {
            // The random part keeps the extracted file from colliding with one already in the
            // update folder. The second catalogue entry names a zip the server has no bytes for,
            // so its request gets a 404.
            string AFirmwareName = "HPR-Lite_V01-02-003_PN30012_xA2_20240115_" + Guid.NewGuid().ToString("N") + ".hex";
            string AMissingName = Guid.NewGuid().ToString("N") + ".s19";
            Velnoria_FirmwareAutoUpdates ACatalogue = new Velnoria_FirmwareAutoUpdates();
            ACatalogue.Reader_HPRLite.Add(new Velnoria_FirmwareAutoUpdateFile { ZipFileName = "hprlite.zip", FirmwareFileName = AFirmwareName, FirmwareVersionMajor = 1 });
            ACatalogue.Reader_IS1001.Add(new Velnoria_FirmwareAutoUpdateFile { ZipFileName = "missing.zip", FirmwareFileName = AMissingName });

            Dictionary<string, byte[]> AFiles = new Dictionary<string, byte[]>();
            using (MemoryStream AXml = new MemoryStream())
            {
                new XmlSerializer(typeof(Velnoria_FirmwareAutoUpdates)).Serialize(AXml, ACatalogue);
                AFiles["/" + tFirmwareUpdatesDownloader.CatalogueFileName] = AXml.ToArray();
            }
            using (MemoryStream AZip = new MemoryStream())
            {
                using (ZipArchive AArchive = new ZipArchive(AZip, ZipArchiveMode.Create))
                using (StreamWriter AWriter = new StreamWriter(AArchive.CreateEntry(AFirmwareName).Open()))
                    AWriter.Write(":00000001FF");
                AFiles["/hprlite.zip"] = AZip.ToArray();
            }

            // Binding to port 0 lets the system choose a free port, and the probe is stopped so
            // HttpListener can take the same port.
            TcpListener AProbe = new TcpListener(IPAddress.Loopback, 0);
            AProbe.Start();
            int APort = ((IPEndPoint)AProbe.LocalEndpoint).Port;
            AProbe.Stop();
            HttpListener AServer = new HttpListener();
            AServer.Prefixes.Add("http://127.0.0.1:" + APort + "/");
            AServer.Start();
            Task.Run(() =>
            {
                while (AServer.IsListening)
                {
                    HttpListenerContext AContext;
                    // GetContext throws once AServer is closed in the finally block, which ends
                    // this loop.
                    try { AContext = AServer.GetContext(); } catch { return; }
                    if (AFiles.TryGetValue(AContext.Request.Url.AbsolutePath, out byte[] ABody))
                        AContext.Response.OutputStream.Write(ABody, 0, ABody.Length);
                    else
                        AContext.Response.StatusCode = 404;
                    AContext.Response.Close();
                }
            });

            string AFirmwarePath = Path.Combine(tFirmwareUpdatesDownloader.AutoUpdateLocalDir, AFirmwareName);
            Environment.SetEnvironmentVariable(tFirmwareUpdatesDownloader.UpdateUrlVariable, "http://127.0.0.1:" + APort);
            try
            {
                Velnoria_FirmwareAutoUpdates AResult = null;
                ManualResetEventSlim ADone = new ManualResetEventSlim();
                new tFirmwareUpdatesDownloader().DownloadFirmwareUpdates(x => { AResult = x; ADone.Set(); });
                // The callback runs when the download finishes, and the 20 s limit keeps a stalled
                // download from hanging the test.
                Assert.True(ADone.Wait(20000));

                Assert.Equal(AFirmwarePath, Assert.Single(AResult.Reader_HPRLite).LocalFilePath);
                Assert.Equal(":00000001FF", File.ReadAllText(AFirmwarePath));
                // The entry whose zip answered 404 is dropped from the result, and the downloaded
                // zip is not left beside the extracted firmware.
                Assert.Empty(AResult.Reader_IS1001);
                Assert.False(File.Exists(Path.Combine(tFirmwareUpdatesDownloader.AutoUpdateLocalDir, "hprlite.zip")));
            }
            finally
            {
                Environment.SetEnvironmentVariable(tFirmwareUpdatesDownloader.UpdateUrlVariable, null);
                AServer.Close();
                File.Delete(AFirmwarePath);
                File.Delete(Path.Combine(tFirmwareUpdatesDownloader.AutoUpdateLocalDir, tFirmwareUpdatesDownloader.CatalogueFileName));
            }
        }
    }
}
