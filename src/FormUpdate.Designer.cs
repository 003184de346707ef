using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

namespace CylaVan
{
  /// <summary>
  /// Summary description for FormUpdate.
  /// </summary>
  public partial class FormUpdate : Form
  {
    /// <summary>
    /// Local components
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label labelInstallation;
    private System.Windows.Forms.LinkLabel linkLabelInstallation;
    private System.Windows.Forms.Panel panelOk;
    private System.Windows.Forms.Button buttonClose;

    /// <summary>
    /// Assembly Title
    /// </summary>
    public string AssemblyTitle
    {
      get
      {
        object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
        if (attributes.Length > 0)
        {
          AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
          if (titleAttribute.Title != "")
          {
            return titleAttribute.Title;
          }
        }
        return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);

      } // end get
    } // end AssemblyTitle
    /// <summary>
    /// AssemblyVersion
    /// </summary>
    public string AssemblyVersion
    {
      get
      {
        return "" +
          Assembly.GetExecutingAssembly().GetName().Version.Major + "." +
          Assembly.GetExecutingAssembly().GetName().Version.Minor + "." +
          Assembly.GetExecutingAssembly().GetName().Version.Build;
      } // end get
    } // end AssemblyVersion
    /// <summary>
    /// AssemblyDescription
    /// </summary>
    public string AssemblyDescription
    {
      get
      {
        object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
        if (attributes.Length == 0)
        {
          return "";
        }
        return ((AssemblyDescriptionAttribute)attributes[0]).Description;
      } // end get
    } // end AssemblyDescription
    /// <summary>
    /// AssemblyProduct
    /// </summary>
    public string AssemblyProduct
    {
      get
      {
        object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
        if (attributes.Length == 0)
        {
          return "";
        }
        return ((AssemblyProductAttribute)attributes[0]).Product;
      } // end get
    } // end AssemblyProduct
    /// <summary>
    /// AssemblyCopyright
    /// </summary>
    public string AssemblyCopyright
    {
      get
      {
        object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
        if (attributes.Length == 0)
        {
          return "";
        }
        return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
      } // end get
    } // end AssemblyCopyright
    /// <summary>
    /// AssemblyCompany
    /// </summary>
    public string AssemblyCompany
    {
      get
      {
        object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
        if (attributes.Length == 0)
        {
          return "";
        }
        return ((AssemblyCompanyAttribute)attributes[0]).Company;
      } // end get
    } // end AssemblyCompany

    /// <summary>
    /// Construction
    /// </summary>
    public FormUpdate()
    {
      InitializeComponent();
    }

    private void FormUpdate_Load(object sender, EventArgs e)
    {
      // clear links
      linkLabelInstallation.Links.Clear();
      // set link color
      linkLabelInstallation.LinkColor = Color.Blue;
      linkLabelInstallation.VisitedLinkColor = Color.Navy;
      linkLabelInstallation.DisabledLinkColor = Color.Red;
      linkLabelInstallation.LinkBehavior = LinkBehavior.AlwaysUnderline;
      // get text
      String text = "Install " + AssemblyDescription + " from Velnoria web site";
      linkLabelInstallation.Text = text;
      // fill
      String[] SubStr = new String[] { "Install", "Velnoria web site" };
      // fill
      foreach (String S in SubStr)
      {
        // search for key
        linkLabelInstallation.Links.Add(text.IndexOf(S), S.Length);
        // set data
        if (linkLabelInstallation.Links.Count > 0)
          linkLabelInstallation.Links[linkLabelInstallation.Links.Count - 1].LinkData = S;
      } // next link
    }

    private void linkLabelInstallation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // get link data
      String S = e.Link.LinkData as String;
      // compare for key
      if (S.Equals("Install"))
      {
        // mark visited
        e.Link.Visited = true;
        // lanch url from browser
        System.Diagnostics.Process.Start("https://downloads.velnoria.com/software/TagManagerX86/TagManager.html");
      } // end if S is Install
      else if (S.Equals("Velnoria web site"))
      {
        // mark visited
        e.Link.Visited = true;
        // lanch url from browser
        System.Diagnostics.Process.Start("https://www.velnoria.com/");
      } // end if S is Velnoria website
    }

    /// <summary>
    /// Dispose
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
        if (components != null)
          components.Dispose();
      base.Dispose(disposing);
    }

    #region - Windows Generated Designer code -
    /// <summary>
    /// Start The Designer 
    /// </summary>
    private void InitializeComponent()
    {
      this.labelInstallation = new System.Windows.Forms.Label();
      this.linkLabelInstallation = new System.Windows.Forms.LinkLabel();
      this.panelOk = new System.Windows.Forms.Panel();
      this.buttonClose = new System.Windows.Forms.Button();
      this.panelOk.SuspendLayout();
      this.SuspendLayout();
      // 
      // labelInstallation
      // 
      this.labelInstallation.AutoSize = true;
      this.labelInstallation.Location = new System.Drawing.Point(34, 26);
      this.labelInstallation.Name = "labelInstallation";
      this.labelInstallation.Size = new System.Drawing.Size(183, 13);
      this.labelInstallation.TabIndex = 1;
      this.labelInstallation.Text = "Application was not installed properly.";
      // 
      // linkLabelInstallation
      // 
      this.linkLabelInstallation.AutoSize = true;
      this.linkLabelInstallation.Location = new System.Drawing.Point(34, 42);
      this.linkLabelInstallation.Name = "linkLabelInstallation";
      this.linkLabelInstallation.Size = new System.Drawing.Size(70, 13);
      this.linkLabelInstallation.TabIndex = 2;
      this.linkLabelInstallation.TabStop = true;
      this.linkLabelInstallation.Text = "                     ";
      this.linkLabelInstallation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelInstallation_LinkClicked);
      // 
      // panelOk
      // 
      this.panelOk.Controls.Add(this.buttonClose);
      this.panelOk.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panelOk.Location = new System.Drawing.Point(0, 75);
      this.panelOk.Name = "panelOk";
      this.panelOk.Size = new System.Drawing.Size(446, 66);
      this.panelOk.TabIndex = 3;
      // 
      // buttonClose
      // 
      this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.buttonClose.Image = global::CylaVan.Properties.Resources.close_32;
      this.buttonClose.Location = new System.Drawing.Point(304, 12);
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Size = new System.Drawing.Size(130, 42);
      this.buttonClose.TabIndex = 0;
      this.buttonClose.Text = "  Close";
      this.buttonClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.buttonClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.buttonClose.UseVisualStyleBackColor = true;
      // 
      // FormUpdate
      // 
      this.AcceptButton = this.buttonClose;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.White;
      this.CancelButton = this.buttonClose;
      this.ClientSize = new System.Drawing.Size(446, 141);
      this.Controls.Add(this.panelOk);
      this.Controls.Add(this.linkLabelInstallation);
      this.Controls.Add(this.labelInstallation);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormUpdate";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Checking For Updates";
      this.Load += new System.EventHandler(this.FormUpdate_Load);
      this.panelOk.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    } // end InitializeComponent

    #endregion
  } // end of FormUpdate class
}
