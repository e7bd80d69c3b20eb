/*
 * Shows the themes whose settings keys end in _LYR and lets the user select, create or verify each
 * theme's table, or open all of them at once. All GIS work is done by the hosting program through
 * the events declared here. SetGIS must run first, because it loads m_tables and fills lstThemes.
 * Choosing a theme then drives what cboTable and cboField show, and RunAll works through m_tables.
 * Every outcome goes through ListMsg to the message list and to the log file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace GIS4Mobile
{
    /// <summary>
    /// The themes and their tables. The GIS program that hosts the control answers its events.
    /// </summary>
    public partial class G4Mctrl : UserControl
    {
        /// <summary>
        /// cmdSelect_Click reads the answer as alias@path and keeps the part after the first '@'.
        /// An answer with no '@' is taken whole, so "" also counts as cancelled; a null answer
        /// would throw there.
        /// </summary>
        public delegate string SelectFeatureHandler(SyncLog sync, int type, List<myField> lstG4MFlds);
        public delegate int GetFeaturesHandler(string strFeatureTypes, ref ComboBox cBox, string strDefault, bool bUseLayerNames);
        public delegate string CreateFeatureHandler(string dataSourceType, string location, string strName, int type);
        public delegate int GetFieldsHandler(ref ComboBox cBox, string strFeatureInput, string strDefault);
        public delegate string DescribeFeatureHandler(ref List<myField> lstFields, ref List<string> lstGeo, string feature);
        /// <summary>
        /// RunAll passes featureTable as null, so after a failed call it can tell an unset table
        /// from one whose Open failed.
        /// </summary>
        public delegate bool GetTableHandler(ref G4MFeatureTable table, string name, string theme, SyncLog sync);
        public delegate void VerifyTableHandler(string featureName, Object lstFields, int imgCount);
        public delegate bool GetFilespecForLayerHandler(string featureName, out string layerSpec, out string filter);

        public event SelectFeatureHandler SelectFeature;
        public event GetFeaturesHandler GetFeatures;
        public event CreateFeatureHandler CreateFeature;
        public event GetFieldsHandler GetFields;
        public event DescribeFeatureHandler DescribeFeature;
        public event GetTableHandler GetTable;
        public event VerifyTableHandler VerifyTable;
        public event GetFilespecForLayerHandler GetFilespecForLayer;

        /// <summary>
        /// The GIS name given to SetGIS, passed on as the data source type to CreateFeature.
        /// </summary>
        private string m_gis = "";
        private bool m_autoRun = false;
        /// <summary>
        /// Theme to table, from the _LYR settings. A selected table replaces it while the program runs.
        /// </summary>
        private Dictionary<string, string> m_tables = new Dictionary<string, string>();

        public G4Mctrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setup.Settings reads its file only once, so calling this again restores the _LYR tables
        /// and drops any table chosen through Select table. Example: the key "Roads_LYR" with value
        /// "r@C:\t\roads.tab" gives the theme "Roads" mapped to that value. The suffix match is
        /// case-sensitive, so "Roads_lyr" is skipped.
        /// </summary>
        public void SetGIS(string gis, bool autoRun)
        {
            m_gis = gis;
            m_autoRun = autoRun;
            m_tables.Clear();
            lstThemes.Items.Clear();
            foreach (KeyValuePair<string, string> setting in Setup.Settings.Values)
            {
                if (setting.Key.EndsWith("_LYR"))
                {
                    string theme = setting.Key.Substring(0, setting.Key.Length - 4);
                    m_tables[theme] = setting.Value;
                    lstThemes.Items.Add(theme);
                }
            }
        }

        /// <summary>
        /// "" means no selection; every button handler returns early on it, so a bare "_LYR" key
        /// gives a theme that cannot be used.
        /// </summary>
        private string Theme
        {
            get { return lstThemes.SelectedItem == null ? "" : lstThemes.SelectedItem.ToString(); }
        }

        /// <summary>
        /// Leaves the table as the only, selected item, so cboTable.Text holds it even if
        /// GetFeatures adds nothing.
        /// </summary>
        private void ShowTable(string table)
        {
            cboTable.Items.Clear();
            cboTable.Items.Add(table);
            cboTable.SelectedIndex = 0;
        }

        /// <summary>
        /// A table may be alias@path; the fields are read from the path.
        /// </summary>
        private void FillFields(string table)
        {
            // Example: "Roads@C:\t\roads.tab" sends "C:\t\roads.tab". With no '@', LastIndexOf
            // gives -1 and the whole string is sent. "G4MID" is passed as the field to preselect.
            if (GetFields != null)
                GetFields(ref cboField, table.Substring(table.LastIndexOf('@') + 1), "G4MID");
        }

        /// <summary>
        /// Gives an empty list when no handler is attached; the geometry list and the handler's
        /// returned text are discarded.
        /// </summary>
        private List<myField> Describe(string table)
        {
            List<myField> lstFields = new List<myField>();
            List<string> lstGeo = new List<string>();
            if (DescribeFeature != null)
                DescribeFeature(ref lstFields, ref lstGeo, table);
            return lstFields;
        }

        private void lstThemes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Theme == "")
                return;
            string table = m_tables[Theme];
            ShowTable(table);
            if (GetFeatures != null)
                GetFeatures("", ref cboTable, table, false);
            // Fields come from the stored table, not from whatever GetFeatures left selected in
            // cboTable.
            FillFields(table);
        }

        private void cmdSelect_Click(object sender, EventArgs e)
        {
            if (Theme == "" || SelectFeature == null)
                return;
            SyncLog sync = new SyncLog();
            sync.Theme = Theme;
            // The dialog is given the fields of the table currently shown in cboTable, not of the
            // stored one.
            string strAnswer = SelectFeature(sync, 0, Describe(cboTable.Text));
            // alias@ with no path means the dialog was cancelled.
            if (strAnswer.Substring(strAnswer.IndexOf('@') + 1) == "")
                return;
            // Kept in memory only; the settings file is not written.
            m_tables[Theme] = strAnswer;
            ShowTable(strAnswer);
            FillFields(strAnswer);
        }

        private void cmdCreate_Click(object sender, EventArgs e)
        {
            if (Theme == "" || CreateFeature == null)
                return;
            // The handler returns "" on success or the error text; the theme name is used as the
            // new table's name.
            string strAnswer = CreateFeature(m_gis, Setup.Settings.GetValue("tabFolder"), Theme, 0);
            if (strAnswer == "")
            {
                ListMsg("Table created: " + Theme, myLogType.Main);
                // Fields are read for the bare theme name, and m_tables keeps the theme's previous
                // table.
                FillFields(Theme);
            }
            else
                ListMsg("Create table " + Theme + ": " + strAnswer, myLogType.Err);
        }

        private void cmdVerify_Click(object sender, EventArgs e)
        {
            if (VerifyTable != null)
                VerifyTable(cboTable.Text, Describe(cboTable.Text), 0);
        }

        private void cmdRunAll_Click(object sender, EventArgs e)
        {
            RunAll(false);
        }

        /// <summary>
        /// Opens every theme's table through GetTable and logs the outcome. bAuto is false when
        /// started from the button, which then shows the count in a message box.
        /// </summary>
        public void RunAll(bool bAuto)
        {
            int nOk = 0;
            // Iterates a copy of the keys, so a change to m_tables while the handlers run does not
            // break the enumeration.
            foreach (string theme in new List<string>(m_tables.Keys))
            {
                SyncLog sync = new SyncLog();
                sync.Theme = theme;
                string table = m_tables[theme];
                string strSpec, strFilter;
                // When a handler answers true, its spec replaces the stored table for this open
                // only; the filter is not used.
                if (GetFilespecForLayer != null && GetFilespecForLayer(table, out strSpec, out strFilter))
                    table = strSpec;
                G4MFeatureTable featureTable = null;
                // Counted only when GetTable returns true. Otherwise the log shows "no table" if
                // the handler left featureTable null, or its ErrorMsg, which may be "".
                if (GetTable != null && GetTable(ref featureTable, table, theme, sync))
                {
                    nOk++;
                    ListMsg(theme + ": OK", myLogType.Main);
                }
                else
                    ListMsg(theme + ": " + (featureTable == null ? "no table" : featureTable.ErrorMsg), myLogType.Err);
            }
            // Example: three themes with two opened gives "Run all: 2 of 3 themes OK".
            string msg = "Run all: " + nOk + " of " + m_tables.Count + " themes OK";
            ListMsg(msg, myLogType.Main);
            // No modal box when bAuto is true, so a timed run is not held up.
            if (!bAuto)
                MessageBox.Show(msg);
        }

        /// <summary>
        /// Lists the message and appends it to G4Mctrl.log in the datafolder setting. Write errors
        /// are ignored, as the message is called from error handlers.
        /// </summary>
        public void ListMsg(string msg, myLogType type)
        {
            // Error lines carry " ERR " between the time and the text; other lines have a single
            // space.
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + (type == myLogType.Err ? " ERR " : " ") + msg;
            lstMsg.Items.Add(line);
            string strFolder = Setup.Settings.GetValue("datafolder");
            try
            {
                // With no datafolder setting the message appears only in the list.
                if (strFolder != "")
                    File.AppendAllText(strFolder + "\\G4Mctrl.log", line + Environment.NewLine);
            }
            catch { }
        }

        public void SetText(string text)
        {
            lblStatus.Text = text;
            ListMsg(text, myLogType.Main);
        }

        public bool HasAutoLic()
        {
            return Licence.AutoLicence.IsLicensed();
        }
    }
}
