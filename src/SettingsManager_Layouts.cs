/*
 * Builds the WinForms rows of a settings screen. Most rows are top-docked Panels that pair a title
 * with an editor, a hidden warning icon and often a Set button. Each row passes the edited value,
 * together with the settings object it came from, to a caller-supplied Action. Values flow back
 * through UpdateValue methods, which copy a settings object's value into the editor and show the
 * warning icon when warnings are on and the value is marked invalid. The small Parameter* classes
 * preset docking, tab order and value clamping for standard controls, and CustomToggle draws an
 * animated switch driven by a timer. The combo, toggle and ASR650ActiveAntennasParameter rows
 * clear an eventsEnabled flag around programmatic updates, so that those updates are not sent back
 * through their callbacks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace CylaVan
{
	/// <summary>
	/// Serves only as a container for the nested control types below; it has no fields or methods
	/// of its own.
	/// </summary>
	public class SettingsManager_Layouts
	{
		/// <summary>
		/// A 16 × 16 icon docked to the left of a row that starts hidden. Rows make it visible from
		/// UpdateValue when warnings are requested and the parameter reports ParamValid as false,
		/// and its tooltip explains the icon on hover.
		/// </summary>
		public class ParameterWarningImage : PictureBox
		{
			ToolTip toolTip;

			public ParameterWarningImage(int ATabIndex)
				: base()
			{
				((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
				this.Visible = false;
				// Not a tab stop, so keyboard focus passes over the icon to the row's editor and
				// buttons.
				this.TabStop = false;
				this.TabIndex = ATabIndex;
				this.Size = new System.Drawing.Size(16, 16);
				this.Dock = DockStyle.Left;
				this.Image = Properties.Resources.warning_16;
				this.SizeMode = PictureBoxSizeMode.CenterImage;

				// Each icon creates its own ToolTip, and ShowAlways lets the tip appear even when
				// the owning form is not the active window.
				this.toolTip = new ToolTip();
				this.toolTip.AutoPopDelay = 5000;
				this.toolTip.InitialDelay = 1000;
				this.toolTip.ReshowDelay = 500;
				this.toolTip.ShowAlways = true;
				this.toolTip.SetToolTip(this, "Value does not represent actual device setting");
				((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			}
		}

		/// <summary>
		/// Fill-docked title text. Rows add it before their edge-docked icon and panels, so the
		/// title gets only the width those leave over.
		/// </summary>
		public class ParameterTitleLabel : Label
		{
			public ParameterTitleLabel(string AText, int ATabIndex)
				: base()
			{ 
				this.Text = AText;
				this.TabIndex = ATabIndex;
				this.Dock = DockStyle.Fill;
				this.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			}
		}

		/// <summary>
		/// Right-docked, right-aligned label that StatusParameter uses to display its value.
		/// </summary>
		public class ParameterStatusLabel : Label
		{
			public ParameterStatusLabel(string AText, int ATabIndex)
				: base()
			{
				this.Text = AText;
				this.TabIndex = ATabIndex;
				this.Dock = DockStyle.Right;
				this.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			}
		}

		/// <summary>
		/// Fills whatever panel it is placed in, so the button's size comes from the host panel's
		/// width and padding. OnClick is attached straight to Click.
		/// </summary>
		public class ParameterButton : Button
		{
			public ParameterButton(int ATabIndex, string AButtonText, EventHandler OnClick)
			{				
				this.Text = AButtonText;
				this.TabIndex = ATabIndex;
				this.UseVisualStyleBackColor = true;
				this.Dock = DockStyle.Fill;
				this.Click += OnClick;
			}
		}

		/// <summary>
		/// MaskedTextBox whose ParamValue is simply its Text; the mask given at construction limits
		/// what can be typed.
		/// </summary>
		public class ParameterTextBox : MaskedTextBox
		{
			public string ParamValue
			{
				get
				{
					return this.Text;
				}
				set
				{
					this.Text = value;
					// Refresh repaints immediately instead of waiting for the next paint message,
					// so a value pushed in by UpdateValue shows at once.
					this.Refresh();
				}
			}
			public ParameterTextBox(string AValue, string AMask, int ATabIndex)
				: base()
			{ 
				this.TabIndex = ATabIndex;
				this.Mask = AMask;
				this.Dock = DockStyle.Fill;
				// Text is assigned after Mask, so the initial value is applied against the mask
				// that is already in place.
				this.Text = AValue;
			}
		}

		/// <summary>
		/// A drop-down list without free typing; ParamValue is the selected index, not the item
		/// text.
		/// </summary>
		public class ParameterComboBox : ComboBox
		{
			public int ParamValue
			{
				get
				{
					return this.SelectedIndex;
				}
				set
				{
					// Out-of-range indexes become -1, which clears the selection, because ComboBox
					// would throw for them. For example, with three items both 5 and -2 give -1,
					// while 2 selects the third item.
					this.SelectedIndex = (value >= 0) && (value < this.Items.Count) ? value : -1;
					this.Refresh();
				}
			}
			public ParameterComboBox(string[] AValues, int ATabIndex)
				: base()
			{
				this.TabIndex = ATabIndex;
				this.FormattingEnabled = true;
				this.Dock = DockStyle.Fill;
				this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.Items.Clear();
				// Items are added in the given order, so index n always refers to AValues[n].
				this.Items.AddRange(AValues);
			}
		}

		/// <summary>
		/// TrackBar with a decimal ParamValue, so it fits the same decimal callbacks as the numeric
		/// rows, although the slider position itself is an int.
		/// </summary>
		public class ParameterTrackBar : TrackBar
		{
			public decimal ParamValue
			{
				get
				{
					return this.Value;
				}
				set
				{
					// The decimal is truncated toward zero before the range test, and an
					// out-of-range value leaves the position unchanged instead of throwing. For
					// example, with range 0..10, 3.9 moves to 3 and 12 keeps the current position.
					this.Value = (int)value >= this.Minimum && (int)value <= this.Maximum ? (int)value : this.Value;
				}
			}
			public ParameterTrackBar(decimal ADefaulr, decimal AMinimum, decimal AMaximum, decimal AIncrement, int ATabIndex)
				: base()
			{
				this.TabIndex = ATabIndex;
				this.Dock = DockStyle.Fill;
				this.BackColor = Color.White;
				this.TickStyle = TickStyle.Both;
				// Bounds and tick spacing are truncated to int, so fractional limits are lost; an
				// increment of 2.5 gives a tick every 2 steps.
				this.Minimum = (int)AMinimum;
				this.Maximum = (int)AMaximum;
				this.TickFrequency = (int)AIncrement;
			}
		}

		public class ParameterCheckBox : CheckBox
		{
			public bool ParamValue
			{
				get
				{
					return this.Checked;
				}
				set
				{
					this.Checked = value;
				}
			}
			public ParameterCheckBox(bool AValue, string ATitle, int ATabIndex)
				: base()
			{ 
				this.TabIndex = ATabIndex;
				this.Text = ATitle;
				this.UseVisualStyleBackColor = true;
				this.Checked = AValue;
			}
			/// <summary>
			/// Sets Enabled and switches the font between bold 9-point and regular 9-point, so
			/// enabled items stand out from disabled ones in a grid.
			/// </summary>
			public void SetEnabled(bool F_Enabled)
			{ 
				this.Enabled = F_Enabled;
				this.Font = F_Enabled 
					? new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)))
					: new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			}
		}

		public class ParameterNumericUpDown : NumericUpDown
		{
			public decimal ParamValue
			{
				get
				{
					return this.Value;
				}
				set
				{
					// Clamps into Minimum..Maximum before assigning, because NumericUpDown.Value
					// throws on out-of-range values. For example, with range 0..100, 150 becomes
					// 100 and -3 becomes 0.
					if (value < this.Minimum)
					{
						this.Value = this.Minimum;
					}
					else if (value > this.Maximum)
					{
						this.Value = this.Maximum;
					}
					else
					{ 
						this.Value = value;
					}
				}
			}

			public ParameterNumericUpDown(bool IsHex, decimal AValue, decimal AMinimum, decimal AMaximum, decimal AIncrement, int ADecimalPlaces, int ATabIndex)
				: base()
			{ 
				// Arguments are normalised before they reach the control: an inverted range
				// collapses onto the minimum, and the start value is clamped into it. For example,
				// min 10, max 5 and value 3 end up as range 10..10 with value 10.
				if (AMaximum < AMinimum)
				{
					AMaximum = AMinimum;
				}
				if (AValue < AMinimum)
				{
					AValue = AMinimum;
				}
				if (AValue > AMaximum)
				{
					AValue = AMaximum;
				}

				((System.ComponentModel.ISupportInitialize)(this)).BeginInit();

				this.TabIndex = ATabIndex;
				// When true, the control displays and parses its value in base 16.
				this.Hexadecimal = IsHex;
				this.Location = new System.Drawing.Point(6, 6);
				this.Dock = DockStyle.Fill;
				this.Maximum = AMaximum;
				this.Minimum = AMinimum;
				this.Increment = AIncrement;
				this.DecimalPlaces = ADecimalPlaces;
				this.Value = AValue;

				((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			}
		}

		public class ParameterDateTimePicker : DateTimePicker
		{
			public DateTime ParamValue
			{
				get
				{
					return this.Value;
				}
				set
				{
					this.Value = value;
				}
			}

			/// <summary>
			/// The picker uses ACustomFormat for display, and ShowUpDown replaces the calendar
			/// drop-down with spin buttons.
			/// </summary>
			public ParameterDateTimePicker(string ACustomFormat, int ATabIndex)
				: base()
			{ 
				this.TabIndex = ATabIndex;
				this.Location = new System.Drawing.Point(6, 6);
				this.Dock = DockStyle.Fill;
				this.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
				this.ShowUpDown = true;
				this.CustomFormat = ACustomFormat;
			}
		}

		/// <summary>
		/// ToolStripStatusLabel is not a Control, so it has no DataBindings of its own.
		/// Implementing IBindableComponent gives it a BindingContext and a binding collection,
		/// which lets NavigatorPanel bind its Text to a BindingSource.
		/// </summary>
		public class BindableToolStripStatusLabel : ToolStripStatusLabel, IBindableComponent
		{
			private BindingContext _context;
			private ControlBindingsCollection _bindings;

			public BindingContext BindingContext
			{
				get
				{
					// Created lazily on first access; a context assigned through the setter
					// replaces the lazily created one.
					if (_context == null)
					{
						_context = new BindingContext();
					}

					return _context;
				}
				set { _context = value; }
			}

			public ControlBindingsCollection DataBindings
			{
				get
				{
					if (_bindings == null)
					{
						// The collection is created with this label as its owner, so Bindings
						// added to it write into this label's properties.
						_bindings = new ControlBindingsCollection(this);
					}

					return _bindings;
				}
				set { _bindings = value; }
			}
		}

		/// <summary>
		/// Owner-drawn on/off switch: a rounded track in OnColor or OffColor with a white knob that
		/// rests at the right end when on and at the left end when off. A left click flips the
		/// state through IsOn, which starts a timer that slides the knob a step per tick and raises
		/// SliderValueChanged.
		/// </summary>
		public class CustomToggle : Control
		{
			public delegate void SliderChangedEventHandler(object sender, EventArgs e);

			public event SliderChangedEventHandler SliderValueChanged;

			/// <summary>
			/// Knob diameter in pixels. OnResize recomputes it from the control's Height, so after
			/// any resize it is the derived value.
			/// </summary>
			float diameter;

			/// <summary>
			/// Assigning it calls OnResize, which rebuilds the track and knob from the current
			/// Height and WidthScale.
			/// </summary>
			public float Diameter
			{
				get { return diameter; }
				set
				{
					diameter = value;
					OnResize(new EventArgs());
				}
			}

			/// <summary>
			/// Ratio of control width to knob diameter; OnResize forces Width to (Height - 2) ×
			/// widthScale.
			/// </summary>
			float widthScale;

			public float WidthScale
			{
				get { return widthScale; }
				set
				{
					widthScale = value;
					OnResize(new EventArgs());
				}
			}

			/// <summary>
			/// Track outline, rebuilt by OnResize whenever the geometry changes.
			/// </summary>
			CustomToggleRectangle rect;
			/// <summary>
			/// Knob bounds; the timer animates only its X, while Y stays at 1.
			/// </summary>
			RectangleF circle;
			bool isON;
			/// <summary>
			/// Pixels the knob moves per timer tick; OnResize sets it to one eighth of the width.
			/// </summary>
			float artis;
			Color borderColor;
			bool textEnabled;
			Color OnCol, OffCol;

			string OnTex = "", OffTex = "";

			/// <summary>
			/// Drives the knob animation. IsOn starts it, and the tick handler stops it once the
			/// knob reaches the end stop for the current state.
			/// </summary>
			private Timer painTicker = new Timer();

			public CustomToggle()
			{
				this.Cursor = Cursors.Hand;
				DoubleBuffered = true;
				artis = 4;
				diameter = 16;
				widthScale = 2f;
				textEnabled = true;
				// Initial geometry for diameter 16 and scale 2: a 32 × 18 track at (1,1) with
				// corner radius 8, and a 16 px knob at x 1, the off position.
				rect = new CustomToggleRectangle(widthScale * diameter, diameter + 2, diameter / 2, 1, 1);
				circle = new RectangleF(1, 1, diameter, diameter);
				isON = false;
				borderColor = Color.LightGray;
				painTicker.Tick += new EventHandler(paintTicker_Tick);
				// Asks for ticks as often as the Forms timer allows, so the slide speed depends on
				// the real tick rate as well as on artis.
				painTicker.Interval = 1;
				OnCol = Color.FromArgb(244, 128, 38);
				OffCol = Color.DarkGray;
				ForeColor = Color.White;
				OnTex = "";
				OffTex = "";
			}

			/// <summary>
			/// Forces a repaint because OnPaint draws the switch only while Enabled, so disabling
			/// it makes the switch vanish.
			/// </summary>
			protected override void OnEnabledChanged(EventArgs e)
			{
				Invalidate();
				base.OnEnabledChanged(e);
			}

			/// <summary>
			/// Only the left button toggles. The field is flipped and then written back through
			/// IsOn, so the animation starts and SliderValueChanged is raised with the new state.
			/// </summary>
			protected override void OnMouseDown(MouseEventArgs e)
			{
				if (e.Button == MouseButtons.Left)
				{
					isON = !isON;
					IsOn = isON;
					base.OnMouseClick(e);
				}
			}

			/// <summary>
			/// Draws only while Enabled: first the track in the state colour with a 2 px border.
			/// When TextEnabled is true it then draws the two captions and the knob. When it is
			/// false, the track is refilled white, so only the knob's position shows the state.
			/// </summary>
			protected override void OnPaint(PaintEventArgs e)
			{
				e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
				if (Enabled)
				{
					using (SolidBrush b = new SolidBrush(isON ? OnCol : OffCol))
						e.Graphics.FillPath(b, rect.Path);

					using (Pen pen = new Pen(borderColor, 2f))
						e.Graphics.DrawPath(pen, rect.Path);

					if (textEnabled)
					{
						// Caption size scales with the knob: 8.2 pt at diameter 30, or about 4.9
						// pt at diameter 18.
						using (var boldFont = new Font("Microsoft Sans Serif", 8.2f * diameter / 30, FontStyle.Bold))
						{
							SolidBrush textBrush = new SolidBrush(ForeColor);
							var h = TextRenderer.MeasureText(OnTex, boldFont).Height;
							// Centres a caption of height h within the knob height. For example,
							// diameter 18 and h 10 give step 4, so the text is drawn at y 5.
							float step = (diameter - h) / 2;
							// OnText starts at x 5, in the left part of the track that an on knob
							// leaves free. OffText starts at diameter + 2, just right of a knob
							// parked at the left.
							e.Graphics.DrawString(OnTex, boldFont, textBrush, 5, step + 1);

							h = TextRenderer.MeasureText(OffTex, boldFont).Height;
							step = (diameter - h) / 2;
							e.Graphics.DrawString(OffTex, boldFont, textBrush, diameter + 2, step + 1);
						}
						// The knob is painted after the captions, so it covers whichever caption
						// lies under it.
						using (var b = new SolidBrush(Color.White))
							e.Graphics.FillEllipse(b, circle);

						using (var pen = new Pen(Color.LightGray, 1.2f))
							e.Graphics.DrawEllipse(pen, circle);
					}
					else
					{
						using (var b = new SolidBrush(Color.White))
						using (var b1 = new SolidBrush(Color.White))
						{
							e.Graphics.FillPath(b, rect.Path);
							e.Graphics.FillEllipse(b1, circle);
							e.Graphics.DrawEllipse(Pens.DarkGray, circle);
						}
					}
				}

				base.OnPaint(e);
			}

			/// <summary>
			/// Height drives all the geometry: width = (Height - 2) × widthScale, diameter = Width
			/// / widthScale, and step = Width / 8 in integer division. For example, Height 20 with
			/// scale 2.4 gives Width 43, diameter about 17.92 and step 5. The knob is then placed
			/// at its end stop for the current state.
			/// </summary>
			protected override void OnResize(EventArgs e)
			{
				this.Width = (int)((this.Height - 2) * widthScale);
				diameter = this.Width / widthScale;
				artis = this.Width / 8;
				rect = new CustomToggleRectangle(widthScale * diameter, diameter + 2, diameter / 2, 1, 1);
				circle = new RectangleF(!isON ? 1 : Width - diameter - 1, 1, diameter, diameter);
				base.OnResize(e);
			}

			/// <summary>
			/// Moves the knob one step toward the end stop for the current state; the last step is
			/// clamped onto the stop and the timer is stopped. With Width 43, diameter 17.92 and
			/// step 5, turning on from x 1 gives 6, 11, 16 and 21, then snaps to 24.08 (43 - 17.92
			/// - 1) and stops.
			/// </summary>
			void paintTicker_Tick(object sender, EventArgs e)
			{
				float x = circle.X;
				if (isON)
				{
					if ((x + artis) <= (Width - diameter - 1))
					{
						x = x + artis;
						circle = new RectangleF(x, 1, diameter, diameter);
						Invalidate();
					}
					else
					{
						x = Width - diameter - 1;
						circle = new RectangleF(x, 1, diameter, diameter);
						Invalidate();
						painTicker.Stop();
					}
				}
				else
				{
					if ((x - artis) >= 1)
					{
						x = x - artis;
						circle = new RectangleF(x, 1, diameter, diameter);
						Invalidate();
					}
					else
					{
						x = 1;
						circle = new RectangleF(x, 1, diameter, diameter);
						Invalidate();
						painTicker.Stop();
					}
				}
			}

			public bool TextEnabled
			{
				get { return textEnabled; }
				set
				{
					textEnabled = value;
					Invalidate();
				}
			}

			/// <summary>
			/// Setting it, even to the same value, restarts the animation and raises
			/// SliderValueChanged. Owners that must ignore programmatic changes need their own
			/// guard, as ToggleSwitchParameter does with eventsEnabled.
			/// </summary>
			public bool IsOn
			{
				get { return isON; }
				set
				{
					// Stopping before starting restarts the timer, so a new state animates from
					// wherever the knob currently is.
					painTicker.Stop();
					isON = value;
					painTicker.Start();

					if (SliderValueChanged != null)
					{
						SliderValueChanged(this, EventArgs.Empty);
					}
				}
			}

			public Color BorderColor
			{
				get { return borderColor; }
				set
				{
					borderColor = value;
					Invalidate();
				}
			}

			/// <summary>
			/// Size used before any docking or explicit sizing applies.
			/// </summary>
			protected override Size DefaultSize
			{
				get
				{
					return new Size(80, 40);
				}
			}

			public string OnText
			{
				get { return OnTex; }
				set
				{
					OnTex = value;
					Invalidate();
				}
			}

			public string OffText
			{
				get { return OffTex; }
				set
				{
					OffTex = value;
					Invalidate();
				}
			}

			public Color OnColor
			{
				get { return OnCol; }
				set
				{
					OnCol = value;
					Invalidate();
				}
			}

			public Color OffColor
			{
				get { return OffCol; }
				set
				{
					OffCol = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Builds the track outline as a GraphicsPath once, in the constructor; later changes to
		/// Radius do not rebuild Path.
		/// </summary>
		class CustomToggleRectangle
		{
			Point location;
			float radius;
			GraphicsPath grPath;
			float x, y, width, height;
			public CustomToggleRectangle()
			{

			}

			public CustomToggleRectangle(float width, float height, float radius, float x = 0, float y = 0)
			{
				location = new Point(0, 0);
				this.radius = radius;
				this.x = x;
				this.y = y;
				this.width = width;
				this.height = height;
				grPath = new GraphicsPath();
				// A radius of zero or less gives a plain rectangle with square corners.
				if (radius <= 0.0F)
				{
					grPath.AddRectangle(new RectangleF(x, y, width, height));
				}
				else
				{
					// Otherwise four corner squares of side 2 × radius are joined by quarter arcs,
					// going clockwise from the top-left. With the toggle's arguments (height =
					// diameter + 2, radius = diameter / 2, offset 1), the top and bottom corners
					// share the same y. For example, diameter 16 gives height 18 and a bottom
					// corner y of 18 - 16 - 1 = 1, so the outline becomes a pill with semicircular
					// ends.
					RectangleF TopLeft = new RectangleF(x, y, 2 * radius, 2 * radius);
					RectangleF TopRight = new RectangleF(width - 2 * radius - 1, x, 2 * radius, 2 * radius);
					RectangleF BottomLeft = new RectangleF(x, height - 2 * radius - 1, 2 * radius, 2 * radius);
					RectangleF BottomRight = new RectangleF(width - 2 * radius - 1, height - 2 * radius - 1, 2 * radius, 2 * radius);

					grPath.AddArc(TopLeft, 180, 90);
					grPath.AddArc(TopRight, 270, 90);
					grPath.AddArc(BottomRight, 0, 90);
					grPath.AddArc(BottomLeft, 90, 90);
					// Closes the figure, so the last arc is joined back to the first and the path
					// can be filled.
					grPath.CloseAllFigures();
				}
			}

			public GraphicsPath Path { get { return grPath; } }

			/// <summary>
			/// Rebuilt from the stored fields on every read.
			/// </summary>
			public RectangleF Rect { get { return new RectangleF(x, y, width, height); } }

			public float Radius { get { return radius; } set { radius = value; } }
		}
	
		/// <summary>
		/// CustomToggle with a ParamValue. Assigning IsOn in the constructor already starts the
		/// animation and raises SliderValueChanged, before any owner could subscribe.
		/// </summary>
		public class ParameterToggleSwitch : CustomToggle
		{
			public bool ParamValue
			{
				get
				{
					return this.IsOn;
				}
				set
				{
					this.IsOn = value;
				}
			}
			public ParameterToggleSwitch(bool AValue, string ATitle, int ATabIndex)
				: base()
			{
				this.TabIndex = ATabIndex;
				this.Dock = DockStyle.Fill;
				this.Text = ATitle;
				this.IsOn = AValue;
			}
		}

		/// <summary>
		/// Right-docked host for an editor or button. Only its width matters, because docking takes
		/// the height from the parent, and Padding insets the Fill-docked child.
		/// </summary>
		public class ParameterRightAllignedPanel : Panel
		{
			public int ParamWidth
			{
				set
				{
					this.Size = new System.Drawing.Size(value, 0);
				}
			}

			public ParameterRightAllignedPanel(int AWidth, int APadding, int ATabIndex)
				: base()
			{ 
				this.TabIndex = ATabIndex;
				this.Size = new System.Drawing.Size(AWidth, 0);
				this.Dock = System.Windows.Forms.DockStyle.Right;
				this.Padding = new System.Windows.Forms.Padding(APadding);
			}
		}

		/// <summary>
		/// Top-docked host, so only its height matters; docking sets the width.
		/// </summary>
		public class ParameterTopAllignedPanel : Panel
		{
			public ParameterTopAllignedPanel(int AHeight, int APadding, int ATabIndex)
				: base()
			{
				this.TabIndex = ATabIndex;
				this.Size = new System.Drawing.Size(0, AHeight);
				this.Dock = System.Windows.Forms.DockStyle.Top;
				this.Padding = new System.Windows.Forms.Padding(APadding);
			}
		}

		/// <summary>
		/// Bottom-docked host used for the rows of the check box grid; only its height matters.
		/// </summary>
		public class ParameterBottomAllignedPanel : Panel
		{
			public ParameterBottomAllignedPanel(int AHeight, int APadding, int ATabIndex)
				: base()
			{
				this.TabIndex = ATabIndex;
				this.Size = new System.Drawing.Size(0, AHeight);
				this.Dock = System.Windows.Forms.DockStyle.Bottom;
				this.Padding = new System.Windows.Forms.Padding(APadding);
			}
		}

		/// <summary>
		/// Read-only 24 px row with a title on the left and the current text value on the right.
		/// </summary>
		public class StatusParameter : Panel
		{
			private ParameterStatusLabel ALabelValue;

			public int ParamHeight
			{
				set
				{
					this.Size = new System.Drawing.Size(0, value);
				}
			}

			public StatusParameter(int ATabIndex, SettingsManager_TextParam StatusParam)
				: base()
			{
				this.TabIndex = ATabIndex;
				this.Dock = System.Windows.Forms.DockStyle.Top;
				this.Size = new System.Drawing.Size(0, 24);
				this.Padding = new System.Windows.Forms.Padding(6, 0, 1, 0);

				int AIndex = 0;
				ParameterTitleLabel ALabelTitle = new ParameterTitleLabel(StatusParam.Title, AIndex++);
				this.ALabelValue = new ParameterStatusLabel("", AIndex++);

				this.SuspendLayout();
				base.Controls.Add(ALabelTitle);
				base.Controls.Add(this.ALabelValue);
				this.ResumeLayout();
			}

			/// <summary>
			/// Copies the parameter's string into the value label; this row has no warning icon and
			/// no validity check.
			/// </summary>
			public void UpdateValue(SettingsManager_TextParam StatusParam)
			{
				this.ALabelValue.Text = StatusParam.ParamValue;
			}
		}

		/// <summary>
		/// Row with a masked text box and a Set button. The typed text reaches SetCommand only on
		/// Enter or on Set, never while typing.
		/// </summary>
		public class TextParameter : Panel
		{
			private ParameterTextBox textBox;
			private ParameterWarningImage AImageWarning;
			private ParameterRightAllignedPanel ATextPanel;

			public int ParamWidth
			{
				set
				{
					this.ATextPanel.ParamWidth = value;
				}
			}

			public TextParameter(
				int ATabIndex,
				string AMask,
				SettingsManager_TextParam SettingsParam,
				Action<SettingsManager_BaseParam, string> SetCommand)
				: base()
			{
				this.TabIndex = ATabIndex;
				this.Dock = System.Windows.Forms.DockStyle.Top;
				this.Size = new System.Drawing.Size(0, 32);
				this.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);

				int AIndex = 0;
				this.AImageWarning = new ParameterWarningImage(AIndex++);
				ParameterTitleLabel ALabelTitle = new ParameterTitleLabel(SettingsParam.Title, AIndex++);
				// Tab index 0 because the box is the only control inside its own host panel.
				this.textBox = new ParameterTextBox("", AMask, 0);
				// Enter submits the current text. SuppressKeyPress keeps Enter and Escape from
				// being processed further as key presses. Escape is swallowed without any other
				// action.
				this.textBox.KeyDown += (sender, e) =>
				{
					if (e.KeyCode == Keys.Return)
					{
						if (SetCommand != null)
						{
							SetCommand(SettingsParam, this.textBox.ParamValue);
						}
						e.SuppressKeyPress = true;
					}
					else if (e.KeyCode == Keys.Escape)
					{
						e.SuppressKeyPress = true;
					}
				};
				// The editor panel is 80 px wide with 6 px padding and the Set panel 40 px with 4
				// px padding; ParamWidth later resizes only the editor panel.
				this.ATextPanel = new ParameterRightAllignedPanel(80, 6, AIndex++);
				this.ATextPanel.SuspendLayout();
				this.ATextPanel.Controls.Add(this.textBox);
				this.ATextPanel.ResumeLayout();

				ParameterRightAllignedPanel AButtonPanel = new ParameterRightAllignedPanel(40, 4, AIndex++);
				AButtonPanel.SuspendLayout();
				AButtonPanel.Controls.Add(new ParameterButton(0, "Set", (sender, e) =>
				{
					if (SetCommand != null)
					{
						SetCommand(SettingsParam, this.textBox.ParamValue);
					}
				}));
				AButtonPanel.ResumeLayout();

				// The Fill title goes in first and the right-docked panels after it. WinForms
				// docks the last-added control nearest its edge, so the Set button sits at the far
				// right with the text box to its left.
				this.SuspendLayout();
				this.Controls.Add(ALabelTitle);
				this.Controls.Add(this.AImageWarning);
				this.Controls.Add(this.ATextPanel);
				this.Controls.Add(AButtonPanel);
				this.ResumeLayout();
			}

			/// <summary>
			/// Overwrites whatever the user has typed. Setting Text raises neither KeyDown nor
			/// Click, so no guard flag is needed here.
			/// </summary>
			public void UpdateValue(SettingsManager_TextParam SettingsParam, bool F_ShowWarnings)
			{
				this.textBox.ParamValue = SettingsParam.ParamValue;
				this.AImageWarning.Visible = F_ShowWarnings && !SettingsParam.ParamValid;
			}
		}

		public class ComboBoxParameter : Panel
		{
			/// <summary>
			/// False during construction and during UpdateValue, so only user selections reach
			/// SetCommand.
			/// </summary>
			private bool eventsEnabled;
			private ParameterComboBox comboBox;
			private ParameterWarningImage AImageWarning;
			private ParameterRightAllignedPanel AComboBoxPanel;

			public int ParamWidth
			{
				set
				{
					this.AComboBoxPanel.ParamWidth = value;
				}
			}

			public ComboBoxParameter(
				int ATabIndex,
				SettingsManager_ChoiceParam SettingsParam,
				Action<SettingsManager_ChoiceParam, int> SetCommand)
				: base()
			{
				this.TabIndex = ATabIndex;
				this.Dock = System.Windows.Forms.DockStyle.Top;
				this.Size = new System.Drawing.Size(0, 32);
				this.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);

				int AIndex = 0;
				this.AImageWarning = new ParameterWarningImage(AIndex++);
				ParameterTitleLabel ALabelTitle = new ParameterTitleLabel(SettingsParam.Title, AIndex++);
				this.comboBox = new ParameterComboBox(SettingsParam.Values, 0);
				// Sends the new index as soon as the selection changes; this row has no Set
				// button.
				this.comboBox.SelectedIndexChanged += (sender, e) =>
				{
					if (this.eventsEnabled)
					{
						if (SetCommand != null)
						{
							SetCommand(SettingsParam, this.comboBox.ParamValue);
						}
					}
				};

				this.AComboBoxPanel = new ParameterRightAllignedPanel(120, 6, AIndex++);
				this.AComboBoxPanel.SuspendLayout();
				this.AComboBoxPanel.Controls.Add(this.comboBox);
				this.AComboBoxPanel.ResumeLayout();

				this.SuspendLayout();
				this.Controls.Add(ALabelTitle);
				this.Controls.Add(this.AImageWarning);
				this.Controls.Add(this.AComboBoxPanel);
				this.ResumeLayout();

				this.eventsEnabled = true;
			}

			/// <summary>
			/// ParamValue is cast to int and passed through ParameterComboBox.ParamValue, so an
			/// index outside the item list clears the selection instead of throwing.
			/// </summary>
			public void UpdateValue(SettingsManager_ChoiceParam SettingsParam, bool F_ShowWarnings)
			{
				this.eventsEnabled = false;
				this.comboBox.ParamValue = (int)SettingsParam.ParamValue;
				this.AImageWarning.Visible = F_ShowWarnings && !SettingsParam.ParamValid;
				this.eventsEnabled = true;
			}
		}

		public class DateTimeParameter : Panel
		{
			/// <summary>
			/// Running tab index shared by the constructor and AddCommand. The constructor uses 0
			/// to 3, so the first added command button gets 4.
			/// </summary>
			private int InternalTabIndex;
			private ParameterDateTimePicker dateTimePicker;
			private ParameterWarningImage AImageWarning;
			private ParameterRightAllignedPanel ANumericPanel;

			public int ParamWidth
			{
				set
				{
					this.ANumericPanel.ParamWidth = value;
				}
			}

			public DateTimeParameter(
				int ATabIndex,
				string AFormat,
				SettingsManager_BaseParam SettingsParam,
				Action<SettingsManager_BaseParam, DateTime> SetCommand)
				: base()
			{
				this.TabIndex = ATabIndex;
				this.Dock = System.Windows.Forms.DockStyle.Top;
				this.Size = new System.Drawing.Size(0, 32);
				this.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);

				this.AImageWarning = new ParameterWarningImage(InternalTabIndex++);
				ParameterTitleLabel ALabelTitle = new ParameterTitleLabel(SettingsParam.Title, InternalTabIndex++);
				// Tab index 0 because the picker sits alone in its host panel.
				this.dateTimePicker = new ParameterDateTimePicker(AFormat, 0);

				this.ANumericPanel = new ParameterRightAllignedPanel(80, 6, InternalTabIndex++);
				this.ANumericPanel.SuspendLayout();
				this.ANumericPanel.Controls.Add(this.dateTimePicker);
				this.ANumericPanel.ResumeLayout();

				ParameterRightAllignedPanel AButtonPanel = new ParameterRightAllignedPanel(40, 4, InternalTabIndex++);
				AButtonPanel.SuspendLayout();
				AButtonPanel.Controls.Add(new ParameterButton(0, "Set", (sender, e) =>
				{
					if (SetCommand != null)
					{
						SetCommand(SettingsParam, this.dateTimePicker.ParamValue);
					}
				}));
				AButtonPanel.ResumeLayout();

				this.SuspendLayout();
				this.Controls.Add(ALabelTitle);
				this.Controls.Add(this.AImageWarning);
				this.Controls.Add(this.ANumericPanel);
				this.Controls.Add(AButtonPanel);
				this.ResumeLayout();
			}

			/// <summary>
			/// Appends another right-docked button that sends the picker's value to ASetCommand
			/// with ASettingsParam, which may differ from the row's own parameter. Being added
			/// last, it docks nearest the right edge.
			/// </summary>
			public void AddCommand(
				string AButtonText,
				int AButtonSetWidth,
				SettingsManager_BaseParam ASettingsParam,
				Action<SettingsManager_BaseParam, DateTime> ASetCommand)
			{ 
				ParameterRightAllignedPanel AButtonPanel = new ParameterRightAllignedPanel(AButtonSetWidth, 4, InternalTabIndex++);
				AButtonPanel.SuspendLayout();
				AButtonPanel.Controls.Add(new ParameterButton(0, AButtonText, (sender, e) =>
				{
					if (ASetCommand != null)
					{
						ASetCommand(ASettingsParam, this.dateTimePicker.ParamValue);
					}
				}));
				AButtonPanel.ResumeLayout();
				
				this.Controls.Add(AButtonPanel);
			}

			/// <summary>
			/// FConvert turns the stored number into the DateTime to show. Its result is assigned
			/// directly, so it must lie within the picker's MinDate..MaxDate.
			/// </summary>
			public void UpdateValue(SettingsManager_IntParam SettingsParam, bool F_ShowWarnings, Func<decimal, DateTime> FConvert)
			{
				this.dateTimePicker.ParamValue = FConvert(SettingsParam.ParamValue);
				this.AImageWarning.Visible = F_ShowWarnings && !SettingsParam.ParamValid;
			}
		}

		public class NumericParameter : Panel
		{
			/// <summary>
			/// Running tab index shared with AddCommand, so extra buttons continue the sequence
			/// after the built-in Set button.
			/// </summary>
			private int InternalTabIndex;
			private ParameterNumericUpDown numericUpDown;
			private ParameterWarningImage AImageWarning;
			private ParameterRightAllignedPanel ANumericPanel;

			public int ParamWidth
			{
				set
				{
					this.ANumericPanel.ParamWidth = value;
				}
			}

			public NumericParameter(
				int ATabIndex,
				SettingsManager_BaseParam SettingsParam,
				Action<SettingsManager_BaseParam, decimal> SetCommand)
				: base()
			{
				this.TabIndex = ATabIndex;
				this.Dock = System.Windows.Forms.DockStyle.Top;
				this.Size = new System.Drawing.Size(0, 32);
				this.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);

				this.AImageWarning = new ParameterWarningImage(InternalTabIndex++);
				ParameterTitleLabel ALabelTitle = new ParameterTitleLabel(SettingsParam.Title, InternalTabIndex++);
				// Starts at DefaultValue, which the ParameterNumericUpDown constructor clamps into
				// the parameter's range.
				this.numericUpDown = new ParameterNumericUpDown(SettingsParam.IsHex, SettingsParam.DefaultValue, SettingsParam.MinimumValue, SettingsParam.MaximumValue, SettingsParam.IncrementValue, SettingsParam.DecimalPlaces, 0);
				// Enter sends the current value, just as the Set button does; Escape is only
				// swallowed.
				this.numericUpDown.KeyDown += (sender, e) =>
				{
					if (e.KeyCode == Keys.Return)
					{
						if (SetCommand != null)
						{							
							SetCommand(SettingsParam, this.numericUpDown.ParamValue);
						}
						e.SuppressKeyPress = true;
					}
					else if (e.KeyCode == Keys.Escape)
					{
						e.SuppressKeyPress = true;
					}
				};

				this.ANumericPanel = new ParameterRightAllignedPanel(80, 6, InternalTabIndex++);
				this.ANumericPanel.SuspendLayout();
				this.ANumericPanel.Controls.Add(this.numericUpDown);
				this.ANumericPanel.ResumeLayout();

				ParameterRightAllignedPanel AButtonPanel = new ParameterRightAllignedPanel(40, 4, InternalTabIndex++);
				AButtonPanel.SuspendLayout();
				AButtonPanel.Controls.Add(new ParameterButton(0, "Set", (sender, e) =>
				{
					if (SetCommand != null)
					{
						SetCommand(SettingsParam, this.numericUpDown.ParamValue);
					}
				}));
				AButtonPanel.ResumeLayout();

				this.SuspendLayout();
				this.Controls.Add(ALabelTitle);
				this.Controls.Add(this.AImageWarning);
				this.Controls.Add(this.ANumericPanel);
				this.Controls.Add(AButtonPanel);
				this.ResumeLayout();
			}

			/// <summary>
			/// Adds a further button with its own width, parameter and callback, which reads the
			/// same numeric box.
			/// </summary>
			public void AddCommand(
				string AButtonText, 
				int AButtonSetWidth, 
				SettingsManager_BaseParam ASettingsParam,
				Action<SettingsManager_BaseParam, decimal> ASetCommand)
			{
				ParameterRightAllignedPanel AButtonPanel = new ParameterRightAllignedPanel(AButtonSetWidth, 4, InternalTabIndex++);
				AButtonPanel.SuspendLayout();
				AButtonPanel.Controls.Add(new ParameterButton(0, AButtonText, (sender, e) =>
				{
					if (ASetCommand != null)
					{
						ASetCommand(ASettingsParam, this.numericUpDown.ParamValue);
					}
				}));
				AButtonPanel.ResumeLayout();

				this.Controls.Add(AButtonPanel);
			}

			/// <summary>
			/// The value goes through ParameterNumericUpDown.ParamValue, so a stored value outside
			/// the box's range is shown clamped to the nearest limit.
			/// </summary>
			public void UpdateValue(SettingsManager_IntParam SettingsParam, bool F_ShowWarnings)
			{
				this.numericUpDown.ParamValue = SettingsParam.ParamValue;
				this.AImageWarning.Visible = F_ShowWarnings && !SettingsParam.ParamValid;
			}

			/// <summary>
			/// Same as the IntParam overload, for hexadecimal parameters.
			/// </summary>
			public void UpdateValue(SettingsManager_HexParam SettingsParam, bool F_ShowWarnings)
			{
				this.numericUpDown.ParamValue = SettingsParam.ParamValue;
				this.AImageWarning.Visible = F_ShowWarnings && !SettingsParam.ParamValid;
			}
		}

		/// <summary>
		/// Two numeric editors under one title, each with its own caption. Every submit path,
		/// whether Enter in either box or any button, sends both parameters and both values
		/// together.
		/// </summary>
		public class DoubleNumericParameter : Panel
		{
			private int InternalTabIndex;
			private ParameterNumericUpDown numericUpDown1;
			private ParameterNumericUpDown numericUpDown2;
			private ParameterWarningImage AImageWarning;
			private ParameterRightAllignedPanel ANumericPanel1;
			private ParameterRightAllignedPanel ANumericPanel2;

			public int ParamWidth
			{
				set
				{
					this.ANumericPanel1.ParamWidth = value;
					this.ANumericPanel2.ParamWidth = value;
				}
			}

			public DoubleNumericParameter(
				int ATabIndex,
				string ATitle,
				SettingsManager_BaseParam SettingsParam1, 
				SettingsManager_BaseParam SettingsParam2,
				Action<SettingsManager_BaseParam, decimal, SettingsManager_BaseParam, decimal> SetCommand)
				: base()
			{
				this.TabIndex = ATabIndex;
				this.Dock = System.Windows.Forms.DockStyle.Top;
				this.Size = new System.Drawing.Size(0, 32);
				this.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);

				this.AImageWarning = new ParameterWarningImage(InternalTabIndex++);
				ParameterTitleLabel ALabelTitle = new ParameterTitleLabel(ATitle, InternalTabIndex++);

				this.numericUpDown1 = new ParameterNumericUpDown(SettingsParam1.IsHex, SettingsParam1.DefaultValue, SettingsParam1.MinimumValue, SettingsParam1.MaximumValue, SettingsParam1.IncrementValue, SettingsParam1.DecimalPlaces, 0);
				// Enter in the first box also submits the second box's current value.
				this.numericUpDown1.KeyDown += (sender, e) =>
				{
					if (e.KeyCode == Keys.Return)
					{
						if (SetCommand != null)
						{							
							SetCommand(SettingsParam1, this.numericUpDown1.ParamValue, SettingsParam2, this.numericUpDown2.ParamValue);
						}
						e.SuppressKeyPress = true;
					}
					else if (e.KeyCode == Keys.Escape)
					{
						e.SuppressKeyPress = true;
					}
				};

				this.numericUpDown2 = new ParameterNumericUpDown(SettingsParam2.IsHex, SettingsParam2.DefaultValue, SettingsParam2.MinimumValue, SettingsParam2.MaximumValue, SettingsParam2.IncrementValue, SettingsParam2.DecimalPlaces, 0);
				// Enter in the second box likewise submits both values.
				this.numericUpDown2.KeyDown += (sender, e) =>
				{
					if (e.KeyCode == Keys.Return)
					{
						if (SetCommand != null)
						{							
							SetCommand(SettingsParam1, this.numericUpDown1.ParamValue, SettingsParam2, this.numericUpDown2.ParamValue);
						}
						e.SuppressKeyPress = true;
					}
					else if (e.KeyCode == Keys.Escape)
					{
						e.SuppressKeyPress = true;
					}
				};

				this.ANumericPanel1 = new ParameterRightAllignedPanel(80, 6, InternalTabIndex++);
				this.ANumericPanel1.SuspendLayout();
				this.ANumericPanel1.Controls.Add(this.numericUpDown1);
				// The caption is left-docked inside the 80 px panel and added after the Fill
				// editor, so the editor takes the width the caption leaves.
				this.ANumericPanel1.Controls.Add(new Label() { Text = SettingsParam1.Title, Dock = DockStyle.Left, AutoSize = true, Padding = new Padding(0, 4, 0, 0) });
				this.ANumericPanel1.ResumeLayout();

				this.ANumericPanel2 = new ParameterRightAllignedPanel(80, 6, InternalTabIndex++);
				this.ANumericPanel2.SuspendLayout();
				this.ANumericPanel2.Controls.Add(this.numericUpDown2);
				this.ANumericPanel2.Controls.Add(new Label() { Text = SettingsParam2.Title, Dock = DockStyle.Left, AutoSize = true, Padding = new Padding(0, 4, 0, 0) });
				this.ANumericPanel2.ResumeLayout();
				
				ParameterRightAllignedPanel AButtonPanel = new ParameterRightAllignedPanel(40, 4, InternalTabIndex++);
				AButtonPanel.SuspendLayout();
				AButtonPanel.Controls.Add(new ParameterButton(0, "Set", (sender, e) =>
				{
					if (SetCommand != null)
					{
						SetCommand(SettingsParam1, this.numericUpDown1.ParamValue, SettingsParam2, this.numericUpDown2.ParamValue);
					}
				}));
				AButtonPanel.ResumeLayout();

				this.SuspendLayout();
				this.Controls.Add(ALabelTitle);
				this.Controls.Add(this.AImageWarning);
				this.Controls.Add(this.ANumericPanel1);
				this.Controls.Add(this.ANumericPanel2);
				this.Controls.Add(AButtonPanel);
				this.ResumeLayout();
			}

			/// <summary>
			/// Replaces the range taken from SettingsParam1; NumericUpDown itself pulls the current
			/// Value into the new range.
			/// </summary>
			public void OverrideMinMax1(decimal AMinimum, decimal AMaximum)
			{
				this.numericUpDown1.Minimum = AMinimum;
				this.numericUpDown1.Maximum = AMaximum;
			}

			public void OverrideMinMax2(decimal AMinimum, decimal AMaximum)
			{
				this.numericUpDown2.Minimum = AMinimum;
				this.numericUpDown2.Maximum = AMaximum;
			}

			public void AddCommand(
				string AButtonText,
				int AButtonSetWidth,
				SettingsManager_BaseParam ASettingsParam1,
				SettingsManager_BaseParam ASettingsParam2,
				Action<SettingsManager_BaseParam, decimal, SettingsManager_BaseParam, decimal> ASetCommand)
			{
				ParameterRightAllignedPanel AButtonPanel = new ParameterRightAllignedPanel(AButtonSetWidth, 4, InternalTabIndex++);
				AButtonPanel.SuspendLayout();
				AButtonPanel.Controls.Add(new ParameterButton(0, AButtonText, (sender, e) =>
				{
					if (ASetCommand != null)
					{
						ASetCommand(ASettingsParam1, this.numericUpDown1.ParamValue, ASettingsParam2, this.numericUpDown2.ParamValue);
					}
				}));
				AButtonPanel.ResumeLayout();

				this.Controls.Add(AButtonPanel);
			}

			public void UpdateValues(SettingsManager_IntParam SettingsParam1, SettingsManager_IntParam SettingsParam2, bool F_ShowWarnings)
			{
				this.numericUpDown1.ParamValue = SettingsParam1.ParamValue;
				this.numericUpDown2.ParamValue = SettingsParam2.ParamValue;
				// One icon serves both values and shows if either parameter is invalid.
				this.AImageWarning.Visible = F_ShowWarnings && (!SettingsParam1.ParamValid || !SettingsParam2.ParamValid);
			}
		}
		
		public class ToggleSwitchParameter : Panel
		{
			private bool eventsEnabled;
			private Label labelState;
			private ParameterToggleSwitch toggleSwitch;
			private ParameterWarningImage AImageWarning;
			private ParameterRightAllignedPanel AComboBoxPanel;

			public int ParamWidth
			{
				set
				{
					this.AComboBoxPanel.ParamWidth = value;
				}
			}

			/// <summary>
			/// Captions for the two states, fixed at construction from SettingsParam.Values.
			/// </summary>
			string textOn="", textOff="";
			public ToggleSwitchParameter(
				int ATabIndex,
				SettingsManager_ToggleSwitchParam SettingsParam,
				Action<SettingsManager_ToggleSwitchParam, bool> SetCommand)
				: base()
			{
				this.TabIndex = ATabIndex;
				this.Dock = System.Windows.Forms.DockStyle.Top;
				this.Size = new System.Drawing.Size(0, 32);
				this.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
				// Values[1] labels the on state and Values[0] the off state. Missing entries give
				// an empty caption, so a one-element array labels only off.
				textOn = SettingsParam.Values.Length >= 2 ? SettingsParam.Values[1] : "";
				textOff = SettingsParam.Values.Length >= 1 ? SettingsParam.Values[0] : "";

				int AIndex = 0;
				this.AImageWarning = new ParameterWarningImage(AIndex++);
				ParameterTitleLabel ALabelTitle = new ParameterTitleLabel(SettingsParam.Title, AIndex++);
				// Shows the caption for the current state next to the switch; it stays empty until
				// the first user toggle or UpdateValue call.
				labelState = new Label() { Text = "", 
					AutoSize = true, 
					Dock = DockStyle.Right, 
					Padding=new Padding(0, 6, 0, 0),
					BackColor=Color.White,
				}; 
				
				// Diameter and WidthScale are set in the initializer, and each setter runs
				// OnResize, which derives the final geometry from the switch's Height.
				this.toggleSwitch = new ParameterToggleSwitch(SettingsParam.ParamValue, "", 0)
				{ 
					Diameter = 18,		//size of switch button
					WidthScale = 2.4f
				};
				// Ignores changes while eventsEnabled is false, which covers both construction and
				// UpdateValue; UpdateValue sets the caption itself instead.
				this.toggleSwitch.SliderValueChanged += (sender, e) =>
				{
					if (this.eventsEnabled)
					{
						labelState.Text = toggleSwitch.ParamValue ? textOn : textOff;
						if (SetCommand != null)
						{
							SetCommand(SettingsParam, this.toggleSwitch.ParamValue);
						}
					}
				};
				// Overrides the Fill dock set by ParameterToggleSwitch, so the switch keeps its
				// computed width and the state label sits to its right.
				this.toggleSwitch.Dock = DockStyle.Left;
				this.AComboBoxPanel = new ParameterRightAllignedPanel(120, 4, AIndex++);
				this.AComboBoxPanel.SuspendLayout();
				this.AComboBoxPanel.Controls.Add(labelState);
				this.AComboBoxPanel.Controls.Add(this.toggleSwitch);
				this.AComboBoxPanel.ResumeLayout();
				this.AComboBoxPanel.BackColor = Color.White;

				this.SuspendLayout();
				this.Controls.Add(ALabelTitle);
				this.Controls.Add(this.AImageWarning);
				this.Controls.Add(this.AComboBoxPanel);
				this.ResumeLayout();

				this.eventsEnabled = true;
			}

			/// <summary>
			/// The switch still animates and raises SliderValueChanged, but the cleared flag keeps
			/// SetCommand from being called.
			/// </summary>
			public void UpdateValue(SettingsManager_ToggleSwitchParam SettingsParam, bool F_ShowWarnings)
			{
				this.eventsEnabled = false;
				this.toggleSwitch.ParamValue = SettingsParam.ParamValue;
				labelState.Text = toggleSwitch.ParamValue ? textOn : textOff;
				this.AImageWarning.Visible = F_ShowWarnings && !SettingsParam.ParamValid;
				this.eventsEnabled = true;
			}
		}

		public class SliderParameter : Panel
		{
			/// <summary>
			/// Turns a slider value into the text shown in the optional status label.
			/// </summary>
			public delegate string FormatStatusLineDelegate(decimal AValue);

			private int InternalTabIndex;
			private FormatStatusLineDelegate formatStatusLine;
			private Label StatusLabel;
			private ParameterTrackBar trackBar;
			private ParameterWarningImage AImageWarning;
			private ParameterRightAllignedPanel ATrackPanel;

			public int ParamWidth
			{
				set
				{
					this.ATrackPanel.ParamWidth = value;
				}
			}

			public int StatusWidth
			{
				set
				{
					this.StatusLabel.Width = value;
				}
			}

			/// <summary>
			/// F_ButtonCommand selects the mode: false sends every slider movement at once, and
			/// true sends only when Set is clicked.
			/// </summary>
			public SliderParameter(
				int ATabIndex, 
				bool F_ButtonCommand,
				SettingsManager_BaseParam SettingsParam,
				FormatStatusLineDelegate FormatStatusLine,
				Action<SettingsManager_BaseParam, decimal> SetCommand)
				: base()
			{
				this.TabIndex = ATabIndex;
				this.Dock = System.Windows.Forms.DockStyle.Top;
				this.Size = new System.Drawing.Size(0, 32);
				this.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
				this.formatStatusLine = FormatStatusLine;

				this.AImageWarning = new ParameterWarningImage(InternalTabIndex++);
				ParameterTitleLabel ALabelTitle = new ParameterTitleLabel(SettingsParam.Title, InternalTabIndex++);
				this.trackBar = new ParameterTrackBar(SettingsParam.DefaultValue, SettingsParam.MinimumValue, SettingsParam.MaximumValue, SettingsParam.IncrementValue, 0);
				// Scroll fires for user movement. The status text is refreshed in both modes, even
				// when the value is not yet sent.
				this.trackBar.Scroll += (sender, e) =>
				{
					if (!F_ButtonCommand)
					{
						if (SetCommand != null)
						{							
							SetCommand(SettingsParam, this.trackBar.ParamValue);
						}
					}
					if (this.formatStatusLine != null && this.StatusLabel != null)
					{
						this.StatusLabel.Text = this.formatStatusLine(this.trackBar.ParamValue);
					}
				};

				this.ATrackPanel = new ParameterRightAllignedPanel(80, 6, InternalTabIndex++);
				this.ATrackPanel.SuspendLayout();
				this.ATrackPanel.Controls.Add(this.trackBar);
				this.ATrackPanel.ResumeLayout();

				this.SuspendLayout();
				this.Controls.Add(ALabelTitle);
				this.Controls.Add(this.AImageWarning);
				this.Controls.Add(this.ATrackPanel);

				// The status label exists only when a formatter is given, so StatusWidth may only
				// be set in that case; its width starts at 30.
				if (FormatStatusLine != null)
				{
					this.StatusLabel = new Label();
					this.StatusLabel.AutoSize = false;
					this.StatusLabel.Dock = DockStyle.Right;
					this.StatusLabel.TextAlign = ContentAlignment.MiddleLeft;
					this.StatusLabel.Width = 30;
					this.Controls.Add(this.StatusLabel);
				}

				if (F_ButtonCommand)
				{
					ParameterRightAllignedPanel AButtonPanel = new ParameterRightAllignedPanel(40, 4, InternalTabIndex++);
					AButtonPanel.SuspendLayout();
					AButtonPanel.Controls.Add(new ParameterButton(0, "Set", (sender, e) =>
					{
						if (SetCommand != null)
						{
							SetCommand(SettingsParam, this.trackBar.ParamValue);
						}
					}));
					AButtonPanel.ResumeLayout();

					this.Controls.Add(AButtonPanel);
				}
				this.ResumeLayout();
			}

			/// <summary>
			/// ParameterTrackBar ignores out-of-range values, and the status text then describes
			/// the position that was left in place.
			/// </summary>
			public void UpdateValue(SettingsManager_IntParam SettingsParam, bool F_ShowWarnings)
			{
				this.trackBar.ParamValue = SettingsParam.ParamValue;
				this.AImageWarning.Visible = F_ShowWarnings && !SettingsParam.ParamValid;
				if (this.formatStatusLine != null && this.StatusLabel != null)
				{
					this.StatusLabel.Text = this.formatStatusLine(trackBar.ParamValue);
				}
			}
		}
			

		/// <summary>
		/// Title with one 60 px button. The callback receives the button's own text, so one handler
		/// can tell several such buttons apart.
		/// </summary>
		public class SingleButtonParameter : Panel
		{
			private ParameterRightAllignedPanel AComboBoxButton;

			public int ParamWidth
			{
				set
				{
					this.AComboBoxButton.ParamWidth = value;
				}
			}
			public SingleButtonParameter(
				int ATabIndex,
				string AText,
				string ButtonText,
				Action<string> OnSetClick)
				: base()
			{
				this.TabIndex = ATabIndex;
				this.Dock = System.Windows.Forms.DockStyle.Top;
				this.Size = new System.Drawing.Size(0, 32);
				this.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);

				int AIndex = 0;
				ParameterTitleLabel ALabelTitle = new ParameterTitleLabel(AText, AIndex++);
				this.AComboBoxButton = new ParameterRightAllignedPanel(60, 4, AIndex++);
				ParameterButton AButton = new ParameterButton(0, ButtonText, (sender,e)=>
				{
					if (OnSetClick != null)
					{
						OnSetClick(ButtonText);
					}
				});
				this.AComboBoxButton.SuspendLayout();
				this.AComboBoxButton.Controls.Add(AButton);
				this.AComboBoxButton.ResumeLayout();

				this.SuspendLayout();
				this.Controls.Add(ALabelTitle);
				this.Controls.Add(this.AComboBoxButton);
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// One full-width button in a 32 px top-docked panel, with no title.
		/// </summary>
		public class SingleButtonCommand : Panel
		{
			public SingleButtonCommand(
				int ATabIndex,
				string ButtonText,
				Action OnSetClick)
			{
				this.TabIndex = ATabIndex;
				this.Dock = System.Windows.Forms.DockStyle.Top;
				this.Size = new System.Drawing.Size(0, 32);
				this.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
			
				ParameterTopAllignedPanel APanel = new ParameterTopAllignedPanel(32, 4, 0);
				APanel.SuspendLayout();
				APanel.Controls.Add(	
					new ParameterButton(0, ButtonText, (sender, e) =>
					{
						if (OnSetClick != null)
						{
							OnSetClick();
						}
					})
					);
				APanel.ResumeLayout();

				this.SuspendLayout();
				this.Controls.Add(APanel);
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// Shows one string from ADataSource at a time between previous and next arrows, and
		/// reports the current index through OnContentChanged whenever the current item changes.
		/// </summary>
		public class NavigatorPanel : Panel
		{
			private BindingNavigator bindingNavigator;
			private BindingSource bindingSource;
			private ToolStripButton toolStripButtonPrev;
			private BindableToolStripStatusLabel toolStripLabel;
			private ToolStripButton toolStripButtonNext;

			public int Position
			{
				get
				{
					return this.bindingSource.Position;
				}
			}

			public NavigatorPanel(int ATabIndex, IContainer AContainer, string[] ADataSource, Action<int> OnContentChanged)
			{
				// Both components are created with AContainer, so they are disposed together with
				// that container.
				this.bindingNavigator = new BindingNavigator(AContainer);
				this.bindingSource = new BindingSource(AContainer);
				this.toolStripButtonPrev = new ToolStripButton();
				this.toolStripLabel = new BindableToolStripStatusLabel();
				this.toolStripButtonNext = new ToolStripButton();

				this.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.bindingNavigator)).BeginInit();
				this.bindingNavigator.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();

				this.TabIndex = ATabIndex;
				this.Dock = System.Windows.Forms.DockStyle.Top;
				this.Size = new System.Drawing.Size(0, 32);
				this.Padding = new System.Windows.Forms.Padding(9, 0, 4, 0);

				this.Controls.Add(this.bindingNavigator);

				// Only the previous and next slots are assigned; the other standard item slots are
				// null, so the navigator drives just the two arrow buttons.
				this.bindingNavigator.AddNewItem = null;
				this.bindingNavigator.AllowMerge = false;
				this.bindingNavigator.Dock = System.Windows.Forms.DockStyle.Fill;
				this.bindingNavigator.TabIndex = 0;
				this.bindingNavigator.TabStop = true;
				this.bindingNavigator.BackColor = System.Drawing.Color.Transparent;
				this.bindingNavigator.BindingSource = this.bindingSource;
				this.bindingNavigator.CountItem = null;
				this.bindingNavigator.DeleteItem = null;				
				this.bindingNavigator.GripStyle = ToolStripGripStyle.Hidden;
				this.bindingNavigator.Items.AddRange(new ToolStripItem[] { this.toolStripButtonPrev, this.toolStripLabel, this.toolStripButtonNext });
				this.bindingNavigator.PositionItem = null;
				this.bindingNavigator.MoveFirstItem = null;
				this.bindingNavigator.MovePreviousItem = this.toolStripButtonPrev;
				this.bindingNavigator.MoveNextItem = this.toolStripButtonNext;
				this.bindingNavigator.MoveLastItem = null;

				// The string array itself is the list, with each element one navigable item.
				this.bindingSource.DataSource = ADataSource;
				this.bindingSource.CurrentChanged += (sender, e) => 
				{
					if (OnContentChanged != null)
					{
						OnContentChanged(this.Position);
					}
				};

				this.toolStripButtonPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				this.toolStripButtonPrev.Image = global::CylaVan.Properties.Resources.arrow_left;
				this.toolStripButtonPrev.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);

				this.toolStripLabel.BackColor = Color.Transparent;
				this.toolStripLabel.Font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);
				this.toolStripLabel.TextAlign = ContentAlignment.MiddleCenter;
				// An empty data member binds Text to the current item itself, which here is the
				// current string, so the label follows navigation with no further code.
				this.toolStripLabel.DataBindings.Add(new Binding("Text", this.bindingSource, "", false));

				this.toolStripButtonNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				this.toolStripButtonNext.Image = global::CylaVan.Properties.Resources.arrow_right;
				this.toolStripButtonNext.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);

				((System.ComponentModel.ISupportInitialize)(this.bindingNavigator)).EndInit();
				// Layout is resumed without an immediate pass and then performed once, after every
				// setting is in place.
				this.bindingNavigator.ResumeLayout(false);
				this.bindingNavigator.PerformLayout();
				((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
				this.ResumeLayout(false);
				this.PerformLayout();
			}
		}

		/// <summary>
		/// Grid of ARows × AColumns check boxes whose states make up one 16-bit code, with the box
		/// tagged n standing for bit n. User clicks rebuild the whole code and pass it to
		/// SetCommand, UpdateValue checks boxes from a code, and SetChecksEnabled enables boxes
		/// from a separate mask.
		/// </summary>
		public class ASR650ActiveAntennasParameter : Panel
		{
			private int _rowsNumber = 1;
			private int _columnsNumber = 1;
			private int _rowHeight = 32;
			private int _columnWidth = 80;

			/// <summary>
			/// Resizes the row to rows × height + 10 and resizes each row panel in the grid; for
			/// example, 3 rows at 28 px give 94 px.
			/// </summary>
			public int RowHeight
			{
				set
				{
					_rowHeight = value;
					this.Size = new System.Drawing.Size(0, _rowHeight * _rowsNumber + 10);
					foreach (Control item in ACheckBoxListPanel.Controls)
					{
						if (item is Panel)
						{
							var p = item as Panel;
							p.Height = value;
						}
					}
				}
			}

			/// <summary>
			/// The grid width becomes columns × width + 16, for example 4 columns at 70 px give 296
			/// px, and every box gets the new width.
			/// </summary>
			public int ColumnWidth
			{
				set
				{
					_columnWidth = value;
					ACheckBoxListPanel.Width = _columnWidth * _columnsNumber + 16;
					foreach (ParameterCheckBox item in CheckBoxList)
					{
						item.Width = value;
					}
				}
			}

			public int RowsNumber
			{
				get
				{
					return _rowsNumber;
				}
			}

			/// <summary>
			/// Returns a copy sorted by bit number, because CheckBoxList is filled row by row with
			/// columns in reverse. For example, with 2 rows and 2 columns the creation order is 2,
			/// 0, 3, 1 and the result is 0, 1, 2, 3.
			/// </summary>
			public List<ParameterCheckBox> ItemCheckboxes
			{
				get
				{
					List<ParameterCheckBox> AList = new List<ParameterCheckBox>(CheckBoxList);
					AList.Sort((A, B) => ((int)A.Tag).CompareTo((int)B.Tag));
					return AList;
				}
			}

			public delegate string FormatItemNameDelegate(int AIndex);
			/// <summary>
			/// False during construction and UpdateValue, so only user clicks send a new code.
			/// </summary>
			private bool eventsEnabled;
			private ParameterWarningImage AImageWarning;
			private List<ParameterCheckBox> CheckBoxList;
			private ParameterRightAllignedPanel ACheckBoxListPanel;

			public int ParamWidth
			{
				set
				{
					this.ACheckBoxListPanel.ParamWidth = value;
				}
			}

			public ASR650ActiveAntennasParameter(
				int ATabIndex,
				int ARows, 
				int AColumns,
				SettingsManager_BaseParam SettingsParam,
				FormatItemNameDelegate FormatItemName,
				Action<SettingsManager_BaseParam, decimal> SetCommand)
				: base()
			{
				_rowsNumber = ARows;
				_columnsNumber = AColumns;
				this.TabIndex = ATabIndex;
				this.Dock = System.Windows.Forms.DockStyle.Top;
				// The row height is sized for all grid rows plus 10 px, while the title keeps its
				// own 32 px strip at the top.
				this.Size = new System.Drawing.Size(0, _rowHeight * _rowsNumber+10);
				this.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);

				int AIndex = 0;
				this.AImageWarning = new ParameterWarningImage(AIndex++);

				ParameterTopAllignedPanel APanelTitle = new ParameterTopAllignedPanel(32, 0, AIndex++);
				APanelTitle.SuspendLayout();
				APanelTitle.Controls.Add(new ParameterTitleLabel(SettingsParam.Title, 0));
				APanelTitle.ResumeLayout();

				this.CheckBoxList = new List<ParameterCheckBox>();
				this.ACheckBoxListPanel = new ParameterRightAllignedPanel(_columnWidth * AColumns + 16, 6, AIndex++);
				this.ACheckBoxListPanel.BorderStyle = BorderStyle.FixedSingle;
				this.ACheckBoxListPanel.SuspendLayout();
				// A row or column count of zero or less creates no boxes, so the code can only
				// ever be 0.
				if (ARows > 0)
				{ 
					for (int a=0; a<ARows; a++)
					{
						ParameterBottomAllignedPanel APanelRow = new ParameterBottomAllignedPanel(_rowHeight, 0, AIndex++);
						APanelRow.SuspendLayout();
						if (AColumns > 0)
						{
							for (int i = AColumns - 1; i >= 0; i--)
							{
								// Numbering runs down each column first: index = column × ARows +
								// row. With 2 rows and 4 columns, row 1 of column 2 is 2 × 2 + 1 =
								// 5.
								int ItemIndex = i * ARows + a;
								// Without a formatter the boxes have no caption text.
								string ItemName = FormatItemName != null ? FormatItemName(ItemIndex) : null;
								ParameterCheckBox ACheckBox = new ParameterCheckBox(false, ItemName, i);
								ACheckBox.AutoSize = false;
								ACheckBox.Width = this._columnWidth;
								ACheckBox.Dock = DockStyle.Left;
								ACheckBox.TextAlign = ContentAlignment.MiddleRight;
								ACheckBox.CheckAlign = ContentAlignment.MiddleRight;
								ACheckBox.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
								// The colour follows every change, including those made by
								// UpdateValue, while SetCommand is reached only for user changes.
								ACheckBox.CheckedChanged += (sender, e) =>
								{
									UpdateCheckAppearance(sender);
									if (this.eventsEnabled)
									{
										SetNewValue(CheckBoxList, SettingsParam, SetCommand);
									}
								};
								// The Tag holds the bit number that UpdateValue, SetNewValue,
								// SetChecksEnabled and the ItemCheckboxes sort all rely on.
								ACheckBox.Tag = ItemIndex;
								this.CheckBoxList.Add(ACheckBox);
								this.UpdateCheckAppearance(ACheckBox);								
								APanelRow.Controls.Add(ACheckBox);
							}
						}
						APanelRow.ResumeLayout();
						this.ACheckBoxListPanel.Controls.Add(APanelRow);
					}
				}
				this.ACheckBoxListPanel.ResumeLayout();

				this.SuspendLayout();
				this.Controls.Add(APanelTitle);
				this.Controls.Add(this.AImageWarning);
				this.Controls.Add(this.ACheckBoxListPanel);
				this.ResumeLayout();

				this.eventsEnabled = true;
			}

			public void UpdateValue(SettingsManager_IntParam SettingsParam, bool F_ShowWarnings)
			{
				this.eventsEnabled = false;
				// The value is truncated to int and then to 16 bits, and each box is checked when
				// its bit is set; code 9 (binary 1001) checks the boxes tagged 0 and 3. A Tag of
				// 16 or more has no bit of its own in this code.
				ushort ACode = (ushort)(int)SettingsParam.ParamValue;
				foreach (ParameterCheckBox item in this.CheckBoxList)
				{
					if (item.Tag is int)
					{
						var i = (int)item.Tag;
						ushort ci = (ushort)(1 << i);
						item.Checked = (ACode & ci) != 0;
					}
				}
				this.AImageWarning.Visible = F_ShowWarnings && !SettingsParam.ParamValid;
				this.eventsEnabled = true;
			}

			/// <summary>
			/// Builds the code from scratch over every checked box instead of flipping one bit, so
			/// the sent value always matches the whole grid; boxes 0 and 3 checked give 1 | 8 = 9.
			/// </summary>
			private void SetNewValue(
				List<ParameterCheckBox> CheckBoxList,
				SettingsManager_BaseParam SettingsParam,
				Action<SettingsManager_BaseParam, decimal> SetCommand)
			{
				ushort ACode = 0;
				foreach (ParameterCheckBox item in CheckBoxList)
				{
					if ((item.Tag is int) && item.Checked)
					{
						var i = (int)item.Tag;
						var ci = (ushort)(1 << i);
						ACode |= ci;
					}
				}
				if (SetCommand != null)
				{
					SetCommand(SettingsParam, ACode);
				}
			}

			/// <summary>
			/// Checked boxes turn maroon and unchecked ones grey; a sender that is not a CheckBox
			/// is ignored.
			/// </summary>
			private void UpdateCheckAppearance(object sender)
			{
				if (sender is CheckBox)
				{
					(sender as CheckBox).ForeColor = (sender as CheckBox).Checked ? Color.Maroon : Color.Gray;
				}
			}

			/// <summary>
			/// Bit n of AMask enables the box tagged n, so mask 5 enables boxes 0 and 2 and
			/// disables the rest. SetEnabled also makes enabled boxes bold.
			/// </summary>
			public void SetChecksEnabled(ulong AMask)
			{
				foreach (ParameterCheckBox ACheckBox in CheckBoxList)
				{
					if (ACheckBox.Tag is int)
					{
						int ACheckBoxIndex = (int)ACheckBox.Tag;
						ACheckBox.SetEnabled((AMask & ((ulong)1 << ACheckBoxIndex))!=0);
					}
				}
			}
		}

		public class ListViewParameter : Panel
		{
			/// <summary>
			/// Pixel height assumed per list line when sizing the row.
			/// </summary>
			static int ListViewLineHeight = 19;
			private ListView AListView;

			public ListViewParameter(int ATabIndex, ColumnHeader[] AHeader, ColumnHeaderStyle AHeaderStyle)
			{
				this.TabIndex = ATabIndex;
				this.Dock = System.Windows.Forms.DockStyle.Top;
				this.Size = new System.Drawing.Size(0, 80);
				this.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);

				this.AListView = new ListView();
				this.AListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
				this.AListView.Columns.AddRange(AHeader);
				this.AListView.Dock = System.Windows.Forms.DockStyle.Fill;
				this.AListView.FullRowSelect = true;
				this.AListView.HeaderStyle = AHeaderStyle;
				this.AListView.HideSelection = false;
				this.AListView.MultiSelect = false;
				this.AListView.TabIndex = 0;
				this.AListView.UseCompatibleStateImageBehavior = false;
				this.AListView.View = System.Windows.Forms.View.Details;

				if (this.AListView.Columns.Count > 0)
				{
					for (int i = 0; i < AListView.Columns.Count; i++)
					{
						// Columns are sized to their header text once, at construction; later
						// values do not resize them.
						this.AListView.Columns[i].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
					}
				}

				this.SuspendLayout();
				this.Controls.Add(this.AListView);
				this.ResumeLayout();
			}

			/// <summary>
			/// Writes one line, creating any missing lines before it. The height is then set to
			/// items × 19 plus two spare lines, so 3 items give 3 × 19 + 38 = 95 px.
			/// </summary>
			public void UpdateLine(int ALineNumber, List<string> AValues)
			{ 
				_updateLine(ALineNumber, AValues);

				var EmptySpace = 2 * ListViewLineHeight;
				this.Height = AListView.Items.Count * ListViewLineHeight + EmptySpace;
			}

			/// <summary>
			/// Existing items are kept and rewritten in place when there are at least as many value
			/// lists as items. The list is cleared and rebuilt only when it holds more items than
			/// lists: 5 items and 3 lists rebuild 3 lines, while 3 items and 5 lists update 3 and
			/// add 2. A null list counts as zero lines.
			/// </summary>
			public void UpdateAllLines(List<List<string>> AValues)
			{
				int valuesCount = 0;
				if (AValues != null)
				{
					valuesCount += AValues.Count;
				}
				if (AListView.Items.Count > valuesCount)
				{
					AListView.Items.Clear();
				}
				int LineNumber = 0;
				if (AValues != null)
				{
					if (AValues.Count > 0)
					{
						for (int i = 0; i < AValues.Count; i++)
						{
							this._updateLine(LineNumber++, AValues[i]);
						}
					}
				}
				var EmptySpace = 2 * ListViewLineHeight;
				this.Height = AListView.Items.Count * ListViewLineHeight + EmptySpace;
			}

			/// <summary>
			/// Pads the list up to ALine: earlier missing lines are added empty, and the line at
			/// ALine is created with AValues[0] as its text and the rest as sub-items. The line is
			/// then made to match AValues. Equal sub-item counts are updated cell by cell, other
			/// counts are rebuilt, and null or empty values leave a single empty cell.
			/// </summary>
			private void _updateLine(int ALine, List<string> AValues)
			{
				while (AListView.Items.Count <= ALine)
				{
					ListViewItem item;
					if (AListView.Items.Count == ALine)
					{
						if (AValues != null)
						{
							if (AValues.Count > 0)
							{
								item = new ListViewItem(AValues[0]);
								if (AValues.Count > 1)
								{
									for (int i = 1; i < AValues.Count; i++)
									{
										item.SubItems.Add(AValues[i]);
									}
								}
							}
							else
							{
								item = new ListViewItem("");
							}
						}
						else
						{
							item = new ListViewItem("");
						}
					}
					else
					{
						item = new ListViewItem("");
					}
					AListView.Items.Add(item);
				}
				if (AListView.Items.Count > ALine)
				{ 
					ListViewItem AItem = AListView.Items[ALine];
					if (AValues != null && AValues.Count>0)
					{
						if (AItem.SubItems.Count == AValues.Count)
						{
							for (int i = 0; i < AValues.Count; i++)
							{
								// Only texts that differ are assigned, so unchanged cells are left
								// untouched.
								if (!AItem.SubItems[i].Text.Equals(AValues[i]))
								{
									AItem.SubItems[i].Text = AValues[i];
								}
							}
						}
						else
						{
							// A different column count means the cells are rebuilt from AValues in
							// order.
							AItem.SubItems.Clear();
							for (int i = 0; i < AValues.Count; i++)
							{
								AItem.SubItems.Add(AValues[i]);
							}
						}
					}
					else
					{
						// With no values, a single-cell line just has its text emptied; other
						// lines are reduced to one empty cell.
						if (AItem.SubItems.Count == 1)
						{
							if (AItem.SubItems[0].Text.Length>0)
							{
								AItem.SubItems[0].Text = "";
							}
						}
						else
						{
							AItem.SubItems.Clear();
							AItem.SubItems.Add("");
						}
					}
				}
			}
		}
	}
}
