/*
 * Tests DataMan's XML register and ID-list files, and Installer1's install and uninstall steps,
 * all inside TestData's temporary Folder. DataMan keeps its register in FOTDataManager.xml in that
 * folder, and GetData reloads it, so the register test deletes the file to start empty. The
 * installer tests point Mono's file-based registry into Folder, then add and rename version keys
 * as folders between Install calls to reach each outcome.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Data;
using System.IO;
using GIS4Mobile;
using MIAfterInstall;
using Xunit;
using static TestData;

public class DataManTests
{
    /// <summary>
    /// Reading Folder runs TestData's static constructor first, which creates the folder and writes
    /// Settings.txt before any DataMan call.
    /// </summary>
    public DataManTests()
    {
        Assert.True(Directory.Exists(Folder));
    }

    [Fact]
    public void Register_RoundTripsThroughTheFile()
    {
        string register = Path.Combine(Folder, "FOTDataManager.xml");
        // The register holds unterminated XML; setTable must then open a modal window, and the
        // file must stay byte for byte as written.
        File.WriteAllText(register, "<NewDataSet><DATA><FOTFeature>fot:Gammel");
        DataMan.GetData();
        Assert.NotNull(OnDialog(() => DataMan.DataMan_setTable("fot:Bygning", "Bygning", "a.gml")));
        Assert.Equal("<NewDataSet><DATA><FOTFeature>fot:Gammel", File.ReadAllText(register));
        // With the file gone, GetData starts from an empty register, so the set calls below add
        // fresh rows.
        File.Delete(register);
        DataMan.GetData();
        DataMan.DataMan_setTable("fot:Bygning", "Bygning", "a.gml");
        DataMan.DataMan_setTable("fot:Vej", "Vej", "v.gml");
        // The 13:00 time is dropped: row 38 expects the import date as "2026-01-02" only.
        DataMan.DataMan_setImportData("fot:Bygning", new DateTime(2026, 1, 2, 13, 0, 0), "b.gml", "b.xsd");
        DataMan.DataMan_setAttrbutes("fot:Bygning", "G4MID;Navn");
        DataMan.DataMan_setExportData("fot:Bygning", new DateTime(2026, 3, 4), "e.gml");
        DataMan.DataMan_setFotData("fot:Bygning", new DateTime(2026, 5, 6), "f.gml");

        DataRow row = DataMan.GetData().Select("FOTFeature = 'fot:Bygning'")[0];
        Assert.Equal(new object[] { "2026-01-02", "b.gml", "2026-03-04", "e.gml", "2026-05-06", "f.gml" },
            new[] { row["ImportDato"], row["GMLFil"], row["ExportDato"], row["ExportFil"], row["FotFilDato"], row["FotFil"] });
        // The getters look up by table name ("Bygning"), while the setters key rows by feature
        // ("fot:Bygning").
        Assert.Equal("b.xsd", DataMan.DataMan_getSchema("Bygning"));
        Assert.Equal("G4MID;Navn", DataMan.DataMan_getAttributes("Bygning"));
        Assert.Equal("v.gml", DataMan.GetData().Select("Table = 'Vej'")[0]["GMLFil"]);
        // An unknown table yields an empty string.
        Assert.Equal("", DataMan.DataMan_getAttributes("Ukendt"));
    }

    [Fact]
    public void SaveIDList_WritesTheIDsBesideTheRegister()
    {
        // The file name takes the feature after "fot:", so "fot:Bygning" gives gmlid_Bygning.xml,
        // joined to Folder with a literal backslash.
        string file = DataMan.SaveIDList(new List<string> { "id1", "id2" }, "fot:Bygning");
        Assert.Equal(Folder + "\\gmlid_Bygning.xml", file);
        DataSet ds = new DataSet();
        ds.ReadXml(file);
        // The table is named after the feature plus "_ID", with one fotid row per ID in list
        // order.
        Assert.Equal("fot:Bygning_ID", ds.Tables[0].TableName);
        Assert.Equal("id2", ds.Tables[0].Rows[1]["fotid"]);
    }
}

public class InstallerTests
{
    /// <summary>
    /// Under MONO_REGISTRY_PATH, each registry key is a folder, so a subfolder here stands for an
    /// installed version.
    /// </summary>
    static readonly string Versions = Path.Combine(Folder, "registry/LocalMachine/software/mapinfo/mapinfo/professional");

    static InstallerTests()
    {
        // Runs before any Installer1 exists, so every registry read in these tests sees only the
        // folders under Folder.
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
    }

    static Installer1 Installer(string folder)
    {
        Installer1 installer = new Installer1();
        // The install folder reaches the installer as the context parameter arg1.
        installer.Context = new InstallContext(null, new[] { "arg1=" + folder });
        return installer;
    }

    [Fact]
    public void Install_CopiesTheInteropOfTheRegisteredVersion()
    {
        // The installer gets the parent of mi12, which holds the per-version source subfolder.
        string folder = Directory.CreateDirectory(Path.Combine(Folder, "install/mi12")).Parent.FullName;
        // With no version key present, Install fails with a registry-lookup message.
        Assert.Equal("Fejl i AfterInstall Read registry Kan ikke finde MapInfo version via registry.",
            Assert.Throws<Exception>(() => Installer(folder).Install(new Hashtable())).Message);
        Directory.CreateDirectory(Path.Combine(Versions, "0900"));
        // Key 0900 exists but has no source file, so the copy step fails and names 0900.
        Assert.StartsWith("Fejl i AfterInstall Start copy 0900 ", Assert.Throws<Exception>(() => Installer(folder).Install(new Hashtable())).Message);
        Directory.Move(Path.Combine(Versions, "0900"), Path.Combine(Versions, "1200"));
        Assert.StartsWith("Fejl i AfterInstall Start copy 1200 ", Assert.Throws<Exception>(() => Installer(folder).Install(new Hashtable())).Message);
        // With mi12/interop.mapinfo.1200 in place, version 1200's copy succeeds and its content
        // becomes INTEROP.MapInfo.dll.
        File.WriteAllText(Path.Combine(folder, "mi12/interop.mapinfo.1200"), "1200");
        Installer(folder).Install(new Hashtable());
        Assert.Equal("1200", File.ReadAllText(Path.Combine(folder, "INTEROP.MapInfo.dll")));
    }

    [Fact]
    public void Uninstall_DeletesTheInterop()
    {
        string folder = Directory.CreateDirectory(Path.Combine(Folder, "uninstall")).FullName;
        File.WriteAllText(Path.Combine(folder, "INTEROP.MapInfo.dll"), "");
        // Uninstall runs with null saved state.
        Installer(folder).Uninstall(null);
        Assert.False(File.Exists(Path.Combine(folder, "INTEROP.MapInfo.dll")));
    }
}
