namespace SharpSetup.UI.Controls
{
    partial class SimpleDiskCostBox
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleDiskCostBox));
            this.gbDiskSpace = new System.Windows.Forms.GroupBox();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lblDiskNameActual = new System.Windows.Forms.Label();
			this.lblSpaceRequired = new System.Windows.Forms.Label();
			this.lblSpaceRemains = new System.Windows.Forms.Label();
			this.lblSpaceRequiredAmount = new System.Windows.Forms.Label();
			this.lblSpaceRemainsAmount = new System.Windows.Forms.Label();
			this.lblSpaceTotal = new System.Windows.Forms.Label();
			this.lblSpaceFree = new System.Windows.Forms.Label();
			this.lblSpaceTotalAmount = new System.Windows.Forms.Label();
			this.lblSpaceFreeAmount = new System.Windows.Forms.Label();
            this.lblDiskName = new System.Windows.Forms.Label();
            this.gbDiskSpace.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbDiskSpace
            // 
            this.gbDiskSpace.Controls.Add(this.tlpMain);
            resources.ApplyResources(this.gbDiskSpace, "gbDiskSpace");
            this.gbDiskSpace.Name = "gbDiskSpace";
            this.gbDiskSpace.TabStop = false;
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.lblDiskNameActual, 1, 0);
            this.tlpMain.Controls.Add(this.lblSpaceRequired, 0, 3);
            this.tlpMain.Controls.Add(this.lblSpaceRemains, 0, 4);
            this.tlpMain.Controls.Add(this.lblSpaceRequiredAmount, 1, 3);
            this.tlpMain.Controls.Add(this.lblSpaceRemainsAmount, 1, 4);
            this.tlpMain.Controls.Add(this.lblSpaceTotal, 0, 1);
            this.tlpMain.Controls.Add(this.lblSpaceFree, 0, 2);
            this.tlpMain.Controls.Add(this.lblSpaceTotalAmount, 1, 1);
            this.tlpMain.Controls.Add(this.lblSpaceFreeAmount, 1, 2);
            this.tlpMain.Controls.Add(this.lblDiskName, 0, 0);
            this.tlpMain.Name = "tlpMain";
            // 
            // lblDiskNameActual
            // 
            resources.ApplyResources(this.lblDiskNameActual, "lblDiskNameActual");
            this.lblDiskNameActual.Name = "lblDiskNameActual";
            // 
            // lblSpaceRequired
            // 
            resources.ApplyResources(this.lblSpaceRequired, "lblSpaceRequired");
            this.lblSpaceRequired.Name = "lblSpaceRequired";
            // 
            // lblSpaceRemains
            // 
            resources.ApplyResources(this.lblSpaceRemains, "lblSpaceRemains");
            this.lblSpaceRemains.Name = "lblSpaceRemains";
            // 
            // lblSpaceRequiredAmount
            // 
            resources.ApplyResources(this.lblSpaceRequiredAmount, "lblSpaceRequiredAmount");
            this.lblSpaceRequiredAmount.Name = "lblSpaceRequiredAmount";
            // 
            // lblSpaceRemainsAmount
            // 
            resources.ApplyResources(this.lblSpaceRemainsAmount, "lblSpaceRemainsAmount");
            this.lblSpaceRemainsAmount.Name = "lblSpaceRemainsAmount";
            // 
            // lblSpaceTotal
            // 
            resources.ApplyResources(this.lblSpaceTotal, "lblSpaceTotal");
            this.lblSpaceTotal.Name = "lblSpaceTotal";
            // 
            // lblSpaceFree
            // 
            resources.ApplyResources(this.lblSpaceFree, "lblSpaceFree");
            this.lblSpaceFree.Name = "lblSpaceFree";
            // 
            // lblSpaceTotalAmount
            // 
            resources.ApplyResources(this.lblSpaceTotalAmount, "lblSpaceTotalAmount");
            this.lblSpaceTotalAmount.Name = "lblSpaceTotalAmount";
            // 
            // lblSpaceFreeAmount
            // 
            resources.ApplyResources(this.lblSpaceFreeAmount, "lblSpaceFreeAmount");
            this.lblSpaceFreeAmount.Name = "lblSpaceFreeAmount";
            // 
            // lblDiskName
            // 
            resources.ApplyResources(this.lblDiskName, "lblDiskName");
            this.lblDiskName.Name = "lblDiskName";
            // 
            // SimpleDiskCostBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbDiskSpace);
            this.Name = "SimpleDiskCostBox";
            this.Load += new System.EventHandler(this.SimpleDiskCostBox_Load_1);
            this.gbDiskSpace.ResumeLayout(false);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.GroupBox gbDiskSpace;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Label lblSpaceRequired;
        private System.Windows.Forms.Label lblSpaceRemains;
        private System.Windows.Forms.Label lblSpaceRequiredAmount;
        private System.Windows.Forms.Label lblSpaceRemainsAmount;
        private System.Windows.Forms.Label lblSpaceTotal;
        private System.Windows.Forms.Label lblSpaceFree;
        private System.Windows.Forms.Label lblSpaceTotalAmount;
        private System.Windows.Forms.Label lblSpaceFreeAmount;
        private System.Windows.Forms.Label lblDiskNameActual;
        private System.Windows.Forms.Label lblDiskName;
    }
}
