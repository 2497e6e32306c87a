/*
 * Converts sound-preset data to and from XML strings with XmlSerializer. ToXml serializes the data
 * and then strips the listed volume elements whose text is exactly -1, so those fields are left
 * out of the output; FromXml reads XML straight back with no extra step.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Legacy
{
    internal static class SoundPresetsLegacy
    {
        public static soundPresets FromXml(string xml)
        {
            var serializer = new XmlSerializer(typeof (soundPresets));

            soundPresets result;
            using (TextReader reader = new StringReader(xml))
            {
                // XmlSerializer throws InvalidOperationException when the XML is malformed or does
                // not match soundPresets.
                result = (soundPresets) serializer.Deserialize(reader);
            }

            return result;
        }

        public static string ToXml(soundPresets soundPresets)
        {
            var serializer = new XmlSerializer(typeof (soundPresets));

            string xml = null;
            using (TextWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, soundPresets);
                xml = writer.ToString();
            }

            // Only exact text matches are removed. For example, "<AorticVolume>-1</AorticVolume>"
            // is dropped, but "-1.0" or "0" stay. The line breaks around a removed element remain,
            // and on reading back a missing element gets whatever default soundPresets gives it.
            xml = xml.Replace("<HeartWholeVolume>-1</HeartWholeVolume>", "");
            xml = xml.Replace("<AorticVolume>-1</AorticVolume>", "");
            xml = xml.Replace("<PulmonaryVolume>-1</PulmonaryVolume>", "");
            xml = xml.Replace("<TricuspidVolume>-1</TricuspidVolume>", "");
            xml = xml.Replace("<MitralVolume>-1</MitralVolume>", "");
            xml = xml.Replace("<BowelVolume>-1</BowelVolume>", "");
            xml = xml.Replace("<BowelUpperLeftVolume>-1</BowelUpperLeftVolume>", "");
            xml = xml.Replace("<BowelLowerLeftVolume>-1</BowelLowerLeftVolume>", "");
            xml = xml.Replace("<BowelUpperRightVolume>-1</BowelUpperRightVolume>", "");
            xml = xml.Replace("<BowelLowerRightVolume>-1</BowelLowerRightVolume>", "");

            return xml;
        }
    }
}
