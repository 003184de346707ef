/*
 * Abstract panel that fills its parent and holds one Accordion, reachable through acc.
 */
using System.Windows.Forms;

namespace CylaVan
{
    abstract class AccordionPanel : Panel
    {
        public Accordion acc = new Accordion();

        public AccordionPanel()
        {
            Dock = DockStyle.Fill;

            Controls.Add(acc);
        }
    }
}
