namespace MIGIS4MobileAuto{
    
    internal partial class frmWorkMIAuto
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWorkMIAuto));
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.txtInterval = new System.Windows.Forms.TextBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.txtCountdown = new System.Windows.Forms.TextBox();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.g4Mctrl1 = new GIS4Mobile.G4Mctrl();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBox1.AutoSize = true;
            this.checkBox1.Enabled = false;
            this.checkBox1.Location = new System.Drawing.Point(16, 602);
            this.checkBox1.Margin = new System.Windows.Forms.Padding(4);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(200, 21);
            this.checkBox1.TabIndex = 7;
            this.checkBox1.Text = "Aktiver timer, minutinterval:";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // txtInterval
            // 
            this.txtInterval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtInterval.Enabled = false;
            this.txtInterval.Location = new System.Drawing.Point(227, 599);
            this.txtInterval.Margin = new System.Windows.Forms.Padding(4);
            this.txtInterval.Name = "txtInterval";
            this.txtInterval.Size = new System.Drawing.Size(101, 22);
            this.txtInterval.TabIndex = 8;
            this.txtInterval.Text = "10";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // txtCountdown
            // 
            this.txtCountdown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtCountdown.Enabled = false;
            this.txtCountdown.Location = new System.Drawing.Point(337, 599);
            this.txtCountdown.Margin = new System.Windows.Forms.Padding(4);
            this.txtCountdown.Name = "txtCountdown";
            this.txtCountdown.Size = new System.Drawing.Size(101, 22);
            this.txtCountdown.TabIndex = 9;
            this.txtCountdown.Text = "10";
            this.txtCountdown.Visible = false;
            // 
            // timer2
            // 
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // g4Mctrl1
            // 
            this.g4Mctrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.g4Mctrl1.Location = new System.Drawing.Point(0, 0);
            this.g4Mctrl1.Margin = new System.Windows.Forms.Padding(5);
            this.g4Mctrl1.Name = "g4Mctrl1";
            this.g4Mctrl1.Size = new System.Drawing.Size(980, 588);
            this.g4Mctrl1.TabIndex = 0;
            this.g4Mctrl1.SelectFeature += new GIS4Mobile.G4Mctrl.SelectFeatureHandler(this.g4Mctrl1_SelectFeature);
            this.g4Mctrl1.GetFeatures += new GIS4Mobile.G4Mctrl.GetFeaturesHandler(this.g4Mctrl1_GetFeatures);
            this.g4Mctrl1.CreateFeature += new GIS4Mobile.G4Mctrl.CreateFeatureHandler(this.g4Mctrl1_CreateFeature);
            this.g4Mctrl1.GetFields += new GIS4Mobile.G4Mctrl.GetFieldsHandler(this.g4Mctrl1_GetFields);
            this.g4Mctrl1.DescribeFeature += new GIS4Mobile.G4Mctrl.DescribeFeatureHandler(this.g4Mctrl1_DescribeFeature);
            this.g4Mctrl1.GetTable += new GIS4Mobile.G4Mctrl.GetTableHandler(this.g4Mctrl1_GetTable);
            this.g4Mctrl1.VerifyTable += new GIS4Mobile.G4Mctrl.VerifyTableHandler(this.g4Mctrl1_VerifyTable);
            this.g4Mctrl1.GetFilespecForLayer += new GIS4Mobile.G4Mctrl.GetFilespecForLayerHandler(this.g4Mctrl1_GetFilespecForLayer);
            this.g4Mctrl1.Load += new System.EventHandler(this.g4Mctrl1_Load);
            // 
            // frmWorkMIAuto
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(980, 638);
            this.Controls.Add(this.txtCountdown);
            this.Controls.Add(this.txtInterval);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.g4Mctrl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWorkMIAuto";
            this.Text = "MIGeoSyncAuto";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWork_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmWorkMIAuto_FormClosed);
            this.Load += new System.EventHandler(this.frmWork_Load);
            this.Shown += new System.EventHandler(this.frmWork_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private GIS4Mobile.G4Mctrl g4Mctrl1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.TextBox txtInterval;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TextBox txtCountdown;
        private System.Windows.Forms.Timer timer2;
    }
}
