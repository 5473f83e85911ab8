/*
 * Each test runs a fresh copy of the installer assembly under mono in its own temporary folder, so
 * the Temporary folder it makes lands beside that copy. One test runs it twice and expects mode
 * 777 on Temporary; one plants a file named Temporary and expects a nonzero exit and an error
 * message; one calls the permission method on a missing path and checks the text it returns.
 */
using System.Diagnostics;
using System.IO;
using ScanClientInstaller;
using Xunit;

public class csClientInstallerTests
{
    static int Start(string p_strFile, string p_strArguments, out string strOutput)
    {
        Process process = Process.Start(new ProcessStartInfo(p_strFile, p_strArguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        // The result is all of stdout followed by all of stderr, not interleaved.
        strOutput = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
        process.WaitForExit();
        return process.ExitCode;
    }

    static string CopyProgram()
    {
        // The random name gives each test its own folder and copy.
        string strFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "#" + Path.GetRandomFileName())).FullName;
        File.Copy(typeof(csClientInstaller).Assembly.Location, strFolder + "/ScanClientInstaller.exe");
        return strFolder;
    }

    [Fact]
    public void Main_CreatesTemporaryBesideExeWithFullControl()
    {
        string strFolder = CopyProgram();
        Assert.Equal(0, Start("mono", strFolder + "/ScanClientInstaller.exe", out string strOutput));
        // The second run checks that an already existing Temporary folder still gives exit code 0.
        Assert.Equal(0, Start("mono", strFolder + "/ScanClientInstaller.exe", out strOutput));
        // stat -c %a prints the permission bits in octal, so full access for everyone reads 777.
        Start("stat", "-c %a " + strFolder + "/Temporary", out strOutput);
        Assert.Equal("777", strOutput.Trim());
    }

    [Fact]
    public void Main_FileNamedTemporary_Fails()
    {
        string strFolder = CopyProgram();
        File.WriteAllText(strFolder + "/Temporary", "");
        Assert.NotEqual(0, Start("mono", strFolder + "/ScanClientInstaller.exe", out string strOutput));
        Assert.Contains("can not be created", strOutput);
    }

    [Fact]
    public void AddFullPermissionsOnFolderForUser_MissingFolder_ReturnsError()
    {
        string strPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string strError = csClientInstaller.AddFullPermissionsOnFolderForUser(strPath);
        Assert.StartsWith("An unhandled exception was thrown while attempting to set full permissions on '" + strPath + "',", strError);
    }
}
