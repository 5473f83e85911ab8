using System.IO;
using ScanClientInstaller;
using Xunit;

public class csClientInstallerTests
{
    [Fact]
    public void AddFullPermissionsOnFolderForUser_MissingFolder_ReturnsError()
    {
        string strPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string strError = csClientInstaller.AddFullPermissionsOnFolderForUser(strPath);
        Assert.StartsWith("An unhandled exception was thrown while attempting to set full permissions on '" + strPath + "',", strError);
    }
}
