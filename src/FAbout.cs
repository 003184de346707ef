/*
 * Builds the About dialog and fills its caption and labels with the assembly title, product,
 * version and description read through tAssemblyAttributes.
 */
using System;
using System.Windows.Forms;

namespace CylaVan
{
    public partial class FAbout : Form
    {
        public FAbout()
        {
            InitializeComponent();

            Text = "About " + tAssemblyAttributes.AssemblyTitle;
            labelProduct.Text = tAssemblyAttributes.AssemblyProduct;
            labelVersion.Text = "Version " + tAssemblyAttributes.AssemblyVersion;
            labelDescription.Text = tAssemblyAttributes.AssemblyDescription;
        }
    }
}
