/*
 * Opens three dialogs directly, fills in their controls, confirms them through the OK button and
 * checks the values they hand back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CylaVan;
using Xunit;
using static CylaVan.Tests.tTestHelpers;

namespace CylaVan.Tests
{
    public class FormsTests
    {
        /// <summary>
        /// Clicks OK and requires the dialog to end with DialogResult.OK, so a dialog that refuses
        /// its input fails the test here.
        /// </summary>
        private static void DoOk(Form AForm)
        {
            DoGet<Button>(AForm, "buttonOk").PerformClick();
            Assert.Equal(DialogResult.OK, AForm.DialogResult);
        }

        [Fact]
        public void SettingsDialogEditsACopyAndReturnsListsAndCopyColumn()
        {
            tAppSettings ASettings = new tAppSettings() { ScanIn_SiteIDs = "North", WritingToActiveExcel_Function = 0 };
            using (FormSettings AForm = new FormSettings(ASettings, FormSettings.tSettingsPages.ScanIn_WriteToExcel))
            {
                AForm.ScanInSettings.ScanInCustomColumnsList = new List<string> { "Length", "Weight" };
                AForm.Show();
                // The blank line is dropped and " South " is trimmed, which gives the stored
                // "North¡South" checked below.
                DoGet<TextBox>(AForm, "textBoxSiteIDs").Text = "North\r\n\r\n South \r\n";
                DoGet<CheckBox>(AForm, "checkBoxCopyLookupData").Checked = true;
                DoGet<ComboBox>(AForm, "comboBoxCopyLookupDataColumn").SelectedItem = "Weight";
                DoGet<RadioButton>(AForm, "radioButtonExcelDec").Checked = true;
                DoOk(AForm);

                Assert.Equal("North¡South", AForm.Settings.ScanIn_SiteIDs);
                Assert.Equal(2, AForm.Settings.WritingToActiveExcel_Function);
                Assert.True(AForm.ScanInSettings.F_CopyLookupDataToScanIn);
                Assert.Equal("Weight", AForm.ScanInSettings.ScanInCustomColumn);
                // The settings object passed in keeps its old values, which shows that the dialog
                // edits a copy.
                Assert.Equal("North", ASettings.ScanIn_SiteIDs);
                Assert.Equal(0, ASettings.WritingToActiveExcel_Function);
            }
        }

        [Fact]
        public void MeasurementsReturnsValuesByColumnPositionAndKeepsUnnamedSlots()
        {
            using (FMeasurements AForm = new FMeasurements(new[] { "Length", "", "Weight" }))
            {
                // Values are indexed by column position. Slot 1 has an empty name, so no textbox
                // 02 is created and its value comes back as "kept", while textbox 01 maps to slot
                // 0 and textbox 03 to slot 2.
                AForm.CustColumnValues[1] = "kept";
                AForm.CustColumnValues[2] = "10";
                AForm.Show();
                Assert.Equal("10", ((TextBox)AForm.Controls.Find("textBoxCustColumn03", true)[0]).Text);
                Assert.Empty(AForm.Controls.Find("textBoxCustColumn02", true));
                ((TextBox)AForm.Controls.Find("textBoxCustColumn01", true)[0]).Text = "25";
                DoGet<ComboBox>(AForm, "comboBoxSpecies").Text = "Trout";
                DoOk(AForm);

                Assert.Equal(new[] { "25", "kept", "10" }, AForm.CustColumnValues);
                Assert.Equal("Trout", AForm.ASpecies);
            }
        }

        [Fact]
        public void BridgeSerialIsReadAsFourDottedHexBytes()
        {
            using (Form3WireSerial AForm = new Form3WireSerial())
            {
                // The value 1 is shown as four zero-padded dotted bytes.
                AForm.SerialNumber = 0x00000001;
                AForm.Show();
                Assert.Equal("00.00.00.01", DoGet<TextBox>(AForm, "textBoxSerialNumber").Text);
                // Hex digits are accepted in either case, and the four dotted bytes are read most
                // significant first, which gives 0x0012ABCD.
                DoGet<TextBox>(AForm, "textBoxSerialNumber").Text = "00.12.ab.CD";
                DoOk(AForm);

                Assert.Equal(0x0012ABCDu, AForm.SerialNumber);
            }
        }
    }
}
