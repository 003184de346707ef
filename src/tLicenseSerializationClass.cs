/*
 * Converts values to compressed byte arrays and back, and defines the packet exchanged during
 * registration. Serialize runs tObjectSerializer and then compresses the result; Deserialize
 * undoes these two steps in reverse order. Neither method lets an exception out: callers get an
 * empty array or default(T) instead.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Windows.Forms;





namespace CylaVan
{
    public static class tLicenseSerializationClass
    {
        public static byte[] Serialize<T>(T AStruct)
        {
            try
            {
                return tByteArrayCompressor.Compress(tObjectSerializer.SerializeToByteArray(AStruct));
            }
            catch
            {
                // Failure returns an empty array rather than null, so appending the result cannot
                // throw.
                return new byte[0];
            }
        }

        public static T Deserialize<T>(byte[] data)
        {
            try
            {
                return tObjectSerializer.Deserialize<T>(tByteArrayCompressor.Decompress(data));
            }
            catch
            {
                // For tGeneralRegistrationsPacket this gives Type 0, ProductID 0 and null strings,
                // not the -1 and empty strings that its constructors set.
                return default(T);
            }
        }

    }

    /// <summary>
    /// Marked Serializable so the binary object serializer can write it. Type selects the step of
    /// the exchange: the registration manager sends 1, 2 and 255, and treats 0 in the request as
    /// not set.
    /// </summary>
    [Serializable]
    public struct tGeneralRegistrationsPacket
    {
        public byte Type;
        public int ProductID;
        public string LicenseID;
        public string ComputerID;
        public string RegistrationID;
        public string ComputerUserName;

        public tGeneralRegistrationsPacket(byte AType)
        {
            Type = AType;
            ProductID = -1;
            LicenseID = string.Empty;
            ComputerID = string.Empty;
            RegistrationID = string.Empty;
            ComputerUserName = string.Empty;
        }
        public tGeneralRegistrationsPacket(byte AType, string ARegistrationID)
        {
            Type = AType;
            ProductID = -1;
            LicenseID = string.Empty;
            ComputerID = string.Empty;
            RegistrationID = ARegistrationID;
            ComputerUserName = string.Empty;
        }
    }
}
