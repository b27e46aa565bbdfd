/*
 * Shows a right-aligned row of display check boxes separated by disabled bar labels, and relays
 * between an interface-selection dialog and its host. Adding first asks subscribers of
 * RequestInterfaceList to fill the list. It then opens an InterfaceSelector over that list and
 * re-raises the dialog's selection as this control's InterfaceSelected. Mouse hover and leave on
 * the control are passed on through their own events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.Services.AppFramework;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    public class AddDeleteFilter : CaldeviaUserControl
    {
        #region Fields (11) 

        private System.ComponentModel.IContainer components;
        private CaldeviaCheckBox chkAnalog;
        private CaldeviaCheckBox chkIn;
        private CaldeviaCheckBox chkNet;
        private CaldeviaCheckBox chkOut;
        private CaldeviaCheckBox chkSerial;
        private CaldeviaLabel lblDisplay;
        private CaldeviaLabel lblSpacer;
        private CaldeviaLabel lblSpacer2;
        private CaldeviaLabel lblSpacer3;
        private CaldeviaLabel lblSpacer4;

        #endregion Fields 

        #region Events (4) 

        public event EventHandler<RequestInterfaceListEventArgs> RequestInterfaceList;

        public event EventHandler<ConfigurationPropertiesChangedEventArgs> InterfaceSelected;

        public event EventHandler AddDeleteFilterMouseHoover;

        public event EventHandler AddDeleteFilterMouseLeave;

        #endregion Events 

        #region Constructors (1) 

        public AddDeleteFilter()
        {
            InitializeComponent();
        }

        #endregion Constructors 

        #region Methods (5) 

        // Protected Methods (1) 

        protected virtual void OnRequestInterfaceList(RequestInterfaceListEventArgs e)
        {
            // The null check lets the request run with no subscriber, leaving the argument's list
            // as its constructor made it.
            if (RequestInterfaceList != null)
            {
                RequestInterfaceList(this, e);
            }
        }

        // Private Methods (4) 

        private void btnAdd_Click(object sender, EventArgs e)
        {
            RequestInterfaceListEventArgs ev = new RequestInterfaceListEventArgs();
            OnRequestInterfaceList(ev);
            // An empty list means there is nothing to choose, so no dialog is shown.
            if(ev.InterfaceList.Count > 0)
            {
                // The dialog is modal and is disposed only after ShowDialog returns, so any
                // selection it raises is relayed while it is still open.
                using (InterfaceSelector dialog = new InterfaceSelector(ev.InterfaceList))
                {
                    dialog.InterfaceSelected += new EventHandler<ConfigurationPropertiesChangedEventArgs>(dialog_InterfaceSelected);
                    CaldeviaApplication.ShowDialog(dialog);
                }
            }
        }

        private void dialog_InterfaceSelected(object sender, ConfigurationPropertiesChangedEventArgs e)
        {
            if (InterfaceSelected != null)
            {
                // The sender becomes this control rather than the dialog, and the event arguments
                // pass through unchanged.
                InterfaceSelected(this, e);
            }
        }

        #region Eventhandling

        private void AddDeleteFilter_MouseHover(object sender, EventArgs e)
        {
            if (AddDeleteFilterMouseHoover != null)
            {
                AddDeleteFilterMouseHoover(this, e);
            }
        }

        private void AddDeleteFilter_MouseLeave(object sender, EventArgs e)
        {
            if (AddDeleteFilterMouseLeave != null)
            {
                AddDeleteFilterMouseLeave(this, e);
            }
        }
        #endregion
        #endregion Methods 

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every child is anchored top and right, so the row stays pinned to the right edge when
        /// the control is resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDisplay = new CaldeviaLabel();
            this.chkAnalog = new CaldeviaCheckBox();
            this.chkNet = new CaldeviaCheckBox();
            this.chkSerial = new CaldeviaCheckBox();
            this.chkIn = new CaldeviaCheckBox();
            this.chkOut = new CaldeviaCheckBox();
            this.lblSpacer = new CaldeviaLabel();
            this.lblSpacer2 = new CaldeviaLabel();
            this.lblSpacer3 = new CaldeviaLabel();
            this.lblSpacer4 = new CaldeviaLabel();
            this.SuspendLayout();
            // 
            // lblDisplay
            // 
            this.lblDisplay.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblDisplay.AutoSize = true;
            this.lblDisplay.BackColor = Color.Transparent;
            this.lblDisplay.FontColour = CaldeviaColourTypes.Black;
            this.lblDisplay.FontType = CaldeviaFontTypes.Normal;
            this.lblDisplay.ForeColor = Color.Black;
            this.lblDisplay.Location = new Point(347, 5);
            this.lblDisplay.Name = "lblDisplay";
            this.lblDisplay.Size = new Size(51, 15);
            this.lblDisplay.TabIndex = 2;
            this.lblDisplay.Text = "Display:";
            this.lblDisplay.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // chkAnalog
            // 
            this.chkAnalog.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkAnalog.AutoSize = true;
            this.chkAnalog.Cursor = Cursors.Hand;
            this.chkAnalog.Location = new Point(404, 4);
            this.chkAnalog.Name = "chkAnalog";
            this.chkAnalog.Size = new Size(60, 15);
            this.chkAnalog.TabIndex = 0;
            this.chkAnalog.Text = "Analog";
            this.chkAnalog.UseVisualStyleBackColor = true;
            // 
            // chkNet
            // 
            this.chkNet.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkNet.AutoSize = true;
            this.chkNet.Cursor = Cursors.Hand;
            this.chkNet.Location = new Point(470, 4);
            this.chkNet.Name = "chkNet";
            this.chkNet.Size = new Size(41, 15);
            this.chkNet.TabIndex = 1;
            this.chkNet.Text = "Net";
            this.chkNet.UseVisualStyleBackColor = true;
            // 
            // chkSerial
            // 
            this.chkSerial.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkSerial.AutoSize = true;
            this.chkSerial.Cursor = Cursors.Hand;
            this.chkSerial.Location = new Point(517, 4);
            this.chkSerial.Name = "chkSerial";
            this.chkSerial.Size = new Size(54, 15);
            this.chkSerial.TabIndex = 2;
            this.chkSerial.Text = "Serial";
            this.chkSerial.UseVisualStyleBackColor = true;
            // 
            // chkIn
            // 
            this.chkIn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkIn.AutoSize = true;
            this.chkIn.Cursor = Cursors.Hand;
            this.chkIn.Location = new Point(577, 4);
            this.chkIn.Name = "chkIn";
            this.chkIn.Size = new Size(32, 15);
            this.chkIn.TabIndex = 3;
            this.chkIn.Text = "In";
            this.chkIn.UseVisualStyleBackColor = true;
            // 
            // chkOut
            // 
            this.chkOut.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkOut.AutoSize = true;
            this.chkOut.Cursor = Cursors.Hand;
            this.chkOut.Location = new Point(615, 4);
            this.chkOut.Name = "chkOut";
            this.chkOut.Size = new Size(41, 15);
            this.chkOut.TabIndex = 4;
            this.chkOut.Text = "Out";
            this.chkOut.UseVisualStyleBackColor = true;
            // 
            // lblSpacer
            // 
            this.lblSpacer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblSpacer.AutoSize = true;
            this.lblSpacer.BackColor = Color.FromArgb(239, 239, 239);
            this.lblSpacer.Enabled = false;
            this.lblSpacer.FontColour = CaldeviaColourTypes.Black;
            this.lblSpacer.FontType = CaldeviaFontTypes.Normal;
            this.lblSpacer.ForeColor = Color.Black;
            this.lblSpacer.Location = new Point(460, 4);
            this.lblSpacer.Name = "lblSpacer";
            this.lblSpacer.Size = new Size(10, 15);
            this.lblSpacer.TabIndex = 8;
            this.lblSpacer.Text = "|";
            this.lblSpacer.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblSpacer2
            // 
            this.lblSpacer2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblSpacer2.AutoSize = true;
            this.lblSpacer2.BackColor = Color.FromArgb(239, 239, 239);
            this.lblSpacer2.Enabled = false;
            this.lblSpacer2.FontColour = CaldeviaColourTypes.Black;
            this.lblSpacer2.FontType = CaldeviaFontTypes.Normal;
            this.lblSpacer2.ForeColor = Color.Black;
            this.lblSpacer2.Location = new Point(507, 4);
            this.lblSpacer2.Name = "lblSpacer2";
            this.lblSpacer2.Size = new Size(10, 15);
            this.lblSpacer2.TabIndex = 9;
            this.lblSpacer2.Text = "|";
            this.lblSpacer2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblSpacer3
            // 
            this.lblSpacer3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblSpacer3.AutoSize = true;
            this.lblSpacer3.BackColor = Color.FromArgb(239, 239, 239);
            this.lblSpacer3.Enabled = false;
            this.lblSpacer3.FontColour = CaldeviaColourTypes.Black;
            this.lblSpacer3.FontType = CaldeviaFontTypes.Normal;
            this.lblSpacer3.ForeColor = Color.Black;
            this.lblSpacer3.Location = new Point(567, 4);
            this.lblSpacer3.Name = "lblSpacer3";
            this.lblSpacer3.Size = new Size(10, 15);
            this.lblSpacer3.TabIndex = 10;
            this.lblSpacer3.Text = "|";
            this.lblSpacer3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblSpacer4
            // 
            this.lblSpacer4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblSpacer4.AutoSize = true;
            this.lblSpacer4.BackColor = Color.FromArgb(239, 239, 239);
            this.lblSpacer4.Enabled = false;
            this.lblSpacer4.FontColour = CaldeviaColourTypes.Black;
            this.lblSpacer4.FontType = CaldeviaFontTypes.Normal;
            this.lblSpacer4.ForeColor = Color.Black;
            this.lblSpacer4.Location = new Point(605, 4);
            this.lblSpacer4.Name = "lblSpacer4";
            this.lblSpacer4.Size = new Size(10, 15);
            this.lblSpacer4.TabIndex = 11;
            this.lblSpacer4.Text = "|";
            this.lblSpacer4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // AddDeleteFilter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.lblSpacer4);
            this.Controls.Add(this.lblSpacer3);
            this.Controls.Add(this.lblSpacer2);
            this.Controls.Add(this.lblSpacer);
            this.Controls.Add(this.chkOut);
            this.Controls.Add(this.chkIn);
            this.Controls.Add(this.chkSerial);
            this.Controls.Add(this.chkNet);
            this.Controls.Add(this.chkAnalog);
            this.Controls.Add(this.lblDisplay);
            this.Name = "AddDeleteFilter";
            this.Size = new Size(661, 27);
            this.MouseLeave += new EventHandler(this.AddDeleteFilter_MouseLeave);
            this.MouseHover += new EventHandler(this.AddDeleteFilter_MouseHover);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
