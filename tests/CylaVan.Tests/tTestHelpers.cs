using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CylaVan;

namespace CylaVan.Tests
{
    /// <summary>Helpers the test classes share; they take them in with "using static".</summary>
    internal static class tTestHelpers
    {
        internal static readonly Type CommProtocol = typeof(MainForm).Assembly.GetType("CylaVan.tCommProtocolClass");

        internal static T DoGet<T>(object AObject, string AField)
        {
            return (T)AObject.GetType().GetField(AField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AObject);
        }

        internal static void DoSet(object AObject, string AField, object AValue)
        {
            AObject.GetType().GetField(AField, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(AObject, AValue);
        }

        internal static object DoCall(object AObject, string AMethod, params object[] AArgs)
        {
            return AObject.GetType().GetMethod(AMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(AObject, AArgs);
        }

        /// <summary>Calls the event handler AHandler of AObject as a click on AObject does.</summary>
        internal static void DoClick(object AObject, string AHandler)
        {
            DoCall(AObject, AHandler, AObject, EventArgs.Empty);
        }

        // Each start stands for a new process: the static USB device event still holds the
        // handlers of main windows closed before.
        internal static void DoForgetClosedWindows()
        {
            typeof(USBDevice).GetField("AvailableDevices", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        internal static void DoPress(Form ADialog, Button AButton)
        {
            ADialog.BeginInvoke((Action)AButton.PerformClick);
        }

        internal static void DoPress(Form ADialog, string AButton)
        {
            DoPress(ADialog, DoGet<Button>(ADialog, AButton));
        }

        // A message box: checks its text holds AExpected and presses the button captioned AButton.
        internal static Func<Form, bool> DoMessage(string AExpected, string AButton)
        {
            return f =>
            {
                FieldInfo AText = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (AText == null || !((string)AText.GetValue(f)).Contains(AExpected))
                    return false;
                DoPress(f, DoGet<Button[]>(f, "buttons").First(x => x != null && x.Text.Replace("&", "") == AButton));
                return true;
            };
        }

        internal static bool DoFeed(object AProtocol, string AMethod, byte AByte, object AHandler)
        {
            return (bool)CommProtocol.GetMethod(AMethod).Invoke(AProtocol, new object[] { AByte, AHandler });
        }

        /// <summary>A reader's low-level reply "A4 L payload CRChi CRClo 0D", CRC-16 from 0 over A4, L and payload.</summary>
        internal static byte[] DoLowLevelFrame(params byte[] APayload)
        {
            List<byte> AFrame = new List<byte> { 0xA4, (byte)(APayload.Length + 2) };
            AFrame.AddRange(APayload);
            ushort ACrc = tCRC16.CalcArray(AFrame.ToArray(), 0, AFrame.Count);
            AFrame.AddRange(new byte[] { (byte)(ACrc >> 8), (byte)ACrc, 0x0D });
            return AFrame.ToArray();
        }

        internal static void DoInvoke(FormAppProg AForm, string AMethod)
        {
            DoCall(AForm, AMethod, null, EventArgs.Empty);
        }

        internal static FormAppProg DoStartProgramming(ushort AAppCode, uint AAppCodeSize, List<byte[]> ASent)
        {
            FormAppProg AForm = new FormAppProg();
            AForm.S19.Application.AppCode = AAppCode;
            AForm.S19.Application.AppCodeSize = AAppCodeSize;
            AForm.IsConnectedEvent += () => true;
            AForm.DataSendEvent += (AData, ALen) => ASent.Add(AData.Take(ALen).ToArray());
            DoInvoke(AForm, "buttonProg_Click");
            return AForm;
        }
    }

    /// <summary>A test class whose program keeps its settings and lists in a temporary user folder of its own, deleted on Dispose.</summary>
    public abstract class tUserFolderTest : IDisposable
    {
        protected readonly string UserFolder;

        protected tUserFolderTest(string APrefix)
        {
            UserFolder = Path.Combine(Path.GetTempPath(), APrefix + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(UserFolder, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(UserFolder, "data"));
            Directory.CreateDirectory(UserFolder);
        }

        public virtual void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            Directory.Delete(UserFolder, true);
        }
    }
}
