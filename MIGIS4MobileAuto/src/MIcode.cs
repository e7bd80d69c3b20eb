using System.Collections.Generic;
using GIS4Mobile;

namespace MIGIS4Mobile
{
    public static class MIcode
    {
        public static MapinfoWrap _mapInfoApp;

        /// <summary>
        /// Returns 1 when the table is open under strName (hyphens read as underscores), 0 when it
        /// cannot be opened; the wrapper then holds the error. An open table counts unless bforce,
        /// which closes and reopens it.
        /// </summary>
        public static int OpenTable(string strFileName, string strName, bool bforce)
        {
            return OpenTable(_mapInfoApp, strFileName, strName, bforce);
        }

        internal static int OpenTable(MapinfoWrap mi, string strFileName, string strName, bool bforce)
        {
            string strAlias = strName.Replace("-", "_");
            mi.Eval("TableInfo(" + strAlias + ",1)");
            if (mi.LastErrorCode == 0)
            {
                if (!bforce)
                    return 1;
                mi.Do("Close Table " + strAlias);
            }
            mi.Do("Open Table \"" + strFileName + "\" As " + strAlias);
            return mi.LastErrorCode == 0 ? 1 : 0;
        }

        /// <summary>
        /// feature is a .tab file or alias@file. Adds one field per column, and "Obj" to lstGeo when
        /// the table is mappable. Returns "" or the error text.
        /// </summary>
        public static string GetFields(ref List<myField> lstFields, ref List<string> lstGeo, string feature)
        {
            string[] strNames = feature.Split('@');
            string strFileName = strNames[strNames.Length - 1];
            string strName = strNames.Length > 1 ? strNames[0] : System.IO.Path.GetFileNameWithoutExtension(strFileName);
            if (OpenTable(strFileName, strName, false) == 0)
                return _mapInfoApp.LastErrorMessage;

            string strAlias = strName.Replace("-", "_");
            int nc = 0;
            int.TryParse(_mapInfoApp.Eval("TableInfo(" + strAlias + ",4)"), out nc);
            for (int i = 1; i <= nc; i++)
            {
                myField fld = new myField();
                fld.Name = _mapInfoApp.Eval("ColumnInfo(" + strAlias + ",col" + i.ToString() + ",1)");
                lstFields.Add(fld);
            }
            if (_mapInfoApp.Eval("TableInfo(" + strAlias + ",5)") == "T")
                lstGeo.Add("Obj");
            return _mapInfoApp.LastErrorMessage;
        }
    }
}
