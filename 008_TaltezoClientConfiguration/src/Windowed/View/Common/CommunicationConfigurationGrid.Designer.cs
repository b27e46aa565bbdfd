namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
  partial class CommunicationConfigurationGrid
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
      if (disposing)
        Taltezo.UI.Drawing.CaldeviaColours.SystemColoursChanged -= OnSystemColoursChanged;
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.interfaceList = new Taltezo.UI.Controls.CaldeviaListView();
      this.Interface = new System.Windows.Forms.ColumnHeader();
      this.Type = new System.Windows.Forms.ColumnHeader();
      this.Direction = new System.Windows.Forms.ColumnHeader();
      this.Properties = new System.Windows.Forms.ColumnHeader();
      this.Description = new System.Windows.Forms.ColumnHeader();
      this.lblOk = new Taltezo.UI.Controls.CaldeviaLabel();
      this.lblDisabled = new Taltezo.UI.Controls.CaldeviaLabel();
      this.lblError = new Taltezo.UI.Controls.CaldeviaLabel();
      this.pictureDisabled = new System.Windows.Forms.PictureBox();
      this.pictureOk = new System.Windows.Forms.PictureBox();
      this.pictureError = new System.Windows.Forms.PictureBox();
      this.lblSpacer2 = new Taltezo.UI.Controls.CaldeviaLabel();
      this.lblSpacer = new Taltezo.UI.Controls.CaldeviaLabel();
      this.pictureWarning = new System.Windows.Forms.PictureBox();
      this.lblWarning = new Taltezo.UI.Controls.CaldeviaLabel();
      this.lblSpacer3 = new Taltezo.UI.Controls.CaldeviaLabel();
      this.stxLabel1 = new Taltezo.UI.Controls.CaldeviaLabel();
      this.lblMessage = new Taltezo.UI.Controls.CaldeviaLabel();
      ((System.ComponentModel.ISupportInitialize)(this.pictureDisabled)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureOk)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureError)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureWarning)).BeginInit();
      this.SuspendLayout();
      // 
      // interfaceList
      // 
      this.interfaceList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.interfaceList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.interfaceList.CheckBoxes = true;
      this.interfaceList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Interface,
            this.Type,
            this.Direction,
            this.Properties,
            this.Description});
      this.interfaceList.FullRowSelect = true;
      this.interfaceList.GridLines = true;
      this.interfaceList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.interfaceList.HideSelection = false;
      this.interfaceList.Location = new System.Drawing.Point(0, 0);
      this.interfaceList.MultiSelect = false;
      this.interfaceList.Name = "interfaceList";
      this.interfaceList.ShowGroups = false;
      this.interfaceList.ShowItemToolTips = true;
      this.interfaceList.Size = new System.Drawing.Size(649, 175);
      this.interfaceList.TabIndex = 0;
      this.interfaceList.UseCompatibleStateImageBehavior = false;
      this.interfaceList.View = System.Windows.Forms.View.Details;
      this.interfaceList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.interfaceList_ItemChecked);
      this.interfaceList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.interfaceList_ItemCheck);
      this.interfaceList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.interfaceList_MouseUp);
      this.interfaceList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.interfaceList_MouseDown);
      this.interfaceList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.OnItemSelectionChanged);
      // 
      // Interface
      // 
      this.Interface.Text = "Interface";
      this.Interface.Width = 146;
      // 
      // Type
      // 
      this.Type.Text = "Type";
      // 
      // Direction
      // 
      this.Direction.Text = "Direction";
      this.Direction.Width = 65;
      // 
      // Properties
      // 
      this.Properties.Text = "I/O Properties";
      this.Properties.Width = 200;
      // 
      // Description
      // 
      this.Description.Text = "Description";
      this.Description.Width = 175;
      // 
      // lblOk
      // 
      this.lblOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.lblOk.AutoSize = true;
      this.lblOk.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
      this.lblOk.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.WindowText;
      this.lblOk.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
      this.lblOk.ForeColor = System.Drawing.Color.Black;
      this.lblOk.Location = new System.Drawing.Point(460, 178);
      this.lblOk.Name = "lblOk";
      this.lblOk.Size = new System.Drawing.Size(24, 15);
      this.lblOk.TabIndex = 1;
      this.lblOk.Text = "OK";
      this.lblOk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblDisabled
      // 
      this.lblDisabled.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.lblDisabled.AutoSize = true;
      this.lblDisabled.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
      this.lblDisabled.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.WindowText;
      this.lblDisabled.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
      this.lblDisabled.ForeColor = System.Drawing.Color.Black;
      this.lblDisabled.Location = new System.Drawing.Point(375, 178);
      this.lblDisabled.Name = "lblDisabled";
      this.lblDisabled.Size = new System.Drawing.Size(57, 15);
      this.lblDisabled.TabIndex = 1;
      this.lblDisabled.Text = "Disabled";
      this.lblDisabled.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblError
      // 
      this.lblError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.lblError.AutoSize = true;
      this.lblError.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
      this.lblError.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.WindowText;
      this.lblError.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
      this.lblError.ForeColor = System.Drawing.Color.Black;
      this.lblError.Location = new System.Drawing.Point(594, 178);
      this.lblError.Name = "lblError";
      this.lblError.Size = new System.Drawing.Size(34, 15);
      this.lblError.TabIndex = 3;
      this.lblError.Text = "Error";
      this.lblError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // pictureDisabled
      // 
      this.pictureDisabled.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.pictureDisabled.ImageLocation = "";
      this.pictureDisabled.Location = new System.Drawing.Point(357, 177);
      this.pictureDisabled.Name = "pictureDisabled";
      this.pictureDisabled.Size = new System.Drawing.Size(16, 16);
      this.pictureDisabled.TabIndex = 5;
      this.pictureDisabled.TabStop = false;
      // 
      // pictureOk
      // 
      this.pictureOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.pictureOk.Location = new System.Drawing.Point(442, 177);
      this.pictureOk.Name = "pictureOk";
      this.pictureOk.Size = new System.Drawing.Size(16, 16);
      this.pictureOk.TabIndex = 6;
      this.pictureOk.TabStop = false;
      // 
      // pictureError
      // 
      this.pictureError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.pictureError.Location = new System.Drawing.Point(576, 177);
      this.pictureError.Name = "pictureError";
      this.pictureError.Size = new System.Drawing.Size(16, 16);
      this.pictureError.TabIndex = 7;
      this.pictureError.TabStop = false;
      // 
      // lblSpacer2
      // 
      this.lblSpacer2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.lblSpacer2.AutoSize = true;
      this.lblSpacer2.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
      this.lblSpacer2.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.WindowText;
      this.lblSpacer2.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
      this.lblSpacer2.ForeColor = System.Drawing.Color.Black;
      this.lblSpacer2.Location = new System.Drawing.Point(483, 178);
      this.lblSpacer2.Name = "lblSpacer2";
      this.lblSpacer2.Size = new System.Drawing.Size(10, 15);
      this.lblSpacer2.TabIndex = 10;
      this.lblSpacer2.Text = "|";
      this.lblSpacer2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // lblSpacer
      // 
      this.lblSpacer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.lblSpacer.AutoSize = true;
      this.lblSpacer.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
      this.lblSpacer.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.WindowText;
      this.lblSpacer.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
      this.lblSpacer.ForeColor = System.Drawing.Color.Black;
      this.lblSpacer.Location = new System.Drawing.Point(428, 178);
      this.lblSpacer.Name = "lblSpacer";
      this.lblSpacer.Size = new System.Drawing.Size(10, 15);
      this.lblSpacer.TabIndex = 11;
      this.lblSpacer.Text = "|";
      this.lblSpacer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // pictureWarning
      // 
      this.pictureWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.pictureWarning.ImageLocation = "";
      this.pictureWarning.Location = new System.Drawing.Point(497, 177);
      this.pictureWarning.Name = "pictureWarning";
      this.pictureWarning.Size = new System.Drawing.Size(16, 16);
      this.pictureWarning.TabIndex = 12;
      this.pictureWarning.TabStop = false;
      // 
      // lblWarning
      // 
      this.lblWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.lblWarning.AutoSize = true;
      this.lblWarning.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
      this.lblWarning.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.WindowText;
      this.lblWarning.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
      this.lblWarning.ForeColor = System.Drawing.Color.Black;
      this.lblWarning.Location = new System.Drawing.Point(515, 178);
      this.lblWarning.Name = "lblWarning";
      this.lblWarning.Size = new System.Drawing.Size(53, 15);
      this.lblWarning.TabIndex = 13;
      this.lblWarning.Text = "Warning";
      this.lblWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblSpacer3
      // 
      this.lblSpacer3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.lblSpacer3.AutoSize = true;
      this.lblSpacer3.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
      this.lblSpacer3.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.WindowText;
      this.lblSpacer3.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
      this.lblSpacer3.ForeColor = System.Drawing.Color.Black;
      this.lblSpacer3.Location = new System.Drawing.Point(562, 178);
      this.lblSpacer3.Name = "lblSpacer3";
      this.lblSpacer3.Size = new System.Drawing.Size(10, 15);
      this.lblSpacer3.TabIndex = 14;
      this.lblSpacer3.Text = "|";
      this.lblSpacer3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // stxLabel1
      // 
      this.stxLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.stxLabel1.AutoSize = true;
      this.stxLabel1.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
      this.stxLabel1.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.WindowText;
      this.stxLabel1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
      this.stxLabel1.ForeColor = System.Drawing.Color.Black;
      this.stxLabel1.Location = new System.Drawing.Point(562, 178);
      this.stxLabel1.Name = "stxLabel1";
      this.stxLabel1.Size = new System.Drawing.Size(10, 15);
      this.stxLabel1.TabIndex = 10;
      this.stxLabel1.Text = "|";
      this.stxLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // lblMessage
      // 
      this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lblMessage.AutoSize = true;
      this.lblMessage.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
      this.lblMessage.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.WindowText;
      this.lblMessage.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
      this.lblMessage.ForeColor = System.Drawing.Color.Black;
      this.lblMessage.Location = new System.Drawing.Point(4, 177);
      this.lblMessage.Name = "lblMessage";
      this.lblMessage.Size = new System.Drawing.Size(64, 15);
      this.lblMessage.TabIndex = 15;
      this.lblMessage.Text = "[Message]";
      this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // CommunicationConfigurationGrid
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.lblMessage);
      this.Controls.Add(this.lblSpacer3);
      this.Controls.Add(this.lblWarning);
      this.Controls.Add(this.lblError);
      this.Controls.Add(this.lblDisabled);
      this.Controls.Add(this.lblOk);
      this.Controls.Add(this.pictureWarning);
      this.Controls.Add(this.lblSpacer);
      this.Controls.Add(this.stxLabel1);
      this.Controls.Add(this.lblSpacer2);
      this.Controls.Add(this.pictureError);
      this.Controls.Add(this.pictureOk);
      this.Controls.Add(this.pictureDisabled);
      this.Controls.Add(this.interfaceList);
      this.Name = "CommunicationConfigurationGrid";
      this.Size = new System.Drawing.Size(649, 195);
      ((System.ComponentModel.ISupportInitialize)(this.pictureDisabled)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureOk)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureError)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureWarning)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.ColumnHeader Interface;
    private System.Windows.Forms.ColumnHeader Type;
    private System.Windows.Forms.ColumnHeader Direction;
    private System.Windows.Forms.ColumnHeader Properties;
    private System.Windows.Forms.ColumnHeader Description;
    public Taltezo.UI.Controls.CaldeviaListView interfaceList;
    private Taltezo.UI.Controls.CaldeviaLabel lblOk;
    private Taltezo.UI.Controls.CaldeviaLabel lblDisabled;
    private Taltezo.UI.Controls.CaldeviaLabel lblError;
    public System.Windows.Forms.PictureBox pictureDisabled;
    public System.Windows.Forms.PictureBox pictureError;
    public System.Windows.Forms.PictureBox pictureOk;
    private Taltezo.UI.Controls.CaldeviaLabel lblSpacer2;
    private Taltezo.UI.Controls.CaldeviaLabel lblSpacer;
    public System.Windows.Forms.PictureBox pictureWarning;
    private Taltezo.UI.Controls.CaldeviaLabel lblWarning;
    private Taltezo.UI.Controls.CaldeviaLabel lblSpacer3;
    private Taltezo.UI.Controls.CaldeviaLabel stxLabel1;
    private Taltezo.UI.Controls.CaldeviaLabel lblMessage;
  }
}
