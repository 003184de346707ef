/*
 * Dialog for typing or scanning a tag ID, with an optional note. The caller sets the public
 * A-fields before showing it. Load renders ATagID into the text box. Each edit then reparses the
 * text back into ATagID and sets F_Correct, which the Save button and the Enter key check through
 * DoOk before allowing an OK result. ANote follows the note box on each change.
 */
namespace CylaVan
{
	using System.Drawing ;
	using System.Windows.Forms ;
	using System ;

	public partial class FEnterID :Form
	{
		/// <summary>
		/// Inputs set by the caller and read back after DialogResult.OK. ANote and ATagID are
		/// overwritten as the user edits, and AFieldToFocus picks the box that gets focus first (0
		/// for the tag, 1 for the note).
		/// </summary>
		public string ANote ;
		public tTagClass.tTagDisplayFormat ATagDisplayFormat ;
		public UInt64 ATagID ;
		public int AFieldToFocus ;

		/// <summary>
		/// The first two flags are fixed by the constructor. F_Correct follows the last parse of
		/// the tag text and gates DoOk.
		/// </summary>
		private bool F_AllowTagEdit ;
		private bool F_ShowNote ;
		private bool F_Correct ;

		public delegate void ScanIntoLookupEventHandler(UInt64 AScannedTagID) ;

		/// <summary>
		/// Only stores options; read-only state and note visibility are applied in Load, so the
		/// caller can still set the public fields between construction and ShowDialog.
		/// </summary>
		public FEnterID(bool AllowTagEdit, bool ShowNote, bool F_ShowScanIntoLookupAllowed)
		{
			this.InitializeComponent() ;
			this.ANote = string.Empty ;
			this.ATagDisplayFormat = tTagClass.tTagDisplayFormat.HEX ;
			this.ATagID = 0 ;
			this.AFieldToFocus = 0 ;

			this.F_AllowTagEdit = AllowTagEdit ;
			this.F_ShowNote = ShowNote ;
			this.F_Correct = false ;

			this.labelScanIntoLookup.Visible = F_ShowScanIntoLookupAllowed ;
		}

		public void EnterScannedTagID(UInt64 AScannedTagID)
		{
			// A top nibble of 2 switches the display to decimal; for example 0x2000000000001234 is
			// shown in DEC, while other IDs keep the current format.
			if ((AScannedTagID & 0xF000000000000000) == 0x2000000000000000)
			{
				this.ATagDisplayFormat = tTagClass.tTagDisplayFormat.DEC ;
			} ;

			// Setting Text raises TextChanged, which reparses it into ATagID and updates the
			// validity label.
			this.textBoxTagID.Text = tTagClass.DoTagIDToStr(AScannedTagID, this.ATagDisplayFormat) ;
		}

		private void FEnterID_Load(object sender, EventArgs e)
		{
			this.textBoxTagID.ReadOnly = !this.F_AllowTagEdit ;
			this.labelNote.Visible = this.F_ShowNote ;
			this.textBoxNote.Visible = this.F_ShowNote ;
			this.textBoxNote.Text = this.ANote ;

			if ((this.ATagID & 0xF000000000000000) == 0x2000000000000000)
			{
				this.ATagDisplayFormat = tTagClass.tTagDisplayFormat.DEC ;
			} ;

			this.textBoxTagID.Text = tTagClass.DoTagIDToStr(this.ATagID, this.ATagDisplayFormat) ;
			// Called directly because assigning Text raises TextChanged only when the text
			// differs, so this keeps F_Correct and the label matched to the initial ID.
			this.textBoxTagID_TextChanged(sender, e) ;
		}

		private void FEnterID_Shown(object sender, EventArgs e)
		{
			// Focus is set here rather than in Load because controls cannot take focus before the
			// form is visible; any other AFieldToFocus, or a box that cannot focus, leaves the
			// default focus.
			if ((this.F_AllowTagEdit) && (AFieldToFocus == 0))
			{
				if (this.textBoxTagID.CanFocus)
				{
					this.textBoxTagID.Select() ;
				} ;
			}
			else
			if ((this.F_ShowNote) && (AFieldToFocus == 1))
			{
				if (this.textBoxNote.CanFocus)
				{
					this.textBoxNote.Select() ;
				} ;
			} ;
		}

