using System;

namespace CylaVan
{
    /// <summary>
    /// One tag record decoded from a reader line. TagID 0 means the line was not a tag record;
    /// Temperature 0 and SignalLevel 0xFFFF mean no reading.
    /// </summary>
    public class tDecodedTag
    {
        public ulong TagID = 0;
        public DateTime ScanDateTime = DateTime.MinValue;
        public byte ReaderID = 0;
        public byte AntennaID = 0;
        public double Temperature = 0.0;
        public ushort SignalLevel = 0xFFFF;
        public bool F_GPSPresent = false;
        public decimal GPS_Latitude = 0;
        public decimal GPS_Longitude = 0;
        public bool F_ErrorDateFormatDetected = false;
    }
}
