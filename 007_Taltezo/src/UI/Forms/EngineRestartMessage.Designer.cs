namespace Taltezo.UI.Forms
{
  partial class EngineRestartMessage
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
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.lblMessage = new Taltezo.UI.Controls.CaldeviaLabel();
      this.picShutdown = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.picShutdown)).BeginInit();
      this.SuspendLayout();
      // 
      // cbClose
      // 
      this.cbClose.Location = new System.Drawing.Point(391, 5);
      this.cbClose.UseWaitCursor = true;
      // 
      // lblMessage
      // 
      this.lblMessage.BackColor = System.Drawing.Color.Transparent;
      this.lblMessage.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
      this.lblMessage.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
      this.lblMessage.ForeColor = System.Drawing.Color.Black;
      this.lblMessage.Location = new System.Drawing.Point(114, 44);
      this.lblMessage.Name = "lblMessage";
      this.lblMessage.Size = new System.Drawing.Size(292, 96);
      this.lblMessage.TabIndex = 1;
      this.lblMessage.Text = "Please wait while the engine is shutting down...";
      this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblMessage.UseWaitCursor = true;
      this.lblMessage.WordWrap = true;
      // 
      // picShutdown
      // 
      this.picShutdown.Image = global::Taltezo.Properties.Resources.ShutdownEngine96x96;
      this.picShutdown.Location = new System.Drawing.Point(12, 44);
      this.picShutdown.Name = "picShutdown";
      this.picShutdown.Size = new System.Drawing.Size(96, 96);
      this.picShutdown.TabIndex = 2;
      this.picShutdown.TabStop = false;
      this.picShutdown.UseWaitCursor = true;
      // 
      // EngineRestartMessage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(418, 154);
      this.Controls.Add(this.picShutdown);
      this.Controls.Add(this.lblMessage);
      this.Name = "EngineRestartMessage";
      this.ShowCloseButton = true;
      this.ShowIcon = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "ShutdownMessage";
      this.TopMost = true;
      this.UseWaitCursor = true;
      this.Controls.SetChildIndex(this.lblMessage, 0);
      this.Controls.SetChildIndex(this.picShutdown, 0);
      ((System.ComponentModel.ISupportInitialize)(this.picShutdown)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    private Taltezo.UI.Controls.CaldeviaLabel lblMessage;
    private System.Windows.Forms.PictureBox picShutdown;
  }
}
