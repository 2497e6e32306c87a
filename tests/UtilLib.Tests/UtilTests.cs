/*
 * Checks the number-formatting helpers of Util and an XML round trip of soundPresets through
 * XmlSerializer.
 */
using System.IO;
using System.Xml.Serialization;
using Legacy;
using UtilLib;
using Xunit;

public class UtilTests
{
    [Theory]
    [InlineData(123.444, 6, "123.444")]
    [InlineData(123.444, 4, "123.4")]
    [InlineData(0.00125444, 4, "0.001254")]
    [InlineData(12.0, 4, "12.00")]
    [InlineData(-1.5, 4, "-1.500")]
    [InlineData(0.0125, 3, "0.0125")]
    [InlineData(12345.6, 3, "12346")]
    [InlineData(12345.0, 3, "12345")]
    public void NormalizedString(double value, int digits, string expected)
    {
        // The digit count is significant digits, padded with zeros where needed: 12.0 with 4 gives
        // "12.00", while 12345.6 with 3 keeps every integer digit and rounds to "12346".
        Assert.Equal(expected, Util.normalizedString(value, digits));
    }

    [Theory]
    [InlineData("0.0012", 2, true)]
    [InlineData("120", 3, false)]
    public void CountSignificantDigits(string s, int expected, bool point)
    {
        // found starts opposite to the expected value, so the assertion below shows the call set
        // it; "0.0012" counts 2 digits without its leading zeros, "120" counts 3 with its trailing
        // zero.
        bool found = !point;
        Assert.Equal(expected, Util.countSignificantDigits(s, ref found));
        Assert.Equal(point, found);
    }

    [Theory]
    [InlineData(0.0, 0)]
    [InlineData(1.0, 1)]
    [InlineData(0.5, -1)]
    public void FirstDigitPos(double value, int expected)
    {
        // 1.0 gives 1, 0.5 gives -1, and 0.0 is given 0.
        Assert.Equal(expected, Util.firstDigitPos(value));
    }

    [Theory]
    [InlineData(null, "a", "a")]
    [InlineData("a", "b", "a, b")]
    public void NiceConcat(string source, string name, string expected)
    {
        // A null source takes the name alone; otherwise ", " and the name are appended.
        Util.niceConcat(ref source, name);
        Assert.Equal(expected, source);
    }

    [Fact]
    public void SoundPresetsRoundTripThroughXml()
    {
        var presets = new soundPresets();
        presets.addPreset(new soundPresetHeart("h") { aorticArea = "a.wav", aorticVolume = 5 });
        presets.addPreset(new soundPresetHeart("h2"));
        presets.addPreset(new soundPresetLungs("l") { leftLowerLobePosteriorPresetLungsAudio = "l.wav" });
        presets.addPreset(new soundPresetLeftLung("ll") { leftUpperLobeAnteriorPresetVolumeLungsAudio = 7 });
        presets.addPreset(new soundPresetRightLung("rl") { rightMiddleLobeAnteriorPresetLungsAudio = "r.wav" });
        presets.addPreset(new soundPresetBowel("b") { bowelLeftUpper = "b.wav", bowelRightLowerVolume = 3 });

        var serializer = new XmlSerializer(typeof(soundPresets));
        // A local function serializes the original and the reread set the same way, so their texts
        // can be compared.
        string Write(soundPresets p) { var w = new StringWriter(); serializer.Serialize(w, p); return w.ToString(); }
        string xml = Write(presets);
        var back = (soundPresets)serializer.Deserialize(new StringReader(xml));

        // Six presets of five kinds come back, and HeartCount counts the two hearts.
        Assert.Equal(6, back.Presets.Count);
        Assert.Equal(2, back.HeartCount);
        var heart = Assert.IsType<soundPresetHeart>(back.Presets[1]);
        // The second heart added reads back with its name and Index 1.
        Assert.Equal(("h2", 1), (heart.Name, heart.Index));
        // Serializing the reread presets gives the same XML text as the original.
        Assert.Equal(xml, Write(back));
    }
}
