/*
 * An options page where the user picks which view title goes into each of three slots (main,
 * top-right, bottom-right) and sets lock flags for those slots, for the maximized view and for two
 * toggle switches. All known titles are kept in _views. Setting a title property or calling
 * AddViews refills the three combo boxes through UpdateBoxes. Picking an item runs a
 * SelectedIndexChanged handler, which calls RemoveBoxSelection to move the other boxes off that
 * title and then stores the choice in the slot's field. Each lock checkbox adds or removes the
 * Operator flag on its UserLock field. The main-view and maximized handlers also force other
 * checkboxes, with those checkboxes' handlers detached while they do so.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Drawing;
using Taltezo.UI.Controls;

namespace Taltezo.UI.Views
{    
    /// <summary>
    /// Groupbox for the view settings
    /// </summary>
    internal class ViewSetup : CaldeviaOptionPage
    {
        #region Fields
        private IContainer components;
        private Panel pnlOpt;
        private CaldeviaGroupBox grpViewSetup;
        private Panel pnlA;
        private CaldeviaComboBox cbViewC;
        private CaldeviaComboBox cbViewB;
        private CaldeviaComboBox cbViewA;
        private Panel pnlC;
        private Panel pnlB;
        private CaldeviaCheckBox lockViewC;
        private CaldeviaCheckBox lockViewB;
        private CaldeviaCheckBox lockBRToggle;
        private CaldeviaCheckBox lockTRToggle;
        private TableLayoutPanel tableLayoutPanel1;
        private CaldeviaCheckBox lockMaximized;
        private CaldeviaCheckBox lockMainView;

        /// <summary>
        /// Master list of titles, and the one source for all three combo boxes. Its order is the
        /// order shown in the boxes and the order RemoveBoxSelection searches for a replacement.
        /// </summary>
        private List<string> _views;
        /// <summary>
        /// Titles selected per slot. The properties below set them, and the SelectedIndexChanged
        /// handlers overwrite them with whatever the matching box now shows.
        /// </summary>
        private string _view_main;
        private string _view_topright;
        private string _view_bottomright;
        /// <summary>
        /// Set by every user selection or lock change that alters a field. UpdateBoxes clears it,
        /// so a refresh does not count as an edit.
        /// </summary>
        private bool _changed;
        /// <summary>
        /// UserLock values are combined with |= and &amp;= ~, so each field can hold several flags
        /// at once. The checkboxes only ever add or remove UserLock.Operator.
        /// </summary>
        private UserLock _main_locked;
        private UserLock _topright_locked;
        private UserLock _bottomright_locked;
        private UserLock _maximize_locked;
        private UserLock _toggleTR_locked;
        private UserLock _toggleBR_locked;
        #endregion

        /// <summary>
        /// ViewSetup default constructor.
        /// </summary>
        public ViewSetup()
        {
            // Controls and handlers are wired first. _views is created only afterwards, so nothing
            // run from InitializeComponent may touch it.
            this.InitializeComponent();

            // Keep a record of all the views
            _views = new List<string>();
        }

        #region Properties
        /// <summary>
        /// The option pages title.
        /// </summary>
        public override string PageTitle
        {
            get { return "View"; }
        }
        
        /// <summary>
        /// Determine which view lock checkboxes are shown.
        /// </summary>
        public View ShowLockCheckbox
        {
            get
            {
                // Builds a View mask from whichever lock checkboxes are visible, one flag per
                // slot.
                View showcheck = View.None;
                if (lockMainView.Visible == true) showcheck |= View.A;
                if (lockViewB.Visible == true) showcheck |= View.B;
                if (lockViewC.Visible == true) showcheck |= View.C;
                return showcheck;
            }
            // Tests bits 1, 2 and 4 of the value for the main, top-right and bottom-right
            // checkboxes. For example, a value whose int is 5 shows the main and bottom-right lock
            // checkboxes and hides the top-right one. The getter reports View.A, View.B and
            // View.C, so a value reads back the same only if those members carry these bit values.
            set
            {
                // Determine which checkbox should be shown.
                if ((1 & (int)value) == 1)
                {
                    lockMainView.Visible = true;
                }
                else
                {
                    lockMainView.Visible = false;
                } 

                if ( ( 2 & (int)value ) == 2 )
                {
                    lockViewB.Visible = true;
                }
                else
                {
                    lockViewB.Visible = false;
                } 

                if ( ( 4 & (int)value ) == 4 )
                {
                    lockViewC.Visible = true;
                }
                else
                {
                    lockViewC.Visible = false;
                }                            
            }
        }

        /// <summary>
        /// Setup which toggle switch will be shown.
        /// </summary>
        public View ShowToggleCheckbox
        {
            get
            {
                View showcheck = View.None;                
                if (lockTRToggle.Visible == true) showcheck |= View.B;
                if (lockBRToggle.Visible == true) showcheck |= View.C;
                return showcheck;
            }
            // Only bits 2 and 4 are read, for the top-right and bottom-right toggles. Bit 1 is
            // ignored because the main slot has no toggle checkbox.
            set
            {
                // ViewA toggle switch is not used, hence not there

                if ( ( 2 & (int)value ) == 2 )
                {
                    lockTRToggle.Visible = true;
                }
                else
                {
                    lockTRToggle.Visible = false;
                } 

                if ( ( 4 & (int)value ) == 4 )
                {
                    lockBRToggle.Visible = true;
                }
                else
                {
                    lockBRToggle.Visible = false;
                }                    
            }
        }
       
        /// <summary>
        /// Specify the maximized view lock.
        /// </summary>
        public View ShowMaximizedCheckbox
        {
            get
            {
                // The maximized checkbox is treated as a single flag: visible reads as View.A, and
                // setting any value with bit 1 shows it.
                if (!lockMaximized.Visible)
                    return View.None;
                return View.A;
            }
            set
            {
                if ( ( 1 & (int)value ) == 1 )
                    lockMaximized.Visible = true;
                else
                    lockMaximized.Visible = false;                    
            }
        }

        /// <summary>
        /// Determine if setup has changed.
        /// </summary>
        public bool Changed
        {
            get { return _changed; }
            set { _changed = value; }
        }

        /// <summary>
        /// View title. Setting this will refresh the combobox list.
        /// </summary>
        public string ViewMainTitle
        {
            get
            {
                return _view_main;
            }

            set
            {
                // Make sure you dont get duplicates in list.
                if (_views.Contains(value))
                    _views.Remove(value);

                // Removing an existing copy before adding means the title appears once and moves
                // to the end of _views. Setting the same title twice therefore only reorders the
                // list.
                _view_main = value;
                _views.Add(_view_main);

                UpdateBoxes();
            }
        }

        /// <summary>
        /// View title Top-Right. Setting this will refresh the combobox list.
        /// </summary>
        public string ViewTRTitle
        {
            get
            {
                return _view_topright;
            }

            set
            {
                // Make sure you dont get duplicates in list.
                if (_views.Contains(value))
                    _views.Remove(value);

                _view_topright = value;
                _views.Add(_view_topright);

                UpdateBoxes();
            }
        }

        /// <summary>
        /// View title Bottom-Right. Setting this will refresh the combobox.
        /// </summary>
        public string ViewBRTitle
        {
            get
            {
                return _view_bottomright;
            }

            set
            {
                // Make sure you don't get duplicates in list.
                if (_views.Contains(value))
                    _views.Remove(value);
                
                _view_bottomright = value;
                _views.Add(_view_bottomright);

                UpdateBoxes();
            }
        }

        /// <summary>
        /// Top-Right views access level
        /// </summary>
        public UserLock TopRightLocked
        {
            set
            {
                _topright_locked = value;
                // Any value other than None ticks the box. When the ticked state changes, this
                // raises lockTRView_CheckedChanged, which then adds or clears Operator on the
                // field just stored and may set Changed.
                lockViewB.Checked = (value == UserLock.None) ? false : true;
                // Disable combobox if locked by system, as object will then be removed from the
                // other comboboxes.
                cbViewB.Enabled = (value == UserLock.System) ? false : true;
                // Once the box is disabled, its current title is taken out of the other two boxes
                // so it cannot be picked twice. If nothing is selected, the other boxes are left
                // alone.
                if (cbViewB.Enabled == false && cbViewB.SelectedIndex >= 0)
                {
                    cbViewA.Items.Remove(cbViewB.SelectedItem);
                    cbViewC.Items.Remove(cbViewB.SelectedItem);
                }
            }
            get { return _topright_locked; }
        }

        /// <summary>
        /// Bottom-Right views access level
        /// </summary>
        public UserLock BottomRightLocked
        {
            set
            {
                _bottomright_locked = value;
                lockViewC.Checked = (value == UserLock.None) ? false : true;
                // Disable combobox if locked by system, as object will then be removed from the
                // other comboboxes.
                cbViewC.Enabled = (value == UserLock.System) ? false : true;
                if (cbViewC.Enabled == false && cbViewC.SelectedIndex >= 0)
                {
                    cbViewA.Items.Remove(cbViewC.SelectedItem);
                    cbViewB.Items.Remove(cbViewC.SelectedItem);
                }
            }
            get { return _bottomright_locked; }
        }

        /// <summary>
        /// Main views access level
        /// </summary>
        public UserLock MainLocked
        {
            set
            {
                _main_locked = value;
                // Ticking this box can run lockMainView_CheckedChanged, which also changes the two
                // toggle lock fields and the toggle checkboxes, not just _main_locked.
                lockMainView.Checked = (value == UserLock.None) ? false : true;
                // Disable combobox if locked by system, as object will then be removed from the
                // other comboboxes.
                cbViewA.Enabled = (value == UserLock.System) ? false : true;
                if (cbViewA.Enabled == false && cbViewA.SelectedIndex >= 0)
                {
                    cbViewB.Items.Remove(cbViewA.SelectedItem);
                    cbViewC.Items.Remove(cbViewA.SelectedItem);
                }
            }
            get { return _main_locked; }
        }

        /// <summary>
        /// Maximized view access level
        /// </summary>
        public UserLock MaximizeLocked
        {
            set
            {
                _maximize_locked = value;
                // The maximized checkbox's handler can also run here. It forces the toggle and
                // view checkboxes of both right-hand slots.
                lockMaximized.Checked = (value == UserLock.None) ? false : true;
            }
            get { return _maximize_locked; }
        }

        /// <summary>
        /// Toggle Top-Right views acces level
        /// </summary>
        public UserLock ToggleTRLocked
        {
            set
            {
                _toggleTR_locked = value;
                lockTRToggle.Checked = (value == UserLock.None) ? false : true;
            }
            get { return _toggleTR_locked; }
        }

        /// <summary>
        /// Toggle Bottom-Right views acces level
        /// </summary>
        public UserLock ToggleBRLocked
        {
            set
            {
                _toggleBR_locked = value;
                lockBRToggle.Checked = (value == UserLock.None) ? false : true;
            }
            get { return _toggleBR_locked; }
        }
        #endregion

        /// <summary>
        /// Clear the list of known views.
        /// </summary>
        public void ResetViews()
        {
            // Clears only the title list. The combo boxes and the selected-title fields keep their
            // contents until the next UpdateBoxes.
            _views.Clear();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing managed resources. The base class then
            // releases the controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlOpt = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlA = new System.Windows.Forms.Panel();
            this.lockMaximized = new Taltezo.UI.Controls.CaldeviaCheckBox();
            this.lockMainView = new Taltezo.UI.Controls.CaldeviaCheckBox();
            this.cbViewA = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.pnlC = new System.Windows.Forms.Panel();
            this.lockBRToggle = new Taltezo.UI.Controls.CaldeviaCheckBox();
            this.lockViewC = new Taltezo.UI.Controls.CaldeviaCheckBox();
            this.cbViewC = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.pnlB = new System.Windows.Forms.Panel();
            this.lockTRToggle = new Taltezo.UI.Controls.CaldeviaCheckBox();
            this.lockViewB = new Taltezo.UI.Controls.CaldeviaCheckBox();
            this.cbViewB = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.grpViewSetup = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.pnlOpt.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlA.SuspendLayout();
            this.pnlC.SuspendLayout();
            this.pnlB.SuspendLayout();
            this.grpViewSetup.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlOpt
            // 
            this.pnlOpt.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 224 ) ) ) ), ( (int)( ( (byte)( 224 ) ) ) ), ( (int)( ( (byte)( 224 ) ) ) ) );
            this.pnlOpt.Controls.Add( this.tableLayoutPanel1 );
            this.pnlOpt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOpt.Location = new System.Drawing.Point( 3, 16 );
            this.pnlOpt.Name = "pnlOpt";
            this.pnlOpt.Size = new System.Drawing.Size( 372, 217 );
            this.pnlOpt.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 170F ) );
            this.tableLayoutPanel1.Controls.Add( this.pnlA, 0, 0 );
            this.tableLayoutPanel1.Controls.Add( this.pnlC, 1, 1 );
            this.tableLayoutPanel1.Controls.Add( this.pnlB, 1, 0 );
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point( 0, 0 );
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 50F ) );
            this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 50F ) );
            this.tableLayoutPanel1.Size = new System.Drawing.Size( 372, 217 );
            this.tableLayoutPanel1.TabIndex = 9;
            // 
            // pnlA
            // 
            this.pnlA.Controls.Add( this.lockMaximized );
            this.pnlA.Controls.Add( this.lockMainView );
            this.pnlA.Controls.Add( this.cbViewA );
            this.pnlA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlA.Location = new System.Drawing.Point( 3, 3 );
            this.pnlA.Name = "pnlA";
            this.tableLayoutPanel1.SetRowSpan( this.pnlA, 2 );
            this.pnlA.Size = new System.Drawing.Size( 196, 211 );
            this.pnlA.TabIndex = 6;
            // 
            // lockMaximized
            // 
            this.lockMaximized.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lockMaximized.AutoSize = true;
            this.lockMaximized.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.lockMaximized.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.lockMaximized.Location = new System.Drawing.Point( 82, 179 );
            this.lockMaximized.Name = "lockMaximized";
            this.lockMaximized.Size = new System.Drawing.Size( 110, 15 );
            this.lockMaximized.TabIndex = 5;
            this.lockMaximized.Text = "Lock maximized";
            this.lockMaximized.UseVisualStyleBackColor = true;
            this.lockMaximized.Visible = false;
            this.lockMaximized.CheckedChanged += new System.EventHandler( this.lockMaximized_CheckedChanged );
            // 
            // lockMainView
            // 
            this.lockMainView.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lockMainView.AutoSize = true;
            this.lockMainView.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.lockMainView.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.lockMainView.Location = new System.Drawing.Point( 82, 193 );
            this.lockMainView.Name = "lockViewA";
            this.lockMainView.Size = new System.Drawing.Size( 75, 15 );
            this.lockMainView.TabIndex = 4;
            this.lockMainView.Text = "Lock view";
            this.lockMainView.UseVisualStyleBackColor = true;
            this.lockMainView.Visible = false;
            this.lockMainView.CheckedChanged += new System.EventHandler( this.lockMainView_CheckedChanged );
            // 
            // cbViewA
            // 
            this.cbViewA.Anchor = ( (System.Windows.Forms.AnchorStyles)( System.Windows.Forms.AnchorStyles.None ) );
            this.cbViewA.BackColor = System.Drawing.Color.White;
            this.cbViewA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbViewA.Font = new System.Drawing.Font( "Arial", 9F );
            this.cbViewA.ForeColor = System.Drawing.Color.Black;
            this.cbViewA.FormattingEnabled = true;
            this.cbViewA.Location = new System.Drawing.Point( 25, 86 );
            this.cbViewA.Name = "cbViewA";
            this.cbViewA.Size = new System.Drawing.Size( 147, 23 );
            this.cbViewA.TabIndex = 3;
            this.cbViewA.SelectedIndexChanged += new System.EventHandler( this.cbViewA_SelectedIndexChanged );
            // 
            // pnlC
            // 
            this.pnlC.Controls.Add( this.lockBRToggle );
            this.pnlC.Controls.Add( this.lockViewC );
            this.pnlC.Controls.Add( this.cbViewC );
            this.pnlC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlC.Location = new System.Drawing.Point( 205, 111 );
            this.pnlC.Name = "pnlC";
            this.pnlC.Size = new System.Drawing.Size( 164, 103 );
            this.pnlC.TabIndex = 8;
            // 
            // lockBRToggle
            // 
            this.lockBRToggle.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lockBRToggle.AutoSize = true;
            this.lockBRToggle.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.lockBRToggle.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.lockBRToggle.Location = new System.Drawing.Point( 76, 71 );
            this.lockBRToggle.Name = "lockToggleC";
            this.lockBRToggle.Size = new System.Drawing.Size( 85, 15 );
            this.lockBRToggle.TabIndex = 7;
            this.lockBRToggle.Text = "Lock toggle";
            this.lockBRToggle.UseVisualStyleBackColor = true;
            this.lockBRToggle.Visible = false;
            this.lockBRToggle.CheckedChanged += new System.EventHandler( this.lockBRToggle_CheckedChanged );
            // 
            // lockViewC
            // 
            this.lockViewC.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lockViewC.AutoSize = true;
            this.lockViewC.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.lockViewC.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.lockViewC.Location = new System.Drawing.Point( 76, 85 );
            this.lockViewC.Name = "lockViewC";
            this.lockViewC.Size = new System.Drawing.Size( 75, 15 );
            this.lockViewC.TabIndex = 6;
            this.lockViewC.Text = "Lock view";
            this.lockViewC.UseVisualStyleBackColor = false;
            this.lockViewC.Visible = false;
            this.lockViewC.CheckedChanged += new System.EventHandler( this.lockBRView_CheckedChanged );
            // 
            // cbViewC
            // 
            this.cbViewC.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.cbViewC.BackColor = System.Drawing.Color.White;
            this.cbViewC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbViewC.Font = new System.Drawing.Font( "Arial", 9F );
            this.cbViewC.ForeColor = System.Drawing.Color.Black;
            this.cbViewC.FormattingEnabled = true;
            this.cbViewC.Location = new System.Drawing.Point( 17, 32 );
            this.cbViewC.Name = "cbViewC";
            this.cbViewC.Size = new System.Drawing.Size( 134, 23 );
            this.cbViewC.TabIndex = 5;
            this.cbViewC.SelectedIndexChanged += new System.EventHandler( this.cbViewC_SelectedIndexChanged );
            // 
            // pnlB
            // 
            this.pnlB.Controls.Add( this.lockTRToggle );
            this.pnlB.Controls.Add( this.lockViewB );
            this.pnlB.Controls.Add( this.cbViewB );
            this.pnlB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlB.Location = new System.Drawing.Point( 205, 3 );
            this.pnlB.Name = "pnlB";
            this.pnlB.Size = new System.Drawing.Size( 164, 102 );
            this.pnlB.TabIndex = 7;
            // 
            // lockTRToggle
            // 
            this.lockTRToggle.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lockTRToggle.AutoSize = true;
            this.lockTRToggle.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.lockTRToggle.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.lockTRToggle.Location = new System.Drawing.Point( 76, 71 );
            this.lockTRToggle.Name = "lockToggleB";
            this.lockTRToggle.Size = new System.Drawing.Size( 85, 15 );
            this.lockTRToggle.TabIndex = 6;
            this.lockTRToggle.Text = "Lock toggle";
            this.lockTRToggle.UseVisualStyleBackColor = true;
            this.lockTRToggle.Visible = false;
            this.lockTRToggle.CheckedChanged += new System.EventHandler( this.lockTRToggle_CheckedChanged );
            // 
            // lockViewB
            // 
            this.lockViewB.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lockViewB.AutoSize = true;
            this.lockViewB.Cursor = System.Windows.Forms.Cursors.UpArrow;
            this.lockViewB.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.lockViewB.Location = new System.Drawing.Point( 76, 86 );
            this.lockViewB.Name = "lockViewB";
            this.lockViewB.Size = new System.Drawing.Size( 75, 15 );
            this.lockViewB.TabIndex = 5;
            this.lockViewB.Text = "Lock view";
            this.lockViewB.UseVisualStyleBackColor = true;
            this.lockViewB.Visible = false;
            this.lockViewB.CheckedChanged += new System.EventHandler( this.lockTRView_CheckedChanged );
            // 
            // cbViewB
            // 
            this.cbViewB.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.cbViewB.BackColor = System.Drawing.Color.White;
            this.cbViewB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbViewB.Font = new System.Drawing.Font( "Arial", 9F );
            this.cbViewB.ForeColor = System.Drawing.Color.Black;
            this.cbViewB.FormattingEnabled = true;
            this.cbViewB.Location = new System.Drawing.Point( 17, 42 );
            this.cbViewB.Name = "cbViewB";
            this.cbViewB.Size = new System.Drawing.Size( 134, 23 );
            this.cbViewB.TabIndex = 4;
            this.cbViewB.SelectedIndexChanged += new System.EventHandler( this.cbViewB_SelectedIndexChanged );
            // 
            // grpViewSetup
            // 
            this.grpViewSetup.Controls.Add( this.pnlOpt );
            this.grpViewSetup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpViewSetup.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.grpViewSetup.Location = new System.Drawing.Point( 0, 0 );
            this.grpViewSetup.Name = "grpViewSetup";
            this.grpViewSetup.Size = new System.Drawing.Size( 378, 236 );
            this.grpViewSetup.TabIndex = 5;
            this.grpViewSetup.TabStop = false;
            this.grpViewSetup.Text = "View setup";
            // 
            // ViewSetup
            // 
            this.Controls.Add( this.grpViewSetup );
            this.Name = "ViewSetup";
            this.Size = new System.Drawing.Size( 378, 236 );
            this.pnlOpt.ResumeLayout( false );
            this.tableLayoutPanel1.ResumeLayout( false );
            this.pnlA.ResumeLayout( false );
            this.pnlA.PerformLayout();
            this.pnlC.ResumeLayout( false );
            this.pnlC.PerformLayout();
            this.pnlB.ResumeLayout( false );
            this.pnlB.PerformLayout();
            this.grpViewSetup.ResumeLayout( false );
            this.ResumeLayout( false );

        }
        #endregion

        /// <summary>
        /// When user select a new combobox item, make sure the availible
        /// items dont overlap each others setup.
        /// </summary>
        private void cbViewA_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs for user picks and for selections made in code (UpdateBoxes,
            // RemoveBoxSelection), so each of those marks the page changed.
            _changed = true;
            // The deduplication runs before the field is updated. A replacement chosen in box B or
            // C fires that box's own handler, which updates its field in turn.
            RemoveBoxSelection((cbViewA.SelectedItem as string), cbViewB, cbViewC);
            // If nothing is selected, SelectedItem is null and the field becomes null. UpdateBoxes
            // then leaves this box without a selection on the next refresh.
            _view_main = (cbViewA.SelectedItem as string);
        }

        private void cbViewB_SelectedIndexChanged(object sender, EventArgs e)
        {
            _changed = true;
            RemoveBoxSelection((cbViewB.SelectedItem as string), cbViewA, cbViewC);
            _view_topright = (cbViewB.SelectedItem as string);
        }

        private void cbViewC_SelectedIndexChanged(object sender, EventArgs e)
        {
            _changed = true;
            RemoveBoxSelection((cbViewC.SelectedItem as string), cbViewA, cbViewB);
            _view_bottomright = (cbViewC.SelectedItem as string);
        }

        /// <summary>
        /// Refresh the combobox.
        /// </summary>
        private void UpdateBoxes()
        {
            // Clear any old values
            cbViewA.Items.Clear();
            // Refills all three boxes from _views in list order, then restores each slot's stored
            // title in order main, top-right, bottom-right. A disabled (system-locked) box keeps
            // its title to itself by removing it from the other two boxes.
            cbViewB.Items.Clear();
            cbViewC.Items.Clear();
            
            cbViewA.Items.AddRange(_views.ToArray());
            cbViewB.Items.AddRange(_views.ToArray());
            cbViewC.Items.AddRange(_views.ToArray());

            if (_view_main != null)
            {
                // Selecting in code raises cbViewA_SelectedIndexChanged. That handler sets
                // _changed, may shift the other boxes through RemoveBoxSelection, and rewrites
                // _view_main from the box.
                cbViewA.SelectedItem = _view_main;
                // If selectedbox is not enabled, remove any other
                // occurrences of this value
                if (cbViewA.Enabled == false)
                {
                    // Only a disabled box reserves its title. Enabled boxes may briefly share a
                    // title until a user pick resolves it through RemoveBoxSelection.
                    cbViewB.Items.Remove(_view_main);
                    cbViewC.Items.Remove(_view_main);
                }
            }
            else
            {
                cbViewA.SelectedIndex = -1;
            }
            if (_view_topright != null)
            {
                cbViewB.SelectedItem = _view_topright;
                if (cbViewB.Enabled == false)
                {
                    cbViewA.Items.Remove(_view_topright);
                    cbViewC.Items.Remove(_view_topright);
                }
            }
            else
            {
                cbViewB.SelectedIndex = -1;
            }
            if (_view_bottomright != null)
            {
                cbViewC.SelectedItem = _view_bottomright;
                if (cbViewC.Enabled == false)
                {
                    cbViewB.Items.Remove(_view_bottomright);
                    cbViewA.Items.Remove(_view_bottomright);
                }
            }
            else
            {
                cbViewC.SelectedItem = -1;
            }

            // Undoes the _changed = true set by the selection handlers fired above, so a refresh
            // leaves the page clean.
            _changed = false;
        }

        /// <summary>
        /// Moves box_a or box_b off item when either has it selected and is enabled. The new
        /// selection is the first title in _views that is neither item nor the other box's
        /// selection. For example, with _views = [X, Y, Z], box_a on Y and box_b on Z, a new pick
        /// of Y gives box_a X. A null item does nothing, and a disabled box is never changed.
        /// </summary>
        private void RemoveBoxSelection(string item, ComboBox box_a, ComboBox box_b)
        {
            // If item is null, do not change the values.
            if (item == null)
                return;

            // If item is selected in box_a and the box is enabled, remove any other occurence of this item.
            if (box_a.SelectedIndex != -1 && box_a.Enabled == true && box_a.SelectedItem.Equals(item))
            {
                // If box_b has no selection, the condition below is false for every title, so
                // box_a keeps the duplicate. The same happens when no third title exists.
                foreach (string s in _views)
                {
                    // Check that selected text is different from item, and that this view 
                    // is not in use by the other view.
                    if (!s.Equals(item) && (box_b.SelectedIndex != -1 && !s.Equals(box_b.SelectedItem)))
                    {
                        // Assigning the selection raises box_a's SelectedIndexChanged handler,
                        // which runs this method again for that box's new title before the loop
                        // breaks.
                        box_a.SelectedItem = s;
                        break;
                    }
                }
            }

            // If item is selected in box_b and the box is enabled, remove any other occurence of this item.
            if (box_b.SelectedIndex != -1 && box_b.Enabled == true && box_b.SelectedItem.Equals(item))
            {
                // Mirror of the step above with the boxes swapped. By now box_a may already have
                // been moved, so its current selection is what gets excluded.
                foreach (string s in _views)
                {
                    // Check that selected text is different from item, and that this view 
                    // is not in use by the other view.
                    if (!item.Equals(s) && (box_a.SelectedIndex != -1 && !s.Equals(box_a.SelectedItem)))
                    {
                        box_b.SelectedItem = s;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Add titles to the known views and refresh the comboboxes.
        /// </summary>
        /// <param name="titles">The list of titles to set up</param>
        internal void AddViews(string[] titles)
        {
            // Adds titles without checking for duplicates, unlike the title setters, so a title
            // already in _views can appear twice in each box.
            _views.AddRange(titles);
            UpdateBoxes();
        }

        /// <summary>
        /// onvisiblechanged
        /// </summary>
        /// <param name="e">arguments</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // The designer colours are replaced each time the page becomes visible, using the
            // current values of CaldeviaColours.
            if (Visible)
            {
                this.pnlA.BackColor = CaldeviaColours.LightBackground;
                this.pnlB.BackColor = CaldeviaColours.LightBackground;
                this.pnlC.BackColor = CaldeviaColours.LightBackground;

                this.pnlOpt.BackColor = CaldeviaColours.DarkBackground;
            }
        }

        /// <summary>
        /// Lock the main view and the toggle switches.
        /// </summary>
        private void lockMainView_CheckedChanged(object sender, EventArgs e)
        {
            // Kept so Changed is set only when the main field's flags actually move.
            UserLock currentlock = this._main_locked;

            CheckBox b = sender as CheckBox;
            if (b.Checked)
            {
                // The main-view lock also adds or removes Operator on both toggle fields, so
                // locking the main view locks toggling as well.
                this._main_locked |= UserLock.Operator;
                this._toggleTR_locked |= UserLock.Operator;
                this._toggleBR_locked |= UserLock.Operator;
            }
            else
            {
                this._main_locked &= ~UserLock.Operator;
                this._toggleTR_locked &= ~UserLock.Operator;
                this._toggleBR_locked &= ~UserLock.Operator;
            }

            // Top-Right toggle switch
            this.lockTRToggle.CheckedChanged -= this.lockTRToggle_CheckedChanged;
            // The handler is detached while Checked is set, so the toggle handler cannot re-edit
            // _toggleTR_locked. The box stays ticked and disabled while either the main or the
            // maximized lock holds any flag, including System.
            this.lockTRToggle.Checked = (this._main_locked != UserLock.None || this._maximize_locked != UserLock.None);
            this.lockTRToggle.CheckedChanged += this.lockTRToggle_CheckedChanged;
            this.lockTRToggle.Enabled = (this._main_locked == UserLock.None && this._maximize_locked == UserLock.None);

            // Bottom-Right toggle switch
            this.lockBRToggle.CheckedChanged -= this.lockBRToggle_CheckedChanged;
            this.lockBRToggle.Checked = (this._main_locked != UserLock.None || this._maximize_locked != UserLock.None);
            this.lockBRToggle.CheckedChanged += this.lockBRToggle_CheckedChanged;
            this.lockBRToggle.Enabled = (this._main_locked == UserLock.None && this._maximize_locked == UserLock.None);

            // Only the main field is compared. A change made only to the toggle fields here does
            // not set Changed.
            if (_main_locked != currentlock)
                this._changed = true;
        }

        /// <summary>
        /// Lock all Top-Right views.
        /// </summary>
        private void lockTRView_CheckedChanged(object sender, EventArgs e)
        {
            // Adds or clears Operator only. Any other flag on the field, such as System from
            // TopRightLocked, is kept.
            UserLock currentlock = this._topright_locked;

            CheckBox b = sender as CheckBox;
            if (b.Checked)
            {
                this._topright_locked |= UserLock.Operator;
            }
            else
            {
                this._topright_locked &= ~UserLock.Operator;
            }

            if (_topright_locked != currentlock)
                this._changed = true;
        }

        /// <summary>
        /// Lock all Bottom-Right views.
        /// </summary>
        private void lockBRView_CheckedChanged(object sender, EventArgs e)
        {
            UserLock currentlock = this._bottomright_locked;

            CheckBox b = sender as CheckBox;
            if (b.Checked)
            {
                this._bottomright_locked |= UserLock.Operator;
            }
            else
            {
                this._bottomright_locked &= ~UserLock.Operator;
            }

            if (_bottomright_locked != currentlock)
                this._changed = true;
        }

        /// <summary>
        /// Lock maximized view.
        /// </summary>
        private void lockMaximized_CheckedChanged(object sender, EventArgs e)
        {
            // Same Operator handling as the other lock boxes. The block below then slaves the
            // right-hand checkboxes to the maximized state.
            UserLock currentlock = this._maximize_locked;

            CheckBox b = sender as CheckBox;
            if (b.Checked)
            {
                this._maximize_locked |= UserLock.Operator;
            }
            else
            {
                this._maximize_locked &= ~UserLock.Operator;
            }

            // Extra logic added when you enable or disable maximized view.
            // Disable toggle switches and view checkboxes.

            // Top-Right

            // Toggle switch
            this.lockTRToggle.CheckedChanged -= this.lockTRToggle_CheckedChanged;
            // Uses the same rule as lockMainView_CheckedChanged, so the toggles end up in one
            // state whichever of the two handlers ran last.
            this.lockTRToggle.Checked = (this._maximize_locked != UserLock.None || this._main_locked != UserLock.None);
            this.lockTRToggle.CheckedChanged += this.lockTRToggle_CheckedChanged;
            this.lockTRToggle.Enabled = (this._maximize_locked == UserLock.None && this._main_locked == UserLock.None);

            // View box
            this.lockViewB.CheckedChanged -= this.lockTRView_CheckedChanged;
            // With the handler detached, this changes only the checkbox. _topright_locked keeps
            // its value while the box shows ticked and disabled.
            this.lockViewB.Checked = (this._maximize_locked != UserLock.None);
            this.lockViewB.CheckedChanged += this.lockTRView_CheckedChanged;
            // Enabling the view box again depends only on the maximized lock, not on the main
            // lock.
            this.lockViewB.Enabled = (this._maximize_locked == UserLock.None);

            // Bottom-Right 

            // Toggle switch
            this.lockBRToggle.CheckedChanged -= this.lockBRToggle_CheckedChanged;
            this.lockBRToggle.Checked = (this._maximize_locked != UserLock.None || this._main_locked != UserLock.None);
            this.lockBRToggle.CheckedChanged += this.lockBRToggle_CheckedChanged;
            this.lockBRToggle.Enabled = (this._maximize_locked == UserLock.None && this._main_locked == UserLock.None);

            // View checkbox
            this.lockViewC.CheckedChanged -= this.lockBRView_CheckedChanged;
            this.lockViewC.Checked = (this._maximize_locked != UserLock.None);
            this.lockViewC.CheckedChanged += this.lockBRView_CheckedChanged;
            this.lockViewC.Enabled = (this._maximize_locked == UserLock.None);

            // As in the main handler, only the maximized field decides Changed. The forced
            // checkbox states never set it.
            if (_maximize_locked != currentlock)
                this._changed = true;
        }

        /// <summary>
        /// Lock view toggling for the TopRight switch.
        /// </summary>
        private void lockTRToggle_CheckedChanged(object sender, EventArgs e)
        {
            // Runs only on user clicks or on Checked set from ToggleTRLocked. The main-view and
            // maximized handlers detach it before forcing this box.
            UserLock currentlock = this._toggleTR_locked;

            CheckBox b = sender as CheckBox;
            if (b.Checked)
            {
                this._toggleTR_locked |= UserLock.Operator;
            }
            else
            {
                this._toggleTR_locked &= ~UserLock.Operator;
            }

            if (_toggleTR_locked != currentlock)
                this._changed = true;
        }

        /// <summary>
        /// Lock view toggling for the BottomRight switch.
        /// </summary>
        private void lockBRToggle_CheckedChanged(object sender, EventArgs e)
        {
            // Bottom-right counterpart of the top-right toggle handler. Only the Operator flag is
            // added or cleared, and other flags on _toggleBR_locked stay.
            UserLock currentlock = this._toggleBR_locked;

            CheckBox b = sender as CheckBox;
            if (b.Checked)
            {
                this._toggleBR_locked |= UserLock.Operator;
            }
            else
            {
                this._toggleBR_locked &= ~UserLock.Operator;
            }

            if (_toggleBR_locked != currentlock)
                this._changed = true;
        }
    }
}
