/*
 * Drives the program's real frmWorkMIAuto form in-process, reaching its private controls and
 * fields by reflection and clicking its buttons. Modal windows are answered through
 * TestData.OnDialog. Two tests instead run the built executable under Mono with -g and check its
 * exit code and the G4Mctrl.log it writes. Every test reads the same Settings.txt and themes, and
 * MIcode holds the MapInfo wrapper statically, so the assembly disables parallel tests and each
 * form is closed at the end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GIS4Mobile;
using MIGIS4Mobile;
using MIGIS4MobileAuto;
using Xunit;
using static TestData;

/// <summary>
/// The program's form with its control, as Program.Main starts it; the control's buttons raise the events.
/// </summary>
public class ProgramTests
{
    /// <summary>
    /// Checking Folder forces TestData to write Settings.txt before the form reads it; the 200 ms
    /// pump lets load-time messages run.
    /// </summary>
    static frmWorkMIAuto Open()
    {
        Assert.True(Directory.Exists(Folder));
        frmWorkMIAuto frm = new frmWorkMIAuto(false);
        frm.Show();
        Pump(200);
        return frm;
    }

    static G4Mctrl Ctrl(frmWorkMIAuto frm) => Get<G4Mctrl>(frm, "g4Mctrl1");
    /// <summary>
    /// Setting SelectedItem fires the list's selection change, which the control handles as
    /// choosing a theme.
    /// </summary>
    static void ChooseTheme(G4Mctrl ctrl, string theme) => Get<ListBox>(ctrl, "lstThemes").SelectedItem = theme;
    static void Click(object owner, string button) => Get<Button>(owner, button).PerformClick();
    static string Log(G4Mctrl ctrl) => string.Join("\n", Get<ListBox>(ctrl, "lstMsg").Items.Cast<string>());
    static string[] Items(ComboBox box) => box.Items.Cast<object>().Select(i => i.ToString()).ToArray();

    /// <summary>
    /// The path is quoted so spaces survive. A run still going after 60 seconds is killed and
    /// reported as -1, so a hung dialog fails the test instead of blocking it.
    /// </summary>
    static int RunUnattended(string folder)
    {
        using (Process p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "MIGIS4MobileAuto.exe") + "\" -g") { UseShellExecute = false }))
        {
            if (!p.WaitForExit(60000))
                p.Kill();
            return p.HasExited ? p.ExitCode : -1;
        }
    }

    [Fact]
    public void Start_MakesMapInfoRoutesTheWrapperAndKeepsTheTimerLocked()
    {
        frmWorkMIAuto frm = Open();
        Assert.Equal("MIGeoSyncAuto " + typeof(frmWorkMIAuto).Assembly.GetName().Version, frm.Text);
        // The form's wrapper and MIcode's static application must be the same object, or MIcode
        // calls would reach another MapInfo.
        Assert.Same(Get<MapinfoWrap>(frm, "miWrap"), MIcode._mapInfoApp);
        // OpenTable returns 1 on success and 0 on a missing file, leaving "File not found" in
        // LastErrorMessage.
        Assert.Equal(1, MIcode.OpenTable(Folder + "/Veje.tab", "Veje", false));
        // TableInfo code 4 is the column count, which matches Veje's two columns.
        Assert.Equal("2", frm._mapInfoApp.Eval("TableInfo(Veje,4)"));
        Assert.Equal(0, MIcode.OpenTable(Folder + "/Mangler.tab", "Mangler", false));
        Assert.StartsWith("File not found", MIcode._mapInfoApp.LastErrorMessage);
        Assert.Equal("MAPINFO", Get<string>(Ctrl(frm), "m_gis"));
        // The timer checkbox starts disabled, so a test must enable it before checking it.
        Assert.False(Get<CheckBox>(frm, "checkBox1").Enabled);
        frm.Close();
    }

    [Fact]
    public void Unattended_LogsEachThemeAndExits0()
    {
        string log = Path.Combine(Folder, "G4Mctrl.log");
        File.Delete(log);
        // Run from the test's base directory, the program reads Settings.txt there and writes
        // G4Mctrl.log into Folder, its data folder.
        Assert.Equal(0, RunUnattended(AppDomain.CurrentDomain.BaseDirectory));
        string text = File.ReadAllText(log);
        Assert.Contains(" Veje: OK", text);
        Assert.Contains(" ERR Mangler: File not found", text);
    }

    [Fact]
    public void Unattended_WithoutSettingsFileRunsWithoutADialog()
    {
        // This folder gets only the assemblies and the executable, with no Settings.txt. A prompt
        // there would hang until the 60-second kill and fail the exit-code check.
        string folder = Directory.CreateDirectory(Path.Combine(Folder, "bare")).FullName;
        foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            if (file.EndsWith(".dll") || file.Contains("MIGIS4MobileAuto.exe"))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
        Assert.Equal(0, RunUnattended(folder));
    }

    [Fact]
    public void Timer_CountsDownRunsAllAtZeroAndRefusesANonNumber()
    {
        frmWorkMIAuto frm = Open();
        CheckBox check = Get<CheckBox>(frm, "checkBox1");
        TextBox interval = Get<TextBox>(frm, "txtInterval");
        TextBox countdown = Get<TextBox>(frm, "txtCountdown");
        check.Enabled = true;
        interval.Text = "1";
        check.Checked = true;
        // An interval of "1" minute becomes 60000 ms.
        Assert.Equal(60000, Get<Timer>(frm, "timer1").Interval);
        Pump(1300);
        // About 1.3 s later, one second has been counted down from the full minute.
        Assert.Equal("00:00:59", countdown.Text);
        // Leaving one second makes the next tick reach zero; that runs every theme and resets the
        // countdown to the full interval.
        Set(frm, "timer2time", TimeSpan.FromSeconds(1));
        Pump(1300);
        Assert.Contains("Run all: ", Log(Ctrl(frm)));
        Assert.Equal("00:01:00", countdown.Text);
        check.Checked = false;
        Assert.False(countdown.Visible);
        interval.Text = "x";
        // A non-numeric interval shows a message box and unchecks the box again.
        Assert.Equal("Angiv minut interval", MessageOf(OnDialog(() => check.Checked = true)));
        Assert.False(check.Checked);
        frm.Close();
    }

    [Fact]
    public void SelectTable_AnswerBecomesTheThemesTable()
    {
        frmWorkMIAuto frm = Open();
        G4Mctrl ctrl = Ctrl(frm);
        // Veje2 has a Bredde column that Veje lacks, so the field list shows whether the new table
        // took effect.
        string other = WriteTab("Veje2", "G4MID", "Bredde");
        ChooseTheme(ctrl, "Veje");
        Form dialog = OnDialog(() => Click(ctrl, "cmdSelect"), f => { Get<TextBox>(f, "txtTabName").Text = other; Click(f, "cmdOK"); });
        Assert.Equal("Veje", Get<Label>(dialog, "lblTheme").Text);
        // The dialog lists the fields of the theme's current table, Veje, before any answer.
        Assert.Equal(new[] { "G4MID", "Navn" }, Get<ListBox>(dialog, "lstFields").Items.Cast<string>());
        ComboBox table = Get<ComboBox>(ctrl, "cboTable");
        // The table box shows the answer as name@path.
        Assert.Equal("Veje2@" + other, table.Text);
        Assert.Contains("Bredde", Items(Get<ComboBox>(ctrl, "cboField")));
        // Cancel leaves the table unchanged.
        OnDialog(() => Click(ctrl, "cmdSelect"), f => Click(f, "cmdCancel"));
        Assert.Equal("Veje2@" + other, table.Text);
        frm.Close();
    }

    [Fact]
    public void CreateTable_ListsItsG4MIDFieldThenAnswersExists()
    {
        frmWorkMIAuto frm = Open();
        G4Mctrl ctrl = Ctrl(frm);
        // Ny's table does not exist yet, so cmdCreate builds it with a single G4MID field.
        ChooseTheme(ctrl, "Ny");
        Click(ctrl, "cmdCreate");
        ComboBox fields = Get<ComboBox>(ctrl, "cboField");
        // The field list always starts with a blank entry, and G4MID is preselected.
        Assert.Equal(new[] { "", "G4MID" }, Items(fields));
        Assert.Equal("G4MID", fields.Text);
        // A second create reports that the table exists and logs an error ending in "?".
        Assert.Contains("allready exists", MessageOf(OnDialog(() => Click(ctrl, "cmdCreate"))));
        Assert.Contains(" ERR Create table Ny: ?", Log(ctrl));
        // Folder/nix is never created, so CreateFeature must return a real error rather than "" or
        // "?".
        string error = Get<G4Mctrl.CreateFeatureHandler>(ctrl, "CreateFeature")("MAPINFO", Folder + "/nix", "Nix", 0);
        Assert.NotEqual("", error);
        Assert.NotEqual("?", error);
        frm.Close();
    }

    [Fact]
    public void ChoosingATheme_ShowsItsTableAndFields()
    {
        frmWorkMIAuto frm = Open();
        G4Mctrl ctrl = Ctrl(frm);
        List<string> asked = new List<string>();
        // The handler records which table the control asks about and returns 0 without filling the
        // box.
        ctrl.GetFeatures += (string types, ref ComboBox box, string table, bool layerNames) => { asked.Add(table); return 0; };
        ChooseTheme(ctrl, "Veje");
        Assert.Equal(new[] { Folder + "/Veje.tab" }, asked);
        ComboBox fields = Get<ComboBox>(ctrl, "cboField");
        Assert.Equal(new[] { "", "G4MID", "Navn" }, Items(fields));
        Assert.Equal("G4MID", fields.Text);
        frm.Close();
    }

    [Fact]
    public void DescribeFeature_ListsColumnsAndObjForAMappableTable()
    {
        frmWorkMIAuto frm = Open();
        G4Mctrl ctrl = Ctrl(frm);
        // CreateFeature returns "" on success; the 0 argument here produces Kort.tab in Folder.
        Assert.Equal("", Get<G4Mctrl.CreateFeatureHandler>(ctrl, "CreateFeature")("MAPINFO", Folder, "Kort", 0));
        G4Mctrl.DescribeFeatureHandler describe = Get<G4Mctrl.DescribeFeatureHandler>(ctrl, "DescribeFeature");
        List<myField> fields = new List<myField>();
        List<string> geo = new List<string>();
        // Describe accepts name@path or a plain path and lists Obj as geometry only for Kort; Veje
        // yields none.
        Assert.Equal("", describe(ref fields, ref geo, "Kort@" + Folder + "/Kort.tab"));
        Assert.Equal(new[] { "G4MID" }, fields.Select(f => f.Name));
        Assert.Equal(new[] { "Obj" }, geo);
        geo.Clear();
        Assert.Equal("", describe(ref fields, ref geo, Folder + "/Veje.tab"));
        Assert.Empty(geo);
        // A missing table returns MapInfo's "File not found" message instead of throwing.
        Assert.StartsWith("File not found", describe(ref fields, ref geo, Folder + "/Mangler.tab"));
        frm.Close();
    }

    [Fact]
    public void RunAll_OpensEachThemesTableAndLogsAMissingOne()
    {
        frmWorkMIAuto frm = Open();
        G4Mctrl ctrl = Ctrl(frm);
        List<string> asked = new List<string>();
        // Returning false with empty outputs leaves the control to open each theme's own path.
        ctrl.GetFilespecForLayer += (string name, out string spec, out string filter) => { asked.Add(name); spec = filter = ""; return false; };
        ctrl.RunAll(true);
        Assert.Contains(Folder + "/Veje.tab", asked);
        string log = Log(ctrl);
        Assert.Contains(" Veje: OK", log);
        Assert.Contains(" Not found " + Folder + "/Mangler.tab", log);
        // A missing table is logged twice, first as not found and then with MapInfo's open error.
        Assert.Contains(" ERR Error opening  " + Folder + "/Mangler.tab File not found", log);
        // After the run, Veje is open as table 1 in the form's MapInfo.
        Assert.Equal("Veje", frm._mapInfoApp.Eval("TableInfo(Veje,1)"));
        frm.Close();
    }

    [Fact]
    public void Verify_ShowsItIsUnavailable()
    {
        frmWorkMIAuto frm = Open();
        G4Mctrl ctrl = Ctrl(frm);
        List<myField> verified = null;
        // The handler keeps the field list the control passes, so it can be checked once the
        // message box is closed.
        ctrl.VerifyTable += (name, fields, images) => verified = (List<myField>)fields;
        ChooseTheme(ctrl, "Veje");
        Assert.Contains("temporarily unavailable", MessageOf(OnDialog(() => Click(ctrl, "cmdVerify"))));
        Assert.Equal(new[] { "G4MID", "Navn" }, verified.Select(f => f.Name));
        frm.Close();
    }

    [Fact]
    public void Closing_EndsMapInfo()
    {
        frmWorkMIAuto frm = Open();
        // The reference is kept so MapInfo can be reached after the form releases it.
        MapInfo.MapInfoApplication mapInfo = frm._mapInfoApp;
        mapInfo.Do("Open Table \"" + Folder + "/Veje.tab\" As Veje");
        frm.Close();
        Assert.Null(frm._mapInfoApp);
        // The old reference throws COMException, showing that closing the form ended MapInfo and
        // did not just drop the field.
        Assert.Throws<COMException>(() => mapInfo.Eval("TableInfo(Veje,1)"));
    }
}
