/*
 * Drives memory download and erase sessions for many serial tag-reader models, and manages the
 * lookup list of known tag IDs along with the download grid's column filters. A download or erase
 * begins with DoStartDownloading or DoEraseReaderMemory. These stop other threads, reset shared
 * flags and counters, and send model-specific commands. Each received line then passes through
 * DoProcessDownloadReceived or DoProcessEraseReceived until F_DownloadFinished or F_EraseFinished
 * is set. Lookup membership is kept twice: as rows in DataTableLookup and in InternalLookupList
 * for fast tests. Both are compared on IDs masked with 0xF00FFFFFFFFFFFFF, and DoUpdateLookups
 * writes the result back into bit 56 of every scan-in and download row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace CylaVan
{
  public partial class MainForm : System.Windows.Forms.Form
  {
    #region Download Thread Processing

    /// <summary>
    /// Handles one received line during a download. A line that parses to a nonzero TagID is stored
    /// as a tag. Any other line is checked against the current model's end-of-download, file-name
    /// or error markers.
    /// </summary>
    private void DoProcessDownloadReceived(string AString)
    {
      try
      {
        // A TagID of zero means the line is not a tag record. It may still set
        // F_ErrorDateFormatDetected when the date text did not match AppSettings.DateFormat.
        tDecodedTag DecodedTag = tTagClass.DoParseDownloadRecord(AString, CurrentReader, AppSettings.DateFormat);
        if (DecodedTag.TagID != 0)
        {
          if (CurrentReader == tReader.ReaderType.IS1001MC)
          {
            // For this model the antenna ID stands in as the file name, formatted as two hex
            // digits. For example, antenna 10 gives "Node 0A".
            DownloadFileName = "Node " + DecodedTag.AntennaID.ToString("X2"); ;
          }

          DoAddNewDownloadTag(DecodedTag);
          // F_RedDot is set for each tag added, so the form can show that data has arrived.
          F_RedDot = true;
        }
        else
        {
          if (DecodedTag.F_ErrorDateFormatDetected && !F_ErrorDateFormatDetectedMessageShown)
          {
            // The flag is cleared by DoStartDownloading, so the date-format warning appears at
            // most once per download instead of once per bad line.
            F_ErrorDateFormatDetectedMessageShown = true;
            MessageBox.Show("Incorrect reader Date/Time format detected.\r\nEnsure Date/Time format in application settings matches Date/Time format configured in reader.", "Error Processing Reader Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }

          switch (CurrentReader)
          {
            case tReader.ReaderType.HPR:
              if (AString.Length > 4)
              {
                if (AString.Contains(":FdA") || AString.Contains("Download Complete"))
                {
                  F_DownloadFinished = true;
                  // This break leaves the whole switch, so a completion line is never also taken
                  // as a file name.
                  break;
                }
              }
              // Lines of 13 or more characters that contain ".tag" in any case become the current
              // file name for the tags that follow.
              if (AString.Length >= 13)
              {
                if (AString.ToLower().Contains(".tag"))
                {
                  DownloadFileName = AString;
                }
              }
              break;

            case tReader.ReaderType.HPRLite:
            case tReader.ReaderType.GPRPlus:
              if (AString.Equals("Entire memory file downloaded")) F_DownloadFinished = true;
              break;

            // A line whose first three characters are "*PR" ends the download. Lines of three
            // characters or fewer are never tested, which also keeps Substring in range.
            case tReader.ReaderType.RS601:
              if (AString.Length > 3)
              {
                if (AString.Substring(0, 3).Equals("*PR"))
                {
                  F_DownloadFinished = true;
                }
              }
              break;

            case tReader.ReaderType.IS1001:
              if (AString.Contains("Memory Functions Disabled"))
              {
                // The reader's refusal text is kept in DownloadErrorString, and the download ends
                // at once.
                DownloadErrorString = AString;
                F_DownloadFinished = true;
              }
              if (AString.ToLower().Contains("download") && AString.ToLower().Contains("complete")) F_DownloadFinished = true;
              break;

            case tReader.ReaderType.IS1001MC:
            case tReader.ReaderType.BLERM310:
            case tReader.ReaderType.BLEIS1001:
            case tReader.ReaderType.BLEASR650:
            case tReader.ReaderType.FS2020:
              if (AString.ToLower().Contains("download") && AString.ToLower().Contains("complete")) F_DownloadFinished = true;
              break;

            case tReader.ReaderType.PocketReader:
              // Each expected line is compared by exact length and text. The reply bytes follow
              // the menu keys named in the erase handler: 120 is x to exit and 109 is m for the
              // memory menu.
              string C = "Done";
              if (AString.Length == C.Length)
              {
                if (AString.Equals(C))
                {
                  F_DownloadFinished = true;
                  DoSendByte(120);
                  break;
                }
              }
              C = "  Memory: disabled";
              if (AString.Length == C.Length)
              {
                if (AString.Equals(C))
                {
                  DoSendByte(109);
                  break;
                }
              }
              C = "  Memory: enabled";
              if (AString.Length == C.Length)
              {
                if (AString.Equals(C))
                {
                  // With memory enabled, the reader is sent byte 100, which is not part of the
                  // erase handler's key list.
                  DoSendByte(100);
                  break;
                }
              }
              break;

            case tReader.ReaderType.ML401:
              if (AString.Length >= 12)
              {
                // A file-name line must be at least 12 characters long, start with "Data" and
                // contain ".txt" in any case.
                if (AString.Substring(0, 4).Equals("Data"))
                {
                  if (AString.ToLower().Contains(".txt"))
                  {
                    DownloadFileName = AString;
                  }
                }
              }
              break;

            case tReader.ReaderType.AXIZ:
            case tReader.ReaderType.FS2001:
              C = "Done!";
              if (AString.Length == C.Length)
              {
                if (AString.Equals(C))
                {
                  F_DownloadFinished = true;
                }
              }
              if (AString.ToLower().Contains("file#"))
              {
                // Only a line with exactly one space is used. For example, "File# X" yields "X",
                // while a line with a second space leaves the file name unchanged.
                string[] FileName = AString.Split(' ');
                if (FileName.Length == 2)
                {
                  DownloadFileName = FileName[1];
                }
              }
              break;

            case tReader.ReaderType.MUX:
              if (AString.ToLower().Contains("download") && AString.ToLower().Contains("complete")) F_DownloadFinished = true;
              break;
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Starts a download for CurrentReader. It stops other threads first, then clears the counters,
    /// the file name, the error text and the once-only warning flag, so results from an earlier
    /// session do not mix in.
    /// </summary>
    private void DoStartDownloading()
    {
      DoStopThreads();
      DownloadFileName = "";
      DownloadedTagsCount = 0;
      DownloadedDuplictesCount = 0;
      DownloadedTestTagsCount = 0;
      DownloadedAddedToListTagsCount = 0;
      DownloadedAddedToListTestTagsCount = 0;
      DownloadedAddedToListDuplicatesCount = 0;
      F_FastDownload = true;
      F_DownloadFinished = false;
      DownloadErrorString = string.Empty;
      F_ErrorDateFormatDetectedMessageShown = false;

      switch (CurrentReader)
      {
        case tReader.ReaderType.HPR:
          F_DownloadActive = true;
          // The reader's date setting is chosen from AppSettings.DateFormat: 1 sends "s 7 0", 0
          // sends "s 7 1" and 2 sends "s 7 2". Any other value sends no date command at all.
          switch (AppSettings.DateFormat)
          {
            case 1:
              DoSendString("s 7 0\r\n");
              break;
            case 0:
              DoSendString("s 7 1\r\n");
              break;
            case 2:
              DoSendString("s 7 2\r\n");
              break;
          }
          // Each Thread.Sleep(100) blocks the calling thread for 100 ms between commands, which
          // spaces the commands out before the next one is sent.
          Thread.Sleep(100);
          DoSendString("s 43 0\r\n"); // Configure reader to disable display of acknowledgement messages and supress memory full display message
          Thread.Sleep(100);
          DoSendString("FdA\r\n");
          break;

        case tReader.ReaderType.HPRLite:
        case tReader.ReaderType.GPRPlus:
          F_DownloadActive = true;
          // This model family uses setting 4 with a different numbering: 1 sends "s 4 1", 0 sends
          // "s 4 2" and 2 sends "s 4 3".
          switch (AppSettings.DateFormat)
          {
            case 1:
              DoSendString("s 4 1\r\n");
              break;
            case 0:
              DoSendString("s 4 2\r\n");
              break;
            case 2:
              DoSendString("s 4 3\r\n");
              break;
          }
          Thread.Sleep(100);
          DoSendString("fda\r\n");
          break;

        case tReader.ReaderType.RS601:
          F_DownloadActive = true;
          DoSendString("B8D02CC\r");
          Thread.Sleep(100);
          DoSendString("Z10\r");
          Thread.Sleep(100);
          DoSendString("GV");
          break;

        case tReader.ReaderType.IS1001:
        case tReader.ReaderType.BLERM310:
        case tReader.ReaderType.BLEIS1001:
        case tReader.ReaderType.BLEASR650:
        case tReader.ReaderType.FS2020:
          F_DownloadActive = true;
          // Two commands are sent 100 ms apart. The same pair pattern, MFE then MEE, is used for
          // erasing this family.
          DoSendString("MFD\r\n");
          Thread.Sleep(100);
          DoSendString("MED\r\n");
          break;

        case tReader.ReaderType.IS1001MC:
          F_DownloadActive = true;
          DoSendString("MTD\r\n");
          break;

        case tReader.ReaderType.PocketReader:
          F_DownloadActive = true;
          // The Pocket and MUX sessions are begun by their own threads, so this method returns
          // without waiting for them.
          threadStartDownloadPocket = new Thread(new ThreadStart(Thread_StartDownloadPocket));
          threadStartDownloadPocket.Start();
          break;

        case tReader.ReaderType.ML401:
          F_DownloadActive = true;
          DoSendString("\r\nG0000\r\n");
          // DownloadTimer is set only for this model, to 30.
          DownloadTimer = 30;
          break;

        case tReader.ReaderType.AXIZ:
        case tReader.ReaderType.FS2001:
          F_DownloadActive = true;
          DoSendString("FdA\r\n");
          break;

        case tReader.ReaderType.MUX:
          F_DownloadActive = true;
          threadStartDownloadMUX = new Thread(new ThreadStart(Thread_StartDownloadMUX));
          threadStartDownloadMUX.Start();
          break;

        default:
          // Unsupported models leave F_DownloadActive false, so the status update below is
          // skipped.
          DoStopEraseDownload();
          MessageBox.Show("Selected reader does not support memory download", "Memory Download", MessageBoxButtons.OK, MessageBoxIcon.Error);
          break;
      }

      // F_DownloadActive is true only when a case above began a session.
      if (F_DownloadActive)
      {
        CommStatus = "Starting Download...";
        DoUpdateStatusBar();
        DoConnectionControl();
      }
    }

    /// <summary>
    /// Ends either kind of session locally by clearing both active flags. It then rebinds the
    /// download grid and clears the status text, and it sends nothing to the reader.
    /// </summary>
    private void DoStopEraseDownload()
    {
      F_EraseActive = false;
      F_DownloadActive = false;
      DoUpdateDownloadDataSource();
      CommStatus = string.Empty;
      DoUpdateStatusBar();
      DoConnectionControl();
    }

    private void DoCancelDownload()
    {
      // Only the IS1001 family is sent byte 27 before the local stop. The other models are stopped
      // only on the PC side.
      switch (CurrentReader)
      {
        case tReader.ReaderType.IS1001:
        case tReader.ReaderType.IS1001MC:
        case tReader.ReaderType.BLERM310:
        case tReader.ReaderType.BLEIS1001:
        case tReader.ReaderType.BLEASR650:
        case tReader.ReaderType.FS2020:
          DoSendByte(27);
          break;
      }
      DoStopEraseDownload();
    }

    #endregion

    #region Erase Thread Processing

    /// <summary>
    /// Handles one received line during an erase. It answers the reader's confirmation prompts and
    /// sets F_EraseFinished when the model's completion text is seen. Any exception is discarded so
    /// the next line can still be handled.
    /// </summary>
    private void DoProcessEraseReceived(string AString)
    {
      try
      {
        switch (CurrentReader)
        {
          case tReader.ReaderType.HPR:
            if (AString.Contains("Erase these files"))
            {
              // Byte 121 is y, per the Pocket comments below. It confirms the reader's erase
              // prompt.
              DoSendByte(121);
            }
            else if (AString.Contains("Erased"))
            {
              F_EraseFinished = true;
            }
            break;

          case tReader.ReaderType.HPRLite:
          case tReader.ReaderType.GPRPlus:
            if (AString.Equals("Erase entire memory? y/n"))
            {
              DoSendByte(121);
            }
            else if (AString.Equals("Entire memory file erased"))
            {
              F_EraseFinished = true;
            }
            break;

          case tReader.ReaderType.RS601:
            // Any line of two or more characters that starts with '*' counts as finished.
            if (AString.Length > 1)
            {
              if (AString[0] == '*')
              {
                F_EraseFinished = true;
              }
            }
            break;

          case tReader.ReaderType.IS1001:
          case tReader.ReaderType.IS1001MC:
          case tReader.ReaderType.BLERM310:
          case tReader.ReaderType.BLEIS1001:
          case tReader.ReaderType.BLEASR650:
          case tReader.ReaderType.FS2020:
            // The tests run in order: completion first, then progress lines containing "%", then
            // cancellation. A line that says both "complete" and "%" therefore counts as
            // completion.
            if (AString.ToLower().Contains("eras") && AString.ToLower().Contains("complete"))
            {
              F_EraseFinished = true;
            }
            else if (AString.ToLower().Contains("%"))
            {
              CommStatus = AString;
              DoUpdateStatusBar();
              DoConnectionControl();
              // Each progress line puts EraseTimer back to 200, the value set when the erase
              // began, so a long erase that keeps reporting progress keeps its full count.
              EraseTimer = 200;
            }
            else if (AString.ToLower().Contains("cancel"))
            {
              F_EraseFinished = true;
              // A cancel reported by the reader also counts as finished, and F_EraseCanceled tells
              // the two outcomes apart.
              F_EraseCanceled = true;
            }
            break;

          case tReader.ReaderType.ML401:
            if (AString.ToLower().Contains("enter e to erase"))
            {
              DoSendString("e\r\n");
            }
            else if (AString.ToLower().Contains("erased!"))
            {
              F_EraseFinished = true;
            }
            break;

          case tReader.ReaderType.PocketReader:
            // A completion line must contain both "DELETING..." and "Done".
            if (AString.Contains("DELETING...") && (AString.Contains("Done")))
            {
              Thread.Sleep(100);
              DoSendByte(120); // command x - exit from command prompt state to main screen
              Thread.Sleep(100);
              DoSendByte(120); // command x - exit from main screen
              F_EraseFinished = true;
            }
            else if (AString.Contains("Memory: disabled"))
            {
              DoSendByte(109); // command m - memory mode menu
            }
            else if (AString.Contains("Memory: enabled"))
            {
              DoSendByte(101); // command e - erase all tags in reader - reader asks for confirmation
              Thread.Sleep(100);
              DoSendByte(121); // command y - confirm erase - reader reports operation result and asks to press x to exit back to main screen
            }
            break;

          case tReader.ReaderType.AXIZ:
            if (AString.ToLower().Contains("erased!"))
            {
              F_EraseFinished = true;
            }
            break;

          case tReader.ReaderType.FS2001:
            // Completion is only the exact text "File #-1".
            if (AString.Equals("File #-1"))
            {
              F_EraseFinished = true;
            }
            break;

          case tReader.ReaderType.MUX:
            if (AString.Contains("Buffer erased"))
            {
              F_EraseFinished = true;
            }
            break;
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Erases reader memory after a Yes/No confirmation. The default button is No, so pressing
    /// Enter does not erase. It then sends the model's erase commands and arms EraseTimer.
    /// </summary>
    private void DoEraseReaderMemory()
    {
      DoStopThreads();
      F_EraseFinished = false;
      F_EraseCanceled = false;

      switch (CurrentReader)
      {
        case tReader.ReaderType.HPR:
        case tReader.ReaderType.HPRLite:
        case tReader.ReaderType.GPRPlus:
        case tReader.ReaderType.RS601:
        case tReader.ReaderType.IS1001:
        case tReader.ReaderType.IS1001MC:
        case tReader.ReaderType.PocketReader:
        case tReader.ReaderType.AXIZ:
        case tReader.ReaderType.FS2020:
        case tReader.ReaderType.FS2001:
        case tReader.ReaderType.MUX:
          // Declining returns before any command is sent. F_EraseFinished and F_EraseCanceled have
          // already been reset by then.
          if (MessageBox.Show("All data in reader memory will be lost.\r\nDo you want to erase reader memory?", "Erase Reader Memory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;
          break;

        case tReader.ReaderType.BLERM310:
        case tReader.ReaderType.BLEIS1001:
        case tReader.ReaderType.BLEASR650:
        case tReader.ReaderType.ML401:
          // These models get "logger" wording in the prompt. The confirm-then-return logic is the
          // same as above.
          if (MessageBox.Show("All data in logger memory will be lost.\r\nDo you want to erase logger memory?", "Erase Logger Memory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;
          break;

        default:
          // For unsupported models only the error is shown. The second switch has no matching
          // case, so no command is sent.
          MessageBox.Show("Selected reader does not support memory erase", "Erase Reader Memory", MessageBoxButtons.OK, MessageBoxIcon.Error);
          break;
      }

      switch (CurrentReader)
      {
        case tReader.ReaderType.HPR:
          F_EraseActive = true;
          DoSendString("FEA\r\n");
          EraseTimer = 200;
          break;

        case tReader.ReaderType.HPRLite:
        case tReader.ReaderType.GPRPlus:
          F_EraseActive = true;
          DoSendString("\r\nfea\r\n");
          EraseTimer = 200;
          break;

        case tReader.ReaderType.RS601:
          F_EraseActive = true;
          DoSendString("C\r\n\r\n");
          EraseTimer = 200;
          break;

        case tReader.ReaderType.IS1001:
        case tReader.ReaderType.IS1001MC:
        case tReader.ReaderType.BLERM310:
        case tReader.ReaderType.BLEIS1001:
        case tReader.ReaderType.BLEASR650:
        case tReader.ReaderType.FS2020:
          F_EraseActive = true;
          // Each command is followed by "Y" on its own line to answer the reader's confirmation
          // without waiting for the prompt. The two commands are 100 ms apart.
          DoSendString("MFE\r\nY\r\n");
          Thread.Sleep(100);
          DoSendString("MEE\r\nY\r\n");
          EraseTimer = 200;
          break;

        case tReader.ReaderType.ML401:
          F_EraseActive = true;
          DoSendString("\r\nE0000\r\n");
          EraseTimer = 200;
          break;

        case tReader.ReaderType.PocketReader:
          F_EraseActive = true;
          threadStartErasePocket = new Thread(new ThreadStart(Thread_StartErasePocket));
          threadStartErasePocket.Start();
          // This model's timer starts at 70, where the other models use 200.
          EraseTimer = 70;
          break;

        case tReader.ReaderType.AXIZ:
          F_EraseActive = true;
          DoSendString("FEA\r\n");
          EraseTimer = 200;
          break;

        case tReader.ReaderType.FS2001:
          F_EraseActive = true;
          DoSendString("FEA\r\n");
          EraseTimer = 200;
          break;

        case tReader.ReaderType.MUX:
          F_EraseActive = true;
          threadStartEraseMUX = new Thread(new ThreadStart(Thread_StartEraseMUX));
          threadStartEraseMUX.Start();
          EraseTimer = 200;
          break;
      }

      if (F_EraseActive)
      {
        CommStatus = "Erasing Memory...";
        DoUpdateStatusBar();
        DoConnectionControl();
      }
    }

    #endregion

    #region Download Table

    /// <summary>
    /// Opens a satellite map view at the given coordinates. Values outside -360 to 360 are reported
    /// as missing or invalid instead.
    /// </summary>
    private void DoOpenGPSOnMap(decimal GPS_Longitude, decimal GPS_Latitude)
    {
      try
      {
        if ((GPS_Latitude < -360) || (GPS_Latitude > 360) || (GPS_Longitude < -360) || (GPS_Longitude > 360))
        {
          MessageBox.Show("Missing or invalid GPS coordinates", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        else
        {
          // Both numbers are formatted with en-US rules, so the decimal separator is always "."
          // and cannot be confused with the "," between latitude and longitude in the URL.
          string URL = "https://www.google.com/maps/place//@" + GPS_Latitude.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "," + GPS_Longitude.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + ",1000m/data=!3m1!1e3!4m2!3m1!1s0x0:0x0";
          // Launch failures, such as a missing executable, are caught below and reported with the
          // exception message.
          Process.Start("IExplore.exe", URL);
        }
      }
      catch (Exception E)
      {
        MessageBox.Show("Unable to open the map in a web browser:\r\n" + E.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Builds the download grid columns and the column filter list. Each item's check state is
    /// restored from settings: names stored in DownloadColumnsFilter are unchecked, and all other
    /// items are checked.
    /// </summary>
    private void DoLoadDownloadColumnsAndFilters()
    {
      try
      {
        DoDownloadInitColumns();

        checkedListBoxDownloadColumnsFilter.Items.Clear();
        checkedListBoxDownloadColumnsFilter.Items.AddRange(tDownloadColumnFilter.DefaultFilters);
        if (checkedListBoxDownloadColumnsFilter.Items.Count > 0)
        {
          string[] Filter = null;
          try
          {
            // The setting holds the names of hidden columns separated by '¡'. A null setting
            // throws here and leaves Filter null, so every column starts visible.
            Filter = AppSettings.DownloadColumnsFilter.Split('¡');
          }
          catch
          {
            Filter = null;
          }

          for (int I = 0; I < checkedListBoxDownloadColumnsFilter.Items.Count; I++)
          {
            bool B = true;
            if (Filter != null)
            {
              foreach (string S in Filter)
              {
                if (checkedListBoxDownloadColumnsFilter.Items[I].ToString().Equals(S))
                {
                  B = false;
                  break;
                }
              }
            }
            checkedListBoxDownloadColumnsFilter.SetItemChecked(I, B);
          }
          // Index 5 is the DEC tag ID column and index 4 the HEX one (see
          // DoUpdateDownloadColumnVisible). When DEC is hidden, HEX is forced on so at least one
          // tag ID column shows.
          if (!checkedListBoxDownloadColumnsFilter.GetItemChecked(5))
          {
            checkedListBoxDownloadColumnsFilter.SetItemChecked(4, true);
          }
        }

        try
        {
          // If reading this setting throws, the checkbox falls back to unchecked.
          checkBoxDownloadExportExcelSeparateFiles.Checked = AppSettings.DownloadExportExcelSeparateFiles;
        }
        catch
        {
          checkBoxDownloadExportExcelSeparateFiles.Checked = false;
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Applies every filter item's current state to the grid. It is used after the filters are
    /// loaded or changed together.
    /// </summary>
    private void DoUpdateDownloadAllColumnsVisible()
    {
      if (checkedListBoxDownloadColumnsFilter.Items.Count > 0)
      {
        for (int I = 0; I < checkedListBoxDownloadColumnsFilter.Items.Count; I++)
        {
          DoUpdateDownloadColumnVisible(I, checkedListBoxDownloadColumnsFilter.GetItemCheckState(I));
        }
      }
    }

    /// <summary>
    /// Maps a filter index to grid columns by column name. Index 0 covers ScanDate and ScanTime,
    /// index 1 covers DownloadDate and DownloadTime, and index 9 covers every column whose name
    /// contains "GPS". Indexes above 10 match nothing.
    /// </summary>
    private void DoUpdateDownloadColumnVisible(int AIndex, CheckState ANewState)
    {
      foreach (System.Windows.Forms.DataGridViewColumn dc in dataGridViewDownload.Columns)
      {
        if (AIndex == 0)
        {
          if (dc.Name.Equals("ScanDate") || dc.Name.Equals("ScanTime"))
          {
            dc.Visible = ANewState == CheckState.Checked;
          }
        }
        if (AIndex == 1)
        {
          if (dc.Name.Equals("DownloadDate") || dc.Name.Equals("DownloadTime"))
          {
            dc.Visible = ANewState == CheckState.Checked;
          }
        }
        if ((AIndex == 2) && dc.Name.Equals("ReaderID"))
        {
          dc.Visible = ANewState == CheckState.Checked;
        }
        if ((AIndex == 3) && dc.Name.Equals("AntennaID"))
        {
          dc.Visible = ANewState == CheckState.Checked;
        }
        if ((AIndex == 4) && dc.Name.Equals("HEXTagID"))
        {
          dc.Visible = ANewState == CheckState.Checked;
        }
        if ((AIndex == 5) && dc.Name.Equals("DECTagID"))
        {
          dc.Visible = ANewState == CheckState.Checked;
        }
        if ((AIndex == 6) && dc.Name.Equals("Temperature"))
        {
          dc.Visible = ANewState == CheckState.Checked;
        }
        if ((AIndex == 7) && dc.Name.Equals("SignalLevel"))
        {
          dc.Visible = ANewState == CheckState.Checked;
        }
        if ((AIndex == 8) && dc.Name.Equals("IsDuplicate"))
        {
          dc.Visible = ANewState == CheckState.Checked;
        }
        if ((AIndex == 9) && dc.Name.Contains("GPS"))
        {
          dc.Visible = ANewState == CheckState.Checked;
        }
        if ((AIndex == 10) && dc.Name.Equals("FileName"))
        {
          dc.Visible = ANewState == CheckState.Checked;
        }
      }
    }

    /// <summary>
    /// The inverse of the load above: it saves the names of the unchecked items, joined by '¡'. For
    /// example, unchecked items named A and B give "A¡B".
    /// </summary>
    private void DoWriteDownloadFiltersToSettings()
    {
      string S = string.Empty;
      try
      {
        if (checkedListBoxDownloadColumnsFilter.Items.Count > 0)
        {
          for (int I = 0; I < checkedListBoxDownloadColumnsFilter.Items.Count; I++)
          {
            if (!checkedListBoxDownloadColumnsFilter.GetItemChecked(I))
            {
              if (S.Length > 0)
              {
                S += '¡';
              }
              S += checkedListBoxDownloadColumnsFilter.Items[I].ToString();
            }
          }
        }
      }
      catch
      {
        // On any error an empty string is saved, which makes every column visible at the next
        // load.
        S = string.Empty;
      }
      AppSettings.DownloadColumnsFilter = S;
    }

    #endregion

    #region Lookup Table

    /// <summary>
    /// Rebuilds InternalLookupList from the lookup table and then re-marks every scan-in and
    /// download row. Bit 56 (0x0100000000000000) is set when the row's masked ID is in the list and
    /// cleared when it is not.
    /// </summary>
    private void DoUpdateLookups()
    {
      InternalLookupList.ResetLookup();
      foreach (DataSetTags.DataTableLookupRow DR in dataSetTags.DataTableLookup.Rows)
      {
        InternalLookupList.LookupValue(DR.TagID, true);
      }

      // Both grids are detached while rows change, and the finally block rebinds them even if the
      // loop throws.
      dataTableScanInBindingSource.DataSource = null;
      dataTableDownloadBindingSource.DataSource = null;

      try
      {
        int Cnt = 0;
        foreach (DataSetTags.DataTableScanInRow DR in dataSetTags.DataTableScanIn.Rows)
        {
          // Progress is shown only when the low 12 bits are zero, at rows 0, 4096, 8192 and so on,
          // which keeps UI updates rare on large tables.
          if ((Cnt & 0xFFF) == 0)
          {
            DoProgressShow(Cnt, dataSetTags.DataTableScanIn.Rows.Count, "Updating Scan In list...");
          }
          Cnt++;
          // The mask clears bits 52–59, which include flag bit 56, so an earlier mark never
          // changes the result. For example, 0x010000000000ABCD and 0x000000000000ABCD both look
          // up as 0x000000000000ABCD.
          if (InternalLookupList.LookupValue(DR.TagID & 0xF00FFFFFFFFFFFFF, false))
          {
            DR.TagID = DR.TagID | 0x0100000000000000;
          }
          else
          {
            DR.TagID = DR.TagID & 0xFEFFFFFFFFFFFFFF;
          }
        }
        dataGridViewScanIn.Refresh();

        Cnt = 0;
        foreach (DataSetTags.DataTableDownloadRow DR in dataSetTags.DataTableDownload.Rows)
        {
          if ((Cnt & 0xFFF) == 0)
          {
            DoProgressShow(Cnt, dataSetTags.DataTableDownload.Rows.Count, "Updating Downloads list...");
          }
          Cnt++;
          if (InternalLookupList.LookupValue(DR.TagID & 0xF00FFFFFFFFFFFFF, false))
          {
            DR.TagID = DR.TagID | 0x0100000000000000;
          }
          else
          {
            DR.TagID = DR.TagID & 0xFEFFFFFFFFFFFFFF;
          }
        }
        dataGridViewDownload.Refresh();
      }
      catch
      {
      }
      finally
      {
        DoUpdateScanInDataSource();
        DoUpdateDownloadDataSource();
      }

      // Clears the progress text left by DoProgressShow.
      toolStripStatusLabelActivityStatus.Text = "";
      statusStrip.Update();
    }

    /// <summary>
    /// Tests membership with the same mask used throughout, so it ignores any flag bits in ATagID.
    /// The result reflects InternalLookupList as of the last DoUpdateLookups.
    /// </summary>
    private bool LookupTag(UInt64 ATagID)
    {
      return InternalLookupList.LookupValue(ATagID & 0xF00FFFFFFFFFFFFF, false);
    }

    private DataSetTags.DataTableLookupRow LookupTagRow(UInt64 ATagID)
    {
      // Scans the lookup table in order and returns the first row whose masked ID matches, or null
      // when none does.
      return dataSetTags.DataTableLookup.FirstOrDefault(x => (x.TagID & 0xF00FFFFFFFFFFFFF) == (ATagID & 0xF00FFFFFFFFFFFFF));
    }

    /// <summary>
    /// Stores the ID unmasked. The new row is not in InternalLookupList until DoUpdateLookups runs.
    /// </summary>
    private void DoAddLookupTag(UInt64 ATagID, string ANotes)
    {
      DataSetTags.DataTableLookupRow DR = dataSetTags.DataTableLookup.NewDataTableLookupRow();
      DR.TagID = ATagID;
      DR.Notes = ANotes;
      dataSetTags.DataTableLookup.AddDataTableLookupRow(DR);
    }

    private void DoEraseLookupSelected()
    {
      int erasedRows = 0;
      try
      {
        List<int> tmpSelectedIndex = new List<int>();
        // The bound item is either the typed row itself or a DataRowView that wraps it, so both
        // forms are handled.
        foreach (System.Windows.Forms.DataGridViewRow dr in dataGridViewLookup.SelectedRows)
        {
          DataSetTags.DataTableLookupRow DR;
          if (dr.DataBoundItem is DataSetTags.DataTableLookupRow)
            DR = (DataSetTags.DataTableLookupRow)dr.DataBoundItem;
          else
            DR = (DataSetTags.DataTableLookupRow)((DataRowView)dr.DataBoundItem).Row;

          if (DR != null)
          {
            // Index_Tag keys are collected before the binding is detached below. Detaching clears
            // the grid's rows, and with them SelectedRows.
            tmpSelectedIndex.Add(DR.Index_Tag);
          }
        }

        dataTableLookupBindingSource.DataSource = null;
        try
        {
          foreach (int I in tmpSelectedIndex)
          {
            // The inner catch stops at the first failure, but erasedRows still counts the
            // deletions that succeeded before it.
            dataSetTags.DataTableLookup.FindByIndex_Tag(I).Delete();
            erasedRows++;
          }
        }
        catch
        {
        }
      }
      catch
      {
      }
      finally
      {
        // Rebuilding lookups in finally clears the bit-56 mark on scan-in and download rows whose
        // IDs were just removed.
        DoUpdateLookups();
        DoUpdateLookupDataSource();
        DoUpdateStatusBar();
      }

      if (erasedRows > 0)
      {
        MessageBox.Show("Removed " + erasedRows.ToString() + " tag ID.", "Remove Selected Tag ID", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      else
      {
        MessageBox.Show("No tag ID removed.", "Remove Selected Tag ID", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    /// <summary>
    /// Opens an edit dialog, HEX format with focus on field 1, for each selected lookup row in
    /// turn. Accepted changes are written back to the row, the grid is rebound and DoFindLookupRow
    /// is called with the edited ID.
    /// </summary>
    private void DoEditLookupSelectedRow()
    {
      try
      {
        foreach (System.Windows.Forms.DataGridViewRow dr in dataGridViewLookup.SelectedRows)
        {
          DataSetTags.DataTableLookupRow DR;
          if (dr.DataBoundItem is DataSetTags.DataTableLookupRow)
            DR = (DataSetTags.DataTableLookupRow)dr.DataBoundItem;
          else
            DR = (DataSetTags.DataTableLookupRow)((DataRowView)dr.DataBoundItem).Row;

          if (DR != null)
          {
            FEnterID FE = new FEnterID(false, true, false);
            FE.Text = "Edit User Data";
            FE.ATagID = DR.TagID;
            FE.ATagDisplayFormat = tTagClass.tTagDisplayFormat.HEX;
            FE.ANote = DR.Notes;
            FE.AFieldToFocus = 1;
            if (FE.ShowDialog() == DialogResult.OK)
            {
              DR.TagID = FE.ATagID;
              DR.Notes = FE.ANote;
              DoUpdateLookupDataSource();
              DoFindLookupRow(FE.ATagID);
            }
          }
        }
      }
      catch
      {
      }
      finally
      {
        // Runs whether or not an edit happened, so a changed ID re-marks the scan-in and download
        // rows.
        DoUpdateLookups();
        DoUpdateLookupDataSource();
        DoUpdateStatusBar();
      }
    }

    /// <summary>
    /// Imports tag IDs from a spreadsheet. It joins each row's cells into one line, finds a tag ID
    /// in it, and adds IDs not already known, using the text around the ID as notes. At the end it
    /// reports the number of rows with an ID and the number added.
    /// </summary>
    private void DoLookupImportExcel(string AFileName)
    {
      int Cnt = 0;
      int NewCnt = 0;
      // IDs added during this import are not in InternalLookupList until the final
      // DoUpdateLookups, so TempLookup catches repeats within the same file.
      tFastUInt64Lookup TempLookup = new tFastUInt64Lookup();
      System.Data.DataTable dtResult;
      string s;

      if (!OfficeManOpenXML.ReadSpreadsheetWorkbook(AFileName, out dtResult, out s))
      {
        MessageBox.Show("Cannot read Excel file:\r\n" + s, "Excel File Read Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      DoProgressShow(0, 1, "Reading Excel File...");

      // Detaching the binding avoids a grid update for every row added.
      dataTableLookupBindingSource.DataSource = null;

      try
      {
        int iRowCount = dtResult.Rows.Count;
        int iColCount = dtResult.Columns.Count;
        if ((iRowCount > 0) && (iColCount > 0))
        {
          {
            string strResult;
            for (int i = 0; i < iRowCount; i++)
            {
              if ((i & 0xFFF) == 0)
              {
                DoProgressShow(i, iRowCount, "Adding tags into Lookup list... " + i.ToString() + "/" + iRowCount.ToString() + "  ");
              }

              StringBuilder tmpResultRow = new StringBuilder();
              for (int j = 0; j < iColCount; j++)
              {
                object oResult = dtResult.Rows[i].ItemArray[j];
                if (oResult != null)
                {
                  if (oResult is string)
                  {
                    strResult = (string)oResult;
                  }
                  else if (oResult is double)
                  {
                    double vdouble = (double)oResult;
                    strResult = vdouble.ToString();
                  }
                  else
                  {
                    // Cells that are neither strings nor doubles, such as dates or booleans, are
                    // skipped.
                    continue;
                  }

                  if (strResult.Length > 0)
                  {
                    byte[] barr = System.Text.Encoding.UTF8.GetBytes(strResult.Replace('\t', ' '));                                // Make sure there are no tab characters
                    // Only bytes 32–126 are kept, so every byte of a multi-byte UTF-8 character is
                    // dropped as well. A cell that becomes empty adds nothing to the row.
                    barr = barr.Where(x => x >= 32 && x < 127).ToArray();                                                          // keep only printable ASCII characters
                    string strResult1 = System.Text.Encoding.UTF8.GetString(barr);
                    if (strResult1.Length > 0)
                    {
                      // Non-empty cells are joined with one space. For example, cells "a", "" and
                      // "b" give "a b".
                      if (tmpResultRow.Length > 0)
                      {
                        tmpResultRow.Append(' ');
                      }
                      tmpResultRow.Append(strResult1);
                    }
                  }
                }
              }

              strResult = tmpResultRow.ToString();
              int TagPos;
              int TagLen;
              UInt64 TagID;
              if ((strResult.Length > 0) && (tTagClass.DoSearchForTagID(strResult, out TagID, out TagPos, out TagLen, false, tTagClass.tTagDisplayFormat.HEX)))
              {
                // Cnt counts every row in which an ID was found, including rows whose ID was
                // already known.
                Cnt++;
                if (!LookupTag(TagID))
                {
                  // Passing true with the masked ID both tests and records it, so a second row
                  // with the same ID in this file is skipped.
                  if (!TempLookup.LookupValue((TagID & 0xF00FFFFFFFFFFFFF), true))
                  {
                    string ANotes = string.Empty;
                    try
                    {
                      if (TagPos > 0)
                      {
                        ANotes = strResult.Substring(0, TagPos).TrimStart(' ').TrimEnd(' ');
                        // Repeated replacement collapses any run of spaces to one. For example,
                        // four spaces become two and then one.
                        while ((ANotes.Length > 1) && ANotes.Contains("  "))
                        {
                          ANotes = ANotes.Replace("  ", " ");
                        }
                      }
                    }
                    catch
                    {
                      ANotes = string.Empty;
                    }
                    string ANotes2 = string.Empty;
                    try
                    {
                      if (strResult.Length > (TagPos + TagLen))
                      {
                        int Len = strResult.Length - (TagPos + TagLen);
                        if (Len > 0)
                        {
                          ANotes2 = strResult.Substring(TagPos + TagLen, Len).TrimStart(' ').TrimEnd(' ');
                          while ((ANotes2.Length > 1) && ANotes2.Contains("  "))
                          {
                            ANotes2 = ANotes2.Replace("  ", " ");
                          }
                        }
                      }
                    }
                    catch
                    {
                      ANotes2 = string.Empty;
                    }
                    // The notes before and after the ID are joined with a space. For example, "Red
                    // cow", then the ID, then " pen 4" gives "Red cow pen 4". With no text on
                    // either side the notes are a single space.
                    DoAddLookupTag(TagID, ANotes + " " + ANotes2);
                    NewCnt++;
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show("Error: Could not read file from disk.\r\n\r\n" + ex.Message);
        // The finally block still rebuilds the lookups before this return, but the summary box
        // below is not shown.
        return;
      }
      finally
      {
        DoUpdateLookups();
        DoUpdateLookupDataSource();
        DoUpdateStatusBar();
      }

      // NewCnt counts only IDs that were new both to the list and to this file.
      MessageBox.Show(" File: " + AFileName + "\r\n\r\nTag IDs read from file: " + Cnt.ToString() + "\r\nUnique tag IDs added to Lookup List: " + NewCnt.ToString(), "Import Tag ID", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    #endregion
  }
}
