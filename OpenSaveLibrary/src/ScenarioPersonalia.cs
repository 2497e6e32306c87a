using System;
using System.Data;

namespace OpenSaveLibrary
{
	/// <summary>
	/// Data set of a scenario's patient file: one table ScenarioPatient whose row holds the
	/// patient as text columns.
	/// </summary>
	[Serializable]
	public class ScenarioPersonalia : DataSet
	{
		public static readonly string[] PatientColumns =
		{
			"name", "age", "ageunit", "weight", "weightunit", "height", "heightunit", "gender",
			"picturefile", "background", "setting", "description", "showatstart", "availableatsimulation"
		};

		public ScenarioPersonalia()
		{
			DataSetName = "ScenarioPersonalia";
			DataTable patient = new DataTable("ScenarioPatient");
			foreach (string column in PatientColumns)
			{
				patient.Columns.Add(column, typeof(string));
			}
			Tables.Add(patient);
		}
	}
}
