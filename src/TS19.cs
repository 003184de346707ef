/*
 * Reads a Motorola S-record firmware file into a 1 MB byte image indexed by load address, then
 * checks the image against headers embedded in it. LoadFromFile is the entry point: it resets Data
 * and Application, feeds each line to S19_ParseLine, and stops at the first error. S19_ParseLine
 * validates each record, copies its data bytes into Data, and updates the size and record
 * counters. LoadFromFile then finds an application header by a magic string at one of several
 * offsets and picks a boot header offset from the application code. It compares name, size, CRC
 * and version limits between the two headers and returns an empty string on success or a message
 * with a numeric error code, leaving the decoded fields in Application.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace CylaVan
{
    public class TS19
    {
		//structure for storing in memory application data
		public struct TApplication
		{
			/// <summary>
			/// The four Boot fields are filled only after a successful load, from the boot header
			/// at the offset chosen by the application code.
			/// </summary>
			public ushort BootMajVersion;
			public ushort BootMinVersion;
			public ushort BootAppMinMajVersion;
			public ushort BootAppMinMinVersion;
			public string ApplicationName;
			public string ApplicationPath;
			public ushort AppCode;        //Application Code
			public ushort AppSubCode;     //Sub Code (status)
			public ushort AppMajVersion;  //Application Major Version
			public ushort AppMinVersion;  //Application Minor Version
			public ushort AppBuildNumber; //Application Build Number
			/// <summary>
			/// Sum of the data bytes of all S1/S2/S3 records, not the highest address written, so
			/// gaps between records do not count.
			/// </summary>
			public UInt32 AppCodeSize;    //Size of the program code in bytes
			/// <summary>
			/// Counts only data records; an S5 record must match this running count.
			/// </summary>
			public UInt32 AppRecordsCount;   //Number of records in the S19 file
			public ushort CPUType;        //Type of CPU
			public ushort AppCRC;         //The expected application CRC

			/// <summary>
			/// The hex cases equal the decimal codes used by LoadFromFile (0x1820 is 6176, 0x1850
			/// is 6224). For 0x1830 and 0x1832, the major version picks the board variant. Unknown
			/// codes or majors give "N/A".
			/// </summary>
			public static string DecodeVersionStr(ushort AAppCode, ushort AMajVer, ushort AMinVer, ushort ABuild)
			{
				switch(AAppCode)
				{
					case 0x1820: return "IS1001-MC Application v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
					case 0x1821: return "FS2020 Application v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
					case 0x1830:
						switch(AMajVer)
						{
							case 1: return "IS1001 Application v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
							case 2: return "IS1001-12V Application v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
							default: return "N/A";
						}
					case 0x1831: return "IS3001 Application v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
					case 0x1832:
						switch(AMajVer)
						{
							case 3: return "IS1001-NPS Application v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
							case 4: return "IS1001-NPS-12V Application v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
							default: return "N/A";
						}
					case 0x1840: return "IS1001-MC CBG Firmware v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
					case 0x1841: return "USB Logger Firmware v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
					case 0x1850: return "FS3001 Exciter Board Firmware v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
					case 0x1851: return "Velnoria CSI Probe Reader (BioProbe) Board v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
					case 0x1852: return "QuBE Controller v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
					case 0x1853: return "QuBE IS1001 Interface Board v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
					case 0x1854: return "Data Over Power (DOP) Board With 64 KB Flash v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
					case 0x1855: return "Data Over Power (DOP) Board With 512 KB Flash v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
					case 0x1856: return "BLE Data Logger v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
					case 0x1857: return "Velnoria CSI Probe Reader (BioProbe) Board v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
					case 0x1858: return "Velnoria CSI Probe Reader (BioProbe) Board v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
					case 0x1859: return "Velnoria Fish Board v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
					case 0x1860: return "E2CAN BRIDGE ADAPTER v." + AMajVer.ToString() + "." + AMinVer.ToString() + "." + ABuild.ToString();
					default: return "N/A";
				}
			}

			public string VersionStr
			{
				get { return DecodeVersionStr(AppCode, AppMajVersion, AppMinVersion, AppBuildNumber); }
			}
			
			public UInt64 JoinedVersion
			{
				// Packs major, minor and build into 16-bit fields so one number compares versions
				// in order; for example, 1.2.3 gives 0x000100020003, which is larger than
				// 1.1.65535 (0x00010001FFFF).
				get { return (((((UInt64)AppMajVersion) << 16) + AppMinVersion) << 16) + AppBuildNumber; }
			}

			public bool FirmwareVersionAvailable
			{
				// False only when all three parts are zero, which is what a fresh TApplication
				// holds.
				get { return (AppMajVersion > 0) || (AppMinVersion > 0) || (AppBuildNumber > 0); }
			}
		};
		public TApplication Application;

        public const uint MaxDataBufferLength = 1048576; //1MB - 1 sector of 1MB serial FLASH.
		/// <summary>
		/// Record addresses index this array directly, so a byte loaded at address A sits at
		/// Data[A]; LoadFromFile replaces it with a new array of the same size.
		/// </summary>
		public byte[] Data=new byte[MaxDataBufferLength];
		
		/// <summary>
		/// Turns two ASCII hex digits starting at AIndex into a byte. Subtracting 0x30 maps
		/// '0'..'9' to 0..9 and 'A'..'F' to 17..22, and the further 7 brings those to 10..15; for
		/// example, "3F" gives 3 then 15, i.e. 0x3F. Callers must pass only uppercase hex digits,
		/// which S19_ParseLine checks first.
		/// </summary>
		private static byte S19_Read2Hex(string AString, int AIndex)
		{
			byte ByteData=0;
			for(int i=0; i<2; i++)
			{
				byte ti = (byte)AString[AIndex++];
				ti -= 0x30;
				if(ti>9) ti-=7;
				ByteData<<=4;
				ByteData+=ti;
			}
			return ByteData;
		}
		
		/// <summary>
		/// Returns 0 for an accepted record or a distinct code for each rejection; the codes flow
		/// unchanged into the messages LoadFromFile returns.
		/// </summary>
		private int S19_ParseLine(string AString)
		{
            if (AString.Length > 0x202) return 101;
			if(AString.Length<10) return 102; //S19 record shorter than S00500000000FA
			if(AString[0]!='S') return 103; //Missing S
			byte TType = (byte)(AString[1]-0x30); //Record Type '0'..'9'
			if(TType>9) return 104; //Invalid record
			// A valid record has an even length: 'S', the type digit, then whole byte pairs.
			if((AString.Length & (byte)1)!=0) return 105;
			for(int i=2; i<AString.Length; i++)
			{
				if(((AString[i]<'0') || (AString[i]>'9')) && ((AString[i]<'A') || (AString[i]>'F'))) return 106;
			}
			// The count byte must equal the number of byte pairs after "Sn" and the count itself;
			// for "S9030000FC", (10-4)>>1 = 3 matches the count 03.
			byte RecordSize = S19_Read2Hex(AString, 2);
			if(RecordSize!=((AString.Length-4) >> 1)) return 107;
			byte Sum=0;
			// Adds the count byte (i=0) through the checksum byte (i=RecordSize) with byte
			// wraparound; a valid record totals 0xFF, e.g. 03+00+00+FC.
			for(int i=0; i<=RecordSize; i++)
			{
				Sum+=S19_Read2Hex(AString, (i<<1)+2);
			}
			if(Sum!=0xff) return 108;

            int DataOffset;
            byte DataSize;

			switch(TType)
			{
				case 0:
					break;
				case 1:
				case 2:  //data records
				case 3:
					// The address width in bytes is the type plus one: S1 has 2, S2 has 3, S3 has
					// 4.
					DataOffset = TType+1;
					if(DataOffset>=RecordSize) return 121;
					// The data length is the count minus the address bytes and the checksum byte;
					// an S1 record with count 0x13 carries 0x13-2-1 = 16 data bytes.
					DataSize = (byte)(RecordSize-DataOffset-1);
					if(DataSize==0) return 122;
					// The address is read big-endian from the characters after the count byte
					// (index 4 onward).
					UInt32 Addr=0;
					for(int i=0; i<DataOffset; i++)
					{
						Addr<<=8;
						Addr+=S19_Read2Hex(AString, (i<<1)+4);
					}
                    // Rejects any record whose bytes would run past the end of Data.
                    if ((uint)(Addr + DataSize) > MaxDataBufferLength)
                    {
                        return 123; //corrupted file or size of file > MaxDataBufferLength
                    }
					// Data characters start after "Sn", the two count characters and 2×DataOffset
					// address characters.
					for(int i=0; i<DataSize; i++)
					{
						Data[Addr++]=S19_Read2Hex(AString, (DataOffset<<1)+(i<<1)+4);
					}
                    Application.AppCodeSize += (uint)DataSize; //application size
                    Application.AppRecordsCount++;
                    break;
				case 5: //Checksum
					// An S5 record must carry exactly a 2-byte count plus checksum; its count is
					// compared with the data records seen so far, so it only passes if it follows
					// them.
					if(S19_Read2Hex(AString, 2)!=3) return 131;
					UInt32 TCheckSum=((UInt32)S19_Read2Hex(AString, 4)<<8)+S19_Read2Hex(AString, 6);
					if(TCheckSum != Application.AppRecordsCount) return 132; //checksum error
                    break;
				case 7: //Final Address for 32 Bit
					// Only the terminator with a zero start address is accepted for each width; S0
					// headers are checked for checksum and otherwise ignored.
					if(AString == "S70500000000FA") break;
					return 141;
				case 8: //Final Address for 24 Bit
					if(AString == "S804000000FB") break;
					return 142;
				case 9: //Final Address for 16 Bit
					if(AString == "S9030000FC") break;
					return 143;
				// S4 and S6 records land here and stop the load.
				default: return 151; //Record not supported
			}
			return 0;
		}
		
		/// <summary>
		/// Returns "" when the file parses and both headers agree; otherwise it returns a message.
		/// File-level failures give "not a supported application file" and header mismatches give
		/// "Application version is incorrect", each with its code.
		/// </summary>
		public string LoadFromFile(string AAppFilePath) //Returns empty string if file format is OK
		{
            try
            {
				int LocErrorCode=0;
				// Resetting both here keeps a failed earlier load from leaking fields or bytes
				// into this one.
				Application=new TS19.TApplication();
				Data=new byte[0x100000];
				Application.ApplicationPath=AAppFilePath;
				try
				{
					using(StreamReader TReader=new StreamReader(AAppFilePath))
					{
						Application.AppCodeSize=0;
						Application.AppRecordsCount=0;
						// Filling with 0xFF makes addresses that no record covers read as erased
						// flash, which matters for the CRC and header reads below.
						for(uint i=0; i<0x100000; i++) Data[i]=0xFF;
						string TS19LineInFile;
						// Parsing stops at the first nonzero code, so the reported code belongs to
						// the first bad line.
						while(((TS19LineInFile=TReader.ReadLine())!=null) && (LocErrorCode==0))
						{
							LocErrorCode=S19_ParseLine(TS19LineInFile);
						}
						// A file that parsed but had no data bytes is rejected with 201.
						if((LocErrorCode==0) && (Application.AppCodeSize==0)) LocErrorCode=201;
					}
				}
				catch (Exception ex)
				{
					// Errors opening or reading the file end here with the exception text, before
					// any header checks.
					return "Error: Could not read file from disk. Original error: " + ex.Message;
				}
				if(LocErrorCode==0)
				{
					UInt32 TMagicBankOffs=0, TAppOffs=0;
					string TMagicString="©VELNORIA,Inc. ^A";
					int li=0;
					// Tries 0xFC0, 0x2000, 0x1FC0, 0x4FC0, 0x8FC0 and then 0x10FC0, in that order.
					// The first offset whose 16 bytes equal the first 16 characters of the magic
					// string becomes TMagicBankOffs; later offsets are not checked.
					TMagicBankOffs=0x00000FC0;
					while(li<16)
					{
						if(Data[TMagicBankOffs+li]!=TMagicString[li]) break;
						li++;        
					}
					if(li!=16)
					{
						li=0;
						TMagicBankOffs=0x00002000;
						while(li<16)
						{
						  if(Data[TMagicBankOffs+li]!=TMagicString[li]) break;
						  li++;
						}
						if(li!=16)
						{
							li=0;
							TMagicBankOffs=0x00001FC0;
							while(li<16)
							{
							  if(Data[TMagicBankOffs+li]!=TMagicString[li]) break;
							  li++;
							}
							if(li!=16)
							{
								li=0;
								TMagicBankOffs=0x00004FC0;
								while(li<16)
								{
								  if(Data[TMagicBankOffs+li]!=TMagicString[li]) break;
								  li++;
								}
								if(li!=16)
								{
									li=0;
									TMagicBankOffs=0x00008FC0;
									while(li<16)
									{
									  if(Data[TMagicBankOffs+li]!=TMagicString[li]) break;
									  li++;
									}
									if(li!=16)
									{
										li=0;
										TMagicBankOffs=0x00010FC0;
										while(li<16)
										{
										  if(Data[TMagicBankOffs+li]!=TMagicString[li]) break;
										  li++;
										}
										if(li!=16)
										{
											// No offset matched; code 210 skips the remaining
											// checks and falls through to the "not a supported
											// application file" return.
											LocErrorCode=210;
										}
									}
								}
							}        
						}
					}
					if(LocErrorCode == 0)
					{
					  // The application code is read big-endian from header offset 0x30.
					  UInt16 TAppCode = Data[TMagicBankOffs+0x30];
					  TAppCode <<= 8;
					  TAppCode += Data[TMagicBankOffs+0x31];
					  Application.AppCode = TAppCode; //The first 16 bits (2 bytes) are the Application Code
					  // Picks the boot header offset TAppOffs for each code. Codes stored
					  // little-endian read here byte-swapped: 0x5018 is the bytes 0x50,0x18, so
					  // the real code is 0x1850 = 6224. Those cases rewrite AppCode to the real
					  // value so later switches and DecodeVersionStr see it.
					  switch(Application.AppCode)
					  {
						case 6176:
						case 6177:
						case 6192:
						case 6193:
						case 6194: TAppOffs = 0x00001000; break;
						case 6208:
						case 6209: TAppOffs = 0x00000010; break;
						case 0x5018:
							Application.AppCode = 6224;
							TAppOffs = 0x00000FC0;
							break;
						case 0x5118: //check the code for Probe Reader board with external flash
							Application.AppCode = 6225;
							TAppOffs = 0x00003FC0;
							break;
						case 0x5218: //check the code for QuBE Controller board with external flash
							Application.AppCode = 6226;
							TAppOffs = 0x00003FC0;
							break;
						case 0x5318: //check the code for QuBE IS1001 Interface Board
							Application.AppCode = 6227;
							TAppOffs = 0x00003FC0;
							break;
						case 0x5418: //check the code for Data Over Power (DOP) Board With 64 KB Flash
							Application.AppCode = 6228;
							TAppOffs = 0x00000FC0;
							break;
						case 0x5518: //check the code for Data Over Power (DOP) Board With 512 KB Flash
							Application.AppCode = 6229;
							TAppOffs = 0x00003FC0;
							break;
						case 0x5618: //check the code for BLE Data Logger With 512 KB Flash
							Application.AppCode = 6230;
							TAppOffs = 0x00003FC0;
							break;
						case 0x5718: //check the code for Velnoria CSI Probe Reader (BioProbe) Board v. 16 bit
							Application.AppCode = 6231;
							TAppOffs = 0x00003FC0;
							break;
						case 0x5818: //check the code for Velnoria CSI Probe Reader (BioProbe) Board v. 8 bit
							Application.AppCode = 6232;
							TAppOffs = 0x00003FC0;
							break;
						case 0x5918: //check the code for Velnoria Fish Board
							Application.AppCode = 6233;
							TAppOffs = 0x00003FC0;
							break;
						case 0x6018: //check the code for E2CAN Bridge  Board
							Application.AppCode = 6240;
							TAppOffs = 0x00003FC0;
							break;
						default: LocErrorCode = 212; break; //not supported applications
					  }
                // Only an unknown code (212) can be set in this switch, and it returns here.
                if(LocErrorCode!=0) return "Application version is incorrect.\r\n\r\nError code: " + LocErrorCode.ToString();
				}
					if(LocErrorCode==0)
					{
						// The boot header at TAppOffs must start with the same 16 leading bytes;
						// otherwise 211 is set, which reaches the "not a supported application
						// file" return.
						string TAppTypePatt="©VELNORIA,Inc. ^B";
                        for (int i = 0; i < 16; i++)
                        {
                            if(Data[TAppOffs+i]!=TAppTypePatt[i]) {LocErrorCode=211; break;}
                        }
					}
					if(LocErrorCode==0)
					{
						//App name for all supported applications
						System.Text.StringBuilder TAppNameStr=new System.Text.StringBuilder();
						TAppNameStr.Clear();
						// Compares all 32 name bytes of both headers, so the names must match
						// exactly, including bytes after the zero terminator. A mismatch gives
						// 301.
						for(int i=0; i<32; i++) //strings are zero-terminated
						{
							byte TTmpCh=Data[i+TMagicBankOffs+16];
							byte TTmpCh2=Data[i+TAppOffs+16];
							if(TTmpCh!=TTmpCh2) {LocErrorCode=301; break;}
							// Only printable ASCII (0x20 to 0x7E) is kept, so terminators and
							// padding are dropped from ApplicationName.
							if((TTmpCh>=' ') && (TTmpCh<127)) TAppNameStr.Append((Char)TTmpCh);
						}
						if(LocErrorCode==0)
						{
						  Application.ApplicationName = TAppNameStr.ToString();
						  //check the CRC - common for all supported applications
						  UInt16 TExpectedFileCRC=0;
						  UInt32 Addr = 0;
						  // Each group reads the same header layout. The first two groups read
						  // big-endian and check the CRC; the last reads little-endian and skips
						  // the CRC check.
						  switch(Application.AppCode)
						  {
						  case 6176: //IS1001-MC
						  case 6177: //FS2020
						  case 6192: //IS1001
						  case 6193: //IS3001
						  case 6194: //IS1001_NPS:
							  {
								// Header fields follow the application code at 0x32, 0x34, 0x36,
								// 0x38 and 0x3A: sub code, major, minor, build and CRC, each two
								// bytes big-endian.
								UInt16 TAppCode = Data[TMagicBankOffs+0x32]; //Sub code specifies the hardware version
								TAppCode <<= 8;
								TAppCode += Data[TMagicBankOffs+0x33];
								Application.AppSubCode = TAppCode;
								TAppCode = Data[TMagicBankOffs+0x34];
								TAppCode <<= 8;
								TAppCode += Data[TMagicBankOffs+0x35];
								Application.AppMajVersion = TAppCode;
								TAppCode = Data[TMagicBankOffs+0x36];
								TAppCode <<= 8;
								TAppCode += Data[TMagicBankOffs+0x37];
								Application.AppMinVersion = TAppCode;
								TAppCode = Data[TMagicBankOffs+0x38];
								TAppCode <<= 8;
								TAppCode += Data[TMagicBankOffs+0x39];
								Application.AppBuildNumber = TAppCode;
								TAppCode = Data[TMagicBankOffs+0x3A];
								TAppCode <<= 8;
								TAppCode += Data[TMagicBankOffs+0x3B];
								Application.AppCRC = TAppCode;

							  //check the application file size
								UInt32 TLocFileSize;
								// The declared size is 4 bytes big-endian at 0x3C; it must equal
								// the summed data bytes, or 302 is set.
								TLocFileSize=Data[TMagicBankOffs+0x3C];
								TLocFileSize <<= 8;
								TLocFileSize += Data[TMagicBankOffs+0x3D];
								TLocFileSize <<= 8;
								TLocFileSize += Data[TMagicBankOffs+0x3E];
								TLocFileSize <<= 8;
								TLocFileSize += Data[TMagicBankOffs+0x3F];
								if(Application.AppCodeSize != TLocFileSize)
								{
								  LocErrorCode=302;
								  break;
								}
								// Walks addresses below AppCodeSize but skips 0xFC0 to 0x2FFF. The
								// two jumps chain, since 0x1000 is tested right after 0xFC0 is
								// redirected to it. With AppCodeSize 0x5000, the CRC covers 0 to
								// 0xFBF and 0x3000 to 0x4FFF.
								for(Addr=0; Addr<Application.AppCodeSize; )
								{
									if(Addr==0xFC0)
									{
									  Addr=0x1000; //skip the boot area and set the address before CRC_ADDRESS
									  continue;
									}
									if(Addr==0x1000)
									{
									  Addr=0x3000; //skip the CRC code area and set the address after CRC_ADDRESS
									  continue;
									}
									byte TByte=Data[Addr];
									// Table-driven CRC-16 starting from 0: the low byte of the CRC
									// XOR the data byte selects a table entry, which is XORed with
									// the CRC shifted right 8.
									TExpectedFileCRC =(UInt16)(tCRC16.CRC16_Table[(TExpectedFileCRC ^ TByte) & 0xFF] ^ (TExpectedFileCRC >> 8));
									Addr++;
								}
								// A stored CRC that differs from the computed one gives 303.
								if(TExpectedFileCRC != Application.AppCRC) { LocErrorCode=303; break; }
							  //check Boot ROM version
								TAppCode = Data[TAppOffs+0x30];
								TAppCode <<= 8;
								TAppCode += Data[TAppOffs+0x31];
								// Boot header fields at TAppOffs+0x30 onward are boot major, boot
								// minor, the expected application code, then the lowest allowed
								// application major and minor, all big-endian.
								Application.BootMajVersion = TAppCode;
								TAppCode = Data[TAppOffs+0x32];
								TAppCode <<= 8;
								TAppCode += Data[TAppOffs+0x33];
								Application.BootMinVersion = TAppCode;
							  //check the nominal match of boot version and application code
								TAppCode = Data[TAppOffs+0x34];
								TAppCode <<= 8;
								TAppCode += Data[TAppOffs+0x35];
								// The boot header must name the same application code, or 304 is
								// set.
								if(TAppCode!=Application.AppCode) { LocErrorCode=304; break; }
							  //Check the Application version minimum allowed for this boot
								UInt16 TAppMinMinorVer;
								TAppCode = Data[TAppOffs+0x36];
								TAppCode <<= 8;
								TAppCode += Data[TAppOffs+0x37];
								TAppMinMinorVer = Data[TAppOffs+0x38];
								TAppMinMinorVer <<= 8;
								TAppMinMinorVer += Data[TAppOffs+0x39];
								// Rejects with 305 when the application is older than the boot
								// minimum. With a minimum of 2.5, application 2.4 fails, while 2.5
								// and 3.0 pass.
								if((TAppCode>Application.AppMajVersion) || ((TAppCode==Application.AppMajVersion) && (TAppMinMinorVer>Application.AppMinVersion))) { LocErrorCode=305; break; }
								Application.BootAppMinMajVersion = TAppCode;
								Application.BootAppMinMinVersion = TAppMinMinorVer;
								}
								break;
						  //USB Loggers and other boards:
						  case 6208:
						  case 6209:
							{
								UInt16 TAppCode = Data[TMagicBankOffs+0x32]; //Sub code specifies the hardware version
								TAppCode <<= 8;
								TAppCode += Data[TMagicBankOffs+0x33];
								Application.AppSubCode = TAppCode;
								TAppCode = Data[TMagicBankOffs+0x34];
								TAppCode <<= 8;
								TAppCode += Data[TMagicBankOffs+0x35];
								Application.AppMajVersion = TAppCode;
								TAppCode = Data[TMagicBankOffs+0x36];
								TAppCode <<= 8;
								TAppCode += Data[TMagicBankOffs+0x37];
								Application.AppMinVersion = TAppCode;
								TAppCode = Data[TMagicBankOffs+0x38];
								TAppCode <<= 8;
								TAppCode += Data[TMagicBankOffs+0x39];
								Application.AppBuildNumber = TAppCode;
								TAppCode = Data[TMagicBankOffs+0x3A];
								TAppCode <<= 8;
								TAppCode += Data[TMagicBankOffs+0x3B];
								Application.AppCRC = TAppCode;

								//check the application file size
								UInt32 TLocFileSize;
								TLocFileSize=Data[TMagicBankOffs+0x3C];
								TLocFileSize <<= 8;
								TLocFileSize += Data[TMagicBankOffs+0x3D];
								TLocFileSize <<= 8;
								TLocFileSize += Data[TMagicBankOffs+0x3E];
								TLocFileSize <<= 8;
								TLocFileSize += Data[TMagicBankOffs+0x3F];
								if(Application.AppCodeSize != TLocFileSize)
								{
								  LocErrorCode=302;
								  break;
								}
								// Files under 0x2040 data bytes fail with 302. The CRC then runs
								// from address 0x2040 up to AppCodeSize-1, with no skipped ranges.
								if(Application.AppCodeSize < 0x2040)
								{
								  LocErrorCode=302;
								  break;
								}
								//the remaining part of file has only app
							  	for(Addr=0x2040; Addr<Application.AppCodeSize; Addr++)
								{
									byte TByte=Data[Addr];
									TExpectedFileCRC =(UInt16)(tCRC16.CRC16_Table[(TExpectedFileCRC ^ TByte) & 0xFF] ^ (TExpectedFileCRC >> 8));
								}
								if(TExpectedFileCRC != Application.AppCRC) { LocErrorCode=303; break; }
							  //check Boot ROM version
								TAppCode = Data[TAppOffs+0x30];
								TAppCode <<= 8;
								TAppCode += Data[TAppOffs+0x31];
								Application.BootMajVersion = TAppCode;
								TAppCode = Data[TAppOffs+0x32];
								TAppCode <<= 8;
								TAppCode += Data[TAppOffs+0x33];
								Application.BootMinVersion = TAppCode;
							  //check the nominal match of boot version and application code
								TAppCode = Data[TAppOffs+0x34];
								TAppCode <<= 8;
								TAppCode += Data[TAppOffs+0x35];
								if(TAppCode!=Application.AppCode) { LocErrorCode=304; break; }
							  //Check the Application version minimum allowed for this boot
								UInt16 TAppMinMinorVer;
								TAppCode = Data[TAppOffs+0x36];
								TAppCode <<= 8;
								TAppCode += Data[TAppOffs+0x37];
								TAppMinMinorVer = Data[TAppOffs+0x38];
								TAppMinMinorVer <<= 8;
								TAppMinMinorVer += Data[TAppOffs+0x39];
								if((TAppCode>Application.AppMajVersion) || ((TAppCode==Application.AppMajVersion) && (TAppMinMinorVer>Application.AppMinVersion))) { LocErrorCode=305; break; }
								Application.BootAppMinMajVersion = TAppCode;
								Application.BootAppMinMinVersion = TAppMinMinorVer;
								}
								break;
						  case 6224:
						  case 6225: //1017-CSIProbeReader w. Serial Flash
						  case 6226: //1018-QuBE Controller w. Serial Flash
						  case 6227: //1019-QuBE Interface Board
						  case 6228: //1022-DOP Board 64 KB
						  case 6229: //1023-DOP Board 512 KB
						  case 6230: //1024-BLE Data Logger
						  case 6231: //BioProbe board, 16 bit, Serial Flash
						  case 6232: //BioProbe board, 8 bit, Serial Flash
						  case 6233: //Velnoria Fish Board
						  case 6240: //E2CAN Adapter
							{
								// This group stores every field little-endian, so the byte at the
								// higher offset is shifted up; bytes 0x34,0x12 at 0x32 give sub
								// code 0x1234.
								UInt16 TAppCode = Data[TMagicBankOffs+0x33]; //Sub code specifies the hardware version
								TAppCode <<= 8;
								TAppCode += Data[TMagicBankOffs+0x32];
								Application.AppSubCode = TAppCode;
								TAppCode = Data[TMagicBankOffs+0x35];
								TAppCode <<= 8;
								TAppCode += Data[TMagicBankOffs+0x34];
								Application.AppMajVersion = TAppCode;
								TAppCode = Data[TMagicBankOffs+0x37];
								TAppCode <<= 8;
								TAppCode += Data[TMagicBankOffs+0x36];
								Application.AppMinVersion = TAppCode;
								TAppCode = Data[TMagicBankOffs+0x39];
								TAppCode <<= 8;
								TAppCode += Data[TMagicBankOffs+0x38];
								Application.AppBuildNumber = TAppCode;
								// AppCRC is filled here but is not compared with any computed
								// value in this group.
								TAppCode = Data[TMagicBankOffs+0x3B];
								TAppCode <<= 8;
								TAppCode += Data[TMagicBankOffs+0x3A];
								Application.AppCRC = TAppCode;

							  //check the application file size
								UInt32 TLocFileSize;
								// The size is read little-endian from 0x3C to 0x3F and must equal
								// the summed data bytes, or 302 is set.
								TLocFileSize=Data[TMagicBankOffs+0x3F];
								TLocFileSize <<= 8;
								TLocFileSize += Data[TMagicBankOffs+0x3E];
								TLocFileSize <<= 8;
								TLocFileSize += Data[TMagicBankOffs+0x3D];
								TLocFileSize <<= 8;
								TLocFileSize += Data[TMagicBankOffs+0x3C];
								if(Application.AppCodeSize != TLocFileSize)
								{
								  LocErrorCode=302;
								  break;
								}

							  //check Boot ROM version
								TAppCode = Data[TAppOffs+0x31];
								TAppCode <<= 8;
								TAppCode += Data[TAppOffs+0x30];
								Application.BootMajVersion = TAppCode;
								TAppCode = Data[TAppOffs+0x33];
								TAppCode <<= 8;
								TAppCode += Data[TAppOffs+0x32];
								Application.BootMinVersion = TAppCode;
							  //check the nominal match of boot version and application code
								TAppCode = Data[TAppOffs+0x35];
								TAppCode <<= 8;
								TAppCode += Data[TAppOffs+0x34];
								if(TAppCode!=Application.AppCode) { LocErrorCode=304; break; }
							  //Check the Application version minimum allowed for this boot
								UInt16 TAppMinMinorVer;
								TAppCode = Data[TAppOffs+0x37];
								TAppCode <<= 8;
								TAppCode += Data[TAppOffs+0x36];
								TAppMinMinorVer = Data[TAppOffs+0x39];
								TAppMinMinorVer <<= 8;
								TAppMinMinorVer += Data[TAppOffs+0x38];
								// The minimum-version rule is the same as in the other groups:
								// application major.minor must not be below the boot's minimum.
								if((TAppCode>Application.AppMajVersion) || ((TAppCode==Application.AppMajVersion) && (TAppMinMinorVer>Application.AppMinVersion))) { LocErrorCode=305; break; }
								Application.BootAppMinMajVersion = TAppCode;
								Application.BootAppMinMinVersion = TAppMinMinorVer;
								}
								break;
							// A code accepted by the first switch but not listed here gives 312.
							default: LocErrorCode=312; break;
						  }
						  // Every failure inside the CRC and version switch returns the
						  // "Application version is incorrect" message.
						  if(LocErrorCode!=0) 
                            return "Application version is incorrect.\r\n\r\nError code: " + LocErrorCode.ToString();
							return "";
						}
						// Reached only on a name mismatch (301).
						return "Application version is incorrect.\r\n\r\nError code: " + LocErrorCode.ToString();
					}
                }
				// Reached for parse errors, 201, a missing magic string (210) or a boot header
				// pattern mismatch (211).
				return "This file is not a supported application file.\r\n\r\nError code: " + LocErrorCode.ToString();
            }
            catch (Exception ex)
            {
                // Any other exception returns only its message, with no error code.
                return ex.Message;
            }
        }
    }
}
