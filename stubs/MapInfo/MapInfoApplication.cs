// Stand-in for the MapInfo Professional interop assembly (Interop.MapInfo.dll). MapInfo is a
// desktop GIS program that is not here, so this in-process class keeps the open tables itself and
// understands only the commands the project sends. It reads and writes the text header of native
// .tab files; a table whose .map file exists is mappable. Anything else fails as the COM object does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace MapInfo
{
    public interface MapInfoApplication
    {
        void Do(string command);
        string Eval(string expression);
        int LastErrorCode { get; }
        string LastErrorMessage { get; }
    }

    public class MapInfoApplicationClass : MapInfoApplication
    {
        private const string Table = "\"?(\\w+)\"?";
        private readonly Dictionary<string, string> tables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public int LastErrorCode { get; private set; }
        public string LastErrorMessage { get; private set; } = "";

        public void Do(string command)
        {
            Run(command, false);
        }

        public string Eval(string expression)
        {
            return Run(expression, true);
        }

        private string Run(string text, bool eval)
        {
            LastErrorCode = 0;
            LastErrorMessage = "";
            try
            {
                return eval ? Evaluate(text.Trim()) : Execute(text.Trim());
            }
            catch (Exception e)
            {
                LastErrorCode = 1;
                LastErrorMessage = e.Message;
                throw new COMException(e.Message);
            }
        }

        private static Match Parse(string text, string pattern)
        {
            return Regex.Match(text, "^" + pattern.Replace(" ", "\\s+") + "$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// This stub accepts only Open Table, Close Table, Create Table, Create Map For and End
        /// MapInfo and throws on anything else, whereas MapInfo Professional runs any MapBasic
        /// statement; End MapInfo here only forgets the open tables instead of ending MapInfo.
        /// </summary>
        private string Execute(string command)
        {
            Match m;
            if ((m = Parse(command, "open table \"([^\"]+)\" as " + Table)).Success)
            {
                if (!File.Exists(m.Groups[1].Value))
                    throw new FileNotFoundException("File not found: " + m.Groups[1].Value);
                tables[m.Groups[2].Value] = m.Groups[1].Value;
            }
            else if ((m = Parse(command, "close table " + Table)).Success)
            {
                FileOf(m.Groups[1].Value);
                tables.Remove(m.Groups[1].Value);
            }
            else if ((m = Parse(command, "create table " + Table + " \\((.+)\\) file \"([^\"]+)\" version (\\d+)")).Success)
            {
                MatchCollection columns = Regex.Matches(m.Groups[2].Value, "(\\w+)\\s+(\\w+(\\s*\\([^)]*\\))?)");
                List<string> lines = new List<string> { "!table", "!version " + m.Groups[4].Value, "!charset WindowsLatin1", "",
                    "Definition Table", "  Type NATIVE Charset \"WindowsLatin1\"", "  Fields " + columns.Count };
                foreach (Match column in columns)
                    lines.Add("    " + column.Groups[1].Value + " " + column.Groups[2].Value + " ;");
                File.WriteAllLines(m.Groups[3].Value, lines);
                tables[m.Groups[1].Value] = m.Groups[3].Value;
            }
            else if ((m = Parse(command, "create map for " + Table)).Success)
                File.WriteAllText(Path.ChangeExtension(FileOf(m.Groups[1].Value), ".map"), "");
            else if (Parse(command, "end mapinfo").Success)
                tables.Clear();
            else
                throw new ArgumentException("Unknown command: " + command);
            return "";
        }

        /// <summary>
        /// This stub answers only TableInfo attributes 1, 4 and 5 and ColumnInfo attribute 1 and
        /// throws on anything else, whereas MapInfo Professional evaluates any MapBasic expression.
        /// </summary>
        private string Evaluate(string expression)
        {
            Match m;
            if ((m = Parse(expression, "tableinfo\\(\\s*" + Table + "\\s*,\\s*([145])\\s*\\)")).Success)
            {
                string file = FileOf(m.Groups[1].Value);
                if (m.Groups[2].Value == "1")
                    return m.Groups[1].Value;
                if (m.Groups[2].Value == "4")
                    return Columns(file).Count.ToString();
                return File.Exists(Path.ChangeExtension(file, ".map")) ? "T" : "F";
            }
            if ((m = Parse(expression, "columninfo\\(\\s*" + Table + "\\s*,\\s*\"?col(\\d+)\"?\\s*,\\s*1\\s*\\)")).Success)
            {
                List<string> columns = Columns(FileOf(m.Groups[1].Value));
                int n = int.Parse(m.Groups[2].Value);
                if (n < 1 || n > columns.Count)
                    throw new ArgumentException("Column not found: col" + n);
                return columns[n - 1];
            }
            throw new ArgumentException("Unknown expression: " + expression);
        }

        private string FileOf(string table)
        {
            string file;
            if (!tables.TryGetValue(table, out file))
                throw new ArgumentException("Table " + table + " is not open");
            return file;
        }

        /// <summary>
        /// The column names: the first word of each line after "Fields N" in the .tab header.
        /// </summary>
        private static List<string> Columns(string file)
        {
            List<string> columns = new List<string>();
            string[] lines = File.ReadAllLines(file);
            for (int i = 0; i < lines.Length; i++)
            {
                Match m = Regex.Match(lines[i], "^\\s*Fields\\s+(\\d+)", RegexOptions.IgnoreCase);
                if (!m.Success)
                    continue;
                for (int j = i + 1; j <= i + int.Parse(m.Groups[1].Value) && j < lines.Length; j++)
                    columns.Add(lines[j].Trim().Split(' ', '\t')[0]);
                break;
            }
            return columns;
        }
    }
}
