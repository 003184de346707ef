using System;
using System.Windows.Forms;

namespace CylaVan
{
  /// <summary>
  /// Summary description for FTagConverter.
  /// </summary>
  public partial class FTagConverter : Form
  {
    /// <summary>
    /// Loaded Value
    /// </summary>
    private static ulong LoadedValue = 0;
    /// <summary>
    /// Constructor 
    /// </summary>
    public FTagConverter()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The designer text is cleared with both boxes disabled, so the TextChanged handlers skip
    /// conversion and no error label shows when the form opens.
    /// </summary>
    private void FTagConverter_Load(object sender, EventArgs e)
    {
      // disable
      textBoxHex.Enabled = false;
      textBoxDec.Enabled = false;
      textBoxHex.Text = "";
      textBoxDec.Text = "";
      // enable
      textBoxHex.Enabled = true;
      textBoxDec.Enabled = true;
      //
      labelHexCorrect.Visible = false;
      labelDecCorrect.Visible = false;      
    }

    /// <summary>
    /// Enabled doubles as a reentrancy guard. A box is disabled only while code writes into it, so
    /// a programmatic update does not convert back.
    /// </summary>
    private void textBoxHex_TextChanged(object sender, EventArgs e)
    {
      // convert from hex to dec
      if(textBoxHex.Enabled)
         DoConvertToDec(textBoxHex.Text);
    }

    private void textBoxDec_TextChanged(object sender, EventArgs e)
    {
      // convert from dec to hex
      if(textBoxDec.Enabled)
        DoConvertToHex(textBoxDec.Text);
    }

    /// <summary>
    ///  Convert hex string into Uint64 number.
    /// </summary>
    /// <param name="AString">input string </param>
    /// <param name="AIndex">start index</param>
    /// <param name="ALen">length</param>
    /// <returns>true if successful</returns>
    private Boolean LoadHexValue(string AString, int AIndex, int ALen)
    {
      LoadedValue = 0;
      // A zero length or a range past the end returns false with LoadedValue left at 0.
      if (ALen > 0 && AIndex + ALen <= AString.Length)
      {
        // On a character that is not a digit, the loop returns false and LoadedValue keeps what
        // the digits before it built.
        for (int i = 0; i < ALen; ++i)
        {
          byte c = (byte)AString[AIndex + i];
          if (c >= '0' && c <= '9')
          {
            // Each digit shifts in four bits. For "3D9" this gives 3, then 0x3D = 61, then 0x3D9 =
            // 985.
            LoadedValue <<= 4;
            LoadedValue += (ulong)(c - '0');
            continue;
          }
          else if (c >= 'a' && c <= 'f')
          {
            LoadedValue <<= 4;
            LoadedValue += (ulong)(c - 'a' + 10);
            continue;
          }
          else if (c >= 'A' && c <= 'F')
          {
            LoadedValue <<= 4;
            LoadedValue += (ulong)(c - 'A' + 10);
            continue;
          }
          // error 
          return false;
        }
        return true;
      }
      return false;
    }

    private bool LoadDecValue(string AString, int AIndex, int ALen)
    {
      LoadedValue = 0;
      if (ALen > 0 && AIndex + ALen <= AString.Length)
      {
        for (int i = 0; i < ALen; ++i)
        {
          byte c = (byte)AString[AIndex + i];
          if (c >= '0' && c <= '9')
          {
            // Each digit multiplies by ten. For "985" this gives 9, then 98, then 985.
            LoadedValue *= 10;
            LoadedValue += (ulong)(c - '0');
            continue; // next digit
          }
          // error 
          return false;
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Convert string to dec
    /// </summary>
    /// <param name="ASring"></param>
    private void DoConvertToDec(String ASring)
    {
      String result = tTagClass.DoConvertISOTag_HexToDec(ASring);
      // An empty result counts as invalid input. The decimal box is cleared and the HEX warning is
      // shown.
      if (result.Length > 0)
      {
        // disable event
        textBoxDec.Enabled = false;
        textBoxDec.Text = result;
        textBoxDec.Enabled = true;
        //
        labelHexCorrect.Visible = false;
      }
      else
      {
        // disable event
        textBoxDec.Enabled = false;
        textBoxDec.Text = "";
        textBoxDec.Enabled = true;
        //
        labelHexCorrect.Visible = true;
      }

    } // end DoConvertToDec

    /// <summary>
    /// Convert string to hex
    /// </summary>
    /// <param name="ASring"></param>
    private void DoConvertToHex(String ASring)
    {
      String result = tTagClass.DoConvertISOTag_DecToHex(ASring);
      if (result.Length > 0)
      {
        // hex
        textBoxHex.Enabled = false; // disable event
        textBoxHex.Text = result;
        textBoxHex.Enabled = true;  // enable event
        //
        labelDecCorrect.Visible = false;
      }
      else
      {
        // hex
        textBoxHex.Enabled = false;  // disable event
        textBoxHex.Text = "";
        textBoxHex.Enabled = true;   // enable event
        //
        labelDecCorrect.Visible = true;
      }

    } // end DoConvertToHex
  }
}
