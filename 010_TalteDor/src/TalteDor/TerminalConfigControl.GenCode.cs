/*
 * Builds a fixed-size WinForms user control made of a header strip and a two-tab control. The
 * Terminal tab holds a multiline scrolling text box, a command combo box with send and pause
 * buttons, a status panel that starts at "Loading...", and four numbered levels of six buttons
 * each labelled "Empty". The HotKeys tab holds four matching pages of six name/value text box
 * pairs. No event handlers are attached here. Tab controls, tab pages and the header are private,
 * while the interactive controls are protected fields that derived classes can reach.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalteDor
{
    public class TerminalConfigControl : UserControl
    {
        /// <summary>
        /// Dispose releases this container only when it has been set.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Every control field stays null until InitializeComponent has built the tree, so any
        /// setup that touches controls must run after this call.
        /// </summary>
        public TerminalConfigControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Managed children are released only on an explicit Dispose (disposing true), not from
            // the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call also disposes the child controls in Controls and frees the window
            // handle, so it must always run.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelContent = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.tabControlTerminal = new System.Windows.Forms.TabControl();
            this.tabPageTerminal = new System.Windows.Forms.TabPage();
            this.checkBoxVerboseTerminalEnabled = new System.Windows.Forms.CheckBox();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelStatusTitle = new System.Windows.Forms.Label();
            this.checkBoxJShowUpdateEnabled = new System.Windows.Forms.CheckBox();
            this.textBoxTerminal = new System.Windows.Forms.TextBox();
            this.tabControlHotkeyLevels = new System.Windows.Forms.TabControl();
            this.tabPageHKLevel1 = new System.Windows.Forms.TabPage();
            this.button6Lvl1 = new System.Windows.Forms.Button();
            this.button5Lvl1 = new System.Windows.Forms.Button();
            this.button4Lvl1 = new System.Windows.Forms.Button();
            this.button3Lvl1 = new System.Windows.Forms.Button();
            this.button2Lvl1 = new System.Windows.Forms.Button();
            this.button1Lvl1 = new System.Windows.Forms.Button();
            this.tabPageHKLevel2 = new System.Windows.Forms.TabPage();
            this.button6Lvl2 = new System.Windows.Forms.Button();
            this.button5Lvl2 = new System.Windows.Forms.Button();
            this.button4Lvl2 = new System.Windows.Forms.Button();
            this.button3Lvl2 = new System.Windows.Forms.Button();
            this.button2Lvl2 = new System.Windows.Forms.Button();
            this.button1Lvl2 = new System.Windows.Forms.Button();
            this.tabPageHKLevel3 = new System.Windows.Forms.TabPage();
            this.button6Lvl3 = new System.Windows.Forms.Button();
            this.button5Lvl3 = new System.Windows.Forms.Button();
            this.button4Lvl3 = new System.Windows.Forms.Button();
            this.button3Lvl3 = new System.Windows.Forms.Button();
            this.button2Lvl3 = new System.Windows.Forms.Button();
            this.button1Lvl3 = new System.Windows.Forms.Button();
            this.tabPageHKLevel4 = new System.Windows.Forms.TabPage();
            this.button6Lvl4 = new System.Windows.Forms.Button();
            this.button5Lvl4 = new System.Windows.Forms.Button();
            this.button4Lvl4 = new System.Windows.Forms.Button();
            this.button3Lvl4 = new System.Windows.Forms.Button();
            this.button2Lvl4 = new System.Windows.Forms.Button();
            this.button1Lvl4 = new System.Windows.Forms.Button();
            this.buttonTerminalPause = new System.Windows.Forms.Button();
            this.buttonCommandSend = new System.Windows.Forms.Button();
            this.comboBoxTerminalCommands = new System.Windows.Forms.ComboBox();
            this.tabPageHotKeys = new System.Windows.Forms.TabPage();
            this.tabControlEditableHotKeys = new System.Windows.Forms.TabControl();
            this.tabPageEditableHotKeys1 = new System.Windows.Forms.TabPage();
            this.textBoxValue6Lvl1 = new System.Windows.Forms.TextBox();
            this.textBoxName6Lvl1 = new System.Windows.Forms.TextBox();
            this.textBoxValue5Lvl1 = new System.Windows.Forms.TextBox();
            this.textBoxName5Lvl1 = new System.Windows.Forms.TextBox();
            this.textBoxValue4Lvl1 = new System.Windows.Forms.TextBox();
            this.textBoxName4Lvl1 = new System.Windows.Forms.TextBox();
            this.textBoxValue3Lvl1 = new System.Windows.Forms.TextBox();
            this.textBoxName3Lvl1 = new System.Windows.Forms.TextBox();
            this.textBoxValue2Lvl1 = new System.Windows.Forms.TextBox();
            this.textBoxName2Lvl1 = new System.Windows.Forms.TextBox();
            this.textBoxValue1Lvl1 = new System.Windows.Forms.TextBox();
            this.textBoxName1Lvl1 = new System.Windows.Forms.TextBox();
            this.tabPageEditableHotKeys2 = new System.Windows.Forms.TabPage();
            this.textBoxValue6Lvl2 = new System.Windows.Forms.TextBox();
            this.textBoxName6Lvl2 = new System.Windows.Forms.TextBox();
            this.textBoxValue5Lvl2 = new System.Windows.Forms.TextBox();
            this.textBoxName5Lvl2 = new System.Windows.Forms.TextBox();
            this.textBoxValue4Lvl2 = new System.Windows.Forms.TextBox();
            this.textBoxName4Lvl2 = new System.Windows.Forms.TextBox();
            this.textBoxValue3Lvl2 = new System.Windows.Forms.TextBox();
            this.textBoxName3Lvl2 = new System.Windows.Forms.TextBox();
            this.textBoxValue2Lvl2 = new System.Windows.Forms.TextBox();
            this.textBoxName2Lvl2 = new System.Windows.Forms.TextBox();
            this.textBoxValue1Lvl2 = new System.Windows.Forms.TextBox();
            this.textBoxName1Lvl2 = new System.Windows.Forms.TextBox();
            this.tabPageEditableHotKeys3 = new System.Windows.Forms.TabPage();
            this.textBoxValue6Lvl3 = new System.Windows.Forms.TextBox();
            this.textBoxName6Lvl3 = new System.Windows.Forms.TextBox();
            this.textBoxValue5Lvl3 = new System.Windows.Forms.TextBox();
            this.textBoxName5Lvl3 = new System.Windows.Forms.TextBox();
            this.textBoxValue4Lvl3 = new System.Windows.Forms.TextBox();
            this.textBoxName4Lvl3 = new System.Windows.Forms.TextBox();
            this.textBoxValue3Lvl3 = new System.Windows.Forms.TextBox();
            this.textBoxName3Lvl3 = new System.Windows.Forms.TextBox();
            this.textBoxValue2Lvl3 = new System.Windows.Forms.TextBox();
            this.textBoxName2Lvl3 = new System.Windows.Forms.TextBox();
            this.textBoxValue1Lvl3 = new System.Windows.Forms.TextBox();
            this.textBoxName1Lvl3 = new System.Windows.Forms.TextBox();
            this.tabPageEditableHotKeys4 = new System.Windows.Forms.TabPage();
            this.textBoxValue6Lvl4 = new System.Windows.Forms.TextBox();
            this.textBoxName6Lvl4 = new System.Windows.Forms.TextBox();
            this.textBoxValue5Lvl4 = new System.Windows.Forms.TextBox();
            this.textBoxName5Lvl4 = new System.Windows.Forms.TextBox();
            this.textBoxValue4Lvl4 = new System.Windows.Forms.TextBox();
            this.textBoxName4Lvl4 = new System.Windows.Forms.TextBox();
            this.textBoxValue3Lvl4 = new System.Windows.Forms.TextBox();
            this.textBoxName3Lvl4 = new System.Windows.Forms.TextBox();
            this.textBoxValue2Lvl4 = new System.Windows.Forms.TextBox();
            this.textBoxName2Lvl4 = new System.Windows.Forms.TextBox();
            this.textBoxValue1Lvl4 = new System.Windows.Forms.TextBox();
            this.textBoxName1Lvl4 = new System.Windows.Forms.TextBox();
            this.panelContent.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControlTerminal.SuspendLayout();
            this.tabPageTerminal.SuspendLayout();
            this.panelStatus.SuspendLayout();
            this.tabControlHotkeyLevels.SuspendLayout();
            this.tabPageHKLevel1.SuspendLayout();
            this.tabPageHKLevel2.SuspendLayout();
            this.tabPageHKLevel3.SuspendLayout();
            this.tabPageHKLevel4.SuspendLayout();
            this.tabPageHotKeys.SuspendLayout();
            this.tabControlEditableHotKeys.SuspendLayout();
            this.tabPageEditableHotKeys1.SuspendLayout();
            this.tabPageEditableHotKeys2.SuspendLayout();
            this.tabPageEditableHotKeys3.SuspendLayout();
            this.tabPageEditableHotKeys4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelContent.Controls.Add(this.panel1);
            this.panelContent.Controls.Add(this.tabControlTerminal);
            this.panelContent.Location = new System.Drawing.Point(0, 0);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(775, 540);
            this.panelContent.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Cornsilk;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label5);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(775, 30);
            this.panel1.TabIndex = 97;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(3, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(92, 24);
            this.label5.TabIndex = 92;
            this.label5.Text = "Terminal";
            // 
            // tabControlTerminal
            // 
            this.tabControlTerminal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlTerminal.Controls.Add(this.tabPageTerminal);
            this.tabControlTerminal.Controls.Add(this.tabPageHotKeys);
            this.tabControlTerminal.Font = new System.Drawing.Font("Verdana", 8F);
            this.tabControlTerminal.Location = new System.Drawing.Point(-1, 31);
            this.tabControlTerminal.Name = "tabControlTerminal";
            this.tabControlTerminal.SelectedIndex = 0;
            this.tabControlTerminal.Size = new System.Drawing.Size(775, 508);
            this.tabControlTerminal.TabIndex = 96;
            // 
            // tabPageTerminal
            // 
            this.tabPageTerminal.Controls.Add(this.checkBoxVerboseTerminalEnabled);
            this.tabPageTerminal.Controls.Add(this.panelStatus);
            this.tabPageTerminal.Controls.Add(this.checkBoxJShowUpdateEnabled);
            this.tabPageTerminal.Controls.Add(this.textBoxTerminal);
            this.tabPageTerminal.Controls.Add(this.tabControlHotkeyLevels);
            this.tabPageTerminal.Controls.Add(this.buttonTerminalPause);
            this.tabPageTerminal.Controls.Add(this.buttonCommandSend);
            this.tabPageTerminal.Controls.Add(this.comboBoxTerminalCommands);
            this.tabPageTerminal.Location = new System.Drawing.Point(4, 22);
            this.tabPageTerminal.Name = "tabPageTerminal";
            this.tabPageTerminal.Size = new System.Drawing.Size(767, 482);
            this.tabPageTerminal.TabIndex = 0;
            this.tabPageTerminal.Text = "Terminal";
            // 
            // checkBoxVerboseTerminalEnabled
            // 
            this.checkBoxVerboseTerminalEnabled.AutoSize = true;
            this.checkBoxVerboseTerminalEnabled.Checked = true;
            this.checkBoxVerboseTerminalEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxVerboseTerminalEnabled.Location = new System.Drawing.Point(491, 424);
            this.checkBoxVerboseTerminalEnabled.Name = "checkBoxVerboseTerminalEnabled";
            this.checkBoxVerboseTerminalEnabled.Size = new System.Drawing.Size(72, 17);
            this.checkBoxVerboseTerminalEnabled.TabIndex = 100;
            this.checkBoxVerboseTerminalEnabled.Text = "Verbose";
            this.checkBoxVerboseTerminalEnabled.UseVisualStyleBackColor = true;
            // 
            // panelStatus
            // 
            this.panelStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelStatus.Controls.Add(this.labelStatus);
            this.panelStatus.Controls.Add(this.labelStatusTitle);
            this.panelStatus.Location = new System.Drawing.Point(212, 62);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(340, 148);
            this.panelStatus.TabIndex = 99;
            // 
            // labelStatus
            // 
            this.labelStatus.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelStatus.Location = new System.Drawing.Point(0, 53);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(335, 80);
            this.labelStatus.TabIndex = 1;
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelStatusTitle
            // 
            this.labelStatusTitle.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatusTitle.Location = new System.Drawing.Point(0, 16);
            this.labelStatusTitle.Name = "labelStatusTitle";
            this.labelStatusTitle.Size = new System.Drawing.Size(339, 18);
            this.labelStatusTitle.TabIndex = 0;
            this.labelStatusTitle.Text = "Loading...";
            this.labelStatusTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // checkBoxJShowUpdateEnabled
            // 
            this.checkBoxJShowUpdateEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.checkBoxJShowUpdateEnabled.AutoSize = true;
            this.checkBoxJShowUpdateEnabled.Checked = true;
            this.checkBoxJShowUpdateEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxJShowUpdateEnabled.Location = new System.Drawing.Point(84, 449);
            this.checkBoxJShowUpdateEnabled.Name = "checkBoxJShowUpdateEnabled";
            this.checkBoxJShowUpdateEnabled.Size = new System.Drawing.Size(320, 17);
            this.checkBoxJShowUpdateEnabled.TabIndex = 6;
            this.checkBoxJShowUpdateEnabled.Text = "Allow $JSHOW to update port configuration controls";
            this.checkBoxJShowUpdateEnabled.UseVisualStyleBackColor = true;
            this.checkBoxJShowUpdateEnabled.Visible = false;
            // 
            // textBoxTerminal
            // 
            this.textBoxTerminal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTerminal.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxTerminal.Location = new System.Drawing.Point(25, 8);
            this.textBoxTerminal.Multiline = true;
            this.textBoxTerminal.Name = "textBoxTerminal";
            this.textBoxTerminal.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxTerminal.Size = new System.Drawing.Size(720, 304);
            this.textBoxTerminal.TabIndex = 5;
            // 
            // tabControlHotkeyLevels
            // 
            this.tabControlHotkeyLevels.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.tabControlHotkeyLevels.Controls.Add(this.tabPageHKLevel1);
            this.tabControlHotkeyLevels.Controls.Add(this.tabPageHKLevel2);
            this.tabControlHotkeyLevels.Controls.Add(this.tabPageHKLevel3);
            this.tabControlHotkeyLevels.Controls.Add(this.tabPageHKLevel4);
            this.tabControlHotkeyLevels.Font = new System.Drawing.Font("Verdana", 9F);
            this.tabControlHotkeyLevels.Location = new System.Drawing.Point(84, 353);
            this.tabControlHotkeyLevels.Name = "tabControlHotkeyLevels";
            this.tabControlHotkeyLevels.SelectedIndex = 0;
            this.tabControlHotkeyLevels.Size = new System.Drawing.Size(383, 88);
            this.tabControlHotkeyLevels.TabIndex = 4;
            // 
            // tabPageHKLevel1
            // 
            this.tabPageHKLevel1.Controls.Add(this.button6Lvl1);
            this.tabPageHKLevel1.Controls.Add(this.button5Lvl1);
            this.tabPageHKLevel1.Controls.Add(this.button4Lvl1);
            this.tabPageHKLevel1.Controls.Add(this.button3Lvl1);
            this.tabPageHKLevel1.Controls.Add(this.button2Lvl1);
            this.tabPageHKLevel1.Controls.Add(this.button1Lvl1);
            this.tabPageHKLevel1.Location = new System.Drawing.Point(4, 23);
            this.tabPageHKLevel1.Name = "tabPageHKLevel1";
            this.tabPageHKLevel1.Size = new System.Drawing.Size(375, 61);
            this.tabPageHKLevel1.TabIndex = 0;
            this.tabPageHKLevel1.Text = "1";
            // 
            // button6Lvl1
            // 
            this.button6Lvl1.Font = new System.Drawing.Font("Verdana", 8F);
            this.button6Lvl1.Location = new System.Drawing.Point(253, 33);
            this.button6Lvl1.Name = "button6Lvl1";
            this.button6Lvl1.Size = new System.Drawing.Size(115, 24);
            this.button6Lvl1.TabIndex = 6;
            this.button6Lvl1.Text = "Empty";
            // 
            // button5Lvl1
            // 
            this.button5Lvl1.Font = new System.Drawing.Font("Verdana", 8F);
            this.button5Lvl1.Location = new System.Drawing.Point(131, 33);
            this.button5Lvl1.Name = "button5Lvl1";
            this.button5Lvl1.Size = new System.Drawing.Size(115, 24);
            this.button5Lvl1.TabIndex = 5;
            this.button5Lvl1.Text = "Empty";
            // 
            // button4Lvl1
            // 
            this.button4Lvl1.Font = new System.Drawing.Font("Verdana", 8F);
            this.button4Lvl1.Location = new System.Drawing.Point(8, 33);
            this.button4Lvl1.Name = "button4Lvl1";
            this.button4Lvl1.Size = new System.Drawing.Size(115, 24);
            this.button4Lvl1.TabIndex = 3;
            this.button4Lvl1.Text = "Empty";
            // 
            // button3Lvl1
            // 
            this.button3Lvl1.Font = new System.Drawing.Font("Verdana", 8F);
            this.button3Lvl1.Location = new System.Drawing.Point(253, 4);
            this.button3Lvl1.Name = "button3Lvl1";
            this.button3Lvl1.Size = new System.Drawing.Size(115, 24);
            this.button3Lvl1.TabIndex = 2;
            this.button3Lvl1.Text = "Empty";
            // 
            // button2Lvl1
            // 
            this.button2Lvl1.Font = new System.Drawing.Font("Verdana", 8F);
            this.button2Lvl1.Location = new System.Drawing.Point(131, 4);
            this.button2Lvl1.Name = "button2Lvl1";
            this.button2Lvl1.Size = new System.Drawing.Size(115, 24);
            this.button2Lvl1.TabIndex = 1;
            this.button2Lvl1.Text = "Empty";
            // 
            // button1Lvl1
            // 
            this.button1Lvl1.Font = new System.Drawing.Font("Verdana", 8F);
            this.button1Lvl1.Location = new System.Drawing.Point(8, 4);
            this.button1Lvl1.Name = "button1Lvl1";
            this.button1Lvl1.Size = new System.Drawing.Size(115, 24);
            this.button1Lvl1.TabIndex = 0;
            this.button1Lvl1.Text = "Empty";
            // 
            // tabPageHKLevel2
            // 
            this.tabPageHKLevel2.Controls.Add(this.button6Lvl2);
            this.tabPageHKLevel2.Controls.Add(this.button5Lvl2);
            this.tabPageHKLevel2.Controls.Add(this.button4Lvl2);
            this.tabPageHKLevel2.Controls.Add(this.button3Lvl2);
            this.tabPageHKLevel2.Controls.Add(this.button2Lvl2);
            this.tabPageHKLevel2.Controls.Add(this.button1Lvl2);
            this.tabPageHKLevel2.Location = new System.Drawing.Point(4, 23);
            this.tabPageHKLevel2.Name = "tabPageHKLevel2";
            this.tabPageHKLevel2.Size = new System.Drawing.Size(375, 61);
            this.tabPageHKLevel2.TabIndex = 1;
            this.tabPageHKLevel2.Text = "2";
            // 
            // button6Lvl2
            // 
            this.button6Lvl2.Font = new System.Drawing.Font("Verdana", 8F);
            this.button6Lvl2.Location = new System.Drawing.Point(253, 33);
            this.button6Lvl2.Name = "button6Lvl2";
            this.button6Lvl2.Size = new System.Drawing.Size(115, 24);
            this.button6Lvl2.TabIndex = 15;
            this.button6Lvl2.Text = "Empty";
            // 
            // button5Lvl2
            // 
            this.button5Lvl2.Font = new System.Drawing.Font("Verdana", 8F);
            this.button5Lvl2.Location = new System.Drawing.Point(131, 33);
            this.button5Lvl2.Name = "button5Lvl2";
            this.button5Lvl2.Size = new System.Drawing.Size(115, 24);
            this.button5Lvl2.TabIndex = 14;
            this.button5Lvl2.Text = "Empty";
            // 
            // button4Lvl2
            // 
            this.button4Lvl2.Font = new System.Drawing.Font("Verdana", 8F);
            this.button4Lvl2.Location = new System.Drawing.Point(8, 33);
            this.button4Lvl2.Name = "button4Lvl2";
            this.button4Lvl2.Size = new System.Drawing.Size(115, 24);
            this.button4Lvl2.TabIndex = 12;
            this.button4Lvl2.Text = "Empty";
            // 
            // button3Lvl2
            // 
            this.button3Lvl2.Font = new System.Drawing.Font("Verdana", 8F);
            this.button3Lvl2.Location = new System.Drawing.Point(253, 4);
            this.button3Lvl2.Name = "button3Lvl2";
            this.button3Lvl2.Size = new System.Drawing.Size(115, 24);
            this.button3Lvl2.TabIndex = 11;
            this.button3Lvl2.Text = "Empty";
            // 
            // button2Lvl2
            // 
            this.button2Lvl2.Font = new System.Drawing.Font("Verdana", 8F);
            this.button2Lvl2.Location = new System.Drawing.Point(131, 4);
            this.button2Lvl2.Name = "button2Lvl2";
            this.button2Lvl2.Size = new System.Drawing.Size(115, 24);
            this.button2Lvl2.TabIndex = 10;
            this.button2Lvl2.Text = "Empty";
            // 
            // button1Lvl2
            // 
            this.button1Lvl2.Font = new System.Drawing.Font("Verdana", 8F);
            this.button1Lvl2.Location = new System.Drawing.Point(8, 4);
            this.button1Lvl2.Name = "button1Lvl2";
            this.button1Lvl2.Size = new System.Drawing.Size(115, 24);
            this.button1Lvl2.TabIndex = 9;
            this.button1Lvl2.Text = "Empty";
            // 
            // tabPageHKLevel3
            // 
            this.tabPageHKLevel3.Controls.Add(this.button6Lvl3);
            this.tabPageHKLevel3.Controls.Add(this.button5Lvl3);
            this.tabPageHKLevel3.Controls.Add(this.button4Lvl3);
            this.tabPageHKLevel3.Controls.Add(this.button3Lvl3);
            this.tabPageHKLevel3.Controls.Add(this.button2Lvl3);
            this.tabPageHKLevel3.Controls.Add(this.button1Lvl3);
            this.tabPageHKLevel3.Location = new System.Drawing.Point(4, 23);
            this.tabPageHKLevel3.Name = "tabPageHKLevel3";
            this.tabPageHKLevel3.Size = new System.Drawing.Size(375, 61);
            this.tabPageHKLevel3.TabIndex = 2;
            this.tabPageHKLevel3.Text = "3";
            // 
            // button6Lvl3
            // 
            this.button6Lvl3.Font = new System.Drawing.Font("Verdana", 8F);
            this.button6Lvl3.Location = new System.Drawing.Point(253, 33);
            this.button6Lvl3.Name = "button6Lvl3";
            this.button6Lvl3.Size = new System.Drawing.Size(115, 24);
            this.button6Lvl3.TabIndex = 15;
            this.button6Lvl3.Text = "Empty";
            // 
            // button5Lvl3
            // 
            this.button5Lvl3.Font = new System.Drawing.Font("Verdana", 8F);
            this.button5Lvl3.Location = new System.Drawing.Point(131, 33);
            this.button5Lvl3.Name = "button5Lvl3";
            this.button5Lvl3.Size = new System.Drawing.Size(115, 24);
            this.button5Lvl3.TabIndex = 14;
            this.button5Lvl3.Text = "Empty";
            // 
            // button4Lvl3
            // 
            this.button4Lvl3.Font = new System.Drawing.Font("Verdana", 8F);
            this.button4Lvl3.Location = new System.Drawing.Point(8, 33);
            this.button4Lvl3.Name = "button4Lvl3";
            this.button4Lvl3.Size = new System.Drawing.Size(115, 24);
            this.button4Lvl3.TabIndex = 12;
            this.button4Lvl3.Text = "Empty";
            // 
            // button3Lvl3
            // 
            this.button3Lvl3.Font = new System.Drawing.Font("Verdana", 8F);
            this.button3Lvl3.Location = new System.Drawing.Point(253, 4);
            this.button3Lvl3.Name = "button3Lvl3";
            this.button3Lvl3.Size = new System.Drawing.Size(115, 24);
            this.button3Lvl3.TabIndex = 11;
            this.button3Lvl3.Text = "Empty";
            // 
            // button2Lvl3
            // 
            this.button2Lvl3.Font = new System.Drawing.Font("Verdana", 8F);
            this.button2Lvl3.Location = new System.Drawing.Point(131, 4);
            this.button2Lvl3.Name = "button2Lvl3";
            this.button2Lvl3.Size = new System.Drawing.Size(115, 24);
            this.button2Lvl3.TabIndex = 10;
            this.button2Lvl3.Text = "Empty";
            // 
            // button1Lvl3
            // 
            this.button1Lvl3.Font = new System.Drawing.Font("Verdana", 8F);
            this.button1Lvl3.Location = new System.Drawing.Point(8, 4);
            this.button1Lvl3.Name = "button1Lvl3";
            this.button1Lvl3.Size = new System.Drawing.Size(115, 24);
            this.button1Lvl3.TabIndex = 9;
            this.button1Lvl3.Text = "Empty";
            // 
            // tabPageHKLevel4
            // 
            this.tabPageHKLevel4.Controls.Add(this.button6Lvl4);
            this.tabPageHKLevel4.Controls.Add(this.button5Lvl4);
            this.tabPageHKLevel4.Controls.Add(this.button4Lvl4);
            this.tabPageHKLevel4.Controls.Add(this.button3Lvl4);
            this.tabPageHKLevel4.Controls.Add(this.button2Lvl4);
            this.tabPageHKLevel4.Controls.Add(this.button1Lvl4);
            this.tabPageHKLevel4.Location = new System.Drawing.Point(4, 23);
            this.tabPageHKLevel4.Name = "tabPageHKLevel4";
            this.tabPageHKLevel4.Size = new System.Drawing.Size(375, 61);
            this.tabPageHKLevel4.TabIndex = 3;
            this.tabPageHKLevel4.Text = "4";
            // 
            // button6Lvl4
            // 
            this.button6Lvl4.Font = new System.Drawing.Font("Verdana", 8F);
            this.button6Lvl4.Location = new System.Drawing.Point(253, 33);
            this.button6Lvl4.Name = "button6Lvl4";
            this.button6Lvl4.Size = new System.Drawing.Size(115, 24);
            this.button6Lvl4.TabIndex = 15;
            this.button6Lvl4.Text = "Empty";
            // 
            // button5Lvl4
            // 
            this.button5Lvl4.Font = new System.Drawing.Font("Verdana", 8F);
            this.button5Lvl4.Location = new System.Drawing.Point(131, 33);
            this.button5Lvl4.Name = "button5Lvl4";
            this.button5Lvl4.Size = new System.Drawing.Size(115, 24);
            this.button5Lvl4.TabIndex = 14;
            this.button5Lvl4.Text = "Empty";
            // 
            // button4Lvl4
            // 
            this.button4Lvl4.Font = new System.Drawing.Font("Verdana", 8F);
            this.button4Lvl4.Location = new System.Drawing.Point(8, 33);
            this.button4Lvl4.Name = "button4Lvl4";
            this.button4Lvl4.Size = new System.Drawing.Size(115, 24);
            this.button4Lvl4.TabIndex = 12;
            this.button4Lvl4.Text = "Empty";
            // 
            // button3Lvl4
            // 
            this.button3Lvl4.Font = new System.Drawing.Font("Verdana", 8F);
            this.button3Lvl4.Location = new System.Drawing.Point(253, 4);
            this.button3Lvl4.Name = "button3Lvl4";
            this.button3Lvl4.Size = new System.Drawing.Size(115, 24);
            this.button3Lvl4.TabIndex = 11;
            this.button3Lvl4.Text = "Empty";
            // 
            // button2Lvl4
            // 
            this.button2Lvl4.Font = new System.Drawing.Font("Verdana", 8F);
            this.button2Lvl4.Location = new System.Drawing.Point(131, 4);
            this.button2Lvl4.Name = "button2Lvl4";
            this.button2Lvl4.Size = new System.Drawing.Size(115, 24);
            this.button2Lvl4.TabIndex = 10;
            this.button2Lvl4.Text = "Empty";
            // 
            // button1Lvl4
            // 
            this.button1Lvl4.Font = new System.Drawing.Font("Verdana", 8F);
            this.button1Lvl4.Location = new System.Drawing.Point(8, 4);
            this.button1Lvl4.Name = "button1Lvl4";
            this.button1Lvl4.Size = new System.Drawing.Size(115, 24);
            this.button1Lvl4.TabIndex = 9;
            this.button1Lvl4.Text = "Empty";
            // 
            // buttonTerminalPause
            // 
            this.buttonTerminalPause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonTerminalPause.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonTerminalPause.Location = new System.Drawing.Point(587, 323);
            this.buttonTerminalPause.Name = "buttonTerminalPause";
            this.buttonTerminalPause.Size = new System.Drawing.Size(98, 22);
            this.buttonTerminalPause.TabIndex = 3;
            this.buttonTerminalPause.Text = "pause";
            // 
            // buttonCommandSend
            // 
            this.buttonCommandSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonCommandSend.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonCommandSend.Location = new System.Drawing.Point(491, 323);
            this.buttonCommandSend.Name = "buttonCommandSend";
            this.buttonCommandSend.Size = new System.Drawing.Size(90, 22);
            this.buttonCommandSend.TabIndex = 2;
            this.buttonCommandSend.Text = "send";
            // 
            // comboBoxTerminalCommands
            // 
            this.comboBoxTerminalCommands.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.comboBoxTerminalCommands.Font = new System.Drawing.Font("Verdana", 9F);
            this.comboBoxTerminalCommands.Location = new System.Drawing.Point(84, 323);
            this.comboBoxTerminalCommands.Name = "comboBoxTerminalCommands";
            this.comboBoxTerminalCommands.Size = new System.Drawing.Size(383, 22);
            this.comboBoxTerminalCommands.TabIndex = 0;
            // 
            // tabPageHotKeys
            // 
            this.tabPageHotKeys.Controls.Add(this.tabControlEditableHotKeys);
            this.tabPageHotKeys.Location = new System.Drawing.Point(4, 22);
            this.tabPageHotKeys.Name = "tabPageHotKeys";
            this.tabPageHotKeys.Size = new System.Drawing.Size(767, 482);
            this.tabPageHotKeys.TabIndex = 1;
            this.tabPageHotKeys.Text = "HotKeys";
            // 
            // tabControlEditableHotKeys
            // 
            this.tabControlEditableHotKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.tabControlEditableHotKeys.Controls.Add(this.tabPageEditableHotKeys1);
            this.tabControlEditableHotKeys.Controls.Add(this.tabPageEditableHotKeys2);
            this.tabControlEditableHotKeys.Controls.Add(this.tabPageEditableHotKeys3);
            this.tabControlEditableHotKeys.Controls.Add(this.tabPageEditableHotKeys4);
            this.tabControlEditableHotKeys.Font = new System.Drawing.Font("Verdana", 8F);
            this.tabControlEditableHotKeys.Location = new System.Drawing.Point(257, 28);
            this.tabControlEditableHotKeys.Name = "tabControlEditableHotKeys";
            this.tabControlEditableHotKeys.SelectedIndex = 0;
            this.tabControlEditableHotKeys.Size = new System.Drawing.Size(316, 208);
            this.tabControlEditableHotKeys.TabIndex = 0;
            // 
            // tabPageEditableHotKeys1
            // 
            this.tabPageEditableHotKeys1.Controls.Add(this.textBoxValue6Lvl1);
            this.tabPageEditableHotKeys1.Controls.Add(this.textBoxName6Lvl1);
            this.tabPageEditableHotKeys1.Controls.Add(this.textBoxValue5Lvl1);
            this.tabPageEditableHotKeys1.Controls.Add(this.textBoxName5Lvl1);
            this.tabPageEditableHotKeys1.Controls.Add(this.textBoxValue4Lvl1);
            this.tabPageEditableHotKeys1.Controls.Add(this.textBoxName4Lvl1);
            this.tabPageEditableHotKeys1.Controls.Add(this.textBoxValue3Lvl1);
            this.tabPageEditableHotKeys1.Controls.Add(this.textBoxName3Lvl1);
            this.tabPageEditableHotKeys1.Controls.Add(this.textBoxValue2Lvl1);
            this.tabPageEditableHotKeys1.Controls.Add(this.textBoxName2Lvl1);
            this.tabPageEditableHotKeys1.Controls.Add(this.textBoxValue1Lvl1);
            this.tabPageEditableHotKeys1.Controls.Add(this.textBoxName1Lvl1);
            this.tabPageEditableHotKeys1.Location = new System.Drawing.Point(4, 22);
            this.tabPageEditableHotKeys1.Name = "tabPageEditableHotKeys1";
            this.tabPageEditableHotKeys1.Size = new System.Drawing.Size(308, 182);
            this.tabPageEditableHotKeys1.TabIndex = 0;
            this.tabPageEditableHotKeys1.Text = "1";
            // 
            // textBoxValue6Lvl1
            // 
            this.textBoxValue6Lvl1.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue6Lvl1.Location = new System.Drawing.Point(116, 133);
            this.textBoxValue6Lvl1.Name = "textBoxValue6Lvl1";
            this.textBoxValue6Lvl1.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue6Lvl1.TabIndex = 11;
            // 
            // textBoxName6Lvl1
            // 
            this.textBoxName6Lvl1.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName6Lvl1.Location = new System.Drawing.Point(15, 133);
            this.textBoxName6Lvl1.Name = "textBoxName6Lvl1";
            this.textBoxName6Lvl1.Size = new System.Drawing.Size(100, 22);
            this.textBoxName6Lvl1.TabIndex = 10;
            // 
            // textBoxValue5Lvl1
            // 
            this.textBoxValue5Lvl1.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue5Lvl1.Location = new System.Drawing.Point(116, 111);
            this.textBoxValue5Lvl1.Name = "textBoxValue5Lvl1";
            this.textBoxValue5Lvl1.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue5Lvl1.TabIndex = 9;
            // 
            // textBoxName5Lvl1
            // 
            this.textBoxName5Lvl1.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName5Lvl1.Location = new System.Drawing.Point(15, 111);
            this.textBoxName5Lvl1.Name = "textBoxName5Lvl1";
            this.textBoxName5Lvl1.Size = new System.Drawing.Size(100, 22);
            this.textBoxName5Lvl1.TabIndex = 8;
            // 
            // textBoxValue4Lvl1
            // 
            this.textBoxValue4Lvl1.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue4Lvl1.Location = new System.Drawing.Point(116, 89);
            this.textBoxValue4Lvl1.Name = "textBoxValue4Lvl1";
            this.textBoxValue4Lvl1.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue4Lvl1.TabIndex = 7;
            // 
            // textBoxName4Lvl1
            // 
            this.textBoxName4Lvl1.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName4Lvl1.Location = new System.Drawing.Point(15, 89);
            this.textBoxName4Lvl1.Name = "textBoxName4Lvl1";
            this.textBoxName4Lvl1.Size = new System.Drawing.Size(100, 22);
            this.textBoxName4Lvl1.TabIndex = 6;
            // 
            // textBoxValue3Lvl1
            // 
            this.textBoxValue3Lvl1.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue3Lvl1.Location = new System.Drawing.Point(116, 67);
            this.textBoxValue3Lvl1.Name = "textBoxValue3Lvl1";
            this.textBoxValue3Lvl1.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue3Lvl1.TabIndex = 5;
            // 
            // textBoxName3Lvl1
            // 
            this.textBoxName3Lvl1.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName3Lvl1.Location = new System.Drawing.Point(15, 67);
            this.textBoxName3Lvl1.Name = "textBoxName3Lvl1";
            this.textBoxName3Lvl1.Size = new System.Drawing.Size(100, 22);
            this.textBoxName3Lvl1.TabIndex = 4;
            // 
            // textBoxValue2Lvl1
            // 
            this.textBoxValue2Lvl1.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue2Lvl1.Location = new System.Drawing.Point(116, 45);
            this.textBoxValue2Lvl1.Name = "textBoxValue2Lvl1";
            this.textBoxValue2Lvl1.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue2Lvl1.TabIndex = 3;
            // 
            // textBoxName2Lvl1
            // 
            this.textBoxName2Lvl1.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName2Lvl1.Location = new System.Drawing.Point(15, 45);
            this.textBoxName2Lvl1.Name = "textBoxName2Lvl1";
            this.textBoxName2Lvl1.Size = new System.Drawing.Size(100, 22);
            this.textBoxName2Lvl1.TabIndex = 2;
            // 
            // textBoxValue1Lvl1
            // 
            this.textBoxValue1Lvl1.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue1Lvl1.Location = new System.Drawing.Point(116, 23);
            this.textBoxValue1Lvl1.Name = "textBoxValue1Lvl1";
            this.textBoxValue1Lvl1.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue1Lvl1.TabIndex = 1;
            // 
            // textBoxName1Lvl1
            // 
            this.textBoxName1Lvl1.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName1Lvl1.Location = new System.Drawing.Point(15, 23);
            this.textBoxName1Lvl1.Name = "textBoxName1Lvl1";
            this.textBoxName1Lvl1.Size = new System.Drawing.Size(100, 22);
            this.textBoxName1Lvl1.TabIndex = 0;
            // 
            // tabPageEditableHotKeys2
            // 
            this.tabPageEditableHotKeys2.Controls.Add(this.textBoxValue6Lvl2);
            this.tabPageEditableHotKeys2.Controls.Add(this.textBoxName6Lvl2);
            this.tabPageEditableHotKeys2.Controls.Add(this.textBoxValue5Lvl2);
            this.tabPageEditableHotKeys2.Controls.Add(this.textBoxName5Lvl2);
            this.tabPageEditableHotKeys2.Controls.Add(this.textBoxValue4Lvl2);
            this.tabPageEditableHotKeys2.Controls.Add(this.textBoxName4Lvl2);
            this.tabPageEditableHotKeys2.Controls.Add(this.textBoxValue3Lvl2);
            this.tabPageEditableHotKeys2.Controls.Add(this.textBoxName3Lvl2);
            this.tabPageEditableHotKeys2.Controls.Add(this.textBoxValue2Lvl2);
            this.tabPageEditableHotKeys2.Controls.Add(this.textBoxName2Lvl2);
            this.tabPageEditableHotKeys2.Controls.Add(this.textBoxValue1Lvl2);
            this.tabPageEditableHotKeys2.Controls.Add(this.textBoxName1Lvl2);
            this.tabPageEditableHotKeys2.Location = new System.Drawing.Point(4, 22);
            this.tabPageEditableHotKeys2.Name = "tabPageEditableHotKeys2";
            this.tabPageEditableHotKeys2.Size = new System.Drawing.Size(308, 182);
            this.tabPageEditableHotKeys2.TabIndex = 1;
            this.tabPageEditableHotKeys2.Text = "2";
            // 
            // textBoxValue6Lvl2
            // 
            this.textBoxValue6Lvl2.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue6Lvl2.Location = new System.Drawing.Point(116, 133);
            this.textBoxValue6Lvl2.Name = "textBoxValue6Lvl2";
            this.textBoxValue6Lvl2.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue6Lvl2.TabIndex = 29;
            // 
            // textBoxName6Lvl2
            // 
            this.textBoxName6Lvl2.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName6Lvl2.Location = new System.Drawing.Point(15, 133);
            this.textBoxName6Lvl2.Name = "textBoxName6Lvl2";
            this.textBoxName6Lvl2.Size = new System.Drawing.Size(100, 22);
            this.textBoxName6Lvl2.TabIndex = 28;
            // 
            // textBoxValue5Lvl2
            // 
            this.textBoxValue5Lvl2.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue5Lvl2.Location = new System.Drawing.Point(116, 111);
            this.textBoxValue5Lvl2.Name = "textBoxValue5Lvl2";
            this.textBoxValue5Lvl2.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue5Lvl2.TabIndex = 27;
            // 
            // textBoxName5Lvl2
            // 
            this.textBoxName5Lvl2.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName5Lvl2.Location = new System.Drawing.Point(15, 111);
            this.textBoxName5Lvl2.Name = "textBoxName5Lvl2";
            this.textBoxName5Lvl2.Size = new System.Drawing.Size(100, 22);
            this.textBoxName5Lvl2.TabIndex = 26;
            // 
            // textBoxValue4Lvl2
            // 
            this.textBoxValue4Lvl2.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue4Lvl2.Location = new System.Drawing.Point(116, 89);
            this.textBoxValue4Lvl2.Name = "textBoxValue4Lvl2";
            this.textBoxValue4Lvl2.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue4Lvl2.TabIndex = 25;
            // 
            // textBoxName4Lvl2
            // 
            this.textBoxName4Lvl2.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName4Lvl2.Location = new System.Drawing.Point(15, 89);
            this.textBoxName4Lvl2.Name = "textBoxName4Lvl2";
            this.textBoxName4Lvl2.Size = new System.Drawing.Size(100, 22);
            this.textBoxName4Lvl2.TabIndex = 24;
            // 
            // textBoxValue3Lvl2
            // 
            this.textBoxValue3Lvl2.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue3Lvl2.Location = new System.Drawing.Point(116, 67);
            this.textBoxValue3Lvl2.Name = "textBoxValue3Lvl2";
            this.textBoxValue3Lvl2.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue3Lvl2.TabIndex = 23;
            // 
            // textBoxName3Lvl2
            // 
            this.textBoxName3Lvl2.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName3Lvl2.Location = new System.Drawing.Point(15, 67);
            this.textBoxName3Lvl2.Name = "textBoxName3Lvl2";
            this.textBoxName3Lvl2.Size = new System.Drawing.Size(100, 22);
            this.textBoxName3Lvl2.TabIndex = 22;
            // 
            // textBoxValue2Lvl2
            // 
            this.textBoxValue2Lvl2.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue2Lvl2.Location = new System.Drawing.Point(116, 45);
            this.textBoxValue2Lvl2.Name = "textBoxValue2Lvl2";
            this.textBoxValue2Lvl2.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue2Lvl2.TabIndex = 21;
            // 
            // textBoxName2Lvl2
            // 
            this.textBoxName2Lvl2.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName2Lvl2.Location = new System.Drawing.Point(15, 45);
            this.textBoxName2Lvl2.Name = "textBoxName2Lvl2";
            this.textBoxName2Lvl2.Size = new System.Drawing.Size(100, 22);
            this.textBoxName2Lvl2.TabIndex = 20;
            // 
            // textBoxValue1Lvl2
            // 
            this.textBoxValue1Lvl2.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue1Lvl2.Location = new System.Drawing.Point(116, 23);
            this.textBoxValue1Lvl2.Name = "textBoxValue1Lvl2";
            this.textBoxValue1Lvl2.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue1Lvl2.TabIndex = 19;
            // 
            // textBoxName1Lvl2
            // 
            this.textBoxName1Lvl2.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName1Lvl2.Location = new System.Drawing.Point(15, 23);
            this.textBoxName1Lvl2.Name = "textBoxName1Lvl2";
            this.textBoxName1Lvl2.Size = new System.Drawing.Size(100, 22);
            this.textBoxName1Lvl2.TabIndex = 18;
            // 
            // tabPageEditableHotKeys3
            // 
            this.tabPageEditableHotKeys3.Controls.Add(this.textBoxValue6Lvl3);
            this.tabPageEditableHotKeys3.Controls.Add(this.textBoxName6Lvl3);
            this.tabPageEditableHotKeys3.Controls.Add(this.textBoxValue5Lvl3);
            this.tabPageEditableHotKeys3.Controls.Add(this.textBoxName5Lvl3);
            this.tabPageEditableHotKeys3.Controls.Add(this.textBoxValue4Lvl3);
            this.tabPageEditableHotKeys3.Controls.Add(this.textBoxName4Lvl3);
            this.tabPageEditableHotKeys3.Controls.Add(this.textBoxValue3Lvl3);
            this.tabPageEditableHotKeys3.Controls.Add(this.textBoxName3Lvl3);
            this.tabPageEditableHotKeys3.Controls.Add(this.textBoxValue2Lvl3);
            this.tabPageEditableHotKeys3.Controls.Add(this.textBoxName2Lvl3);
            this.tabPageEditableHotKeys3.Controls.Add(this.textBoxValue1Lvl3);
            this.tabPageEditableHotKeys3.Controls.Add(this.textBoxName1Lvl3);
            this.tabPageEditableHotKeys3.Location = new System.Drawing.Point(4, 22);
            this.tabPageEditableHotKeys3.Name = "tabPageEditableHotKeys3";
            this.tabPageEditableHotKeys3.Size = new System.Drawing.Size(308, 182);
            this.tabPageEditableHotKeys3.TabIndex = 2;
            this.tabPageEditableHotKeys3.Text = "3";
            // 
            // textBoxValue6Lvl3
            // 
            this.textBoxValue6Lvl3.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue6Lvl3.Location = new System.Drawing.Point(116, 133);
            this.textBoxValue6Lvl3.Name = "textBoxValue6Lvl3";
            this.textBoxValue6Lvl3.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue6Lvl3.TabIndex = 29;
            // 
            // textBoxName6Lvl3
            // 
            this.textBoxName6Lvl3.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName6Lvl3.Location = new System.Drawing.Point(15, 133);
            this.textBoxName6Lvl3.Name = "textBoxName6Lvl3";
            this.textBoxName6Lvl3.Size = new System.Drawing.Size(100, 22);
            this.textBoxName6Lvl3.TabIndex = 28;
            // 
            // textBoxValue5Lvl3
            // 
            this.textBoxValue5Lvl3.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue5Lvl3.Location = new System.Drawing.Point(116, 111);
            this.textBoxValue5Lvl3.Name = "textBoxValue5Lvl3";
            this.textBoxValue5Lvl3.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue5Lvl3.TabIndex = 27;
            // 
            // textBoxName5Lvl3
            // 
            this.textBoxName5Lvl3.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName5Lvl3.Location = new System.Drawing.Point(15, 111);
            this.textBoxName5Lvl3.Name = "textBoxName5Lvl3";
            this.textBoxName5Lvl3.Size = new System.Drawing.Size(100, 22);
            this.textBoxName5Lvl3.TabIndex = 26;
            // 
            // textBoxValue4Lvl3
            // 
            this.textBoxValue4Lvl3.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue4Lvl3.Location = new System.Drawing.Point(116, 89);
            this.textBoxValue4Lvl3.Name = "textBoxValue4Lvl3";
            this.textBoxValue4Lvl3.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue4Lvl3.TabIndex = 25;
            // 
            // textBoxName4Lvl3
            // 
            this.textBoxName4Lvl3.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName4Lvl3.Location = new System.Drawing.Point(15, 89);
            this.textBoxName4Lvl3.Name = "textBoxName4Lvl3";
            this.textBoxName4Lvl3.Size = new System.Drawing.Size(100, 22);
            this.textBoxName4Lvl3.TabIndex = 24;
            // 
            // textBoxValue3Lvl3
            // 
            this.textBoxValue3Lvl3.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue3Lvl3.Location = new System.Drawing.Point(116, 67);
            this.textBoxValue3Lvl3.Name = "textBoxValue3Lvl3";
            this.textBoxValue3Lvl3.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue3Lvl3.TabIndex = 23;
            // 
            // textBoxName3Lvl3
            // 
            this.textBoxName3Lvl3.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName3Lvl3.Location = new System.Drawing.Point(15, 67);
            this.textBoxName3Lvl3.Name = "textBoxName3Lvl3";
            this.textBoxName3Lvl3.Size = new System.Drawing.Size(100, 22);
            this.textBoxName3Lvl3.TabIndex = 22;
            // 
            // textBoxValue2Lvl3
            // 
            this.textBoxValue2Lvl3.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue2Lvl3.Location = new System.Drawing.Point(116, 45);
            this.textBoxValue2Lvl3.Name = "textBoxValue2Lvl3";
            this.textBoxValue2Lvl3.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue2Lvl3.TabIndex = 21;
            // 
            // textBoxName2Lvl3
            // 
            this.textBoxName2Lvl3.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName2Lvl3.Location = new System.Drawing.Point(15, 45);
            this.textBoxName2Lvl3.Name = "textBoxName2Lvl3";
            this.textBoxName2Lvl3.Size = new System.Drawing.Size(100, 22);
            this.textBoxName2Lvl3.TabIndex = 20;
            // 
            // textBoxValue1Lvl3
            // 
            this.textBoxValue1Lvl3.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue1Lvl3.Location = new System.Drawing.Point(116, 23);
            this.textBoxValue1Lvl3.Name = "textBoxValue1Lvl3";
            this.textBoxValue1Lvl3.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue1Lvl3.TabIndex = 19;
            // 
            // textBoxName1Lvl3
            // 
            this.textBoxName1Lvl3.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName1Lvl3.Location = new System.Drawing.Point(15, 23);
            this.textBoxName1Lvl3.Name = "textBoxName1Lvl3";
            this.textBoxName1Lvl3.Size = new System.Drawing.Size(100, 22);
            this.textBoxName1Lvl3.TabIndex = 18;
            // 
            // tabPageEditableHotKeys4
            // 
            this.tabPageEditableHotKeys4.Controls.Add(this.textBoxValue6Lvl4);
            this.tabPageEditableHotKeys4.Controls.Add(this.textBoxName6Lvl4);
            this.tabPageEditableHotKeys4.Controls.Add(this.textBoxValue5Lvl4);
            this.tabPageEditableHotKeys4.Controls.Add(this.textBoxName5Lvl4);
            this.tabPageEditableHotKeys4.Controls.Add(this.textBoxValue4Lvl4);
            this.tabPageEditableHotKeys4.Controls.Add(this.textBoxName4Lvl4);
            this.tabPageEditableHotKeys4.Controls.Add(this.textBoxValue3Lvl4);
            this.tabPageEditableHotKeys4.Controls.Add(this.textBoxName3Lvl4);
            this.tabPageEditableHotKeys4.Controls.Add(this.textBoxValue2Lvl4);
            this.tabPageEditableHotKeys4.Controls.Add(this.textBoxName2Lvl4);
            this.tabPageEditableHotKeys4.Controls.Add(this.textBoxValue1Lvl4);
            this.tabPageEditableHotKeys4.Controls.Add(this.textBoxName1Lvl4);
            this.tabPageEditableHotKeys4.Location = new System.Drawing.Point(4, 22);
            this.tabPageEditableHotKeys4.Name = "tabPageEditableHotKeys4";
            this.tabPageEditableHotKeys4.Size = new System.Drawing.Size(308, 182);
            this.tabPageEditableHotKeys4.TabIndex = 3;
            this.tabPageEditableHotKeys4.Text = "4";
            // 
            // textBoxValue6Lvl4
            // 
            this.textBoxValue6Lvl4.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue6Lvl4.Location = new System.Drawing.Point(116, 133);
            this.textBoxValue6Lvl4.Name = "textBoxValue6Lvl4";
            this.textBoxValue6Lvl4.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue6Lvl4.TabIndex = 29;
            // 
            // textBoxName6Lvl4
            // 
            this.textBoxName6Lvl4.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName6Lvl4.Location = new System.Drawing.Point(15, 133);
            this.textBoxName6Lvl4.Name = "textBoxName6Lvl4";
            this.textBoxName6Lvl4.Size = new System.Drawing.Size(100, 22);
            this.textBoxName6Lvl4.TabIndex = 28;
            // 
            // textBoxValue5Lvl4
            // 
            this.textBoxValue5Lvl4.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue5Lvl4.Location = new System.Drawing.Point(116, 111);
            this.textBoxValue5Lvl4.Name = "textBoxValue5Lvl4";
            this.textBoxValue5Lvl4.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue5Lvl4.TabIndex = 27;
            // 
            // textBoxName5Lvl4
            // 
            this.textBoxName5Lvl4.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName5Lvl4.Location = new System.Drawing.Point(15, 111);
            this.textBoxName5Lvl4.Name = "textBoxName5Lvl4";
            this.textBoxName5Lvl4.Size = new System.Drawing.Size(100, 22);
            this.textBoxName5Lvl4.TabIndex = 26;
            // 
            // textBoxValue4Lvl4
            // 
            this.textBoxValue4Lvl4.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue4Lvl4.Location = new System.Drawing.Point(116, 89);
            this.textBoxValue4Lvl4.Name = "textBoxValue4Lvl4";
            this.textBoxValue4Lvl4.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue4Lvl4.TabIndex = 25;
            // 
            // textBoxName4Lvl4
            // 
            this.textBoxName4Lvl4.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName4Lvl4.Location = new System.Drawing.Point(15, 89);
            this.textBoxName4Lvl4.Name = "textBoxName4Lvl4";
            this.textBoxName4Lvl4.Size = new System.Drawing.Size(100, 22);
            this.textBoxName4Lvl4.TabIndex = 24;
            // 
            // textBoxValue3Lvl4
            // 
            this.textBoxValue3Lvl4.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue3Lvl4.Location = new System.Drawing.Point(116, 67);
            this.textBoxValue3Lvl4.Name = "textBoxValue3Lvl4";
            this.textBoxValue3Lvl4.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue3Lvl4.TabIndex = 23;
            // 
            // textBoxName3Lvl4
            // 
            this.textBoxName3Lvl4.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName3Lvl4.Location = new System.Drawing.Point(15, 67);
            this.textBoxName3Lvl4.Name = "textBoxName3Lvl4";
            this.textBoxName3Lvl4.Size = new System.Drawing.Size(100, 22);
            this.textBoxName3Lvl4.TabIndex = 22;
            // 
            // textBoxValue2Lvl4
            // 
            this.textBoxValue2Lvl4.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue2Lvl4.Location = new System.Drawing.Point(116, 45);
            this.textBoxValue2Lvl4.Name = "textBoxValue2Lvl4";
            this.textBoxValue2Lvl4.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue2Lvl4.TabIndex = 21;
            // 
            // textBoxName2Lvl4
            // 
            this.textBoxName2Lvl4.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName2Lvl4.Location = new System.Drawing.Point(15, 45);
            this.textBoxName2Lvl4.Name = "textBoxName2Lvl4";
            this.textBoxName2Lvl4.Size = new System.Drawing.Size(100, 22);
            this.textBoxName2Lvl4.TabIndex = 20;
            // 
            // textBoxValue1Lvl4
            // 
            this.textBoxValue1Lvl4.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxValue1Lvl4.Location = new System.Drawing.Point(116, 23);
            this.textBoxValue1Lvl4.Name = "textBoxValue1Lvl4";
            this.textBoxValue1Lvl4.Size = new System.Drawing.Size(180, 22);
            this.textBoxValue1Lvl4.TabIndex = 19;
            // 
            // textBoxName1Lvl4
            // 
            this.textBoxName1Lvl4.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxName1Lvl4.Location = new System.Drawing.Point(15, 23);
            this.textBoxName1Lvl4.Name = "textBoxName1Lvl4";
            this.textBoxName1Lvl4.Size = new System.Drawing.Size(100, 22);
            this.textBoxName1Lvl4.TabIndex = 18;
            // 
            // TerminalConfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.panelContent);
            this.DoubleBuffered = true;
            this.Name = "TerminalConfigControl";
            this.Size = new System.Drawing.Size(775, 540);
            this.panelContent.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControlTerminal.ResumeLayout(false);
            this.tabPageTerminal.ResumeLayout(false);
            this.tabPageTerminal.PerformLayout();
            this.panelStatus.ResumeLayout(false);
            this.tabControlHotkeyLevels.ResumeLayout(false);
            this.tabPageHKLevel1.ResumeLayout(false);
            this.tabPageHKLevel2.ResumeLayout(false);
            this.tabPageHKLevel3.ResumeLayout(false);
            this.tabPageHKLevel4.ResumeLayout(false);
            this.tabPageHotKeys.ResumeLayout(false);
            this.tabControlEditableHotKeys.ResumeLayout(false);
            this.tabPageEditableHotKeys1.ResumeLayout(false);
            this.tabPageEditableHotKeys1.PerformLayout();
            this.tabPageEditableHotKeys2.ResumeLayout(false);
            this.tabPageEditableHotKeys2.PerformLayout();
            this.tabPageEditableHotKeys3.ResumeLayout(false);
            this.tabPageEditableHotKeys3.PerformLayout();
            this.tabPageEditableHotKeys4.ResumeLayout(false);
            this.tabPageEditableHotKeys4.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The single direct child of the control, sized 775x540 like the control itself and
        /// anchored to the top.
        /// </summary>
        protected Panel panelContent;
        private Panel panel1;
        private Label label5;
        private TabControl tabControlTerminal;
        private TabPage tabPageTerminal;
        /// <summary>
        /// Created checked but hidden, so the user cannot change it unless other code shows it.
        /// </summary>
        protected CheckBox checkBoxJShowUpdateEnabled;
        protected TextBox textBoxTerminal;
        private TabControl tabControlHotkeyLevels;
        private TabPage tabPageHKLevel1;
        /// <summary>
        /// Buttons 1-3 of each level form a top row at y=4 and buttons 4-6 a second row at y=33, in
        /// columns at x=8, 131 and 253.
        /// </summary>
        protected Button button6Lvl1;
        protected Button button5Lvl1;
        protected Button button4Lvl1;
        protected Button button3Lvl1;
        protected Button button2Lvl1;
        protected Button button1Lvl1;
        private TabPage tabPageHKLevel2;
        protected Button button6Lvl2;
        protected Button button5Lvl2;
        protected Button button4Lvl2;
        protected Button button3Lvl2;
        protected Button button2Lvl2;
        protected Button button1Lvl2;
        private TabPage tabPageHKLevel3;
        protected Button button6Lvl3;
        protected Button button5Lvl3;
        protected Button button4Lvl3;
        protected Button button3Lvl3;
        protected Button button2Lvl3;
        protected Button button1Lvl3;
        private TabPage tabPageHKLevel4;
        protected Button button6Lvl4;
        protected Button button5Lvl4;
        protected Button button4Lvl4;
        protected Button button3Lvl4;
        protected Button button2Lvl4;
        protected Button button1Lvl4;
        protected Button buttonTerminalPause;
        protected Button buttonCommandSend;
        protected ComboBox comboBoxTerminalCommands;
        private TabPage tabPageHotKeys;
        private TabControl tabControlEditableHotKeys;
        private TabPage tabPageEditableHotKeys1;
        /// <summary>
        /// Pair k sits at y = 23 + 22·(k−1), with Name at x=15 and Value at x=116. For example,
        /// pair 3 is at y=67.
        /// </summary>
        protected TextBox textBoxValue6Lvl1;
        protected TextBox textBoxName6Lvl1;
        protected TextBox textBoxValue5Lvl1;
        protected TextBox textBoxName5Lvl1;
        protected TextBox textBoxValue4Lvl1;
        protected TextBox textBoxName4Lvl1;
        protected TextBox textBoxValue3Lvl1;
        protected TextBox textBoxName3Lvl1;
        protected TextBox textBoxValue2Lvl1;
        protected TextBox textBoxName2Lvl1;
        protected TextBox textBoxValue1Lvl1;
        protected TextBox textBoxName1Lvl1;
        private TabPage tabPageEditableHotKeys2;
        protected TextBox textBoxValue6Lvl2;
        protected TextBox textBoxName6Lvl2;
        protected TextBox textBoxValue5Lvl2;
        protected TextBox textBoxName5Lvl2;
        protected TextBox textBoxValue4Lvl2;
        protected TextBox textBoxName4Lvl2;
        protected TextBox textBoxValue3Lvl2;
        protected TextBox textBoxName3Lvl2;
        protected TextBox textBoxValue2Lvl2;
        protected TextBox textBoxName2Lvl2;
        protected TextBox textBoxValue1Lvl2;
        protected TextBox textBoxName1Lvl2;
        private TabPage tabPageEditableHotKeys3;
        protected TextBox textBoxValue6Lvl3;
        protected TextBox textBoxName6Lvl3;
        protected TextBox textBoxValue5Lvl3;
        protected TextBox textBoxName5Lvl3;
        protected TextBox textBoxValue4Lvl3;
        protected TextBox textBoxName4Lvl3;
        protected TextBox textBoxValue3Lvl3;
        protected TextBox textBoxName3Lvl3;
        protected TextBox textBoxValue2Lvl3;
        protected TextBox textBoxName2Lvl3;
        protected TextBox textBoxValue1Lvl3;
        protected TextBox textBoxName1Lvl3;
        private TabPage tabPageEditableHotKeys4;
        protected TextBox textBoxValue6Lvl4;
        protected TextBox textBoxName6Lvl4;
        protected TextBox textBoxValue5Lvl4;
        protected TextBox textBoxName5Lvl4;
        protected TextBox textBoxValue4Lvl4;
        protected TextBox textBoxName4Lvl4;
        protected TextBox textBoxValue3Lvl4;
        protected TextBox textBoxName3Lvl4;
        protected TextBox textBoxValue2Lvl4;
        protected TextBox textBoxName2Lvl4;
        protected TextBox textBoxValue1Lvl4;
        protected TextBox textBoxName1Lvl4;
        /// <summary>
        /// Starts with no text and sits under labelStatusTitle inside panelStatus.
        /// </summary>
        protected Label labelStatus;
        protected Panel panelStatus;
        protected Label labelStatusTitle;
        /// <summary>
        /// Checked by default.
        /// </summary>
        protected CheckBox checkBoxVerboseTerminalEnabled;

        #endregion
    }
}
