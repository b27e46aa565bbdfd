namespace Taltezo.ClientConfiguration.Windowed.View.Wizards
{
    partial class MRUWizardMan1
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.stxGroupBox1 = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.mainRotPitch = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.mainRotYaw = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.stxLabel12 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.mainRotRoll = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.stxLabel10 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel18 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel14 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel15 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel16 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxGroupBox3 = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.arrDirDown = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.arrDirUp = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.arrDirPort = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.arrDirAft = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.arrDirStarboard = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.arrDirBow = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.stxGroupBox2 = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.connDirStarboard = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.connDirBow = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.connDirPort = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.connDirAft = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.connDirUp = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.connDirDown = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.stxLabel8 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel2 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel1 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.prevBtn = new Taltezo.UI.Controls.CaldeviaButton();
            this.nextBtn = new Taltezo.UI.Controls.CaldeviaButton();
            this.stxLabel3 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel5 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.mruPicture = new System.Windows.Forms.PictureBox();
            this.configNo = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxGroupBox1.SuspendLayout();
            this.stxGroupBox3.SuspendLayout();
            this.stxGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mruPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // stxGroupBox1
            // 
            this.stxGroupBox1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.stxGroupBox1.Controls.Add(this.mainRotPitch);
            this.stxGroupBox1.Controls.Add(this.mainRotYaw);
            this.stxGroupBox1.Controls.Add(this.stxLabel12);
            this.stxGroupBox1.Controls.Add(this.mainRotRoll);
            this.stxGroupBox1.Controls.Add(this.stxLabel10);
            this.stxGroupBox1.Controls.Add(this.stxLabel18);
            this.stxGroupBox1.Controls.Add(this.stxLabel14);
            this.stxGroupBox1.Controls.Add(this.stxLabel15);
            this.stxGroupBox1.Controls.Add(this.stxLabel16);
            this.stxGroupBox1.Controls.Add(this.stxGroupBox3);
            this.stxGroupBox1.Controls.Add(this.stxGroupBox2);
            this.stxGroupBox1.Controls.Add(this.stxLabel8);
            this.stxGroupBox1.Controls.Add(this.stxLabel2);
            this.stxGroupBox1.Controls.Add(this.stxLabel1);
            this.stxGroupBox1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxGroupBox1.Location = new System.Drawing.Point(421, 30);
            this.stxGroupBox1.Name = "stxGroupBox1";
            this.stxGroupBox1.Size = new System.Drawing.Size(318, 375);
            this.stxGroupBox1.TabIndex = 3;
            this.stxGroupBox1.TabStop = false;
            this.stxGroupBox1.Text = "Step 1 - Orientation";
            // 
            // mainRotPitch
            // 
            this.mainRotPitch.BackColor = System.Drawing.Color.White;
            this.mainRotPitch.Enabled = false;
            this.mainRotPitch.Font = new System.Drawing.Font("Arial", 9F);
            this.mainRotPitch.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.mainRotPitch.ForeColor = System.Drawing.Color.Black;
            this.mainRotPitch.Location = new System.Drawing.Point(141, 255);
            this.mainRotPitch.Name = "mainRotPitch";
            this.mainRotPitch.Size = new System.Drawing.Size(55, 21);
            this.mainRotPitch.TabIndex = 1;
            this.mainRotPitch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // mainRotYaw
            // 
            this.mainRotYaw.BackColor = System.Drawing.Color.White;
            this.mainRotYaw.Enabled = false;
            this.mainRotYaw.Font = new System.Drawing.Font("Arial", 9F);
            this.mainRotYaw.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.mainRotYaw.ForeColor = System.Drawing.Color.Black;
            this.mainRotYaw.Location = new System.Drawing.Point(242, 256);
            this.mainRotYaw.Name = "mainRotYaw";
            this.mainRotYaw.Size = new System.Drawing.Size(55, 21);
            this.mainRotYaw.TabIndex = 2;
            this.mainRotYaw.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // stxLabel12
            // 
            this.stxLabel12.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel12.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Normal;
            this.stxLabel12.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel12.ForeColor = System.Drawing.Color.Black;
            this.stxLabel12.Location = new System.Drawing.Point(299, 258);
            this.stxLabel12.Name = "stxLabel12";
            this.stxLabel12.Size = new System.Drawing.Size(10, 19);
            this.stxLabel12.TabIndex = 9;
            this.stxLabel12.Text = "°";
            this.stxLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.stxLabel12.WordWrap = true;
            // 
            // mainRotRoll
            // 
            this.mainRotRoll.BackColor = System.Drawing.Color.White;
            this.mainRotRoll.Enabled = false;
            this.mainRotRoll.Font = new System.Drawing.Font("Arial", 9F);
            this.mainRotRoll.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.mainRotRoll.ForeColor = System.Drawing.Color.Black;
            this.mainRotRoll.Location = new System.Drawing.Point(40, 255);
            this.mainRotRoll.Name = "mainRotRoll";
            this.mainRotRoll.Size = new System.Drawing.Size(55, 21);
            this.mainRotRoll.TabIndex = 0;
            this.mainRotRoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // stxLabel10
            // 
            this.stxLabel10.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel10.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Normal;
            this.stxLabel10.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel10.ForeColor = System.Drawing.Color.Black;
            this.stxLabel10.Location = new System.Drawing.Point(208, 258);
            this.stxLabel10.Name = "stxLabel10";
            this.stxLabel10.Size = new System.Drawing.Size(31, 19);
            this.stxLabel10.TabIndex = 8;
            this.stxLabel10.Text = "Yaw";
            this.stxLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.stxLabel10.WordWrap = true;
            // 
            // stxLabel18
            // 
            this.stxLabel18.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel18.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Normal;
            this.stxLabel18.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel18.ForeColor = System.Drawing.Color.Black;
            this.stxLabel18.Location = new System.Drawing.Point(7, 258);
            this.stxLabel18.Name = "stxLabel18";
            this.stxLabel18.Size = new System.Drawing.Size(32, 19);
            this.stxLabel18.TabIndex = 4;
            this.stxLabel18.Text = "Roll";
            this.stxLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.stxLabel18.WordWrap = true;
            // 
            // stxLabel14
            // 
            this.stxLabel14.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel14.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Normal;
            this.stxLabel14.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel14.ForeColor = System.Drawing.Color.Black;
            this.stxLabel14.Location = new System.Drawing.Point(103, 258);
            this.stxLabel14.Name = "stxLabel14";
            this.stxLabel14.Size = new System.Drawing.Size(36, 19);
            this.stxLabel14.TabIndex = 7;
            this.stxLabel14.Text = "Pitch";
            this.stxLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.stxLabel14.WordWrap = true;
            // 
            // stxLabel15
            // 
            this.stxLabel15.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel15.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Normal;
            this.stxLabel15.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel15.ForeColor = System.Drawing.Color.Black;
            this.stxLabel15.Location = new System.Drawing.Point(200, 258);
            this.stxLabel15.Name = "stxLabel15";
            this.stxLabel15.Size = new System.Drawing.Size(10, 19);
            this.stxLabel15.TabIndex = 6;
            this.stxLabel15.Text = "°";
            this.stxLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.stxLabel15.WordWrap = true;
            // 
            // stxLabel16
            // 
            this.stxLabel16.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel16.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Normal;
            this.stxLabel16.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel16.ForeColor = System.Drawing.Color.Black;
            this.stxLabel16.Location = new System.Drawing.Point(97, 258);
            this.stxLabel16.Name = "stxLabel16";
            this.stxLabel16.Size = new System.Drawing.Size(10, 19);
            this.stxLabel16.TabIndex = 5;
            this.stxLabel16.Text = "°";
            this.stxLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.stxLabel16.WordWrap = true;
            // 
            // stxGroupBox3
            // 
            this.stxGroupBox3.Controls.Add(this.arrDirDown);
            this.stxGroupBox3.Controls.Add(this.arrDirUp);
            this.stxGroupBox3.Controls.Add(this.arrDirPort);
            this.stxGroupBox3.Controls.Add(this.arrDirAft);
            this.stxGroupBox3.Controls.Add(this.arrDirStarboard);
            this.stxGroupBox3.Controls.Add(this.arrDirBow);
            this.stxGroupBox3.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxGroupBox3.Location = new System.Drawing.Point(163, 56);
            this.stxGroupBox3.Name = "stxGroupBox3";
            this.stxGroupBox3.Size = new System.Drawing.Size(128, 149);
            this.stxGroupBox3.TabIndex = 3;
            this.stxGroupBox3.TabStop = false;
            this.stxGroupBox3.Text = "+R arrow direction";
            // 
            // arrDirDown
            // 
            this.arrDirDown.AutoSize = true;
            this.arrDirDown.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.arrDirDown.Location = new System.Drawing.Point(7, 125);
            this.arrDirDown.Name = "arrDirDown";
            this.arrDirDown.Size = new System.Drawing.Size(55, 15);
            this.arrDirDown.TabIndex = 5;
            this.arrDirDown.TabStop = true;
            this.arrDirDown.Text = "Down";
            this.arrDirDown.UseVisualStyleBackColor = true;
            this.arrDirDown.CheckedChanged += new System.EventHandler(this.arrDir_CheckedChanged);
            // 
            // arrDirUp
            // 
            this.arrDirUp.AutoSize = true;
            this.arrDirUp.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.arrDirUp.Location = new System.Drawing.Point(7, 104);
            this.arrDirUp.Name = "arrDirUp";
            this.arrDirUp.Size = new System.Drawing.Size(39, 15);
            this.arrDirUp.TabIndex = 4;
            this.arrDirUp.TabStop = true;
            this.arrDirUp.Text = "Up";
            this.arrDirUp.UseVisualStyleBackColor = true;
            this.arrDirUp.CheckedChanged += new System.EventHandler(this.arrDir_CheckedChanged);
            // 
            // arrDirPort
            // 
            this.arrDirPort.AutoSize = true;
            this.arrDirPort.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.arrDirPort.Location = new System.Drawing.Point(7, 83);
            this.arrDirPort.Name = "arrDirPort";
            this.arrDirPort.Size = new System.Drawing.Size(45, 15);
            this.arrDirPort.TabIndex = 3;
            this.arrDirPort.TabStop = true;
            this.arrDirPort.Text = "Port";
            this.arrDirPort.UseVisualStyleBackColor = true;
            this.arrDirPort.CheckedChanged += new System.EventHandler(this.arrDir_CheckedChanged);
            // 
            // arrDirAft
            // 
            this.arrDirAft.AutoSize = true;
            this.arrDirAft.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.arrDirAft.Location = new System.Drawing.Point(7, 62);
            this.arrDirAft.Name = "arrDirAft";
            this.arrDirAft.Size = new System.Drawing.Size(36, 15);
            this.arrDirAft.TabIndex = 2;
            this.arrDirAft.TabStop = true;
            this.arrDirAft.Text = "Aft";
            this.arrDirAft.UseVisualStyleBackColor = true;
            this.arrDirAft.CheckedChanged += new System.EventHandler(this.arrDir_CheckedChanged);
            // 
            // arrDirStarboard
            // 
            this.arrDirStarboard.AutoSize = true;
            this.arrDirStarboard.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.arrDirStarboard.Location = new System.Drawing.Point(7, 41);
            this.arrDirStarboard.Name = "arrDirStarboard";
            this.arrDirStarboard.Size = new System.Drawing.Size(77, 15);
            this.arrDirStarboard.TabIndex = 1;
            this.arrDirStarboard.TabStop = true;
            this.arrDirStarboard.Text = "Starboard";
            this.arrDirStarboard.UseVisualStyleBackColor = true;
            this.arrDirStarboard.CheckedChanged += new System.EventHandler(this.arrDir_CheckedChanged);
            // 
            // arrDirBow
            // 
            this.arrDirBow.AutoSize = true;
            this.arrDirBow.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.arrDirBow.Location = new System.Drawing.Point(7, 20);
            this.arrDirBow.Name = "arrDirBow";
            this.arrDirBow.Size = new System.Drawing.Size(47, 15);
            this.arrDirBow.TabIndex = 0;
            this.arrDirBow.TabStop = true;
            this.arrDirBow.Text = "Bow";
            this.arrDirBow.UseVisualStyleBackColor = true;
            this.arrDirBow.CheckedChanged += new System.EventHandler(this.arrDir_CheckedChanged);
            // 
            // stxGroupBox2
            // 
            this.stxGroupBox2.Controls.Add(this.connDirStarboard);
            this.stxGroupBox2.Controls.Add(this.connDirBow);
            this.stxGroupBox2.Controls.Add(this.connDirPort);
            this.stxGroupBox2.Controls.Add(this.connDirAft);
            this.stxGroupBox2.Controls.Add(this.connDirUp);
            this.stxGroupBox2.Controls.Add(this.connDirDown);
            this.stxGroupBox2.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxGroupBox2.Location = new System.Drawing.Point(25, 56);
            this.stxGroupBox2.Name = "stxGroupBox2";
            this.stxGroupBox2.Size = new System.Drawing.Size(128, 149);
            this.stxGroupBox2.TabIndex = 3;
            this.stxGroupBox2.TabStop = false;
            this.stxGroupBox2.Text = "Connector direction";
            // 
            // connDirStarboard
            // 
            this.connDirStarboard.AutoSize = true;
            this.connDirStarboard.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.connDirStarboard.Location = new System.Drawing.Point(7, 125);
            this.connDirStarboard.Name = "connDirStarboard";
            this.connDirStarboard.Size = new System.Drawing.Size(77, 15);
            this.connDirStarboard.TabIndex = 5;
            this.connDirStarboard.TabStop = true;
            this.connDirStarboard.Text = "Starboard";
            this.connDirStarboard.UseVisualStyleBackColor = true;
            this.connDirStarboard.CheckedChanged += new System.EventHandler(this.connDir_CheckedChanged);
            // 
            // connDirBow
            // 
            this.connDirBow.AutoSize = true;
            this.connDirBow.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.connDirBow.Location = new System.Drawing.Point(7, 104);
            this.connDirBow.Name = "connDirBow";
            this.connDirBow.Size = new System.Drawing.Size(47, 15);
            this.connDirBow.TabIndex = 4;
            this.connDirBow.TabStop = true;
            this.connDirBow.Text = "Bow";
            this.connDirBow.UseVisualStyleBackColor = true;
            this.connDirBow.CheckedChanged += new System.EventHandler(this.connDir_CheckedChanged);
            // 
            // connDirPort
            // 
            this.connDirPort.AutoSize = true;
            this.connDirPort.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.connDirPort.Location = new System.Drawing.Point(7, 83);
            this.connDirPort.Name = "connDirPort";
            this.connDirPort.Size = new System.Drawing.Size(45, 15);
            this.connDirPort.TabIndex = 3;
            this.connDirPort.TabStop = true;
            this.connDirPort.Text = "Port";
            this.connDirPort.UseVisualStyleBackColor = true;
            this.connDirPort.CheckedChanged += new System.EventHandler(this.connDir_CheckedChanged);
            // 
            // connDirAft
            // 
            this.connDirAft.AutoSize = true;
            this.connDirAft.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.connDirAft.Location = new System.Drawing.Point(7, 62);
            this.connDirAft.Name = "connDirAft";
            this.connDirAft.Size = new System.Drawing.Size(36, 15);
            this.connDirAft.TabIndex = 2;
            this.connDirAft.TabStop = true;
            this.connDirAft.Text = "Aft";
            this.connDirAft.UseVisualStyleBackColor = true;
            this.connDirAft.CheckedChanged += new System.EventHandler(this.connDir_CheckedChanged);
            // 
            // connDirUp
            // 
            this.connDirUp.AutoSize = true;
            this.connDirUp.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.connDirUp.Location = new System.Drawing.Point(7, 41);
            this.connDirUp.Name = "connDirUp";
            this.connDirUp.Size = new System.Drawing.Size(39, 15);
            this.connDirUp.TabIndex = 1;
            this.connDirUp.TabStop = true;
            this.connDirUp.Text = "Up";
            this.connDirUp.UseVisualStyleBackColor = true;
            this.connDirUp.CheckedChanged += new System.EventHandler(this.connDir_CheckedChanged);
            // 
            // connDirDown
            // 
            this.connDirDown.AutoSize = true;
            this.connDirDown.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.connDirDown.Location = new System.Drawing.Point(7, 20);
            this.connDirDown.Name = "connDirDown";
            this.connDirDown.Size = new System.Drawing.Size(55, 15);
            this.connDirDown.TabIndex = 0;
            this.connDirDown.TabStop = true;
            this.connDirDown.Text = "Down";
            this.connDirDown.UseVisualStyleBackColor = true;
            this.connDirDown.CheckedChanged += new System.EventHandler(this.connDir_CheckedChanged);
            // 
            // stxLabel8
            // 
            this.stxLabel8.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel8.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Normal;
            this.stxLabel8.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel8.ForeColor = System.Drawing.Color.Black;
            this.stxLabel8.Location = new System.Drawing.Point(17, 341);
            this.stxLabel8.Name = "stxLabel8";
            this.stxLabel8.Size = new System.Drawing.Size(274, 31);
            this.stxLabel8.TabIndex = 0;
            this.stxLabel8.Text = "Press Next to enter offset angles in the Auto Mount process.";
            this.stxLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.stxLabel8.WordWrap = true;
            // 
            // stxLabel2
            // 
            this.stxLabel2.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel2.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Normal;
            this.stxLabel2.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel2.ForeColor = System.Drawing.Color.Black;
            this.stxLabel2.Location = new System.Drawing.Point(11, 235);
            this.stxLabel2.Name = "stxLabel2";
            this.stxLabel2.Size = new System.Drawing.Size(173, 15);
            this.stxLabel2.TabIndex = 0;
            this.stxLabel2.Text = "Main rotation";
            this.stxLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.stxLabel2.WordWrap = true;
            // 
            // stxLabel1
            // 
            this.stxLabel1.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel1.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Normal;
            this.stxLabel1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel1.ForeColor = System.Drawing.Color.Black;
            this.stxLabel1.Location = new System.Drawing.Point(17, 21);
            this.stxLabel1.Name = "stxLabel1";
            this.stxLabel1.Size = new System.Drawing.Size(252, 32);
            this.stxLabel1.TabIndex = 0;
            this.stxLabel1.Text = "Select orientation of MRU axis relatively to vessel axis";
            this.stxLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.stxLabel1.WordWrap = true;
            // 
            // prevBtn
            // 
            this.prevBtn.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.prevBtn.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Normal;
            this.prevBtn.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.prevBtn.ForeColor = System.Drawing.Color.Black;
            this.prevBtn.Location = new System.Drawing.Point(123, 362);
            this.prevBtn.Name = "prevBtn";
            this.prevBtn.Pushed = false;
            this.prevBtn.Size = new System.Drawing.Size(75, 24);
            this.prevBtn.TabIndex = 0;
            this.prevBtn.Text = "<<";
            this.prevBtn.ToggleButton = false;
            this.prevBtn.UseVisualStyleBackColor = true;
            this.prevBtn.Click += new System.EventHandler(this.prevBtn_Click);
            // 
            // nextBtn
            // 
            this.nextBtn.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.nextBtn.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Normal;
            this.nextBtn.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.nextBtn.ForeColor = System.Drawing.Color.Black;
            this.nextBtn.Location = new System.Drawing.Point(207, 362);
            this.nextBtn.Name = "nextBtn";
            this.nextBtn.Pushed = false;
            this.nextBtn.Size = new System.Drawing.Size(75, 24);
            this.nextBtn.TabIndex = 1;
            this.nextBtn.Text = ">>";
            this.nextBtn.ToggleButton = false;
            this.nextBtn.UseVisualStyleBackColor = true;
            this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
            // 
            // stxLabel3
            // 
            this.stxLabel3.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel3.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Normal;
            this.stxLabel3.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel3.ForeColor = System.Drawing.Color.Black;
            this.stxLabel3.Location = new System.Drawing.Point(71, 368);
            this.stxLabel3.Name = "stxLabel3";
            this.stxLabel3.Size = new System.Drawing.Size(46, 15);
            this.stxLabel3.TabIndex = 0;
            this.stxLabel3.Text = "Browse";
            this.stxLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.stxLabel3.WordWrap = true;
            // 
            // stxLabel5
            // 
            this.stxLabel5.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.stxLabel5.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Normal;
            this.stxLabel5.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.stxLabel5.ForeColor = System.Drawing.Color.Black;
            this.stxLabel5.Location = new System.Drawing.Point(288, 368);
            this.stxLabel5.Name = "stxLabel5";
            this.stxLabel5.Size = new System.Drawing.Size(54, 15);
            this.stxLabel5.TabIndex = 0;
            this.stxLabel5.Text = "Config #";
            this.stxLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mruPicture
            // 
            this.mruPicture.BackColor = System.Drawing.Color.Transparent;
            this.mruPicture.Image = global::Taltezo.ClientConfiguration.Properties.Resources.MRUV_Down_Starboard;
            this.mruPicture.Location = new System.Drawing.Point(3, 42);
            this.mruPicture.Name = "mruPicture";
            this.mruPicture.Size = new System.Drawing.Size(422, 291);
            this.mruPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.mruPicture.TabIndex = 5;
            this.mruPicture.TabStop = false;
            // 
            // configNo
            // 
            this.configNo.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.configNo.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Normal;
            this.configNo.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.configNo.ForeColor = System.Drawing.Color.Black;
            this.configNo.Location = new System.Drawing.Point(344, 368);
            this.configNo.Name = "configNo";
            this.configNo.Size = new System.Drawing.Size(62, 15);
            this.configNo.TabIndex = 0;
            this.configNo.Text = "<#>";
            this.configNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MRUWizardMan1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.stxGroupBox1);
            this.Controls.Add(this.mruPicture);
            this.Controls.Add(this.nextBtn);
            this.Controls.Add(this.prevBtn);
            this.Controls.Add(this.configNo);
            this.Controls.Add(this.stxLabel5);
            this.Controls.Add(this.stxLabel3);
            this.Name = "MRUWizardMan1";
            this.Size = new System.Drawing.Size(750, 450);
            this.stxGroupBox1.ResumeLayout(false);
            this.stxGroupBox1.PerformLayout();
            this.stxGroupBox3.ResumeLayout(false);
            this.stxGroupBox3.PerformLayout();
            this.stxGroupBox2.ResumeLayout(false);
            this.stxGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mruPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Taltezo.UI.Controls.CaldeviaGroupBox stxGroupBox1;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel1;
        private Taltezo.UI.Controls.CaldeviaGroupBox stxGroupBox2;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel8;
        private Taltezo.UI.Controls.CaldeviaTextBox mainRotPitch;
        private Taltezo.UI.Controls.CaldeviaTextBox mainRotYaw;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel12;
        private Taltezo.UI.Controls.CaldeviaTextBox mainRotRoll;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel10;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel18;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel14;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel15;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel16;
        private Taltezo.UI.Controls.CaldeviaGroupBox stxGroupBox3;
        private Taltezo.UI.Controls.CaldeviaRadioButton arrDirDown;
        private Taltezo.UI.Controls.CaldeviaRadioButton arrDirUp;
        private Taltezo.UI.Controls.CaldeviaRadioButton arrDirPort;
        private Taltezo.UI.Controls.CaldeviaRadioButton arrDirAft;
        private Taltezo.UI.Controls.CaldeviaRadioButton arrDirStarboard;
        private Taltezo.UI.Controls.CaldeviaRadioButton arrDirBow;
        private Taltezo.UI.Controls.CaldeviaRadioButton connDirStarboard;
        private Taltezo.UI.Controls.CaldeviaRadioButton connDirBow;
        private Taltezo.UI.Controls.CaldeviaRadioButton connDirPort;
        private Taltezo.UI.Controls.CaldeviaRadioButton connDirAft;
        private Taltezo.UI.Controls.CaldeviaRadioButton connDirUp;
        private Taltezo.UI.Controls.CaldeviaRadioButton connDirDown;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel2;
        private Taltezo.UI.Controls.CaldeviaButton prevBtn;
        private Taltezo.UI.Controls.CaldeviaButton nextBtn;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel3;
        private Taltezo.UI.Controls.CaldeviaLabel stxLabel5;
        private System.Windows.Forms.PictureBox mruPicture;
        private Taltezo.UI.Controls.CaldeviaLabel configNo;
    }
}
