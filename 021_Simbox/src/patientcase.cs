/*
 * Writes a zip archive to outFile holding one entry, patientcase.xml, whose root element carries
 * the id, type and version attributes and a filename child. The XML is built in a memory stream
 * first, then copied into the zip entry. Success or the exception's type and message go to the
 * writer, and the method returns 0 or 1 as an exit code.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace Simbox
{
    public class PatientCase
    {
        public static Int32 executePatientCase(TextWriter w, string id, string orgFilename, string type, string version, string outFile)
        {
            try
            {
                // fs is disposed by its own using block after the zip stream has finished writing
                // its central directory.
                using (FileStream fs = File.Create(outFile))
                {
                    using (ZipOutputStream outStream = new ZipOutputStream(fs))
                    {
                        outStream.IsStreamOwner = false; // Do not close fs when outStream is closed

                        // The level runs from 0 to 9, so 3 favours speed over size.
                        outStream.SetLevel(3);

                        // Buffering the XML in memory means its length is known before the entry
                        // header is written.
                        using (MemoryStream strippedXml = new MemoryStream())
                        {
                            using (var xmlWriter = System.Xml.XmlWriter.Create(strippedXml, Util.DefaultXmlWriterSettings))
                            {
                                xmlWriter.WriteStartElement("patientcase");
                                xmlWriter.WriteAttributeString("id", id);
                                xmlWriter.WriteAttributeString("type", type);
                                xmlWriter.WriteAttributeString("version", version);
                                xmlWriter.WriteElementString("filename", orgFilename);
                                xmlWriter.WriteEndElement();
                            }

                            ZipEntry entry = new ZipEntry("patientcase.xml");
                            entry.DateTime = DateTime.Now;
                            entry.Size = strippedXml.Length;
                            outStream.PutNextEntry(entry);
                            // The XML writer leaves the position at the end, so without this
                            // rewind the copy would write zero bytes.
                            strippedXml.Seek(0, SeekOrigin.Begin);
                            byte[] buffer = new byte[1024];
                            StreamUtils.Copy(strippedXml, outStream, buffer);
                        }
                        outStream.CloseEntry();
                    }
                }
                w.WriteLine("Unencrypted patient case file written to: " + outFile);

                return 0;
            }
            catch (Exception e)
            {
                w.WriteLine(e.GetType().Name + ": " + e.Message);
                // Any failure, including File.Create failing on a bad path, becomes exit code 1.
                return 1;
            }
        }
    }
}
