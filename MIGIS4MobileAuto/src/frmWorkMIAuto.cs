/*
 * Hosts the G4Mctrl sync control on a MapInfo automation instance and answers the control's
 * callbacks. On load it creates the MapInfo application and hands MIcode a MapinfoWrap whose
 * command and evaluation events are routed through Do and Eval, so each call records a last error
 * code and message. In auto-run mode, loading calls RunAll at once and then exits the process with
 * code 0, or with code 1 if a step fails. Interactively, a checkbox that is enabled only under an
 * auto licence starts a one-second countdown that calls RunAll again at the end of each interval.
 * MapInfo is told to end when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using System.Reflection;
using MapInfo;
using MIGIS4Mobile;
using GIS4Mobile;

namespace MIGIS4MobileAuto
{
    internal partial class frmWorkMIAuto : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the remaining time of the visible countdown; timer2_Tick takes one second off per
        /// tick and triggers a sync when it reaches zero.
        /// </summary>
        private System.TimeSpan timer2time;
        /// <summary>
        /// When true, message boxes are suppressed and loading runs the sync and exits.
        /// </summary>
        private bool m_autoRun = false;

        string m_path = "";
        public MapInfo.MapInfoApplication _mapInfoApp;
        /// <summary>
        /// Handed to MIcode and to each feature table; its DoCmd and EvalCmd events route back into
        /// Do and Eval here.
        /// </summary>
        private MIGIS4Mobile.MapinfoWrap miWrap;

        public void Do(string sCmd)
        {
            try
            {
                // Resetting the error state first means a successful call leaves code 0 and an
                // empty message rather than an earlier error.
                miWrap.LastErrorMessage = "";
                miWrap.LastErrorCode = 0;
                this._mapInfoApp.Do(sCmd);
                miWrap.LastErrorCode = this._mapInfoApp.LastErrorCode;
                miWrap.LastErrorMessage = this._mapInfoApp.LastErrorMessage;
            }
            catch (Exception ee)
            {
                // Exceptions are turned into code -1 with the exception text, so callers check
                // LastErrorCode instead of catching.
                miWrap.LastErrorCode = -1;
                miWrap.LastErrorMessage = ee.Message;
            }
        }

        public string Eval(string sCmd)
        {
            try
            {
                miWrap.LastErrorMessage = "";
                miWrap.LastErrorCode = 0;
                string strResult = this._mapInfoApp.Eval(sCmd);
                miWrap.LastErrorCode = this._mapInfoApp.LastErrorCode;
                miWrap.LastErrorMessage = this._mapInfoApp.LastErrorMessage;
                return strResult;
            }
            catch (Exception ee)
            {
                miWrap.LastErrorCode = -1;
                miWrap.LastErrorMessage = ee.Message;
                // A failed call returns an empty string, which only LastErrorCode distinguishes
                // from an empty result.
                return "";
            }
        }

        /// <summary>
        /// Sends a last "end mapinfo" from the finalizer; if a closing handler has already nulled
        /// the field, the call throws and the exception is swallowed.
        /// </summary>
        ~frmWorkMIAuto()
        {
            try
            {
                this._mapInfoApp.Do("end mapinfo");
                this._mapInfoApp = null;
            }
            catch { }
        }

        public frmWorkMIAuto(bool bAutoRun)
        {
            InitializeComponent();
            m_autoRun = bAutoRun;
        }

        /// <summary>
        /// Changes m_path only when the dialog returns OK, so cancelling keeps the previous folder.
        /// </summary>
        private void cmdBrowse_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.Description = "Select folder for tab-files";
                fbd.ShowNewFolderButton = true;
                if (fbd.ShowDialog() == DialogResult.OK)
                    m_path = fbd.SelectedPath;
                fbd.Dispose();
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }

        private void txtTable_TextChanged(System.Object sender, System.EventArgs e)
        {

        }

        private void frmWork_Load(System.Object sender, System.EventArgs e)
        {
            // Names the current step so the catch block can report which stage failed.
            string strErr = "";
            try
            {
                this.Text = this.Text + " " + Assembly.GetExecutingAssembly().GetName().Version.ToString();

                strErr = "Get mapinfo object ";
                this._mapInfoApp = new MapInfo.MapInfoApplicationClass();

                // Building the wrapper only once keeps a repeated load from subscribing Do and
                // Eval twice.
                if ( miWrap == null)
                {
                    miWrap = new MIGIS4Mobile.MapinfoWrap();
                    miWrap.DoCmd += new MIGIS4Mobile.MapinfoWrap.DoCmdHandler(Do);
                    miWrap.EvalCmd += new MIGIS4Mobile.MapinfoWrap.EvalCmdHandler(Eval);
                }

                // Assigned before the control is set up, so the later MIcode calls such as
                // OpenTable and GetFields go through this wrapper.
                MIGIS4Mobile.MIcode._mapInfoApp = this.miWrap;

                strErr = "Initialize g4mctrl";
                g4Mctrl1.SetGIS("MAPINFO", m_autoRun);

                if (m_autoRun)
                {
                    strErr = "Run";
                    // In the unattended path RunAll completes inside Load, and the process exits
                    // with code 0 before the form is shown.
                    g4Mctrl1.RunAll(true);
                    strErr = "Exit";
                    System.Environment.Exit(0);
                }
            }
            catch (Exception ee)
            {
                // Failures are written both to the control's log and to the Windows event log.
                g4Mctrl1.ListMsg("Error loading GeoSync MI (" + strErr + ")", myLogType.Main);
                g4Mctrl1.ListMsg(ee.Message, myLogType.Main);
                this.WriteEventLog("Err loading GeoSync MI " + strErr);
                this.WriteEventLog(ee.Message);
                // Unattended runs must not block on a dialog, and end with code 1.
                if (!m_autoRun)
                    MessageBox.Show("Error (" + strErr + ") " + ee.Message);
                else
                    System.Environment.Exit(1);
            }
        }

       /// <summary>
       /// Creates location\strName.tab with a single 40-character G4MID column and makes it
       /// mappable. It returns "" on success, "?" when the file already exists (with a message box
       /// only when interactive), or the exception text.
       /// </summary>
       private string g4Mctrl1_CreateFeature(string dataSourceType, string location, string strName, int type)
        {
            try
            {
                string strFileName = location + "\\" + strName + ".tab";
                if (System.IO.File.Exists(strFileName))
                {
                    if ( !m_autoRun)
                        System.Windows.Forms.MessageBox.Show(strFileName + " allready exists");
                }
                else
                {
                    string strCmd;
                    strCmd = "create table " + strName + " (G4MID char(40)) " +
                            "FILE \"" + strFileName + "\" " +
                            "Version 100";
                    // Issued on the automation object directly rather than through Do, so miWrap's
                    // error fields are not updated.
                    _mapInfoApp.Do(strCmd);

                    strCmd = "create map for " + strName;
                    this._mapInfoApp.Do(strCmd);
                    return "";

                }
                return "?";
            }
            catch (Exception ee)
            { return ee.Message; }
        }

        /// <summary>
        /// Leaves the combo box untouched and reports how many items it already holds.
        /// </summary>
        private int g4Mctrl1_GetFeatures(string strFeatureTypes, ref ComboBox cBox, string strDefault, bool bUseLayerNames)
        {
            return cBox.Items.Count;
        }

        /// <summary>
        /// Passes both lists by reference to MIcode.GetFields and returns that call's string.
        /// </summary>
        private string g4Mctrl1_DescribeFeature(ref List<myField> lstFields, ref List<string> lstGeo, string feature)
        {
            return MIGIS4Mobile.MIcode.GetFields(ref lstFields, ref lstGeo, feature);
        }

        /// <summary>
        /// Fills the box with a leading blank entry and then the table's column names, and selects
        /// the name equal to strDefault. It returns 0 if the table cannot be opened or on error;
        /// otherwise it returns the item count, so a blank plus 3 columns gives 4.
        /// </summary>
        private int g4Mctrl1_GetFields(ref System.Windows.Forms.ComboBox cBox, string strFeatureInput, string strDefault)
        {
            try
            {
                string strResult = "";
                long nc = 0;
                cBox.Items.Clear();
                cBox.Items.Add("");
                string strFileName = strFeatureInput;
                if (!System.IO.File.Exists(strFileName))
                {
                    // A bare name that is not an existing path is tried as tabFolder\name.tab.
                    string strFolder = Setup.Settings.GetValue("tabFolder");
                    if (System.IO.File.Exists(strFolder + "\\" + strFileName + ".tab"))
                        strFileName = strFolder + "\\" + strFileName + ".tab";
                }

                string strName = System.IO.Path.GetFileNameWithoutExtension(strFileName);
                if (OpenTable(strFileName, strName, false) == 0)
                    return 0;

                // Hyphens in the name become underscores in the alias passed to MapInfo; TableInfo
                // attribute 4 gives the column count.
                strResult = this._mapInfoApp.Eval("TableInfo(\"" + strName.Replace("-", "_") + "\",4)");
                if (long.TryParse(strResult, out nc))
                {
                    // Columns are addressed as col1 to colN, and ColumnInfo attribute 1 returns
                    // each column's name.
                    for (int i = 1; i <= nc; i++)
                    {
                        strResult = this._mapInfoApp.Eval("ColumnInfo(" + strName.Replace("-", "_") + ",col" + i.ToString() + ",1)");
                        int ix = cBox.Items.Add(strResult);
                        if (strResult == strDefault)
                            cBox.SelectedIndex = ix; //default
                    }
                }
                return cBox.Items.Count;
            }
            catch (Exception ee)
            {
                if (!m_autoRun)
                    System.Windows.Forms.MessageBox.Show("Err in getfields: " + ee.Message);
                return 0;
            }
        }

        /// <summary>
        /// Passes featureName through as the layer spec only when it is an existing file, leaves
        /// the filter empty, and always returns false.
        /// </summary>
        private bool g4Mctrl1_GetFilespecForLayer(string featureName, out string layerSpec, out string filter)
        {
            filter = "";
            layerSpec = "";
            if (System.IO.File.Exists(featureName))
                layerSpec = featureName;

            return false;
        }

        /// <summary>
        /// Builds an MIFeatureTable for name, which may be a "table@path" pair as produced by
        /// SelectFeature.
        /// </summary>
        private bool g4Mctrl1_GetTable(ref G4MFeatureTable table , string name, string theme, SyncLog sync)
        {
            try
            {
                MIGIS4Mobile.MIFeatureTable miTable = new MIGIS4Mobile.MIFeatureTable();
                miTable.sync = sync;
                miTable.Name = System.IO.Path.GetFileNameWithoutExtension(name);
                // The part after the last '@' is used as the file when it exists, otherwise the
                // theme's _LYR setting is used; "roads@C:\data\roads.tab" gives Name "roads" and
                // that file.
                string[] strNames = name.Split('@');
                if (File.Exists(strNames[strNames.Length - 1]))
                    miTable.m_FileName = strNames[strNames.Length - 1];
                else
                    miTable.m_FileName = Setup.Settings.GetValue(theme + "_LYR");

                // A missing file is only logged, and Open is still attempted.
                if (!System.IO.File.Exists(miTable.m_FileName))
                    g4Mctrl1.ListMsg("Not found " + miTable.m_FileName, myLogType.Main);

                miTable.decimalsForGML = 6;
                miTable._mapInfoApp = this.miWrap;
                table = miTable; 

                // The table is assigned to the ref parameter before Open, so the caller receives
                // it even when Open returns false.
                bool bOk = table.Open(sync);

                if (table.ErrorMsg != "")
                    g4Mctrl1.ListMsg("Error opening  " + name + " " + table.ErrorMsg, myLogType.Err);

                return bOk;
            }
            catch (Exception ee)
            {
                this.g4Mctrl1.ListMsg("Error in GetTable " + name + ": " + ee.Message, myLogType.Err);
            }

            // Reached only after an exception, which is logged and not rethrown.
            return false;
        }


        /// <summary>
        /// Shows a message box every time, even in auto-run mode.
        /// </summary>
        private void g4Mctrl1_VerifyTable(string featureName, Object lstFields, int imgCount)
        {
            MessageBox.Show("This utility is temporarily unavailable here. Please start the GeoSync tool in MapInfo.");
        }

        private void g4Mctrl1_Load(System.Object sender, System.EventArgs e)
        {

        }

        private string g4Mctrl1_OpenFeature(ref string strName)
        {
            strName = "";
            return null;
        }

        public int OpenTable(string strFileName, string strName, bool bforce)
        {
            return MIcode.OpenTable(strFileName, strName, bforce);
        }

        /// <summary>
        /// Registers the GeoSync source in the Application log on first use, which normally needs
        /// administrator rights; any failure is swallowed so logging never interrupts the caller.
        /// </summary>
        public void WriteEventLog(string msg)
        {
            try
            {
                string Source = "GeoSync";
                string logName = "Application";
                if (!EventLog.SourceExists(Source))
                    EventLog.CreateEventSource(Source, logName);
                EventLog.WriteEntry(Source, msg);
            }
            catch { }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // The interval box is re-enabled on every change and disabled again only after a valid
            // start.
            this.txtInterval.Enabled = true;
            if (checkBox1.Checked == true)
            {
                int nt = 0;
                // The interval must be a positive whole number of minutes; 10 gives timer1 600000
                // ms and a countdown starting at 00:10:00.
                if (int.TryParse(txtInterval.Text, out nt) && nt > 0)
                {
                    // timer1's Tick handler is empty, so the repeated sync is driven by timer2's
                    // countdown.
                    timer1.Interval = 1000 * nt * 60; //nt min
                    timer1.Enabled = true;
                    timer1.Start();
                    g4Mctrl1.SetText("Nedtælling startet");
                    g4Mctrl1.SetText("Synkronisering udføres om " + nt.ToString() + " minutter");
                    this.txtInterval.Enabled = false;
                    txtCountdown.Visible = true;
                    this.timer2time = new TimeSpan(0, 0, nt, 0, 0);
                    timer2.Interval = 1000;
                    timer2.Enabled = true;
                    timer2.Start();
                    txtCountdown.Text = this.timer2time.ToString();
                }
                else
                {
                    txtCountdown.Visible = false;
                    timer2.Stop();
                    // Unchecking the box re-enters this handler through the else branch, which
                    // stops both timers.
                    checkBox1.Checked = false;
                    g4Mctrl1.SetText("Angiv minut interval"); 
                    if (!m_autoRun)
                        MessageBox.Show("Angiv minut interval");
                }
            }
            else
            {
                txtCountdown.Visible = false;
                timer2.Stop();
                timer1.Stop();
                timer1.Enabled = false;
                g4Mctrl1.SetText("Timer-udførelse stoppet");
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {

        }

        private void frmWork_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Both closing events and the finalizer end MapInfo; after the first one nulls the
                // field, later attempts throw and are swallowed.
                this._mapInfoApp.Do("end mapinfo");
                this._mapInfoApp = null;
            }
            catch { }
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            this.timer2time = this.timer2time.Subtract(new TimeSpan(0, 0, 1));
            txtCountdown.Text = this.timer2time.ToString();
            // This fires when the remaining time is exactly zero, so a countdown from 00:10:00
            // reaches it after 600 ticks.
            if ((int)this.timer2time.TotalMinutes == 0 && this.timer2time.Seconds == 0)
            {
                // The timer is stopped before RunAll and restarted only afterwards, so the next
                // countdown begins when the sync returns.
                timer2.Stop();
                this.g4Mctrl1.RunAll(true);

                int nt = 0;
                // If the interval text no longer parses, the countdown stays stopped.
                if (int.TryParse(txtInterval.Text, out nt))
                {
                    this.timer2time  = new TimeSpan(0, 0, nt, 0, 0);
                    txtCountdown.Text = this.timer2time.ToString();
                    timer2.Start();
                    g4Mctrl1.SetText("Nedtælling startet");
                    g4Mctrl1.SetText("Synkronisering udføres om " + nt.ToString() + " minutter");
                }
            }
        }

        private void frmWork_Shown(object sender, EventArgs e)
        {
            try
            {
            // The timer controls are enabled only when the control reports an auto licence, and
            // any exception leaves them disabled.
            if (this.g4Mctrl1.HasAutoLic() == true) 
            {
                checkBox1.Enabled = true;
                this.txtInterval.Enabled = true;
            }
            }
            catch (Exception)
            { }
        }

        private void frmWorkMIAuto_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                this._mapInfoApp.Do("end mapinfo");
                this._mapInfoApp = null;
            }
            catch { }
        }


        /// <summary>
        /// Shows a modal table picker and returns "name@path", the form that GetTable splits on
        /// '@'; "C:\data\roads.tab" gives "roads@C:\data\roads.tab".
        /// </summary>
        string g4Mctrl1_SelectFeature(SyncLog sync, int type, List<myField> lstG4MFlds)
        {
            frmGetFeature frm = new frmGetFeature();
            frm.strTheme = sync.Theme;
            frm.lstG4MFlds = lstG4MFlds;
            frm.ShowDialog();
            return System.IO.Path.GetFileNameWithoutExtension(frm.strTabName) + "@" + frm.strTabName;
        }

        private string g4Mctrl1_DescribeFeature()
        {
            return null;
        }
    }
}
