/*
 * Accordion panel with 3-pixel insets, zero padding and margins, and only one section open at a
 * time.
 */
using System.Windows.Forms;

namespace CylaVan
{
    class tDeviceControlAccordion : AccordionPanel
    {

        public tDeviceControlAccordion()
            : base()
        {
            acc.Insets = new Padding(3);
            acc.ContentPadding = new Padding(0);
            acc.ContentMargin = new Padding(0);
            acc.CheckBoxMargin = new Padding(0);

            acc.OpenOneOnly = true;
        }
    }
}
