using System.Collections.Generic;

namespace CylaVan
{
    /// <summary>
    /// The firmware catalogue published on the update server, one list per device family. It is
    /// stored as XML (XmlSerializer) next to the downloaded firmware files.
    /// </summary>
    public class Velnoria_FirmwareAutoUpdates
    {
        public List<Velnoria_FirmwareAutoUpdateFile> Reader_HPRPlus = new List<Velnoria_FirmwareAutoUpdateFile>();
        public List<Velnoria_FirmwareAutoUpdateFile> Reader_HPRLite = new List<Velnoria_FirmwareAutoUpdateFile>();
        public List<Velnoria_FirmwareAutoUpdateFile> Reader_GPRPlus = new List<Velnoria_FirmwareAutoUpdateFile>();
        public List<Velnoria_FirmwareAutoUpdateFile> Reader_IS1001 = new List<Velnoria_FirmwareAutoUpdateFile>();
        public List<Velnoria_FirmwareAutoUpdateFile> Logger_IS1001_BLE = new List<Velnoria_FirmwareAutoUpdateFile>();
        public List<Velnoria_FirmwareAutoUpdateFile> Controller_IS1001_MC = new List<Velnoria_FirmwareAutoUpdateFile>();
        public List<Velnoria_FirmwareAutoUpdateFile> Gateway_IS1001_CBG = new List<Velnoria_FirmwareAutoUpdateFile>();
    }
}
