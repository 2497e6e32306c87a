using System;
using System.IO;
using System.Security.Cryptography;

namespace Simbox
{
	/// <summary>
	/// Lannoro device.
	/// </summary>
	public class Device
	{
		/// <summary>
		/// Is encoded in the device string after base32 conversion.
		/// </summary>
		public short deviceType;
		
		/// <summary>
		/// Is encoded in the device string after base32 conversion.
		/// </summary>
		public Guid hardwareId;
		
		/// <summary>
		/// Is encoded in the device string after base32 conversion.
		/// </summary>
		public double version;
		
		/// <summary>
		/// Decode an encoded device string (case insensitive). Device
		/// will be the decoded version. Errors will be added to the
		/// Error reference.
		/// </summary>
		/// <param name="encoding">base32 encoded with nothing but device information</param>
		public Error fromString(string encoding)
		{
			Error error = null;
			
			if (string.IsNullOrEmpty(encoding)) {
				Error.append(ref error, "Missing code.");
			} else {
				// fromBase32 throws ApplicationException on an invalid char. That is outside the
				// try, so it reaches the caller.
				using (MemoryStream inputStream = new MemoryStream(Crypt.fromBase32(encoding))) {
		
					try {
						// The layout is 8-byte double, 2-byte short and 16-byte GUID: 26 bytes,
						// padded by TripleDES to 32, plus a 2-byte hash. That makes 34 bytes, or
						// 55 base32 chars.
						using (Crypt crypt = new Crypt(inputStream, Crypt.Direction.Decrypt, 2, null))
						{
							using (BinaryReader reader = new BinaryReader(crypt))
							{
								try {
									version = reader.ReadDouble();
									// -1.0 is treated as a missing version.
									if (version == -1.0) {
										Error.append(ref error, "Missing version magic number.");
									}
									deviceType = reader.ReadInt16();
									// At the end of data ReadBytes returns fewer than 16 bytes,
									// and Guid then throws ArgumentException.
									hardwareId = new Guid(reader.ReadBytes(16));
								} catch (IOException ex) {
									Error.append(ref error, ex);
								} catch (InvalidOperationException ex) {
									Error.append(ref error, ex);
								} catch (ArgumentException ex) {
									Error.append(ref error, ex);
								}
							}
							// The check comes after all fields are read, because the hash is
							// complete only once the data end was reached.
							if (crypt.FlushFinal() == false) {
								Error.append(ref error, "Checksum mismatch.");
							}
						}
					} catch (CryptographicException ex) {
						Error.append(ref error, ex);
					}
				}
			}
			
			return error;
		}
		
		/// <summary>
		/// Encodes the device into a base32 string.
		/// </summary>
		public string asString()
		{
			using (MemoryStream s = new MemoryStream()) {
				// This must match fromString: a 2-byte MD5 trailer and the same field order.
				using (Crypt crypt = new Crypt(s, Crypt.Direction.Encrypt, 2, null))
				{
					using (BinaryWriter w = new BinaryWriter(crypt))
					{
						// The writer is disposed before FlushFinal, so all 26 bytes reach crypt
						// first.
						w.Write(version);
						w.Write(deviceType);
						w.Write(hardwareId.ToByteArray());
					}
					crypt.FlushFinal();
				}
				return Crypt.toBase32(s.ToArray());
			}
		}
		
		/// <summary>
		/// Create an XML element containing the device string.
		/// </summary>
		/// <param name="w"></param>
		public void asXml(System.Xml.XmlWriter w)
		{
			w.WriteStartElement("device");
			w.WriteAttributeString("value", asString());
			w.WriteEndElement();
		}
		
		/// <summary>
		/// Convert a simcode file device type string to an integer.
		/// </summary>
        public static short deviceTypeFromString(string typeStr)
        {
            // null and unknown strings give 0.
            if (typeStr != null)
            {
                if (typeStr == Localization.Messages.e()) return 10;
                if (typeStr == "BioTutor") return 20;
                if (typeStr == Localization.Messages.g()) return 30;
                if (typeStr == Localization.Messages.H()) return 40;
                if (typeStr == "ACTiV") return 50;
                if (typeStr == Localization.Messages.F()) return 60;
                if (typeStr == "LTC Pulse") return 70;
                if (typeStr == "Smart") return 100;
                if (typeStr == Localization.Messages.f()) return 110;
                if (typeStr == Localization.Messages.J()) return 130;
            }
            return 0;
		}
	}
}
