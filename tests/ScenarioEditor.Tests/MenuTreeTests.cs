using System;
using System.IO;
using System.Windows.Forms;
using SimMan;
using Xunit;

public class MenuTreeTests
{
    [Fact]
    public void SavingAMenuTreeWhereNoFileCanBeWrittenFails()
    {
        // The event-menu dialog saves its trees on OK; a folder that is not there must not pass for a save.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "abc.xml");
        using (var tree = new TreeView())
        {
            Assert.Throws<Exception>(() => new TreeViewUtils().saveTree(tree, path, TreeViewUtils.ABCMenuType));
        }
    }
}
