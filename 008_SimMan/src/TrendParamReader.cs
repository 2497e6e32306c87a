/*
 * Loads trend and curve parameters into a typed DataSet and answers lookups against its Trend and
 * Curve tables. The data comes from an XML file on disk or, in unified-format conversion mode,
 * from an embedded resource with the same file name. Lookups filter rows with DataTable.Select on
 * TrendId, CurveId or absmaxminstringsequence and use the first match. Each lookup falls back to
 * the caller's default, or to null for row lookups, when the file was missing, no row matches, or
 * reading the column fails.
 */
using System;
using System.IO;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

using OpenSaveLibrary;


namespace SimMan
{
    /// <summary>
    /// The TrendParamReader class reads the trend and curve parameters stored in an XML parameter file.
    /// The number of trends and curves read is available through NumOfTrends and NumOfCurves.
    /// </summary>
    public class TrendParamReader
    {
        /// <summary>
        /// Stays null when the file is missing; every lookup checks it first.
        /// </summary>
        private TrendParamsDataset	myDataSet;
        /// <summary>
        /// Row counts of the Trend and Curve tables, left at 0 unless the XML loads.
        /// </summary>
        private int intTrends, intCurves;

        public TrendParamReader(string xmlParamFile)
        {
            // Relative file names are resolved against Params.CodeBase, both for File.Exists and
            // Path.GetFullPath.
            Directory.SetCurrentDirectory(Params.CodeBase);

            string subTrendFileName = Path.GetFullPath(xmlParamFile);
            // The disk check is skipped in unified-format mode because that mode reads the
            // embedded resource instead of the file.
            if (!File.Exists(xmlParamFile) && (!ScenEdit.Get().ConvertToUnifiedFormat))
            {
                DialogResult result = MessageBox.Show(string.Format(Params.resTranslate("TryingLookFileNoFoundText"), Path.GetFileName(subTrendFileName),
                                                                        Path.GetDirectoryName(subTrendFileName)));
                // The dataset is never created on this path; the Read* calls check for it and
                // return their default.
                intTrends = 0;
                return;
            }


            myDataSet = new TrendParamsDataset();
            try
            {
				if (ScenEdit.Get().ConvertToUnifiedFormat)
				{
                    // The resource name is "SimMan.Resources." plus the bare file name, so any
                    // directory part of xmlParamFile is ignored here.
                    myDataSet.ReadXml(Assembly.GetExecutingAssembly().GetManifestResourceStream("SimMan.Resources." + Path.GetFileName(xmlParamFile)), XmlReadMode.Auto);
				}    
				else
				{			
                    myDataSet.ReadXml(xmlParamFile, XmlReadMode.Auto);
				}

                intTrends = myDataSet.Trend.Count;
                intCurves = myDataSet.Curve.Count;
            }
            catch (Exception e)
            { 
                // A read failure shows a message and leaves the counts at 0, but the dataset
                // object is kept, so later lookups still query it.
                MessageBox.Show(Params.resTranslate("ErrReadFoundXmlText"));
                System.Console.WriteLine ("ParameterINI.ParameterINI() Stacktrace:");
                System.Console.WriteLine (e.StackTrace);
            }
        }

        public int NumOfTrends
        {
            get
            {
                return intTrends;
            }
        }

        public int NumOfCurves
        {
            get
            {
                return intCurves;
            }
        }

        private static string EscapeFilterValue(string value)
        {
            // Doubles single quotes so the value stays inside the quoted literal of a Select
            // filter, e.g. a'b becomes a''b; null passes through.
            return value == null ? value : value.Replace("'", "''");
        }

        public string ReadTrendValue(string id, string parameter, string defaultVal)
        {
            if (myDataSet == null)
                return defaultVal;
            DataTable table = myDataSet.Tables["Trend"];
            string strExp = "TrendId = '" + EscapeFilterValue(id) + "'";
            // Only the first matching row is used; with no match rows[0] throws and the catch
            // returns defaultVal, as it does for an unknown column or a value that cannot be cast
            // to string, such as DBNull.
            DataRow[] rows = table.Select(strExp);
            try 
            {
                return (string) rows[0][parameter];
            }
            catch (Exception e)
            {
                System.Console.Write("returning default: '{0}' \n", defaultVal);
                System.Console.WriteLine(e.StackTrace);
                return defaultVal;
            }
        }

        public string ReadCurveValue(string trendId, string id, string parameter, string defaultVal)
        {
            if (myDataSet == null)
                return defaultVal;
            DataTable table = myDataSet.Tables["Curve"];
            // Both ids must match for a row to be selected.
            string strExp = "TrendId = '" + EscapeFilterValue(trendId) + "' AND CurveId = '" + EscapeFilterValue(id) + "'";
            DataRow[] rows = table.Select(strExp);
            try 
            {
                return (string) rows[0][parameter];
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.StackTrace);
                return defaultVal;
            }
        }

        //get a single curve where absmaxminstringsequence is unique(unlike the regular curveid which is not unique)
        public string ReadUniqueCurve(string absmaxminstrseq, string parameter, string defaultVal)
        {
            if (myDataSet == null)
                return defaultVal;
            DataTable table = myDataSet.Tables["Curve"];
            // absmaxminstringsequence is matched alone, so the first curve with that sequence is
            // returned.
            string strExp = "absmaxminstringsequence = '" + EscapeFilterValue(absmaxminstrseq) + "'";
            DataRow[] rows = table.Select(strExp);
            try
            {
                return (string)rows[0][parameter];
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.StackTrace);
                return defaultVal;
            }
        }

        public DataRow ReadUniqueCurveDataRow(string absmaxminstrseq)
        {
            if (myDataSet == null)
                return null;
            DataTable table = myDataSet.Tables["Curve"];
            string strExp = "absmaxminstringsequence = '" + EscapeFilterValue(absmaxminstrseq) + "'";
            DataRow[] rows = table.Select(strExp);
            try
            {
                // Returns the whole row so the caller can read several columns from one lookup;
                // null when nothing matches.
                return rows[0];
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.StackTrace);
                return null;
            }
        }

        //find the trend to which this unique curve is referring to
        public DataRow ReadTrendRowFromUniqueCurveId(string absmaxminstrseq)
        {
            DataTable table;
            DataRelation relation;
            if (myDataSet != null)
            {
                table = myDataSet.Tables["Curve"];
                // Relations[0] is used as the link from a Curve row to its Trend row; GetParentRow
                // returns that Trend row, or null when the curve has no parent.
                relation = myDataSet.Relations[0];
            }
            else
            { 
                return null; 
            }
            string strExp = "absmaxminstringsequence = '" + EscapeFilterValue(absmaxminstrseq) + "'";
            DataRow[] rows = table.Select(strExp);
            try 
            {
                return rows[0].GetParentRow(relation);
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.StackTrace);
                return null;
            }
        }
    }
}
