using System.Windows.Forms;

namespace CylaVan
{
    public class tLicense
    {
        /// <summary>
        /// Shows the licence agreement for acceptance on every start; only Accept lets the program
        /// go on.
        /// </summary>
        public bool DoProcessStartup()
        {
            using (FLicenseAgreement ALicenseAgreement = new FLicenseAgreement(true))
            {
                return ALicenseAgreement.ShowDialog() == DialogResult.OK;
            }
        }
    }
}
