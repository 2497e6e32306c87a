/*
 * Loads DrugLib.xml from the Data folder of the test output through the generated ClassFactory,
 * changes a colour, a description and a drug id, and checks that serializing and parsing again
 * keeps them. A root element the factory does not know is rejected with LtException.
 */
using System.IO;
using LiquidTechnologies.Runtime;
using Zalrevel.DrugFileLib;
using Xunit;

public class DrugFileTests
{
    static string Data(string name) => File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Data", name));

    [Fact]
    public void DrugFileLoadsThroughClassFactoryChangesSavesAndLoadsEqual()
    {
        var lib = (DrugLib)Zalrevel.DrugFile.ClassFactory.FromXml(Data("DrugLib.xml"));
        DrugAdminInfoType admin = lib.DrugAdminInfos.DrugAdminInfoCol[0];
        Assert.Equal(Enumerations.AdminTypeEnum.IV, admin.AdminType);
        Assert.Equal("Morphine IV", admin.Title);
        Assert.False(admin.IsValidDescription);
        Assert.Equal(3, (int)admin.VersionLevel);

        admin.Color.Green = 64;
        admin.Description = "Slow push";
        lib.DrugInfos.DrugInfoCol[0].DrugId = Enumerations.DrugEnum.EPINEPHRINE_EASYTRACH;

        // The changed library is serialized and parsed again, so the values checked below come
        // from the XML text, not from the objects in memory.
        var reloaded = (DrugLib)Zalrevel.DrugFile.ClassFactory.FromXml(lib.ToXml());

        // Equal XML from both objects shows a second round trip neither loses nor adds anything.
        Assert.Equal(lib.ToXml(), reloaded.ToXml());
        Assert.Equal(64, reloaded.DrugAdminInfos.DrugAdminInfoCol[0].Color.Green);
        Assert.Equal("Slow push", reloaded.DrugAdminInfos.DrugAdminInfoCol[0].Description);
        Assert.Equal(Enumerations.DrugEnum.EPINEPHRINE_EASYTRACH, reloaded.DrugInfos.DrugInfoCol[0].DrugId);
    }

    [Fact]
    public void UnknownRootElementHasNoClass()
    {
        // Renaming the root element to DrugBook leaves the factory with no class for it.
        string xml = Data("DrugLib.xml").Replace("DrugFileLib:DrugLib", "DrugFileLib:DrugBook");

        Assert.Throws<LtException>(() => Zalrevel.DrugFile.ClassFactory.FromXml(xml));
    }
}
