using Taltezo.UI.Controls;
namespace Taltezo.ClientConfiguration.Windowed.View.Common.Controls
{
    partial class CollapsableCheckList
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
        private void InitializeComponent ()
        {
            this.txtSelection = new CaldeviaTextBox();
            this.cmdShowSelection = new CaldeviaButton();
            this.SuspendLayout();
            // 
            // txtSelection
            // 
            this.txtSelection.Anchor = (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                                                                               | System.Windows.Forms.AnchorStyles.Right ) );
            this.txtSelection.BackColor = System.Drawing.Color.White;
            this.txtSelection.Font = new System.Drawing.Font( "Arial", 9F );
            this.txtSelection.ForeColor = System.Drawing.Color.Black;
            this.txtSelection.Location = new System.Drawing.Point( 0, 0 );
            this.txtSelection.Multiline = true;
            this.txtSelection.Name = "txtSelection";
            this.txtSelection.ReadOnly = true;
            this.txtSelection.Size = new System.Drawing.Size( 485, 23 );
            this.txtSelection.TabIndex = 17;
            this.txtSelection.TabStop = false;
            this.txtSelection.WordWrap = false;
            this.txtSelection.MouseLeave += new System.EventHandler( this.OnSelectionMouseLeave );
            this.txtSelection.Leave += new System.EventHandler(this.OnSelectionLeave);
            this.txtSelection.MouseHover += new System.EventHandler( this.OnSelectionMouseHover );
            // 
            // cmdShowSelection
            // 
            this.cmdShowSelection.Anchor = (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) );
            this.cmdShowSelection.AutoSize = true;
            this.cmdShowSelection.BackColor = System.Drawing.Color.Transparent;
            this.cmdShowSelection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdShowSelection.Font = new System.Drawing.Font( "Microsoft Sans Serif", 3.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) ( 0 ) );
            this.cmdShowSelection.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.InverseForeground;
            this.cmdShowSelection.ForeColor = System.Drawing.Color.Black;
            this.cmdShowSelection.Image = Taltezo.ClientConfiguration.Properties.Resources.down;
            this.cmdShowSelection.Location = new System.Drawing.Point( 485, 0 );
            this.cmdShowSelection.Name = "cmdShowSelection";
            this.cmdShowSelection.Pushed = false;
            this.cmdShowSelection.Size = new System.Drawing.Size( 17, 23 );
            this.cmdShowSelection.TabIndex = 16;
            this.cmdShowSelection.ToggleButton = false;
            this.cmdShowSelection.UseVisualStyleBackColor = false;
            this.cmdShowSelection.MouseLeave += new System.EventHandler( this.OnSelectionMouseLeave );
            this.cmdShowSelection.Click += new System.EventHandler( this.OnShowSelectionClick );
            this.cmdShowSelection.Leave += new System.EventHandler(this.OnShowSelectionLeave);
            this.cmdShowSelection.MouseHover += new System.EventHandler( this.OnSelectionMouseHover );
            // 
            // CollapsableCheckList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.txtSelection );
            this.Controls.Add( this.cmdShowSelection );
            this.Name = "CollapsableCheckList";
            this.Size = new System.Drawing.Size( 502, 23 );
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private CaldeviaCheckedListBox _selection = new CaldeviaCheckedListBox ();
        private CaldeviaButton cmdShowSelection;
        private CaldeviaTextBox txtSelection;
    }
}
