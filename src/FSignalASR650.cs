/*
 * Shows a live signal trace from an ASR650 reader for one selected antenna, and lets the user save
 * the view as a PNG. A caller first calls GetSignalParams with the bit mask of active antennas to
 * get the antenna, zoom and offset to request. It then passes the resulting reading to
 * UpdateSignal, which fills a DataTable bound to the chart and marks the minimum and maximum.
 * F_ParamsValid links the two calls: it becomes true only when GetSignalParams finds a matching
 * selection and is cleared on every antenna change, so samples arriving in between are dropped and
 * the waiting label is shown. Closing is intercepted until CanClose is set.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms.DataVisualization.Charting;

using SMR = CylaVan.SettingsManager_ASR650;

namespace CylaVan
{
    public partial class FSignalASR650 : Form
    {
        /// <summary>
        /// Signature of the callback run when the user tries to close the form while CanClose is
        /// false.
        /// </summary>
        public delegate void OnCancelDelegate();

        public OnCancelDelegate OnCancel = null;
        /// <summary>
        /// While false, FormClosing cancels every close attempt; the form only closes once this is
        /// true.
        /// </summary>
        public Boolean CanClose = false;

        private readonly String ATimeColumn = "Time";
        private readonly String ASignalColumn = "Signal";

        /// <summary>
        /// Holds one row per sample (time in ms, value); the series is bound to its two columns, so
        /// the chart shows whatever it holds after each DataBind.
        /// </summary>
        private DataTable table = null;
        /// <summary>
        /// True only after GetSignalParams returned parameters for a listed antenna; cleared on
        /// every selection change so UpdateSignal drops data requested for the previous antenna.
        /// </summary>
        private Boolean F_ParamsValid = false;
        /// <summary>
        /// Last antenna bit mask seen; starting at 0 means the first nonzero mask always rebuilds
        /// the combo list.
        /// </summary>
        private UInt16 ActiveAntennas = 0;

        private ChartArea chartArea1;
        private Series series1;
        /// <summary>
        /// Both strip lines have zero width and zero interval, so each draws one dashed red line at
        /// its IntervalOffset, which UpdateSignal sets to the minimum and maximum sample.
        /// </summary>
        private StripLine stripLineMin;
        private StripLine stripLineMax;


        public FSignalASR650()
        {
            InitializeComponent();

            // Crear una tabla para poner los datos de la señal.
            table = new DataTable();
            table.Columns.Add(ATimeColumn, typeof(Decimal));
            table.Columns.Add(ASignalColumn, typeof(Decimal));

            // Área del diagrama.
            chartArea1 = new ChartArea();
            chartArea1.AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
            chartArea1.AxisX.LabelAutoFitMaxFontSize = 7;
            chartArea1.AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 7F);
            chartArea1.AxisX.LabelStyle.Format = "g";
            chartArea1.AxisX.LabelStyle.IsEndLabelVisible = false;
            chartArea1.AxisX.Title = "mS";
            chartArea1.AxisX.MajorTickMark.Enabled = true;
            chartArea1.AxisX.MajorTickMark.IntervalType = DateTimeIntervalType.Milliseconds;
            chartArea1.AxisX.MajorTickMark.Interval = 10D;
            chartArea1.AxisX.MajorTickMark.LineColor = Color.Gainsboro;
            chartArea1.AxisX.MinorTickMark.Enabled = true;
            chartArea1.AxisX.MinorTickMark.IntervalType = DateTimeIntervalType.Milliseconds;
            chartArea1.AxisX.MinorTickMark.Interval = 1D;
            chartArea1.AxisX.MinorTickMark.LineColor = Color.Gainsboro;
            chartArea1.AxisX.MajorGrid.Enabled = true;
            chartArea1.AxisX.MajorGrid.Interval = 10D;
            chartArea1.AxisX.MajorGrid.LineColor = Color.Gray;
            chartArea1.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
            chartArea1.AxisX.MinorGrid.Enabled = true;
            chartArea1.AxisX.MinorGrid.Interval = 1D;
            chartArea1.AxisX.MinorGrid.LineColor = Color.Gainsboro;
            chartArea1.AxisX.MinorGrid.LineDashStyle = ChartDashStyle.Dot;
            chartArea1.AxisX2.MajorGrid.Enabled = false;
            chartArea1.AxisX2.MajorTickMark.Enabled = false;
            chartArea1.AxisY.IntervalAutoMode = IntervalAutoMode.FixedCount;
            // The Y maximum is fixed at 260 while the minimum stays automatic, so the top of the
            // scale does not move between updates.
            chartArea1.AxisY.Maximum = 260D;
            chartArea1.AxisY.LabelAutoFitMaxFontSize = 8;
            chartArea1.AxisY.LabelStyle.Interval = 0D;
            chartArea1.AxisY.LabelStyle.IntervalOffset = 0D;
            chartArea1.AxisY.LabelStyle.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea1.AxisY.LabelStyle.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.AxisY.MajorGrid.Interval = 100D;
            chartArea1.AxisY.MajorGrid.LineColor = Color.DarkGray;
            chartArea1.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
            chartArea1.AxisY.MajorTickMark.Interval = 10D;
            chartArea1.AxisY.MajorTickMark.IntervalOffset = 0D;
            chartArea1.AxisY.MajorTickMark.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea1.AxisY.MajorTickMark.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.AxisY.MajorTickMark.LineColor = Color.DarkGray;
            chartArea1.AxisY.MajorTickMark.Size = 0.25F;
            chartArea1.AxisY.MinorGrid.Enabled = true;
            chartArea1.AxisY.MinorGrid.LineColor = Color.Gainsboro;
            chartArea1.AxisY.MinorGrid.LineDashStyle = ChartDashStyle.Dot;
            chartArea1.AxisY.Title = "mV";
            chartArea1.AxisY2.MinorGrid.Enabled = false;
            chartArea1.AxisY2.MajorTickMark.Enabled = false;
            chartArea1.Name = "ChartArea1";
            chartArea1.Position.Auto = false;
            chartArea1.Position.Height = 100F;
            chartArea1.Position.Width = 100F;

            // Serie con la señal.
            series1 = new Series();
            series1.ChartArea = "ChartArea1";
            series1.ChartType = SeriesChartType.Line;
            series1.CustomProperties = "LineTension=0.3, SeriesTag=0";
            series1.IsValueShownAsLabel = false;
            series1.LabelFormat = "G";
            series1.Legend = "Legend1";
            series1.LegendText = "FDXB Signal Level";
            series1.Name = "SeriesFDXBSignal";
            series1.SmartLabelStyle.Enabled = false;
            series1.XValueType = ChartValueType.Auto;
            series1.YAxisType = AxisType.Primary;
            series1.YValuesPerPoint = 1;

            // Líneas del valor mínimo y máximo.
            stripLineMin = new StripLine();
            stripLineMin.BorderDashStyle = ChartDashStyle.Dash;
            stripLineMin.Interval = 0D;
            stripLineMin.StripWidth = 0D;
            stripLineMin.BorderWidth = 2;
            stripLineMin.BorderColor = Color.Red;
            chartArea1.AxisY.StripLines.Add(stripLineMin);

            stripLineMax = new StripLine();
            stripLineMax.BorderDashStyle = ChartDashStyle.Dash;
            stripLineMax.Interval = 0D;
            stripLineMax.StripWidth = 0D;
            stripLineMax.BorderWidth = 2;
            stripLineMax.BorderColor = Color.Red;
            chartArea1.AxisY.StripLines.Add(stripLineMax);

            chartSignal.ChartAreas.Add(chartArea1);
            chartSignal.Dock = DockStyle.Fill;
            chartSignal.Location = new Point(0, 0);
            chartSignal.Name = "chartSignal";
            chartSignal.Series.Add(series1);
            chartSignal.Size = new Size(584, 203);
            chartSignal.TabIndex = 1;
            chartSignal.TabStop = false;

            // Enlazar la tabla con el diagrama.
            series1.XValueMember = ATimeColumn;
            series1.YValueMembers = ASignalColumn;
            chartSignal.DataSource = table;
            chartSignal.DataBind();
        }

        // Cadena de formateo de las antenas.
        private String FormatAntennaNumberStr(Int32 AAntennaID)
        {
            // El número está en base 0, pero lo presentamos en base 1.
            return "Antenna " + (AAntennaID + 1).ToString();
        }

        // Obtener los parámetros de la señal activa.
        public SMR.tReaderSignalParams GetSignalParams(UInt16 AActiveAntennas)
        {
            // Si cambió la lista de antenas ...
            if (ActiveAntennas != AActiveAntennas)
            {
                // The list is rebuilt only when the mask differs from the last one, so a steady
                // mask keeps the user's selection. For mask 0x0005 it becomes Antenna 1 and
                // Antenna 3; setting SelectedIndex to 0 fires the selection handler, which clears
                // F_ParamsValid and the table.
                ActiveAntennas = AActiveAntennas;
                comboBoxAntennaNumber.Items.Clear();
                for (Int32 i = 0; i < 16; i++)
                {
                    // Bits 0 to 15 of the mask each enable one antenna, shown one-based by
                    // FormatAntennaNumberStr.
                    if ((AActiveAntennas & (1 << i)) != 0)
                        comboBoxAntennaNumber.Items.Add(FormatAntennaNumberStr(i));
                }
                // Seleccionar solo si hay items en la lista.
                if (comboBoxAntennaNumber.Items.Count > 0)
                    comboBoxAntennaNumber.SelectedIndex = 0;
            }

            // Actualizar los parámetros solo si hay items en la lista y si uno está seleccionado.
            if ((comboBoxAntennaNumber.Items.Count > 0) && (comboBoxAntennaNumber.SelectedIndex >= 0))
            {
                // The selected antenna is found by comparing the combo text with the label built
                // for each set bit, so the item text and FormatAntennaNumberStr must stay
                // identical. Null is returned when the mask is 0 or nothing is selected.
                for (Int32 i = 0; i < 16; i++)
                {
                    // Tanto la antena como el texto mostrado deben estar presentes.
                    if (((AActiveAntennas & (1 << i)) != 0) &&
                        (comboBoxAntennaNumber.Text.Equals(FormatAntennaNumberStr(i))))
                    {
                        // Setting this on the same call that issues the parameters is what lets
                        // the next UpdateSignal draw again after a selection change.
                        F_ParamsValid = true;
                        // Zoom is sent inverted: the slider at its maximum of 255 sends 0, and the
                        // default of 246 sends 9. Offset is the slider value from 0 to 65535,
                        // which fits UInt16.
                        return new SMR.tReaderSignalParams()
                            {
                                AntennaID = (Byte)i,
                                Zoom = (Byte)(trackBarZoom.Maximum - trackBarZoom.Value),
                                Offset = (UInt16)trackBarOffset.Value
                            };
                    }
                }
            }

            // Si llegamos aquí, no hay nada válido seleccionado.
            return null;
        }

        // Actualizar la señal.
        public void UpdateSignal(SMR.tReaderSignal ASignal)
        {
            Int32 i;
            Double t;

            // These start values mean that with no samples max stays below min, so the strip lines
            // and the Pk-Pk label keep their previous values.
            Double min = 1000;  // Para poder calcular el valor mínimo y máximo.
            Double max = 0;

            labelSerialNumberValue.Text = ASignal.SerialNumber;
            // The table is cleared on every call, even when the data is dropped, so a stale trace
            // never stays bound.
            table.Rows.Clear();

            // Data arriving while no valid parameters have been issued, such as right after an
            // antenna change, is discarded and the waiting label is shown.
            if (F_ParamsValid)
            {
                for (i = 0; i < ASignal.Values.Length; i++)
                {
                    // Worked example with Offset 10000, Zoom 9 and i = 2: i * (Zoom + 1) is 20,
                    // and divided by 0.1342 it gives about 149.03. Adding 10000 gives 10149.03,
                    // the Int32 cast truncates this to 10149, and dividing by 1000 gives 10.149
                    // ms.
                    t = (Int32)(ASignal.Offset + i * (ASignal.Zoom + 1) / 0.1342);
                    t /= 1000;  // Convertir a milisegundos.
                    table.Rows.Add(new Object[] { t, ASignal.Values[i] });

                    if (min > ASignal.Values[i])
                        min = ASignal.Values[i];
                    if (max < ASignal.Values[i])
                        max = ASignal.Values[i];
                }
                SetChartVisible(true);
            }
            else
                SetChartVisible(false);

            // Rebinding pushes the refreshed table into the series; without it the chart keeps the
            // previous points.
            chartSignal.DataBind();

            // Marcar el valor mínimo y máximo.
            if (max >= min)
            {
                stripLineMin.IntervalOffset = min;
                stripLineMax.IntervalOffset = max;
                // Peak-to-peak is max minus min of this reading; for example, samples ranging from
                // 40 to 190 give "Pk-Pk: 150 mV".
                labelPkPk.Text = "Pk-Pk: " + (max - min).ToString() + " mV";
            }
        }

        //
        // Eventos de la GUI.
        //
        private void FSignalASR650_Load(object sender, EventArgs e)
        {
            // Inicializar los mensajes.
            trackBarOffset_Scroll(sender, e);
            // Running both scroll handlers replaces the designer placeholder texts with values
            // computed from the initial slider positions, and the chart starts hidden until data
            // arrives.
            trackBarZoom_Scroll(sender, e);
            SetChartVisible(false);
        }

        private void FSignalASR650_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While CanClose is false, each close request is cancelled, the waiting label switches
            // to "Closing ..." and OnCancel, if set, is called. The form stays open until CanClose
            // is true and another close is requested.
            if (!CanClose)
            {
                labelWaiting.Text = "Closing ...";
                SetChartVisible(false);
                if (OnCancel != null)
                    OnCancel();
                e.Cancel = true;
            }
        }

        // Hacer el despliegue del chart sólo visible si está activo,
        // en caso contrario mostrar el letrero que se está esperando datos.
        private void SetChartVisible(Boolean F_Visible)
        {
            // The chart and the waiting label fill the same docked area, so only one of them is
            // shown; Save is enabled only while a trace is visible.
            labelPkPk.Visible = F_Visible;
            chartSignal.Visible = F_Visible;
            labelWaiting.Visible = !F_Visible;
            buttonSave.Enabled = F_Visible;
            labelSerialNumberValue.Visible = F_Visible;
        }

        // Cambió la antena bajo monitoreo.
        private void comboBoxAntennaNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any selection change, including the one made in GetSignalParams, blanks the trace
            // and invalidates the parameters until GetSignalParams is called again.
            SetChartVisible(false);
            // Limpiar la señal cuando cambia la antena seleccionada.
            F_ParamsValid = false;
            table.Rows.Clear();
            chartSignal.DataBind();
        }

        // Mostrar el desplazamiento en milisegundos.
        private void trackBarOffset_Scroll(object sender, EventArgs e)
        {
            Decimal offset = trackBarOffset.Value;
            // Shows the slider value divided by 1000 with one decimal: the default 10000 shows
            // "10.0 mS", and the maximum 65535 shows "65.5 mS".
            labelOffsetValue.Text = (offset / 1000M).ToString("f1") + " mS";
        }

        // Mostrar la ventana de tiempo en milisegundos.
        private void trackBarZoom_Scroll(object sender, EventArgs e)
        {
            Decimal divider = 134.2M;
            Decimal zoom = trackBarZoom.Maximum - trackBarZoom.Value;
            // Uses the same inverted zoom as GetSignalParams. For the default 246 the zoom is 9,
            // and 10 * 512 / 134.2 is about 38.15, shown as "38.2 mS"; at the slider maximum the
            // zoom is 0, giving "3.8 mS".
            labelZoomValue.Text = ((zoom + 1) * 512M / divider).ToString("f1") + " mS";
        }

        // Guardar la imagen del diagrama como PNG.
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The snapshot is taken before the dialog opens, so the dialog never appears in it. It
            // covers panelMain, which holds the serial number, antenna row, chart and sliders but
            // not the Save and Cancel buttons.
            Bitmap bmp = new Bitmap(panelMain.Width, panelMain.Height);
            panelMain.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));

            try
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                // The default name is the current time in yyyy_MM_dd_HH_mm_ss form followed by
                // _ASR650_ and the combo text, for example ending in _ASR650_Antenna 1.
                saveDialog.FileName = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss_ASR650_") + comboBoxAntennaNumber.Text;
                saveDialog.Filter = "PNG files (*.png)|*.png|All files (*.*)|*.*";
                saveDialog.FilterIndex = 1;
                saveDialog.RestoreDirectory = true;// Cuando el dialogo se cierra, vuelve a la ruta dónde el dialogo estaba.
                saveDialog.CheckFileExists = false;
                saveDialog.AddExtension = true;// Automaticamente introduce la extensión .png al salvar el fichero.
                saveDialog.DefaultExt = "png";
                saveDialog.OverwritePrompt = true;// Pregunta al usuario si quiere o no reescribir el archivo
                saveDialog.Title = "Save ASR650 FDXB Signal Waveform";

                // si el dialogo le hace click al botón OK.
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    bmp.Save(saveDialog.FileName, ImageFormat.Png);
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog or from writing the PNG are shown to the user instead of
                // propagating out of the click handler.
                MessageBox.Show("Error writing file:\r\n" + ex.Message, "Save ASR650 FDXB Signal Waveform", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
