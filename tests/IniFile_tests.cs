// Tests of IniFile.IniReadValue: a value, a missing key, a missing file.
using System.IO;
using csUnit;
using GeneralApp;

/// <summary>
/// Checks IniReadValue on a temp ini file: a key is found only in its own section, spaces around
/// '=' are dropped, and a missing key or file gives an empty string.
/// </summary>
[TestFixture]
public class IniFile_tests
{
    [Test]
    public void read_values()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "[cmm]\r\nip = 127.0.0.1\r\n\r\n[email]\r\nip=other\r\nenabled=false\r\n");
        IniFile ini = new IniFile(path);
        Assert.Equals("127.0.0.1", ini.IniReadValue("cmm", "ip"));
        Assert.Equals("other", ini.IniReadValue("email", "ip"));
        Assert.Equals("", ini.IniReadValue("cmm", "enabled"));
        Assert.Equals("", new IniFile(path + ".missing").IniReadValue("cmm", "ip"));
    }
}
