namespace SharpSetup.UI.Controls
{
    partial class SqlServerSelector
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlServerSelector));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.cbServer = new System.Windows.Forms.ComboBox();
            this.gbAuthentication = new System.Windows.Forms.GroupBox();
            this.tlpAuthenticationData = new System.Windows.Forms.TableLayoutPanel();
            this.lblUsername = new System.Windows.Forms.Label();
            this.rbSqlAuthentication = new System.Windows.Forms.RadioButton();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.rbWindowsAuthentication = new System.Windows.Forms.RadioButton();
            this.lblServer = new System.Windows.Forms.Label();
            this.btnTest = new System.Windows.Forms.Button();
            this.tlpMain.SuspendLayout();
            this.gbAuthentication.SuspendLayout();
            this.tlpAuthenticationData.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.cbServer, 1, 0);
            this.tlpMain.Controls.Add(this.gbAuthentication, 0, 1);
            this.tlpMain.Controls.Add(this.lblServer, 0, 0);
            this.tlpMain.Controls.Add(this.btnTest, 1, 2);
            this.tlpMain.Name = "tlpMain";
            // 
            // cbServer
            // 
            resources.ApplyResources(this.cbServer, "cbServer");
            this.cbServer.FormattingEnabled = true;
            this.cbServer.Name = "cbServer";
            // 
            // gbAuthentication
            // 
            resources.ApplyResources(this.gbAuthentication, "gbAuthentication");
            this.tlpMain.SetColumnSpan(this.gbAuthentication, 2);
            this.gbAuthentication.Controls.Add(this.tlpAuthenticationData);
            this.gbAuthentication.Name = "gbAuthentication";
            this.gbAuthentication.TabStop = false;
            // 
            // tlpAuthenticationData
            // 
            resources.ApplyResources(this.tlpAuthenticationData, "tlpAuthenticationData");
            this.tlpAuthenticationData.Controls.Add(this.lblUsername, 0, 2);
            this.tlpAuthenticationData.Controls.Add(this.rbSqlAuthentication, 0, 1);
            this.tlpAuthenticationData.Controls.Add(this.tbPassword, 1, 3);
            this.tlpAuthenticationData.Controls.Add(this.lblPassword, 0, 3);
            this.tlpAuthenticationData.Controls.Add(this.tbUsername, 1, 2);
            this.tlpAuthenticationData.Controls.Add(this.rbWindowsAuthentication, 0, 0);
            this.tlpAuthenticationData.Name = "tlpAuthenticationData";
            // 
            // lblUsername
            // 
            resources.ApplyResources(this.lblUsername, "lblUsername");
            this.lblUsername.Name = "lblUsername";
            // 
            // rbSqlAuthentication
            // 
            resources.ApplyResources(this.rbSqlAuthentication, "rbSqlAuthentication");
            this.tlpAuthenticationData.SetColumnSpan(this.rbSqlAuthentication, 2);
            this.rbSqlAuthentication.Name = "rbSqlAuthentication";
            this.rbSqlAuthentication.TabStop = true;
            this.rbSqlAuthentication.UseVisualStyleBackColor = true;
            // 
            // tbPassword
            // 
            resources.ApplyResources(this.tbPassword, "tbPassword");
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.UseSystemPasswordChar = true;
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // tbUsername
            // 
            resources.ApplyResources(this.tbUsername, "tbUsername");
            this.tbUsername.Name = "tbUsername";
            // 
            // rbWindowsAuthentication
            // 
            resources.ApplyResources(this.rbWindowsAuthentication, "rbWindowsAuthentication");
            this.rbWindowsAuthentication.Checked = true;
            this.tlpAuthenticationData.SetColumnSpan(this.rbWindowsAuthentication, 2);
            this.rbWindowsAuthentication.Name = "rbWindowsAuthentication";
            this.rbWindowsAuthentication.TabStop = true;
            this.rbWindowsAuthentication.UseVisualStyleBackColor = true;
            // 
            // lblServer
            // 
            resources.ApplyResources(this.lblServer, "lblServer");
            this.lblServer.Name = "lblServer";
            // 
            // btnTest
            // 
            resources.ApplyResources(this.btnTest, "btnTest");
            this.btnTest.Name = "btnTest";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // SqlServerSelector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "SqlServerSelector";
            this.Load += new System.EventHandler(this.SqlServerSelector_Load);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.gbAuthentication.ResumeLayout(false);
            this.gbAuthentication.PerformLayout();
            this.tlpAuthenticationData.ResumeLayout(false);
            this.tlpAuthenticationData.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.ComboBox cbServer;
        private System.Windows.Forms.GroupBox gbAuthentication;
        private System.Windows.Forms.TableLayoutPanel tlpAuthenticationData;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.RadioButton rbSqlAuthentication;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox tbUsername;
        private System.Windows.Forms.RadioButton rbWindowsAuthentication;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.Button btnTest;
    }
}
