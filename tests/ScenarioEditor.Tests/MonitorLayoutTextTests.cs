using SimMan;
using Xunit;

/// <summary>The layout text that the dialog reads from its file and writes back (MonitorSelection.Load and Store).</summary>
public class MonitorLayoutTextTests
{
    private static string LoadAndStore(string layout)
    {
        using (var dialog = new MonitorSelection())
        {
            dialog.Load(layout);
            return dialog.Store();
        }
    }

    [Fact]
    public void FieldsStatesAndUnavailableItemsComeBackInStoredForm()
    {
        // A line with four columns is On, Manual, interval 0; a field the layout lacks is dropped; an unavailable
        // NUMERIC that is no numeric item is found among the numeric waveforms and stored as NUMERICWAVE.
        Assert.Equal("Waveform3Layout\n" +
            "numeric2\tTblood\tTblood\tNUMERIC\tOn\tMEASURE:Manual\tINTERVAL:0\n" +
            "nbp\tNBP\tNBP\tWAVE_NUMERIC\tOff\tMEASURE:Automatic\tINTERVAL:300\n" +
            "LAYOUT_NAME\tWard\nUNAVAILABLE\nTperi\tNUMERIC\nNBP\tNUMERICWAVE\n",
            LoadAndStore("Waveform3Layout\n" +
                "nbp\tx\tNBP\tWAVE_NUMERIC\tOff\tMEASURE:Automatic\tINTERVAL:300\n" +
                "numeric2\tx\tTblood\tNUMERIC\n" +
                "waveForm9\tx\tCO2\tWAVE\tOn\n" +
                "LAYOUT_NAME\tWard\nUNAVAILABLE\nTperi\tNUMERIC\nNBP\tNUMERIC\n"));
        // The AED layout keeps its defibrillator out of the field lines and stores power and mode after them.
        Assert.Equal("WaveformAEDLayout\n" +
            "waveForm1\tPads ECG Lead\tPads ECG Lead\tWAVE\tOff\tMEASURE:Manual\tINTERVAL:0\n" +
            "LAYOUT_NAME\tCart\nPOWER_AT_START\tON\nDEFIB_MODE\tECG",
            LoadAndStore("WaveformAEDLayout\nwaveForm1\tx\tPads ECG Lead\tWAVE\tOff\n" +
                "LAYOUT_NAME\tCart\nPOWER_AT_START\tON\nDEFIB_MODE\tECG\n"));
    }

    [Fact]
    public void StoredLayoutTextLoadsBackUnchanged()
    {
        // The text Store writes reads back as it was: an unavailable NUMERICWAVE item stays unavailable, and the
        // power and mode lines that follow the UNAVAILABLE block are still read.
        string stored = "WaveformAEDLayout\n" +
            "waveForm1\tPads ECG Lead\tPads ECG Lead\tWAVE\tOff\tMEASURE:Manual\tINTERVAL:0\n" +
            "LAYOUT_NAME\tCart\nUNAVAILABLE\nCO2\tWAVE\nNBP\tNUMERICWAVE\nPOWER_AT_START\tON\nDEFIB_MODE\tADVANCED";
        Assert.Equal(stored, LoadAndStore(stored));
    }

    [Fact]
    public void UserDefinedNumericsTakeTheNamesGivenByUdvs()
    {
        // Empty entries are skipped: Lactate is USERDEF1_NUM, Glucose USERDEF2_NUM; an index past them keeps its line's text.
        MonitorLayoutPanel.InitUserDefinedVariables("Lactate¤¤Glucose");
        try
        {
            Assert.Equal("Waveform3Layout\n" +
                "numeric1\tGlucose\tUSERDEF2_NUM\tNUMERIC\tOn\tMEASURE:Manual\tINTERVAL:0\n" +
                "numeric2\tOsmolality\tUSERDEF3_NUM\tNUMERIC\tOn\tMEASURE:Manual\tINTERVAL:0\nLAYOUT_NAME\tLab\n",
                LoadAndStore("Waveform3Layout\nnumeric1\tx\tUSERDEF2_NUM\tNUMERIC\n" +
                    "numeric2\tOsmolality\tUSERDEF3_NUM\tNUMERIC\nLAYOUT_NAME\tLab\n"));
        }
        finally
        {
            MonitorLayoutPanel.InitUserDefinedVariables("");
        }
    }
}
