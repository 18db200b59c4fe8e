namespace RalteTra.Forms.ChartInsertion {
    partial class InsertPartToWholeAnalsyis {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button PartToWholeColumn;
        private System.Windows.Forms.Button PartToWholeBar;
        private System.Windows.Forms.Label Column;
        private System.Windows.Forms.Label Bar;
        private System.Windows.Forms.Label PartToWhole;
        private System.Windows.Forms.Panel ShapesPanel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertPartToWholeAnalsyis));
            this.PartToWholeColumn = new System.Windows.Forms.Button();
            this.PartToWholeBar = new System.Windows.Forms.Button();
            this.Column = new System.Windows.Forms.Label();
            this.Bar = new System.Windows.Forms.Label();
            this.PartToWhole = new System.Windows.Forms.Label();
            this.ShapesPanel = new System.Windows.Forms.Panel();
            this.ShapesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // PartToWholeColumn
            // 
            resources.ApplyResources(this.PartToWholeColumn, "PartToWholeColumn");
            this.PartToWholeColumn.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.PartToWholeColumn.FlatAppearance.BorderSize = 0;
            this.PartToWholeColumn.Name = "PartToWholeColumn";
            this.PartToWholeColumn.UseVisualStyleBackColor = true;
            this.PartToWholeColumn.Click += new System.EventHandler(this.PartToWholeColumn_Click);
            // 
            // PartToWholeBar
            // 
            resources.ApplyResources(this.PartToWholeBar, "PartToWholeBar");
            this.PartToWholeBar.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.PartToWholeBar.FlatAppearance.BorderSize = 0;
            this.PartToWholeBar.Name = "PartToWholeBar";
            this.PartToWholeBar.UseVisualStyleBackColor = true;
            this.PartToWholeBar.Click += new System.EventHandler(this.PartToWholeBar_Click);
            // 
            // Column
            // 
            resources.ApplyResources(this.Column, "Column");
            this.Column.Name = "Column";
            // 
            // Bar
            // 
            resources.ApplyResources(this.Bar, "Bar");
            this.Bar.Name = "Bar";
            // 
            // PartToWhole
            // 
            resources.ApplyResources(this.PartToWhole, "PartToWhole");
            this.PartToWhole.Name = "PartToWhole";
            // 
            // ShapesPanel
            // 
            resources.ApplyResources(this.ShapesPanel, "ShapesPanel");
            this.ShapesPanel.BackColor = System.Drawing.SystemColors.MenuBar;
            this.ShapesPanel.Controls.Add(this.PartToWhole);
            this.ShapesPanel.Name = "ShapesPanel";
            // 
            // InsertPartToWholeAnalsyis
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ControlBox = false;
            this.Controls.Add(this.Bar);
            this.Controls.Add(this.Column);
            this.Controls.Add(this.PartToWholeBar);
            this.Controls.Add(this.PartToWholeColumn);
            this.Controls.Add(this.ShapesPanel);
            this.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsertPartToWholeAnalsyis";
            this.ShowInTaskbar = false;
            this.Deactivate += new System.EventHandler(this.InsertPartToWholeAnalysis_Deactivate);
            this.ShapesPanel.ResumeLayout(false);
            this.ShapesPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
