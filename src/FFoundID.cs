/*
 * Shows a read-only dialog with a tag's hex and decimal IDs and its user data, and records whether
 * the user chose to remove the tag from a lookup list. The caller fills AParams before showing the
 * form, because the Load handler copies its strings into the text boxes, and reads
 * F_RemoveFromLookup after the dialog closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Management;

namespace CylaVan
{
    public partial class FFoundID : Form
    {
        public tFoundWindowParams AParams;

        public FFoundID()
        {
            InitializeComponent();

            AParams = new tFoundWindowParams();
        }

        private void FFoundID_Load(object sender, EventArgs e)
        {
            textBoxHexTagID.Text = AParams.AHexTagIDStr;
            // A non-empty ID is highlighted and an empty one gets the standard control colour.
            // Length requires a non-null string, which the defaults in tFoundWindowParams provide.
            if (AParams.AHexTagIDStr.Length > 0)
            {
                textBoxHexTagID.BackColor = Color.LightCoral;
            }
            else
            {
                textBoxHexTagID.BackColor = SystemColors.Control;
            }

            textBoxDecTagID.Text = AParams.ADecTagIDStr;
            if (AParams.ADecTagIDStr.Length > 0)
            {
                textBoxDecTagID.BackColor = Color.LightCoral;
            }
            else
            {
                textBoxDecTagID.BackColor = SystemColors.Control;
            }

            textBoxUserData.Text = AParams.AUserData;
        }

        private void FFoundID_Shown(object sender, EventArgs e)
        {
            // Once the form is visible, focus goes to Keep. CanFocus keeps Select from being
            // called on a hidden or disabled button.
            if (buttonKeep.CanFocus)
            {
                buttonKeep.Select();
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // Both buttons close the dialog with DialogResult.OK, so this flag is the only record
            // of the choice.
            AParams.F_RemoveFromLookup = true;
        }

        private void buttonKeep_Click(object sender, EventArgs e)
        {
            AParams.F_RemoveFromLookup = false;
        }
    }

    /// <summary>
    /// Carries data into and out of FFoundID. The strings default to empty so the Load handler can
    /// read their Length.
    /// </summary>
    public class tFoundWindowParams
    {
        public String AHexTagIDStr;
        public String ADecTagIDStr;
        public String AUserData;
        public bool F_RemoveFromLookup;

        public tFoundWindowParams()
        {
            AHexTagIDStr = String.Empty;
            ADecTagIDStr = String.Empty;
            AUserData = String.Empty;

            F_RemoveFromLookup = false;
        }
    }
}
