namespace OpenSaveLibrary
{
	/// <summary>
	/// The patient of a scenario as the patient description dialog edits it: the text fields as
	/// typed, the units as flags (none set means years, kilograms and centimetres; isWoman false
	/// means male).
	/// </summary>
	public class PatientDescriptionStruct
	{
		public string name = "";
		public string age = "";
		public bool ageInMonths;
		public bool ageInWeeks;
		public bool ageInDays;
		public bool ageInHours;
		public bool ageInMinutes;
		public string weight = "";
		public bool weightInPounds;
		public bool weightInGrams;
		public string height = "";
		public bool heightInInches;
		public bool isWoman;
		public bool showAtStart;
		public bool availableDuringSimulation;
		public string background = "";
		public string setting = "";
		public string patientInformation = "";
		public string imageName = "";
		public string imageFullPath = "";
	}
}
