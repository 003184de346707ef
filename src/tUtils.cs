/*
 * Stateless helpers: copying part of an array, testing for an ASCII digit, finding a byte sequence
 * in a byte list, writing lines to a text file and saving one setting into the program's .config
 * file, which is loaded, edited and saved again on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CylaVan
{
    public static class tUtils
    {
        public static T[] SubArray<T>(this T[] AData, int AIndex, int ALength)
        {
            T[] AResult = new T[ALength];
            Array.Copy(AData, AIndex, AResult, 0, ALength);
            return AResult;
        }

        /// <summary>
        /// Only ASCII '0' to '9' count here, unlike char.IsDigit, which also accepts other Unicode
        /// digits. tTagClass.DoMatch uses this test for its 'd' pattern positions.
        /// </summary>
        public static bool IsDecChar(char AChar)
        {
            return (AChar >= '0') && (AChar <= '9');
        }

        /// <summary>
        /// Index of the first occurrence of APattern in AData, or -1.
        /// </summary>
        public static int FindArrayInByteArray(List<byte> AData, byte[] APattern)
        {
            // The bound is the last start index at which the whole pattern still fits. If AData is
            // shorter than APattern, the loop never runs and the result is -1. An empty pattern
            // matches at index 0.
            for (int i = 0; i <= AData.Count - APattern.Length; i++)
            {
                int j = 0;
                while ((j < APattern.Length) && (AData[i + j] == APattern[j]))
                {
                    j++;
                }
                if (j == APattern.Length)
                {
                    return i;
                }
            }
            return -1;
        }

        public static void FileWriter(List<string> ALines, string APath, string AFileName, bool F_Append)
        {
            // CreateDirectory does nothing when the folder already exists, so the file can be
            // opened even when APath does not exist yet.
            Directory.CreateDirectory(APath);
            using (StreamWriter AWriter = new StreamWriter(Path.Combine(APath, AFileName), F_Append))
            {
                foreach (string ALine in ALines)
                {
                    AWriter.WriteLine(ALine);
                }
            }
        }

        /// <summary>
        /// Writes AValue under AKey in the appSettings section of the program's .config file.
        /// </summary>
        public static void AppSettings_SectionWrite<T>(string AKey, T AValue)
        {
            string AConfigFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            XDocument ADoc = File.Exists(AConfigFile) ? XDocument.Load(AConfigFile) : new XDocument(new XElement("configuration"));
            XElement ASection = ADoc.Root.Element("appSettings");
            if (ASection == null)
            {
                ASection = new XElement("appSettings");
                ADoc.Root.Add(ASection);
            }
            XElement AEntry = ASection.Elements("add").FirstOrDefault(x => (string)x.Attribute("key") == AKey);
            if (AEntry == null)
            {
                AEntry = new XElement("add", new XAttribute("key", AKey));
                ASection.Add(AEntry);
            }
            // The invariant culture writes a value such as 1.5 with a dot whatever the user's
            // locale.
            AEntry.SetAttributeValue("value", Convert.ToString(AValue, System.Globalization.CultureInfo.InvariantCulture));
            ADoc.Save(AConfigFile);
        }
    }
}
