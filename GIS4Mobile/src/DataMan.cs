/*
 * Keeps a register of feature entries in a DataSet held in a static field and mirrors it to an XML
 * file in the configured data folder. GetData must run first: it builds the DATA table, loads the
 * file into it, and records the file path that every later save writes to. Each setter finds a row
 * by its FOTFeature value, changes a few columns and saves the whole DataSet at once. The getters
 * search by the Table column instead. SaveIDList writes a separate file and does not touch the
 * register.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace GIS4Mobile
{
    public static class DataMan
    {
        /// <summary>
        /// Null until GetData runs. Every method but DataMan_setFotData reads DATA from it without
        /// checking for null.
        /// </summary>
        public static DataSet DataManDS = null;
        /// <summary>
        /// Set by LoadData and used as the target of every DataMan_save. It stays empty until
        /// LoadData has run.
        /// </summary>
        private static string strFile = "";

        public static void ShowMeta()
        {

        }

        public static System.Data.DataTable GetData()
        {
            // Each call replaces the whole DataSet, so the rows are always reloaded from the file
            // and are never added twice to rows already held.
            DataManDS = new System.Data.DataSet();


            //  Tabel til data & metadata
            System.Data.DataTable _dt = new System.Data.DataTable("DATA");
            // The schema is defined before ReadXml, so the file's rows fill these columns. Setters
            // that spell names in other casings ("table", "gmlFil") still reach these columns,
            // because column lookup falls back to a case-insensitive match.
            _dt.Columns.Add(new System.Data.DataColumn("FOTFeature"));
            _dt.Columns.Add(new System.Data.DataColumn("Table"));
            _dt.Columns.Add(new System.Data.DataColumn("ImportDato"));
            _dt.Columns.Add(new System.Data.DataColumn("GMLFil"));
            _dt.Columns.Add(new System.Data.DataColumn("ImportSchema"));
            _dt.Columns.Add(new System.Data.DataColumn("ExportDato"));
            _dt.Columns.Add(new System.Data.DataColumn("ExportFil"));
            _dt.Columns.Add(new System.Data.DataColumn("FotFil"));
            _dt.Columns.Add(new System.Data.DataColumn("FotFilDato"));
            _dt.Columns.Add(new System.Data.DataColumn("Attriblist"));
            DataManDS.Tables.Add(_dt);

            LoadData();

            _dt = DataManDS.Tables["DATA"];

            return _dt;
        }

        public static string SaveIDList(List<string> lstFotID, string strFOTFeature)
        {
            // The local variable hides the field, so this file never becomes the register's save
            // target. For example, "fot:X" produces the file gmlid_X.xml and a table named
            // "fot:X_ID".
            string strFile = Setup.Settings.GetValue("datafolder") + @"\gmlid_" + strFOTFeature.Replace("fot:", "")+".xml";
            DataSet _resultat = new DataSet();
            DataTable _dtFOTId = new DataTable(strFOTFeature + "_ID");
            _dtFOTId.Columns.Add("fotid");

            // Each ID becomes one single-column row, in list order. Duplicate IDs are kept.
            for (int n1 = 0; n1 < lstFotID.Count; n1++)
            {
                DataRow row = _dtFOTId.NewRow();
                row[0] = lstFotID[n1];
                _dtFOTId.Rows.Add(row);
            }

            _resultat.Tables.Add(_dtFOTId);

            _resultat.WriteXml(strFile);

            return strFile;

        }


        private static bool LoadData()
        {
            try
            {
                // The path is set even when the file is missing, so the first save creates the
                // file there.
                strFile = Setup.Settings.GetValue("datafolder") + @"\FOTDataManager.xml";
                if (System.IO.File.Exists(strFile))
                {
                    DataManDS.ReadXml(strFile);
                    return true;
                }
                else
                {
                    // A missing file leaves DATA empty. Callers cannot tell this apart from an
                    // empty register.
                    return false;
                }
            }
            catch
            {
                // An unreadable file clears the path, so DataMan_save shows an error rather
                // than overwrite the register.
                strFile = "";
                return false;
            }
        }

        public static void DataMan_setTable(string strFOTFeature, string strTable, string strGml)
        {
            // An upsert keyed on FOTFeature: only the first matching row is updated. If no row
            // matches, a new row is added with only these three columns set.
            DataRow rowFound=null;
            DataTable _dt = DataManDS.Tables["DATA"];
            for (int n1 = 0; n1 < _dt.Rows.Count; n1 ++) { 
                if (_dt.Rows[n1]["FOTFeature"].ToString() == strFOTFeature) {
                    rowFound = _dt.Rows[n1];
                    break;
                }
            }
            if (rowFound == null) { 
                rowFound = _dt.NewRow();
                _dt.Rows.Add(rowFound);
            }

            rowFound["FOTFeature"] = strFOTFeature;
            rowFound["table"] = strTable;
            rowFound["gmlFil"]=strGml;
           
            // The save runs whether the row was new or already existed.
            DataMan_save();
        }

        public static string DataMan_getAttributes(string strTable)
        {

            // Returns the AttribList of the first row whose Table matches. It returns "" both when
            // no row matches and when the value is unset, because DBNull's ToString() is empty.
            DataTable _dt = DataManDS.Tables["DATA"];

            for (int n1 = 0; n1 < _dt.Rows.Count; n1++)
            {
                if (_dt.Rows[n1]["Table"].ToString() == strTable)
                {
                    return _dt.Rows[n1]["AttribList"].ToString();
                }
            }


            return "";
        }

        public static string DataMan_getSchema(string strTable)
        {

            // Works the same way as DataMan_getAttributes, but on ImportSchema.
            DataTable _dt = DataManDS.Tables["DATA"];

            for (int n1 = 0; n1 < _dt.Rows.Count; n1++)
            {
                if (_dt.Rows[n1]["Table"].ToString() == strTable)
                {
                    return _dt.Rows[n1]["ImportSchema"].ToString();
                }
            }


            return "";
        }

        public static void DataMan_setAttrbutes(string strFOTFeature, string strAttributes)
        {

            DataTable _dt = DataManDS.Tables["DATA"];

            // Like the other setters below, this only updates an existing row. If no row matches
            // FOTFeature, nothing changes and nothing is saved.
            for (int n1 = 0; n1 < _dt.Rows.Count; n1++)
            {
                if (_dt.Rows[n1]["FotFeature"].ToString() == strFOTFeature)
                {

                    _dt.Rows[n1]["AttribList"] = strAttributes;

                    DataMan_save();
                    break;
                }
            }


        }


        // Gem Import
        public static void DataMan_setImportData(string strFOTFeature, System.DateTime dtImport, string strGml, string strXSD)
        {

            DataTable _dt = DataManDS.Tables["DATA"];

            for (int n1 = 0; n1 < _dt.Rows.Count;n1++)
            {
                if (_dt.Rows[n1]["FotFeature"].ToString() == strFOTFeature)
                {
                   
                    // Only the date part is stored, as year-month-day joined by hyphens. Any time
                    // of day is dropped.
                    _dt.Rows[n1]["ImportDato"] = dtImport.ToString("yyyy-MM-dd");
                    _dt.Rows[n1]["gmlfil"] = strGml;
                    _dt.Rows[n1]["ImportSchema"] = strXSD;
                    DataMan_save();
                    break;
                }
            }
        }

        public static void DataMan_setFotData(string strFOTFeature, System.DateTime dtImport, string strGml)
        {
            // This is the only setter that loads the register on demand when GetData has not been
            // called.
            if (DataManDS == null) { 
                DataMan.GetData();
            }
            DataTable _dt = DataManDS.Tables["DATA"];

            for (int n1 = 0; n1 < _dt.Rows.Count; n1++)
            {
                if (_dt.Rows[n1]["FotFeature"].ToString() == strFOTFeature)
                {

                    _dt.Rows[n1]["FotFilDato"] = dtImport.ToString("yyyy-MM-dd");
                    _dt.Rows[n1]["fotfil"] = strGml;
                    DataMan_save();
                    break;
                }
            }
        }

        public static void DataMan_setExportData(string strFOTFeature, System.DateTime dtExport, string strExpFile)
        {

            DataTable _dt = DataManDS.Tables["DATA"];


            for (int n1 = 0; n1 < _dt.Rows.Count; n1++)
            {
                if (_dt.Rows[n1]["FotFeature"].ToString() == strFOTFeature)
                {
                    // The export date uses the same date-only format as the import date.
                    _dt.Rows[n1]["ExportDato"] = dtExport.ToString("yyyy-MM-dd");
                    _dt.Rows[n1]["ExportFil"] = strExpFile;
                    DataMan_save();
                    break;
                }
            }


        }

        public static void DataMan_save()
        {
            try
            {
                // Writes the entire DataSet each time, so the file always mirrors all rows in
                // memory. Errors are shown to the user and not rethrown, so callers cannot tell
                // whether the save succeeded.
                DataManDS.WriteXml(strFile);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message );
            }
        }

    }
}
