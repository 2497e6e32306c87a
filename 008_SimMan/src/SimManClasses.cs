/*
 * Small value types for scenario and ECG settings. The rhythm, complex and patient types accept
 * only names that the matching Params list recognizes, and throw ScenEditException for anything
 * else. ECGOptionsLoader.Parse catches that exception and ECGParseException, which marks a
 * malformed ECG file line.
 */
using System;

namespace SimMan {

	public class BloodPressure {
		private int    systolic = -1;
		private int    diastolic = -1;

		public BloodPressure() {
			// Replaces the -1 field initializers, so a new pressure reads 0/0.
			systolic = 0;
			diastolic = 0;
		}

		public override string ToString() {
			// For example, systolic 120 and diastolic 80 give "120/80".
			return (systolic.ToString() + d + diastolic.ToString());
		}

		public void setSystolic(int s) {
			// Values outside 0 to 255 are ignored and the previous value stays.
			if (0 <= s && s < 256) {
				systolic = s;
			}
			else 0.ToString(); // to avoid warnings
		}

		public void setDiastolic(int d) {
			if (0 <= d && d < 256) {
				diastolic = d;
			}
			else 0.ToString(); // to avoid warnings
		}

		public int getSystolic() {
			return systolic;
		}

		public int getDiastolic() {
			return diastolic;
		}

		public bool Equals(BloodPressure inBP) {
			if (inBP.getDiastolic() == diastolic &&
				inBP.getSystolic() == systolic) {
				return true;
			}
			return false;
		}

		private static string d = "/"; // delimiter
	}

	public class BasicRhythmName {
		private string    type;
		private string    translatedType;
		
		public BasicRhythmName() {		
			// Starts at the first name in the Params list, so a new instance is valid before
			// setType is called.
			type = Params.Rhythm.getFirst();
			translatedType = Params.Rhythm.translate(type);
		}

		/// <summary>
		/// Compares only the untranslated names.
		/// </summary>
		public bool Equals(BasicRhythmName b) {
			if (!type.Equals(b.getName())) { return false; }
			return true;
		}

		public override string ToString() {
			return translatedType;
		}

		public string getName() {
			return type;
		}

		public void setType(string p) {
			if(Params.Rhythm.Equals(p)) {
				type = p;
				// Updated together with type so that ToString shows the translation of the current
				// name.
				translatedType = Params.Rhythm.translate(p);
			}
			else {
				throw new ScenEditException(Params.resTranslate("UnknownPrematureCmplxText") + p, "BasicRhythmName");
			}
		}
	}

	public class PrematureComplex {
		private string    type;
		private string    translatedType;

		public PrematureComplex() {
			type = Params.Complex.getFirst();
			translatedType = Params.Complex.translate(type);
		}

		public bool Equals(PrematureComplex b) {
			if (!type.Equals(b.getName())) { return false; }
			return true;
		}

		public override string ToString() {
			return translatedType;
		}

		public string getName() {
			return type;
		}

		public void setType(string p) {
			if(Params.Complex.Equals(p)) {
				type = p;
				translatedType = Params.Complex.translate(p);
			}
			else {
				throw new ScenEditException(Params.resTranslate("UnknownPrematureCmplxText") + p, "PrematureComplex");
			}
		}
	}

	public class PatientType {
		private string    patTyp;

		public PatientType() {
			patTyp = Params.PatTyp.getFirst();
		}

		public void setPatTyp(string p) {
			if (Params.PatTyp.Equals(p)) {
				patTyp = p;
			}
			else {
				throw new ScenEditException(Params.resTranslate("UnknownPatientTypeText") + p, "PatientType");
			}
		}
	}

	public class ScenEditException : Exception {
		private string source;
		public ScenEditException(string msg, string source) : base(msg) {
			this.source = source;
		}

		/// <summary>
		/// Returns the class name passed to the two-argument constructor; the one-argument
		/// constructor leaves it null.
		/// </summary>
		public string Source { // no setter
			get {
				return source;
			}
		}
		public ScenEditException(string msg) : base(msg) {}
	}

	public class ECGParseException : Exception {
		public ECGParseException(string msg) : base(msg) {}
	}
}
