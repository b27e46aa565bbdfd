/*
 * A borderless, fixed-size wait dialog showing an icon and a message while the system shuts down,
 * restarts or logs off. The designer sets a shutdown message with the restart image. The mode
 * methods then replace the image, text and title to match the action, so callers pick one after
 * construction and before showing the dialog.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Taltezo.UI.Drawing;
using Taltezo.Properties;

namespace Taltezo.UI.Forms
{
	public class ShutdownMessage : DialogBox
	{
        private System.ComponentModel.IContainer components;
        private Taltezo.UI.Controls.CaldeviaLabel lblMessage;
        private PictureBox picShutdown;

		/// <summary>
		/// InitializeComponent never creates the components container, so it can still be null
		/// here.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblMessage = new Taltezo.UI.Controls.CaldeviaLabel();
            this.picShutdown = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picShutdown)).BeginInit();
            this.SuspendLayout();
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
            this.lblMessage.Text = "Please wait while the system is shutting down...";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picShutdown
            // 
            this.picShutdown.Image = global::Taltezo.Properties.Resources.Restart96x96;
            this.picShutdown.Location = new System.Drawing.Point(12, 44);
            this.picShutdown.Name = "picShutdown";
            this.picShutdown.Size = new System.Drawing.Size(96, 96);
            this.picShutdown.TabIndex = 2;
            this.picShutdown.TabStop = false;
            // 
            // ShutdownMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 155);
            this.Controls.Add(this.picShutdown);
            this.Controls.Add(this.lblMessage);
            this.Name = "ShutdownMessage";
            this.ShowStatusBar = false;
            this.Sizable = false;
            this.Text = "ShutdownMessage";
            this.Title = "System is shutting down";
            this.Controls.SetChildIndex(this.lblMessage, 0);
            this.Controls.SetChildIndex(this.picShutdown, 0);
            ((System.ComponentModel.ISupportInitialize)(this.picShutdown)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		public ShutdownMessage()
		{
			// Must run first, since the mode methods write to the controls it creates.
			InitializeComponent();
		}

        public void RestartMode()
        {
            this.picShutdown.Image = CaldeviaImages.GetImage(Resources.Restart96x96);
            this.lblMessage.Text = "Please wait while the system is restarting...";
            this.Title = "Restarting";
        }

		public void ShutdownMode()
		{
			this.picShutdown.Image = CaldeviaImages.GetImage(Resources.Shutdown96x96);
			this.lblMessage.Text = "Please wait while the system is shutting down...";
			this.Title = "Shutting down";
        }

        /// <summary>
        /// Logging off reuses the shutdown icon and changes only the text and title.
        /// </summary>
        public void LoggOffMode()
        {
            this.picShutdown.Image = CaldeviaImages.GetImage(Resources.Shutdown96x96);
            this.lblMessage.Text = "Please wait while the system loggs you off...";
            this.Title = "Logging off";
        }
    }
}
