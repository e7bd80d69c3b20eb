using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A data folder of its own, named by the Settings.txt that the program reads beside it: theme
/// Veje with a table, Mangler whose table is missing, and Ny whose table a test creates.
/// </summary>
static class TestData
{
    public static readonly string Folder = Path.Combine(Path.GetTempPath(), "g4m" + Guid.NewGuid().ToString("N"));

    static TestData()
    {
        Directory.CreateDirectory(Folder);
        WriteTab("Veje", "G4MID", "Navn");
        File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.txt"),
            "datafolder=" + Folder + "\ntabFolder=" + Folder + "\nVeje_LYR=" + Folder + "/Veje.tab\nMangler_LYR=" +
            Folder + "/Mangler.tab\nNy_LYR=" + Folder + "/Ny.tab\n");
    }

    public static string WriteTab(string name, params string[] columns)
    {
        string file = Path.Combine(Folder, name + ".tab");
        File.WriteAllText(file, "!table\nDefinition Table\n  Fields " + columns.Length + "\n    " + string.Join(" Char (10) ;\n    ", columns) + " Char (10) ;\n");
        return file;
    }

    public static T Get<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
    }

    public static void Set(object o, string name, object value)
    {
        o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
    }

    public static void Pump(int ms)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (sw.ElapsedMilliseconds < ms)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    /// <summary>
    /// Runs action and hands the first modal window it opens to answer, or closes it. Returns that
    /// window, or null when none opened.
    /// </summary>
    public static Form OnDialog(Action action, Action<Form> answer = null)
    {
        Form shown = null;
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms)
                if (f.Modal && shown == null)
                {
                    timer.Stop();
                    shown = f;
                    if (answer != null) answer(f); else f.Close();
                    return;
                }
        };
        timer.Start();
        action();
        timer.Stop();
        return shown;
    }

    /// <summary>
    /// The text of a message box (Mono's message box window keeps it in msgbox_text).
    /// </summary>
    public static string MessageOf(Form messageBox)
    {
        return Get<string>(messageBox, "msgbox_text");
    }
}
