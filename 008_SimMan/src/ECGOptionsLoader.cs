using System;
using System.Collections;
using System.IO;
using System.Text;

namespace SimMan {
	/// <summary>
	/// Loads rhythm options from a settings file into the lookup table. LINE tracks a line count
	/// for parse error messages.
	/// </summary>
	public class ECGOptionsLoader {
		private int LINE;
		private ECGWaveformLookupTable lookupTable;
		private bool ECGOptionsLoaded;

		public ECGOptionsLoader(ECGWaveformLookupTable _table) {
			lookupTable = _table;
		}

		/// <summary>
		/// Reads the string located at _path.
		/// _path specifies a location within Params.CodeBase
		/// </summary>
		/// <param name="_path"></param>
		/// <returns></returns>
		public bool loadECGFromFile(string _path) {
			String path = Params.CodeBase + _path;
			StreamReader streamR = null; 
			StringBuilder sBuilder = new StringBuilder();
			string line;
			string outcome;

			try {
				Params.dbPriOut("looking for file " + path, 2);
				streamR = new StreamReader(File.OpenRead(path));
				Params.dbPriOut("   File found.", 2);
								
				// LINE starts as the number of skipped comment lines. Parse then adds each line it
				// reads, so reported numbers are offset by all the comments.
				LINE = 0; // skip comments
				while ((line = streamR.ReadLine()) != null) {
					if (!line.TrimStart(' ').StartsWith("#")) {
						sBuilder.Append(line);
						// ReadLine strips the line break, and re-adding it keeps each file line
						// separate for the StringReader in Parse.
						sBuilder.Append("\n"); // this is important because the String Reader parsing depends on . .. 
					}
					else
						LINE++;
				}
			}
				
			catch (DirectoryNotFoundException dnfe) {
				dnfe.ToString(); // to avoid warnings
				Params.dbPriOut("   Path invalid. Directory does not exist", 1);

				Params.log(System.DateTime.Now.ToString() + "(ECGOptionsLoader.cs) LoadECGFromFile(): Path invalid. Directory does not exist");
			
			
				return false;
			}
			catch (FileNotFoundException fnfe) {
				fnfe.ToString(); // to avoid warnings
				Params.dbPriOut("   Path invalid. File " + path + " does not exist", 1);

				Params.log(System.DateTime.Now.ToString() + "(ECGOptionsLoader.cs) LoadECGFromFile(): Path invalid. File " + path + " does not exist");
			
				return false;
			}
			catch (IOException ioe) {
				ioe.ToString(); // to avoid warnings
				Params.dbPriOut("Unable to find ECG initialization file: " + _path, 1);
			
				Params.log(System.DateTime.Now.ToString() + "(ECGOptionsLoader.cs) LoadECGFromFile(): Unable to find ECG initialization file: " + _path);

				return false;
			}
			catch (Exception e) {
				e.ToString(); // to avoid warnings
				Params.dbPriOut("Unable to gain access to file: " + _path, 1);

				Params.log(System.DateTime.Now.ToString() + "(ECGOptionsLoader.cs) LoadECGFromFile(): Exception. Message is:");
				Params.log("    " + e.Message);
				return false;
			}
			finally { 
				// If opening failed, streamR is null and Close throws; that exception is caught
				// and logged here.
				try {
					streamR.Close();
				}
				catch (Exception e) {
					Params.log(System.DateTime.Now.ToString() + " (ECGOptionsLoader.cs) loadECGFromFile() " + e.ToString());
				}
			}
			// Reached only after a successful read; every read failure has already returned false.
			outcome = sBuilder.ToString();

			if (!Parse(ref outcome)) {
				return false;
			}

			ECGOptionsLoaded = true;
			return true;		
		}