		private void textBoxTagID_KeyPress(object sender, KeyPressEventArgs e)
		{
			try
			{
				e.Handled = false ;

				// Enter is marked handled and goes through DoOk, so an invalid ID shows the error
				// box instead of closing; Esc (27) sets Cancel, which closes a modal dialog.
				if (e.KeyChar == '\r')
				{
					e.Handled = true ;
					this.DoOk() ;
				}
				else
				if (e.KeyChar == 27)
				{
					this.DialogResult = DialogResult.Cancel ;
				} ;
			}
			catch
			{ } ;
		}

		private void textBoxTagID_TextChanged(object sender, EventArgs e)
		{
			try
			{
				int ATagPos ;
				string ATagIDStr = this.textBoxTagID.Text ;

				if (ATagIDStr.Length > 0)
				{
					// Parses from position 0 with HEX as the fallback format; a zero result is
					// treated as an invalid ID.
					tTagClass.DoTagIDFromStrAtPosForSearch(ATagIDStr, 0, out this.ATagID, out ATagPos, false, tTagClass.tTagDisplayFormat.HEX) ;

					if (this.ATagID != 0)
					{
						string ATagType = string.Empty ;
						// The top nibble of the parsed ID picks the type name, e.g. 0x1… gives
						// FDXA; any other nibble leaves ATagType empty.
						if ((this.ATagID & 0xF000000000000000) == 0x1000000000000000)
						{
							ATagType = "FDXA" ;
						}
						else
						if ((this.ATagID & 0xF000000000000000) == 0x0000000000000000)
						{
							ATagType = "FDXB" ;
						}
						else
						if ((this.ATagID & 0xF000000000000000) == 0x2000000000000000)
						{
							ATagType = "AVID" ;
						}
						else
						if ((this.ATagID & 0xF000000000000000) == 0x3000000000000000)
						{
							ATagType = "TROVAN" ;
						} ;

						this.labelCorrect.Text = "Correct " + ATagType + " ID" ;
						this.labelCorrect.ForeColor = Color.DarkGreen ;
						this.F_Correct = true ;
					}
					else
					{
						this.labelCorrect.Text = "Incorrect ID" ;
						this.labelCorrect.ForeColor = Color.Red ;
						this.F_Correct = false ;
					} ;
				}
				else
				{
					// Empty text clears the label but still counts as not correct, so Save is
					// refused.
					this.labelCorrect.Text = string.Empty ;
					this.F_Correct = false ;
				} ;
			}
			catch
			{
				// Any exception from parsing counts as an invalid ID.
				this.labelCorrect.Text = "Incorrect ID" ;
				this.labelCorrect.ForeColor = Color.Red ;
				this.F_Correct = false ;
			} ;
		}

		private void textBoxNote_KeyPress(object sender, KeyPressEventArgs e)
		{
			try
			{
				e.Handled = false ;

				if (e.KeyChar == '\r')
				{
					e.Handled = true ;
					this.DoOk() ;
				}
				else
				if (e.KeyChar == 27)
				{
					this.DialogResult = DialogResult.Cancel ;
				} ;
			}
			catch
			{ } ;
		}

		private void textBoxNote_TextChanged(object sender, EventArgs e)
		{
			// Runs on every keystroke, so ANote holds the box text even after Cancel.
			this.ANote = this.textBoxNote.Text ;
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			this.DoOk() ;
		}

		private void DoOk()
		{
			// OK is set only here; without F_Correct the dialog stays open and shows an error.
			if (this.F_Correct)
			{
				this.DialogResult = DialogResult.OK ;
			}
			else
			{
				MessageBox.Show("Incorrect Tag ID", "Enter Tag ID Manually", MessageBoxButtons.OK, MessageBoxIcon.Error) ;
			} ;
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			MessageBox.Show("Valid Tag ID formats:\r\n\r\nFDXA Tag: 10 hexadecimal symbols '0'-'9' and 'A'-'F' (or alternatively 'a'-'f')\r\nExample: 5033060B19\r\n\r\nFDXB/HDX Tag in HEX: 3 + 10 hexadecimal symbols '0'-'9' and 'A'-'F' (or alternatively 'a'-'f'), separated by a dot '.' character\r\nExample: 3D9.23644178AD\r\n\r\nFDXB/HDX Tag in DEC: 3 + 12 decimal digits '0'-'9', separated by a dot '.' character\r\nExample: 985.152005867693\r\n\r\nAVID Tag: 3 groups of 3 decimal digits after \"AVID\" word, all separated by a star '*' character\r\nExample: AVID*017*312*639\r\n",
				"Enter Tag ID Manually", MessageBoxButtons.OK, MessageBoxIcon.Information) ;
		}
	}
}
