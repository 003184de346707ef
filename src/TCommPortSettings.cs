/*
 * Holds a serial port name and its speed, both kept as strings.
 */
namespace CylaVan
{
    public class TCommPortSettings
    {
        public string ComPort;
        public string ComSpeed;
    }
}
