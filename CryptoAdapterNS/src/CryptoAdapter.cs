using System;
using System.IO;
using System.Xml;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using Simbox;
using Simbox.Scenario;

namespace CryptoAdapterNS
{
	/// <summary>
	/// Opens encrypted scenario packages: the password-protected archives that
	/// Simbox.Scenario.Scenario.encryptScenario writes. "encoding.info" holds the encrypted
	/// package header (its guid names the package); "*.encrypted" entries hold encrypted files
	/// (scenario files start with the header guid); "*.seax" entries are nested encrypted
	/// archives; other entries are stored plain. A package may only be opened when the licence
	/// string lists its guid.
	/// </summary>
	public class CryptoAdapter
	{
		private const string HeaderEntry = "encoding.info";
		private const string EncryptedSuffix = ".encrypted";

		/// <summary>
		/// True when the licences ("product:version:package;..." as NetLicenses formats them)
		/// include the package of the file. A file whose header cannot be read is not allowed.
		/// </summary>
		public bool IsAllowedToExecute(string file, string licenses)
		{
			ScenarioHeader header = readHeader(file);
			if (header == null || string.IsNullOrEmpty(licenses))
			{
				return false;
			}
			foreach (string license in licenses.Split(';'))
			{
				string[] parts = license.Split(':');
				Guid package;
				if (parts.Length == 3 && Guid.TryParse(parts[2], out package) && package == header.guid)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The package name of the file (its header guid); null when it cannot be read.
		/// </summary>
		public string ReadHeaderString(string file)
		{
			ScenarioHeader header = readHeader(file);
			return header == null ? null : header.guid.ToString();
		}

		/// <summary>
		/// Writes the plain scenario archive of an encrypted package to outputFile; false when
		/// the package cannot be read.
		/// </summary>
		public bool decrypt(string inputFile, string outputFile)
		{
			try
			{
				ScenarioHeader header = readHeader(inputFile);
				if (header == null)
				{
					return false;
				}
				using (FileStream input = File.OpenRead(inputFile))
				using (FileStream output = File.Create(outputFile))
				{
					decryptArchive(input, output, header);
				}
				return true;
			}
			catch (Exception e)
			{
				if (e is ZipException || e is IOException || e is InvalidOperationException || e is System.Security.Cryptography.CryptographicException || e is UnauthorizedAccessException)
				{
					return false;
				}
				throw;
			}
		}

		private static ScenarioHeader readHeader(string file)
		{
			try
			{
				using (FileStream input = File.OpenRead(file))
				using (ZipFile zip = new ZipFile(input))
				{
					zip.Password = Util.GetZipPassword();
					ZipEntry entry = zip.GetEntry(HeaderEntry);
					if (entry == null)
					{
						return null;
					}
					using (MemoryStream plain = new MemoryStream())
					{
						using (Crypt crypt = new Crypt(zip.GetInputStream(entry), Crypt.Direction.Decrypt))
						{
							StreamUtils.Copy(crypt, plain, new byte[4096]);
						}
						plain.Position = 0;
						ScenarioHeader header = new ScenarioHeader();
						using (XmlTextReader reader = new XmlTextReader(plain))
						{
							reader.DtdProcessing = DtdProcessing.Prohibit;
							return header.fromXml(reader) ? header : null;
						}
					}
				}
			}
			catch (Exception e)
			{
				if (e is ZipException || e is IOException || e is XmlException || e is System.Security.Cryptography.CryptographicException || e is UnauthorizedAccessException)
				{
					return null;
				}
				throw;
			}
		}

		private static void decryptArchive(Stream input, Stream output, ScenarioHeader header)
		{
			byte[] buffer = new byte[4096];
			using (ZipFile zip = new ZipFile(input))
			using (ZipOutputStream zOut = new ZipOutputStream(output))
			{
				zip.IsStreamOwner = false;
				zip.Password = Util.GetZipPassword();
				zOut.IsStreamOwner = false;
				foreach (ZipEntry entry in zip)
				{
					if (!entry.IsFile || entry.Name == HeaderEntry)
					{
						continue;
					}
					string name = entry.Name;
					using (MemoryStream plain = new MemoryStream())
					{
						if (name.EndsWith(".seax", StringComparison.OrdinalIgnoreCase))
						{
							using (MemoryStream nested = new MemoryStream())
							{
								StreamUtils.Copy(zip.GetInputStream(entry), nested, buffer);
								nested.Position = 0;
								decryptArchive(nested, plain, header);
							}
						}
						else if (name.EndsWith(EncryptedSuffix, StringComparison.Ordinal))
						{
							name = name.Substring(0, name.Length - EncryptedSuffix.Length);
							using (Crypt crypt = new Crypt(zip.GetInputStream(entry), Crypt.Direction.Decrypt))
							{
								StreamUtils.Copy(crypt, plain, buffer);
							}
							stripGuid(plain, header.guid);
						}
						else
						{
							StreamUtils.Copy(zip.GetInputStream(entry), plain, buffer);
						}
						ZipEntry outEntry = new ZipEntry(name);
						outEntry.DateTime = entry.DateTime;
						outEntry.Size = plain.Length;
						zOut.PutNextEntry(outEntry);
						plain.Position = 0;
						StreamUtils.Copy(plain, zOut, buffer);
						zOut.CloseEntry();
					}
				}
				zOut.Finish();
			}
		}

		/// <summary>
		/// Scenario files are encrypted with the package guid in front; it is taken off again.
		/// </summary>
		private static void stripGuid(MemoryStream plain, Guid guid)
		{
			byte[] data = plain.ToArray();
			byte[] g = guid.ToByteArray();
			if (data.Length < g.Length)
			{
				return;
			}
			for (int i = 0; i < g.Length; i++)
			{
				if (data[i] != g[i])
				{
					return;
				}
			}
			plain.SetLength(0);
			plain.Write(data, g.Length, data.Length - g.Length);
		}
	}
}
