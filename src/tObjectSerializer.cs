/*
 * Turns an object into a byte array with BinaryFormatter and back; Deserialize casts the result to
 * T, so data holding another type throws InvalidCastException.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CylaVan
{
    /// <summary>
    /// Binary serialization of [Serializable] objects to and from byte arrays.
    /// </summary>
    public static class tObjectSerializer
    {
        public static byte[] SerializeToByteArray<T>(T AObject)
        {
            using (MemoryStream AStream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(AStream, AObject);
                return AStream.ToArray();
            }
        }

        public static T Deserialize<T>(byte[] AData)
        {
            using (MemoryStream AStream = new MemoryStream(AData))
            {
                return (T)new BinaryFormatter().Deserialize(AStream);
            }
        }
    }
}
