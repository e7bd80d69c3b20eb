/*
 * Calls DataMan's register setters for one feature, prints what the getters return, and lists the
 * data folder's files. The folder comes from the datafolder setting and is created first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GIS4Mobile;

// Example: keeps the register of two features in the data folder that Settings.txt names.
class Program
{
    static void Main()
    {
        string folder = Setup.Settings.GetValue("datafolder");
        // A missing datafolder setting gives "", for which Directory.CreateDirectory throws an
        // ArgumentException.
        Directory.CreateDirectory(folder);
        Console.WriteLine("Rows read: " + DataMan.GetData().Rows.Count);
        DataMan.DataMan_setTable("fot:Bygning", "Bygning", "bygning.gml");
        DataMan.DataMan_setTable("fot:Vejmidte", "Vejmidte", "vejmidte.gml");
        DataMan.DataMan_setAttrbutes("fot:Bygning", "G4MID;Navn");
        DataMan.DataMan_setImportData("fot:Bygning", DateTime.Today, "bygning_import.gml", "bygning.xsd");
        DataMan.DataMan_setFotData("fot:Bygning", DateTime.Today, "bygning_fot.gml");
        DataMan.DataMan_setExportData("fot:Bygning", DateTime.Today, "bygning_export.gml");
        // The getters are called with the plain name "Bygning", while the setters used
        // "fot:Bygning".
        Console.WriteLine("Attributes of Bygning: " + DataMan.DataMan_getAttributes("Bygning"));
        Console.WriteLine("Schema of Bygning: " + DataMan.DataMan_getSchema("Bygning"));
        Console.WriteLine("ID list: " + DataMan.SaveIDList(new List<string> { "id1", "id2" }, "fot:Bygning"));
        // Lists every file in the folder, including files that were there before this run.
        foreach (string file in Directory.GetFiles(folder))
            Console.WriteLine("Written: " + file);
    }
}
