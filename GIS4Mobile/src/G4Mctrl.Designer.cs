namespace GIS4Mobile
{
    public partial class G4Mctrl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstThemes = new System.Windows.Forms.ListBox();
            this.cboTable = new System.Windows.Forms.ComboBox();
            this.cboField = new System.Windows.Forms.ComboBox();
            this.cmdSelect = new System.Windows.Forms.Button();
            this.cmdCreate = new System.Windows.Forms.Button();
            this.cmdVerify = new System.Windows.Forms.Button();
            this.cmdRunAll = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lstMsg = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lstThemes
            // 
            this.lstThemes.Location = new System.Drawing.Point(8, 8);
            this.lstThemes.Name = "lstThemes";
            this.lstThemes.Size = new System.Drawing.Size(220, 260);
            this.lstThemes.TabIndex = 0;
            this.lstThemes.SelectedIndexChanged += new System.EventHandler(this.lstThemes_SelectedIndexChanged);
            // 
            // cboTable
            // 
            this.cboTable.Location = new System.Drawing.Point(240, 8);
            this.cboTable.Name = "cboTable";
            this.cboTable.Size = new System.Drawing.Size(500, 24);
            this.cboTable.TabIndex = 1;
            // 
            // cboField
            // 
            this.cboField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboField.Location = new System.Drawing.Point(240, 40);
            this.cboField.Name = "cboField";
            this.cboField.Size = new System.Drawing.Size(250, 24);
            this.cboField.TabIndex = 2;
            // 
            // cmdSelect
            // 
            this.cmdSelect.Location = new System.Drawing.Point(240, 72);
            this.cmdSelect.Name = "cmdSelect";
            this.cmdSelect.Size = new System.Drawing.Size(110, 28);
            this.cmdSelect.TabIndex = 3;
            this.cmdSelect.Text = "Select table";
            this.cmdSelect.Click += new System.EventHandler(this.cmdSelect_Click);
            // 
            // cmdCreate
            // 
            this.cmdCreate.Location = new System.Drawing.Point(360, 72);
            this.cmdCreate.Name = "cmdCreate";
            this.cmdCreate.Size = new System.Drawing.Size(110, 28);
            this.cmdCreate.TabIndex = 4;
            this.cmdCreate.Text = "Create table";
            this.cmdCreate.Click += new System.EventHandler(this.cmdCreate_Click);
            // 
            // cmdVerify
            // 
            this.cmdVerify.Location = new System.Drawing.Point(480, 72);
            this.cmdVerify.Name = "cmdVerify";
            this.cmdVerify.Size = new System.Drawing.Size(110, 28);
            this.cmdVerify.TabIndex = 5;
            this.cmdVerify.Text = "Verify";
            this.cmdVerify.Click += new System.EventHandler(this.cmdVerify_Click);
            // 
            // cmdRunAll
            // 
            this.cmdRunAll.Location = new System.Drawing.Point(600, 72);
            this.cmdRunAll.Name = "cmdRunAll";
            this.cmdRunAll.Size = new System.Drawing.Size(110, 28);
            this.cmdRunAll.TabIndex = 6;
            this.cmdRunAll.Text = "Run all";
            this.cmdRunAll.Click += new System.EventHandler(this.cmdRunAll_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.Location = new System.Drawing.Point(8, 560);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(964, 20);
            this.lblStatus.TabIndex = 8;
            // 
            // lstMsg
            // 
            this.lstMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstMsg.HorizontalScrollbar = true;
            this.lstMsg.Location = new System.Drawing.Point(8, 280);
            this.lstMsg.Name = "lstMsg";
            this.lstMsg.Size = new System.Drawing.Size(964, 270);
            this.lstMsg.TabIndex = 7;
            // 
            // G4Mctrl
            // 
            this.Controls.Add(this.lstMsg);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.cmdRunAll);
            this.Controls.Add(this.cmdVerify);
            this.Controls.Add(this.cmdCreate);
            this.Controls.Add(this.cmdSelect);
            this.Controls.Add(this.cboField);
            this.Controls.Add(this.cboTable);
            this.Controls.Add(this.lstThemes);
            this.Name = "G4Mctrl";
            this.Size = new System.Drawing.Size(980, 588);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ListBox lstThemes;
        private System.Windows.Forms.ComboBox cboTable;
        private System.Windows.Forms.ComboBox cboField;
        private System.Windows.Forms.Button cmdSelect;
        private System.Windows.Forms.Button cmdCreate;
        private System.Windows.Forms.Button cmdVerify;
        private System.Windows.Forms.Button cmdRunAll;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ListBox lstMsg;
    }
}