		private bool Parse(ref string _parseString) {
			try {
				StringReader reader = new StringReader(_parseString);
				string line;
				PatientType pat;
				BasicRhythmName brn;
				string rName;
				int hr;
				ArrayList premComp;
				ArrayList heartRates;
				
				// File layout: the first quoted line is the patient type. Each later block is a
				// quoted rhythm name line, a line of quoted premature complexes, a line of integer
				// heart rates, then a default heart rate line.
				line = ReadUntil("\"", ref reader); // find the patient type. This is the first and only occurence of a "
				line = line.TrimStart(' ', '\t');
				line = line.TrimEnd(' ', '\t');
				line = line.TrimStart('\"');
				line = line.TrimEnd('\"');
				pat = new PatientType();
				pat.setPatTyp(line);
				lookupTable.setPatientType(pat);				
					
				while (true) {
					line = ReadUntil("\"", ref reader); // add new rhythms until there're no more quotation marks!		
					if (line == null)
						break;
					
					brn = new BasicRhythmName();
					rName = ParseRhythmName(ref line);

					line = reader.ReadLine(); // get next line
					LINE++;
					premComp = new ArrayList();
					ReadPremComp(ref premComp, ref line);
					line = reader.ReadLine();
					LINE++;

					heartRates = new ArrayList();
					ReadHeartRates(ref heartRates, ref line);
				
					// A non-integer or missing line is reported as an ECGParseException.
					try {
						hr = int.Parse(reader.ReadLine());
					}
					catch (FormatException) {
						throw new ECGParseException(Params.resTranslate("NonIntHeartRateText"));
					}
					catch (ArgumentNullException) {
						throw new ECGParseException(Params.resTranslate("NonIntHeartRateText"));
					}
					LINE++;

					// The first inconsistent block returns false. Rhythms set by earlier blocks
					// stay in the table.
					try {
						brn.setType(rName);
						lookupTable.setBasicRhythm(brn);
						lookupTable.setPrematureComplex(premComp);
						lookupTable.setHeartRates(heartRates);
						lookupTable.setDefaultHR(hr);
					}
					catch (ScenEditException see) {
						Params.dbPriOut("Data inconsistent with file inits\\params.ini found: " + 
							see.Message, 1);	
						return false;
					}
				}
			}
			catch (ECGParseException epe) {
				Params.dbPriOut("Error on line " + (LINE).ToString() + ": " + epe.Message, 1);
				return false;
			}
			return true;
		}

		// Remove the leading and trailing whitespace and apostrophies.		
		private string ParseRhythmName(ref string _line) {
			_line = _line.TrimStart(' ', '\t');
			_line = _line.TrimStart('\"');
			_line = _line.TrimEnd(' ', '\t');
			_line = _line.TrimEnd('\"');
			return string.Copy(_line);
		}

		/// <summary>
		/// Two-state scanner over quoted items separated by spaces or tabs. Any other character
		/// outside quotes throws, and an unclosed quote throws. "" adds an empty item; a blank line
		/// adds none.
		/// </summary>
		private void ReadPremComp(ref ArrayList _al, ref string _line) {
			int NORMAL = 0;
			int READ = 1;
			int state = NORMAL;
			StringBuilder item = new StringBuilder();
			
			for (int i = 0; i < _line.Length; i++) {
				if (state == NORMAL) {
					if (_line[i] == '"') {
						state = READ;
						item.Remove(0, item.Length);
					}
					else if (_line[i] != ' ' && _line[i] != '\t') {
						throw new ECGParseException(Params.resTranslate("MismatchedApostropheText"));
					}
				}
				else if (state == READ) {
					if (_line[i] == '"') {
						_al.Add(item.ToString());
						state = NORMAL;
					}
					else {
						item.Append(_line[i]);
					}
				}
			}
			if (state == READ) {
				throw new ECGParseException(Params.resTranslate("NoTrailApostropheText"));
			}
		}

		/// <summary>
		/// A non-integer token throws ECGParseException; an empty line gives an empty list.
		/// </summary>
		private void ReadHeartRates(ref ArrayList _al, ref string _line) {
			SupportClass.Tokenizer st = new SupportClass.Tokenizer(_line);
			int temp;

			while (st.HasMoreTokens()) { // and add all integers to the list. . .
				try {
					temp = int.Parse(st.NextToken());
					_al.Add(temp);
				}
				catch (FormatException fe) {
					fe.ToString(); // to avoid warnings
					throw new ECGParseException(Params.resTranslate("NonIntHeartRateText"));
				}
			}
		}

		/// <summary>
		/// Read lines from the string reader until a line starting with the tokenToStop token is found, and return that line
		/// </summary>
		/// <param name="tokenToStop">Token to stop reading</param>
		/// <param name="_reader">string to read from</param>
		/// <returns>The found line, or null when the end is reached</returns>
		private string ReadUntil(string tokenToStop, ref StringReader _reader) {
			// LINE is incremented for every read, including the final null at end of input.
			string line;
			
			do {
				line = _reader.ReadLine();
				LINE++;
				if (line == null) {
					return null;
				}
			} while (!line.TrimStart(' ', '\t').StartsWith(tokenToStop));
			return line;
		}

		public ECGWaveformLookupTable getECGWaveLookupTable() {
			return lookupTable;
		}

		public bool IsECGOptionsLoaded() {
			return ECGOptionsLoaded;
		}
	}
}
