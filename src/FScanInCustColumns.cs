/*
 * Two WinForms dialogs. FScanInCustColumns edits a fixed number of custom column slots: the
 * constructor copies the caller's names, Load builds a list with one row per slot, and the Add,
 * Rename and Remove buttons change the public arrays in place, rebuilding the list after each
 * change. An empty name marks a free slot. Add and Remove also set the erase flag at the same
 * index, so the caller reads both arrays, which stay index-aligned with its input, once the dialog
 * returns OK. FStart is a borderless splash form whose status text the caller updates through
 * DoStatus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CylaVan.Properties;

namespace CylaVan
{
	public class FScanInCustColumns : Form
	{
		/// <summary>
		/// Slot names, same length and order as the constructor argument; an empty string marks a
		/// free slot.
		/// </summary>
		public string[] ScanIn_CustomColumns;

		/// <summary>
		/// One flag per slot, set by Add and Remove but not by Rename.
		/// </summary>
		public bool[] ScanIn_F_ColumnsToErase;

		private IContainer components = null;

		private Panel panelControl;

		private Panel panelOk;

		private Button buttonCancel;

		private Button buttonOk;

		private Panel panelMain;

		private GroupBox groupBoxColumns;

		private Panel panelListControls;

		private ListView listViewColumns;

		private Button buttonRemove;

		private Button buttonEdit;

		private Button buttonAdd;

		private Panel panelTop;

		private Label labelTip;

		public FScanInCustColumns(string[] AScanIn_CustomColumns)
		{
			InitializeComponent();
			// Copies the caller's array, so its contents are not touched by edits here; a null
			// argument throws at this line.
			ScanIn_CustomColumns = new string[AScanIn_CustomColumns.Length];
			ScanIn_F_ColumnsToErase = new bool[AScanIn_CustomColumns.Length];
			if (AScanIn_CustomColumns.Length != 0)
			{
				for (int i = 0; i < AScanIn_CustomColumns.Length; i++)
				{
					ScanIn_CustomColumns[i] = AScanIn_CustomColumns[i];
				}
			}
			if (ScanIn_F_ColumnsToErase.Length != 0)
			{
				for (int j = 0; j < ScanIn_F_ColumnsToErase.Length; j++)
				{
					ScanIn_F_ColumnsToErase[j] = false;
				}
			}
		}

		private void FScanInCustColumns_Load(object sender, EventArgs e)
		{
			listViewColumns.View = View.Details;
			listViewColumns.LabelEdit = false;
			listViewColumns.AllowColumnReorder = false;
			listViewColumns.CheckBoxes = false;
			listViewColumns.FullRowSelect = true;
			listViewColumns.GridLines = false;
			listViewColumns.HeaderStyle = ColumnHeaderStyle.None;
			// The width of -2 is replaced by the fixed widths below. Column 0 shows only the icon,
			// column 1 the label and column 2 the name.
			listViewColumns.Columns.Add("", -2, HorizontalAlignment.Left);
			listViewColumns.Columns.Add("", -2, HorizontalAlignment.Left);
			listViewColumns.Columns.Add("", -2, HorizontalAlignment.Left);
			listViewColumns.Columns[0].Width = 40;
			listViewColumns.Columns[1].Width = 90;
			listViewColumns.Columns[2].Width = 210;
			ImageList imageList = new ImageList();
			imageList.ImageSize = new Size(32, 32);
			imageList.Images.Add(Resources.window_app_blank_32);
			listViewColumns.SmallImageList = imageList;
			DoUpdateColumnsList();
			// Nothing is selected yet, so this call starts all three list buttons disabled.
			listViewColumns_SelectedIndexChanged(sender, e);
		}

		private void DoUpdateColumnsList()
		{
			// Rebuilt from scratch, so row index always equals slot index, which every button
			// handler relies on; clearing also drops the selection.
			listViewColumns.Items.Clear();
			if (ScanIn_CustomColumns.Length != 0)
			{
				for (int i = 0; i < ScanIn_CustomColumns.Length; i++)
				{
					DoAddItem(ScanIn_CustomColumns[i]);
				}
			}
		}

		/// <summary>
		/// Named slots show the icon, the "Custom Column:" label and the name; empty slots show
		/// only "&lt; Empty Spot &gt;" and no image.
		/// </summary>
		private void DoAddItem(string AColumnName)
		{
			ListViewItem listViewItem = new ListViewItem("", 0);
			listViewItem.Tag = AColumnName;
			if (AColumnName.Length > 0)
			{
				listViewItem.SubItems.Add("Custom Column:");
				listViewItem.SubItems.Add(AColumnName);
				listViewItem.ImageIndex = 0;
			}
			else
			{
				listViewItem.SubItems.Add("< Empty Spot >");
				listViewItem.ImageIndex = -1;
			}
			listViewColumns.Items.Add(listViewItem);
		}

		/// <summary>
		/// Setting DialogResult closes the modal form; Cancel closes through the DialogResult set
		/// on buttonCancel.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Needs exactly one selected row. Add is enabled only for an empty slot, Rename and Remove
		/// only for a named one, so the two groups never apply together.
		/// </summary>
		private void listViewColumns_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool canAdd = false;
			bool canEdit = false;
			bool canRemove = false;
			if (listViewColumns.SelectedIndices.Count == 1)
			{
				foreach (int index in listViewColumns.SelectedIndices)
				{
					if (index < ScanIn_CustomColumns.Length && ScanIn_CustomColumns[index].Length == 0)
					{
						canAdd = true;
					}
				}
			}
			if (listViewColumns.SelectedIndices.Count == 1)
			{
				foreach (int index in listViewColumns.SelectedIndices)
				{
					if (index < ScanIn_CustomColumns.Length && ScanIn_CustomColumns[index].Length > 0)
					{
						canEdit = true;
					}
				}
			}
			if (listViewColumns.SelectedIndices.Count == 1)
			{
				foreach (int index in listViewColumns.SelectedIndices)
				{
					if (index < ScanIn_CustomColumns.Length && ScanIn_CustomColumns[index].Length > 0)
					{
						canRemove = true;
					}
				}
			}
			buttonAdd.Enabled = canAdd;
			buttonEdit.Enabled = canEdit;
			buttonRemove.Enabled = canRemove;
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			if (listViewColumns.SelectedIndices.Count == 1)
			{
				foreach (int index in listViewColumns.SelectedIndices)
				{
					if (index < ScanIn_CustomColumns.Length && ScanIn_CustomColumns[index].Length == 0)
					{
						string newValue = ScanIn_CustomColumns[index];
						// newValue starts as the slot's empty name. For example, if the user types
						// "Lot" for slot 2, slot 2 becomes "Lot" and its erase flag becomes true.
						if (tCustomDialogs.InputBox("New Custom Column", "Column Name:", "Add", ref newValue) == DialogResult.OK)
						{
							ScanIn_F_ColumnsToErase[index] = true;
							ScanIn_CustomColumns[index] = newValue;
							DoUpdateColumnsList();
							listViewColumns_SelectedIndexChanged(sender, e);
						}
					}
				}
			}
		}

		private void buttonEdit_Click(object sender, EventArgs e)
		{
			if (listViewColumns.SelectedIndices.Count == 1)
			{
				foreach (int index in listViewColumns.SelectedIndices)
				{
					if (index < ScanIn_CustomColumns.Length && ScanIn_CustomColumns[index].Length > 0)
					{
						string newValue = ScanIn_CustomColumns[index];
						// The erase flag is left as it is, so renaming alone does not mark the
						// column's values for erasing.
						if (tCustomDialogs.InputBox("Rename Custom Column", "Column Name:", "Save", ref newValue) == DialogResult.OK)
						{
							ScanIn_CustomColumns[index] = newValue;
							DoUpdateColumnsList();
						}
					}
				}
			}
		}

		private void buttonRemove_Click(object sender, EventArgs e)
		{
			if (listViewColumns.SelectedIndices.Count == 1)
			{
				foreach (int index in listViewColumns.SelectedIndices)
				{
					// The && chain short-circuits, so the Yes/No box appears only for a named
					// slot; Button2 makes No the default.
					if (index < ScanIn_CustomColumns.Length && ScanIn_CustomColumns[index].Length > 0 && MessageBox.Show("All values in column \"" + ScanIn_CustomColumns[index] + "\" will be erased.Continue?", "Removing Custom Column", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						// Marks the slot's values for erasing; the blank name turns the row back
						// into an empty spot after the rebuild.
						ScanIn_F_ColumnsToErase[index] = true;
						ScanIn_CustomColumns[index] = string.Empty;
						DoUpdateColumnsList();
						listViewColumns_SelectedIndexChanged(sender, e);
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			panelControl = new System.Windows.Forms.Panel();
			panelOk = new System.Windows.Forms.Panel();
			buttonCancel = new System.Windows.Forms.Button();
			buttonOk = new System.Windows.Forms.Button();
			panelMain = new System.Windows.Forms.Panel();
			groupBoxColumns = new System.Windows.Forms.GroupBox();
			listViewColumns = new System.Windows.Forms.ListView();
			panelListControls = new System.Windows.Forms.Panel();
			buttonRemove = new System.Windows.Forms.Button();
			buttonEdit = new System.Windows.Forms.Button();
			buttonAdd = new System.Windows.Forms.Button();
			panelTop = new System.Windows.Forms.Panel();
			labelTip = new System.Windows.Forms.Label();
			panelControl.SuspendLayout();
			panelOk.SuspendLayout();
			panelMain.SuspendLayout();
			groupBoxColumns.SuspendLayout();
			panelListControls.SuspendLayout();
			panelTop.SuspendLayout();
			SuspendLayout();
			panelControl.Controls.Add(panelOk);
			panelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			panelControl.Location = new System.Drawing.Point(0, 365);
			panelControl.Name = "panelControl";
			panelControl.Size = new System.Drawing.Size(559, 66);
			panelControl.TabIndex = 2;
			panelOk.Controls.Add(buttonCancel);
			panelOk.Controls.Add(buttonOk);
			panelOk.Dock = System.Windows.Forms.DockStyle.Fill;
			panelOk.Location = new System.Drawing.Point(0, 0);
			panelOk.Name = "panelOk";
			panelOk.Size = new System.Drawing.Size(559, 66);
			panelOk.TabIndex = 1;
			buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			buttonCancel.Image = Resources.close_32;
			buttonCancel.Location = new System.Drawing.Point(417, 12);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new System.Drawing.Size(130, 42);
			buttonCancel.TabIndex = 1;
			buttonCancel.Text = "  Cancel";
			buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			buttonCancel.UseVisualStyleBackColor = true;
			buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Left;
			buttonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			buttonOk.Image = Resources.save_32;
			buttonOk.Location = new System.Drawing.Point(12, 12);
			buttonOk.Name = "buttonOk";
			buttonOk.Size = new System.Drawing.Size(120, 42);
			buttonOk.TabIndex = 0;
			buttonOk.Text = "  Save";
			buttonOk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			buttonOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			buttonOk.UseVisualStyleBackColor = true;
			buttonOk.Click += new System.EventHandler(buttonOk_Click);
			panelMain.Controls.Add(groupBoxColumns);
			panelMain.Controls.Add(panelListControls);
			panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			panelMain.Location = new System.Drawing.Point(0, 0);
			panelMain.Name = "panelMain";
			panelMain.Padding = new System.Windows.Forms.Padding(6);
			panelMain.Size = new System.Drawing.Size(559, 365);
			panelMain.TabIndex = 1;
			groupBoxColumns.Controls.Add(listViewColumns);
			groupBoxColumns.Dock = System.Windows.Forms.DockStyle.Fill;
			groupBoxColumns.Location = new System.Drawing.Point(6, 6);
			groupBoxColumns.Name = "groupBoxColumns";
			groupBoxColumns.Size = new System.Drawing.Size(353, 353);
			groupBoxColumns.TabIndex = 1;
			groupBoxColumns.TabStop = false;
			groupBoxColumns.Text = "  Custom Columns:  ";
			listViewColumns.BorderStyle = System.Windows.Forms.BorderStyle.None;
			listViewColumns.Dock = System.Windows.Forms.DockStyle.Fill;
			listViewColumns.Location = new System.Drawing.Point(3, 16);
			listViewColumns.Name = "listViewColumns";
			listViewColumns.Size = new System.Drawing.Size(347, 334);
			listViewColumns.TabIndex = 0;
			listViewColumns.UseCompatibleStateImageBehavior = false;
			listViewColumns.SelectedIndexChanged += new System.EventHandler(listViewColumns_SelectedIndexChanged);
			panelListControls.Controls.Add(buttonRemove);
			panelListControls.Controls.Add(buttonEdit);
			panelListControls.Controls.Add(buttonAdd);
			panelListControls.Controls.Add(panelTop);
			panelListControls.Dock = System.Windows.Forms.DockStyle.Right;
			panelListControls.Location = new System.Drawing.Point(359, 6);
			panelListControls.Name = "panelListControls";
			panelListControls.Padding = new System.Windows.Forms.Padding(6);
			panelListControls.Size = new System.Drawing.Size(194, 353);
			panelListControls.TabIndex = 1;
			buttonRemove.Dock = System.Windows.Forms.DockStyle.Bottom;
			buttonRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			buttonRemove.Image = Resources.close_32;
			buttonRemove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buttonRemove.Location = new System.Drawing.Point(6, 305);
			buttonRemove.Name = "buttonRemove";
			buttonRemove.Size = new System.Drawing.Size(182, 42);
			buttonRemove.TabIndex = 2;
			buttonRemove.Text = "  Remove Column";
			buttonRemove.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buttonRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			buttonRemove.UseVisualStyleBackColor = true;
			buttonRemove.Click += new System.EventHandler(buttonRemove_Click);
			buttonEdit.Dock = System.Windows.Forms.DockStyle.Top;
			buttonEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			buttonEdit.Image = Resources.pencil_32;
			buttonEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buttonEdit.Location = new System.Drawing.Point(6, 80);
			buttonEdit.Name = "buttonEdit";
			buttonEdit.Size = new System.Drawing.Size(182, 42);
			buttonEdit.TabIndex = 1;
			buttonEdit.Text = "  Rename Column";
			buttonEdit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buttonEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			buttonEdit.UseVisualStyleBackColor = true;
			buttonEdit.Click += new System.EventHandler(buttonEdit_Click);
			buttonAdd.Dock = System.Windows.Forms.DockStyle.Top;
			buttonAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			buttonAdd.Image = Resources.add_32;
			buttonAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buttonAdd.Location = new System.Drawing.Point(6, 38);
			buttonAdd.Name = "buttonAdd";
			buttonAdd.Size = new System.Drawing.Size(182, 42);
			buttonAdd.TabIndex = 0;
			buttonAdd.Text = " Create Custom Column";
			buttonAdd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buttonAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			buttonAdd.UseVisualStyleBackColor = true;
			buttonAdd.Click += new System.EventHandler(buttonAdd_Click);
			panelTop.Controls.Add(labelTip);
			panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			panelTop.Location = new System.Drawing.Point(6, 6);
			panelTop.Name = "panelTop";
			panelTop.Size = new System.Drawing.Size(182, 32);
			panelTop.TabIndex = 3;
			labelTip.Dock = System.Windows.Forms.DockStyle.Fill;
			labelTip.Location = new System.Drawing.Point(0, 0);
			labelTip.Name = "labelTip";
			labelTip.Size = new System.Drawing.Size(182, 32);
			labelTip.TabIndex = 0;
			labelTip.Text = "Select an empty spot to create new custom column";
			AcceptButton = buttonOk;
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.White;
			CancelButton = buttonCancel;
			ClientSize = new System.Drawing.Size(559, 431);
			Controls.Add(panelMain);
			Controls.Add(panelControl);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			base.Name = "FScanInCustColumns";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "FScanInCustColumns";
			base.Load += new System.EventHandler(FScanInCustColumns_Load);
			panelControl.ResumeLayout(false);
			panelOk.ResumeLayout(false);
			panelMain.ResumeLayout(false);
			groupBoxColumns.ResumeLayout(false);
			panelListControls.ResumeLayout(false);
			panelTop.ResumeLayout(false);
			ResumeLayout(false);
		}
	}

	public class FStart : Form
	{
		private IContainer components = null;

		private Label labelStatus;

		private Panel panelLogo;

		private Panel panelProduct;

		private Label labelProduct;

		private Label labelx64;

		/// <summary>
		/// When F_64Bit is true, the red "x64" label docked on the right is shown and the product
		/// name is right-aligned against it; otherwise the name is centred alone.
		/// </summary>
		public FStart(string AProduct, bool F_64Bit)
		{
			InitializeComponent();
			labelProduct.Text = AProduct;
			if (F_64Bit)
			{
				labelProduct.TextAlign = ContentAlignment.MiddleRight;
				labelx64.Visible = true;
			}
			else
			{
				labelProduct.TextAlign = ContentAlignment.MiddleCenter;
				labelx64.Visible = false;
			}
		}

		/// <summary>
		/// Update repaints the label at once, so each status shows even while the UI thread is busy
		/// loading and not processing paint messages.
		/// </summary>
		public void DoStatus(string AStatus)
		{
			labelStatus.Text = AStatus;
			labelStatus.Update();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FStart));
			labelStatus = new System.Windows.Forms.Label();
			panelLogo = new System.Windows.Forms.Panel();
			panelProduct = new System.Windows.Forms.Panel();
			labelProduct = new System.Windows.Forms.Label();
			labelx64 = new System.Windows.Forms.Label();
			panelProduct.SuspendLayout();
			SuspendLayout();
			labelStatus.BackColor = System.Drawing.Color.White;
			labelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
			labelStatus.Location = new System.Drawing.Point(10, 102);
			labelStatus.Name = "labelStatus";
			labelStatus.Size = new System.Drawing.Size(274, 25);
			labelStatus.TabIndex = 1;
			labelStatus.Text = "Loading application...";
			labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			panelLogo.BackColor = System.Drawing.Color.White;
			panelLogo.BackgroundImage = Resources.Velnoria_Logo_Color_with_Bi_line;
			panelLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			panelLogo.Dock = System.Windows.Forms.DockStyle.Top;
			panelLogo.Location = new System.Drawing.Point(10, 10);
			panelLogo.Name = "panelLogo";
			panelLogo.Size = new System.Drawing.Size(274, 64);
			panelLogo.TabIndex = 2;
			panelProduct.BackColor = System.Drawing.Color.White;
			panelProduct.Controls.Add(labelProduct);
			panelProduct.Controls.Add(labelx64);
			panelProduct.Dock = System.Windows.Forms.DockStyle.Fill;
			panelProduct.Location = new System.Drawing.Point(10, 74);
			panelProduct.Name = "panelProduct";
			panelProduct.Size = new System.Drawing.Size(274, 28);
			panelProduct.TabIndex = 3;
			labelProduct.BackColor = System.Drawing.Color.White;
			labelProduct.Dock = System.Windows.Forms.DockStyle.Fill;
			labelProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 14f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			labelProduct.Location = new System.Drawing.Point(0, 0);
			labelProduct.Name = "labelProduct";
			labelProduct.Size = new System.Drawing.Size(234, 28);
			labelProduct.TabIndex = 4;
			labelProduct.Text = "Velnoria Tag Manager";
			labelProduct.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			labelx64.BackColor = System.Drawing.Color.White;
			labelx64.Dock = System.Windows.Forms.DockStyle.Right;
			labelx64.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
			labelx64.ForeColor = System.Drawing.Color.Red;
			labelx64.Location = new System.Drawing.Point(234, 0);
			labelx64.Name = "labelx64";
			labelx64.Size = new System.Drawing.Size(40, 28);
			labelx64.TabIndex = 5;
			labelx64.Text = "x64";
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.LightSteelBlue;
			BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			ClientSize = new System.Drawing.Size(294, 137);
			Controls.Add(panelProduct);
			Controls.Add(panelLogo);
			Controls.Add(labelStatus);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			base.Name = "FStart";
			Padding = new System.Windows.Forms.Padding(10);
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "Velnoria Tag Manager";
			TransparencyKey = System.Drawing.Color.DarkRed;
			panelProduct.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
