/*
 * Shows per-antenna diagnostics for an ASR650 reader in a read-only grid and can save a picture of
 * that grid as a PNG file. The owner pushes each new reader snapshot into UpdateDiags. UpdateDiags
 * keeps only the reported antennas and either rebuilds the binding list or updates its rows in
 * place. Each row object raises PropertyChanged under the name of its string property, and the
 * grid columns are bound to those string properties, so a change in a value refreshes its cell.
 * Closing is refused while CanClose is false; OnCancel is invoked instead, so the owner has to set
 * CanClose before the form can actually close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;
using System.ComponentModel;


namespace CylaVan
{
    //--------------------------------------------------     
    public partial class FDiagsASR650 : Form
    {
        /// <summary>
        /// Data source of the grid; after any UpdateDiags it holds one row per reported antenna, in
        /// the order the snapshot lists them.
        /// </summary>
        private BindingList<tAntennaDiags> bindingList = new BindingList<tAntennaDiags>(); 

        /// <summary>
        /// One grid row. Values go in through write-only setters and come out only through the *Str
        /// getters. Each setter raises PropertyChanged only on a real change, and it names the *Str
        /// property because that is the property a column binds to.
        /// </summary>
        private class tAntennaDiags: INotifyPropertyChanged
        {
            private int _antenna = 0;
            private decimal _amplitude = 0;
            private decimal _phase = 0;
            private decimal _cp = 0;
            private decimal _signal = 0;
            private decimal _impedance = 0; 
            /// <summary>
            /// Starts as an empty string rather than null so that the first Equals call in the
            /// StatusStr setter has an instance to run on.
            /// </summary>
            private string _statusStr = "";
	        //Property events  
            public event PropertyChangedEventHandler PropertyChanged;

            public string AntennaStr { get { return _antenna.ToString(); } }
            /// <summary>
            /// Shows the number exactly as it is stored; UpdateDiags stores the 0-based index plus
            /// one, so index 2 shows as "3".
            /// </summary>
            public int Antenna { set { if (_antenna != value) { _antenna = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AntennaStr))); } } }

            /// <summary>
            /// For example, 1.25 becomes "1.25 V", formatted with the current culture's decimal
            /// separator.
            /// </summary>
            public string AmplitudeStr { get { return _amplitude.ToString() + " V"; } }
            public decimal Amplitude { set { if (_amplitude != value) { _amplitude = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AmplitudeStr))); } } }

            public string PhaseStr { get { return _phase.ToString(); } }
            public decimal Phase { set { if (_phase != value) { _phase = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PhaseStr))); } } }

            public string CPStr { get { return _cp.ToString(); } }
            public decimal CP { set { if (_cp != value) { _cp = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CPStr))); } } }

            /// <summary>
            /// A negative value means no signal was reported; UpdateDiags stores -1 in that case,
            /// which displays as "N/A", while 0 displays as "0 mV".
            /// </summary>
            public string SignalStr { get { return (_signal >= 0) ? (_signal.ToString() + " mV") : "N/A"; } }
            public decimal Signal { set { if (_signal != value) { _signal = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SignalStr))); } } }

            public string ImpedanceStr { get { return _impedance.ToString(); } }
            public decimal Impedance { set { if (_impedance != value) { _impedance = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ImpedanceStr))); } } }

            /// <summary>
            /// Compares with Equals so that assigning the same text again raises no notification.
            /// </summary>
            public string StatusStr { get { return _statusStr; } set { if (!(_statusStr.Equals(value))) { _statusStr = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StatusStr))); } } }
        };


        public delegate void OnCancelDelegate();
        /// <summary>
        /// Invoked on every attempt to close while CanClose is false; if it is null, the close is
        /// still refused.
        /// </summary>
        public OnCancelDelegate OnCancel;

        /// <summary>
        /// While false, FormClosing cancels every close, including the one triggered by the Cancel
        /// button; set it to true before calling Close.
        /// </summary>
        public bool CanClose = false;



        public FDiagsASR650()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds the grid first, then clears any columns that binding produced and adds the seven
        /// configured columns, so only those seven are shown.
        /// </summary>
        private void FDiagsASR650_Load(object sender, EventArgs e)
        {
            dataGridViewDiags.DataSource = bindingList;

            DataGridViewTextBoxColumn colAnt = new DataGridViewTextBoxColumn();
            colAnt.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            // Every DataPropertyName is a *Str getter, which matches the names passed in
            // PropertyChanged.
            colAnt.DataPropertyName = "AntennaStr";
            colAnt.HeaderText = "Antenna";
            colAnt.Name = "Antenna";
            colAnt.SortMode = DataGridViewColumnSortMode.Automatic;
            colAnt.Width = 65;

            DataGridViewTextBoxColumn colAmplitude = new DataGridViewTextBoxColumn();
            colAmplitude.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            colAmplitude.DataPropertyName = "AmplitudeStr";
            colAmplitude.HeaderText = "Ant.Voltage";
            colAmplitude.Name = "Amplitude";
            colAmplitude.SortMode = DataGridViewColumnSortMode.Automatic;
            colAmplitude.Width = 80;

            DataGridViewTextBoxColumn colPhase = new DataGridViewTextBoxColumn();
            colPhase.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            colPhase.DataPropertyName = "PhaseStr";
            colPhase.HeaderText = "Phase";
            colPhase.Name = "Phase";
            colPhase.SortMode = DataGridViewColumnSortMode.Automatic;
            colPhase.Width = 60;

            DataGridViewTextBoxColumn colCP = new DataGridViewTextBoxColumn();
            colCP.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            colCP.DataPropertyName = "CPStr";
            colCP.HeaderText = "Caps";
            colCP.Name = "CP";
            colCP.SortMode = DataGridViewColumnSortMode.Automatic;
            colCP.Width = 50;

            DataGridViewTextBoxColumn colSignal = new DataGridViewTextBoxColumn();
            colSignal.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            colSignal.DataPropertyName = "SignalStr";
            colSignal.HeaderText = "HDX Signal";
            colSignal.Name = "SignalLevel";
            colSignal.SortMode = DataGridViewColumnSortMode.Automatic;
            colSignal.Width = 80;

            DataGridViewTextBoxColumn colImpedance = new DataGridViewTextBoxColumn();
            colImpedance.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            colImpedance.DataPropertyName = "ImpedanceStr";
            colImpedance.HeaderText = "Impedance";
            colImpedance.Name = "Impedance";
            colImpedance.SortMode = DataGridViewColumnSortMode.Automatic;
            colImpedance.Width = 80;

            DataGridViewTextBoxColumn colStatus = new DataGridViewTextBoxColumn();
            // The status column takes whatever width is left after the six fixed columns, which
            // total 415 pixels.
            colStatus.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colStatus.DataPropertyName = "StatusStr";
            colStatus.HeaderText = "Status";
            colStatus.Name = "Status";
            colStatus.SortMode = DataGridViewColumnSortMode.Automatic;
            colStatus.Width = 80;
             

            // Clearing first keeps the configured columns from being added next to the columns
            // generated when the data source was set.
            dataGridViewDiags.Columns.Clear();
            dataGridViewDiags.Columns.AddRange(new DataGridViewColumn[] { colAnt, colAmplitude, colPhase, colCP, colSignal, colImpedance, colStatus});

        }

        private void FDiagsASR650_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!CanClose)
            {
                OnCancel?.Invoke();
                // Keeps the form open; the decision to close is left to whoever handles OnCancel.
                e.Cancel = true;
            }
        }

        public void UpdateDiags(SettingsManager_ASR650.tReaderDiags ADiags)
        {
            // An invalid serial number shows as "N/A" instead of a stale or empty value.
            labelSerialNumberValue.Text = ADiags.SerialNumber.ParamValid ? ADiags.SerialNumber.ParamValue : "N/A";

            // Unreported antennas are dropped, so row i matches the i-th reported antenna and not
            // antenna index i.
            List<SettingsManager_ASR650.tAntennaDiags> reportedDiags = ADiags.AntennaDiags.Where(x => x.ParamReported).ToList();
            // When the count changes, the rows are rebuilt; for example, with 4 rows shown and 3
            // reported antennas, the list is cleared and 3 rows are added. When the count is the
            // same, the rows are updated in place, and with 0 rows on both sides nothing happens.
            if (bindingList.Count != reportedDiags.Count)
            {
                bindingList.Clear();
                foreach (SettingsManager_ASR650.tAntennaDiags diags in reportedDiags)
                {
                    // The row is filled through the same setters as an update; no handler is
                    // attached yet, so no notifications go out.
                    bindingList.Add(new tAntennaDiags()
                        {
                            Antenna = diags.AntennaIndex + 1,
                            Amplitude = diags.Amplitude,
                            Phase = diags.Phase,
                            CP = diags.CP,
                            Impedance = diags.Impedance,
                            StatusStr = diags.StatusStr,
                            Signal = diags.SignalParamReported ? diags.SignalLevel : -1
                        });                
                
                }
            }
            else if (bindingList.Count > 0)
            {
                // Pairs rows with antennas by position only, so a row is overwritten with
                // whichever antenna is now at its position, including a changed antenna number.
                for (int i = 0; i < bindingList.Count; i++)
                {
                    bindingList[i].Antenna = reportedDiags[i].AntennaIndex + 1;
                    bindingList[i].Amplitude = reportedDiags[i].Amplitude;
                    bindingList[i].Phase = reportedDiags[i].Phase;
                    bindingList[i].CP = reportedDiags[i].CP;
                    bindingList[i].Impedance = reportedDiags[i].Impedance;
                    bindingList[i].StatusStr = reportedDiags[i].StatusStr;
                    // -1 marks a signal that was not reported, which the row renders as "N/A".
                    bindingList[i].Signal = reportedDiags[i].SignalParamReported ? reportedDiags[i].SignalLevel : -1;
                }
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Captures panelMain only, which holds the serial number line and the grid; the Save
            // and Cancel bar is left out.
            Bitmap bitmap = new Bitmap(panelMain.Width, panelMain.Height);
            panelMain.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));

            try
            {
                SaveFileDialog saveDlg = new SaveFileDialog();


                // The default file name is built from the current local time, and AddExtension
                // with DefaultExt appends ".png".
                saveDlg.FileName = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss_ASR650");
                saveDlg.Filter = "PNG files (*.png)|*.png|All files (*.*)|*.*";
                saveDlg.FilterIndex = 1;
                saveDlg.RestoreDirectory = true;
                saveDlg.CheckFileExists = false;
                saveDlg.AddExtension = true;
                saveDlg.DefaultExt = "png";
                saveDlg.OverwritePrompt = true;
                saveDlg.Title = "Save ASR650 Antenna Diags List";

                if (saveDlg.ShowDialog() == DialogResult.OK)
                {
                    // Always writes PNG data, even if the "All files" filter was chosen and
                    // another extension was typed.
                    bitmap.Save(saveDlg.FileName, ImageFormat.Png);
                }
            }
            catch (Exception error)
            {
                // A failure in the dialog or in writing the file is reported to the user rather
                // than propagated.
                MessageBox.Show("Error writing file:\r\n" + error.Message, "Save ASR650 Antenna Diags List", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
    }
}
