/*
 * A dialog that asks for a theme's .tab file. The caller sets strTheme and lstG4MFlds before
 * showing it and reads strTabName afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GIS4Mobile;

namespace MIGIS4Mobile
{
    /// <summary>
    /// Asks for the .tab file of a theme. strTabName stays "" when cancelled.
    /// </summary>
    public partial class frmGetFeature : Form
    {
        public string strTheme = "";
        public List<myField> lstG4MFlds = new List<myField>();
        public string strTabName = "";

        public frmGetFeature()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once when the form loads, so fields added to lstG4MFlds later are not shown.
        /// </summary>
        private void frmGetFeature_Load(object sender, EventArgs e)
        {
            lblTheme.Text = strTheme;
            foreach (myField fld in lstG4MFlds)
                lstFields.Items.Add(fld.Name);
        }

        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "MapInfo tables (*.tab)|*.tab";
                if (ofd.ShowDialog() == DialogResult.OK)
                    txtTabName.Text = ofd.FileName;
            }
        }

        /// <summary>
        /// Only OK copies the typed or browsed path, which is not checked. Cancel or closing the
        /// window leaves strTabName unchanged.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            strTabName = txtTabName.Text;
        }
    }
}
