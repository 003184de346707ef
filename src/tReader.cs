/*
 * Lists the supported reader and logger types and, for each selectable reader, its display name,
 * default serial speed and which connection options apply. Every table is indexed by
 * (int)ReaderType and holds 16 entries, so position i in each array belongs to the same reader.
 */
namespace CylaVan
{
    public static class tReader
    {
        /// <summary>
        /// The first 16 values are the selectable readers, in the order of ReaderTypeStr and of the
        /// Device Manager panels; the logger types after them have no entry in the tables.
        /// </summary>
        public enum ReaderType
        {
            HPR,
            HPRLite,
            GPRPlus,
            RS601,
            IS1001,
            IS1001MC,
            PocketReader,
            BLERM310,
            BLEIS1001,
            BLEASR650,
            ML401,
            AXIZ,
            FS2020,
            FS2001,
            MUX,
            Generic,
            ISO11785_Logger,
            ISO11784_EMMicro_Logger,
            ISO11784_RI_TRP_Logger,
            HPR_1_8_PLUS2_ldp,
            HPR_2_8_plus_LDP
        }

        /// <summary>
        /// A new selectable reader needs an entry at the same position in every table here;
        /// indexing any table with a logger type, 16 or above, throws IndexOutOfRangeException.
        /// </summary>
        public static readonly string[] ReaderTypeStr = new string[]
        {
            "HPR Plus", "HPR Lite", "GPR Plus", "RS601", "IS1001", "IS1001-MC", "Pocket Reader",
            "BLE Data Logger + RM310", "BLE Data Logger + IS1001", "BLE Data Logger + ASR650",
            "ML401", "AXIZ", "FS2020", "FS2001", "MUX", "Generic"
        };

        /// <summary>
        /// Worked example: RS601 is 3, DefaultSerialSpeed[3] is CS_9600, and
        /// CommSpeedValue[(int)CS_9600] is 9600.
        /// </summary>
        public static readonly tCommSpeed.CommSpeed[] DefaultSerialSpeed = new tCommSpeed.CommSpeed[]
        {
            tCommSpeed.CommSpeed.CS_115200, tCommSpeed.CommSpeed.CS_115200, tCommSpeed.CommSpeed.CS_115200,
            tCommSpeed.CommSpeed.CS_9600, tCommSpeed.CommSpeed.CS_115200, tCommSpeed.CommSpeed.CS_115200,
            tCommSpeed.CommSpeed.CS_9600, tCommSpeed.CommSpeed.CS_115200, tCommSpeed.CommSpeed.CS_115200,
            tCommSpeed.CommSpeed.CS_115200, tCommSpeed.CommSpeed.CS_9600, tCommSpeed.CommSpeed.CS_9600,
            tCommSpeed.CommSpeed.CS_9600, tCommSpeed.CommSpeed.CS_9600, tCommSpeed.CommSpeed.CS_9600,
            tCommSpeed.CommSpeed.CS_9600
        };

        //                                                       HPR    Lite   GPR+   RS601  IS1001 MC     Pocket RM310  BLEIS  ASR650 ML401  AXIZ   FS2020 FS2001 MUX    Generic
        public static readonly bool[] SerialSpeedEnabled       = { false, false, false, true,  true,  true,  true,  false, false, false, true,  true,  true,  true,  true,  true  };
        /// <summary>
        /// RTS is selectable wherever the speed is, except for IS1001 and IS1001-MC, whose speed
        /// can be chosen but not RTS.
        /// </summary>
        public static readonly bool[] SerialRTSEnabled         = { false, false, false, true,  false, false, true,  false, false, false, true,  true,  true,  true,  true,  true  };
        /// <summary>
        /// HIDPortsAllowed is true only for HPR, HPRLiteAllowed only for HPRLite, and
        /// RegularSerialPortAllowed for all 16 readers.
        /// </summary>
        public static readonly bool[] HIDPortsAllowed          = { true,  false, false, false, false, false, false, false, false, false, false, false, false, false, false, false };
        public static readonly bool[] HPRLiteAllowed           = { false, true,  false, false, false, false, false, false, false, false, false, false, false, false, false, false };
        public static readonly bool[] RegularSerialPortAllowed = { true,  true,  true,  true,  true,  true,  true,  true,  true,  true,  true,  true,  true,  true,  true,  true  };
        /// <summary>
        /// Bluetooth is offered only for the HPR Plus, HPR Lite, GPR Plus and the three BLE data
        /// logger types.
        /// </summary>
        public static readonly bool[] BluetoothEnabled         = { true,  true,  true,  false, false, false, false, true,  true,  true,  false, false, false, false, false, false };
    }
}
