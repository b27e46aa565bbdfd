namespace Taltezo.UI.Forms
{
    partial class MainForm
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
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TopPanel = new System.Windows.Forms.Panel();
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.MainPanel = new System.Windows.Forms.Panel();
            this._topbarAlarmPanel = new Taltezo.UI.Controls.EventList.TopBarAlarmPanel();
            this.MenuPanel = new Taltezo.UI.Controls.MenuPanel.MenuPanel();
            this.SystemNamePanel = new Taltezo.UI.Controls.SystemNamePanel();
            this.SystemTimePanel = new Taltezo.UI.Controls.SystemTimePanel();
            this.SuspendLayout();
            // 
            // TopPanel
            // 
            this.TopPanel.BackColor = System.Drawing.Color.White;
            this.TopPanel.Location = new System.Drawing.Point(404, 60);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(212, 206);
            this.TopPanel.TabIndex = 7;
            // 
            // BottomPanel
            // 
            this.BottomPanel.BackColor = System.Drawing.Color.White;
            this.BottomPanel.Location = new System.Drawing.Point(404, 272);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new System.Drawing.Size(212, 218);
            this.BottomPanel.TabIndex = 8;
            // 
            // MainPanel
            // 
            this.MainPanel.BackColor = System.Drawing.Color.White;
            this.MainPanel.Location = new System.Drawing.Point(12, 60);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(386, 430);
            this.MainPanel.TabIndex = 11;
            // 
            // _topbarAlarmPanel
            // 
            this._topbarAlarmPanel.Location = new System.Drawing.Point(233, 0);
            this._topbarAlarmPanel.Name = "_topbarAlarmPanel";
            this._topbarAlarmPanel.Size = new System.Drawing.Size(243, 54);
            this._topbarAlarmPanel.TabIndex = 5;
            // 
            // MenuPanel
            // 
            this.MenuPanel.Location = new System.Drawing.Point(480, 0);
            this.MenuPanel.Name = "MenuPanel";
            this.MenuPanel.Size = new System.Drawing.Size(136, 54);
            this.MenuPanel.TabIndex = 6;
            // 
            // SystemNamePanel
            // 
            this.SystemNamePanel.Location = new System.Drawing.Point(12, 0);
            this.SystemNamePanel.Name = "SystemNamePanel";
            this.SystemNamePanel.Size = new System.Drawing.Size(95, 54);
            this.SystemNamePanel.SystemName = " GUI FW";
            this.SystemNamePanel.TabIndex = 15;
            // 
            // SystemTimePanel
            // 
            this.SystemTimePanel.Location = new System.Drawing.Point(109, 0);
            this.SystemTimePanel.Name = "SystemTimePanel";
            this.SystemTimePanel.ShowDate = true;
            this.SystemTimePanel.Size = new System.Drawing.Size(95, 54);
            this.SystemTimePanel.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(626, 499);
            this.ControlBox = false;
            this.Controls.Add(this.SystemTimePanel);
            this.Controls.Add(this.SystemNamePanel);
            this.Controls.Add(this._topbarAlarmPanel);
            this.Controls.Add(this.MenuPanel);
            this.Controls.Add(this.BottomPanel);
            this.Controls.Add(this.TopPanel);
            this.Controls.Add(this.MainPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
        #endregion
        private Taltezo.UI.Controls.SystemNamePanel SystemNamePanel;
        private Taltezo.UI.Controls.EventList.TopBarAlarmPanel _topbarAlarmPanel;
        private Taltezo.UI.Controls.MenuPanel.MenuPanel MenuPanel;
        private System.Windows.Forms.Panel TopPanel;
        private System.Windows.Forms.Panel BottomPanel;
        private System.Windows.Forms.Panel MainPanel;
        private Taltezo.UI.Controls.SystemTimePanel SystemTimePanel;
    }
}
