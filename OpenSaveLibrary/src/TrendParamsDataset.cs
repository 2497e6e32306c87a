using System;
using System.Data;

namespace OpenSaveLibrary
{
	/// <summary>
	/// Data set of the trend parameter file: the trends (Trend) and their curves (Curve), joined
	/// on TrendId by the first relation. Each curve has a unique number across all trends
	/// (absmaxminstringsequence) and its limits; each trend its unit label and step.
	/// </summary>
	[Serializable]
	public class TrendParamsDataset : DataSet
	{
		public TrendParamsDataset()
		{
			DataSetName = "TrendParamsDataset";
			TrendParamsTable trend = new TrendParamsTable("Trend");
			foreach (string column in new string[] { "TrendId", "name", "savename", "ylabel", "increment" })
			{
				trend.Columns.Add(column, typeof(string));
			}
			TrendParamsTable curve = new TrendParamsTable("Curve");
			foreach (string column in new string[] { "TrendId", "CurveId", "name", "savename", "absmaxminstringsequence", "absmax", "absmin" })
			{
				curve.Columns.Add(column, typeof(string));
			}
			Tables.Add(trend);
			Tables.Add(curve);
			DataRelation relation = new DataRelation("Trend_Curve", trend.Columns["TrendId"], curve.Columns["TrendId"], false);
			relation.Nested = true;
			Relations.Add(relation);
		}

		public TrendParamsTable Trend
		{
			get { return (TrendParamsTable)Tables["Trend"]; }
		}

		public TrendParamsTable Curve
		{
			get { return (TrendParamsTable)Tables["Curve"]; }
		}
	}

	/// <summary>
	/// A table of TrendParamsDataset; Count is its number of rows.
	/// </summary>
	[Serializable]
	public class TrendParamsTable : DataTable
	{
		public TrendParamsTable()
		{
		}

		public TrendParamsTable(string name) : base(name)
		{
		}

		public int Count
		{
			get { return Rows.Count; }
		}

		protected override DataTable CreateInstance()
		{
			return new TrendParamsTable();
		}
	}
}
