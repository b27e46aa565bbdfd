using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ServiceProcess;
using Taltezo.Services.Win32;
using Taltezo.Services.Utils;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// This control is used to display a notifier that shows if a service 
	/// is not running.
	/// </summary>
	public class ServiceChecker : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.LinkLabel linkNotifier;

		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;

        private ServiceController sc;

		/// <summary>
		/// Contructor
		/// </summary>
		public ServiceChecker()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			if (!this.DesignMode)
			{
				this.timer          = new System.Windows.Forms.Timer();
				this.timer.Interval = 1000;
				this.timer.Enabled  = true;
				this.timer.Tick     += new EventHandler(timer_Tick);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
					components.Dispose();
				if (timer != null)
					timer.Dispose();
				if (sc != null) 
					sc.Close();
			}
			base.Dispose(disposing);
		}

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ServiceChecker));
            this.linkNotifier = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // linkNotifier
            // 
            this.linkNotifier.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.linkNotifier.BackColor = System.Drawing.SystemColors.Info;
            this.linkNotifier.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.linkNotifier.Location = new System.Drawing.Point(24, 0);
            this.linkNotifier.Name = "linkNotifier";
            this.linkNotifier.Size = new System.Drawing.Size(376, 24);
            this.linkNotifier.TabIndex = 0;
            this.linkNotifier.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkNotifier.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkNotifier_LinkClicked);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Info;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(4, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Info;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.linkNotifier);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 24);
            this.panel1.TabIndex = 2;
            // 
            // ServiceChecker
            // 
            this.Controls.Add(this.panel1);
            this.Name = "ServiceChecker";
            this.Size = new System.Drawing.Size(400, 24);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		[Description("The win23 name of the service. Both the service name and the display name must be set for the control to display.")]
		public string ServiceName
		{
			get 
			{
				string servicename = "n/a";
				if (sc != null)
				{
					servicename = sc.ServiceName;
				}
				return servicename;
			}
			set
			{
				if (sc != null)
				{
					sc.Close();
				}
                sc = TaltezoServiceUtils.FindService(value);
                UpdateStatus();
			}
		}

		[Description("The display name of the service. Both the display name and the win32 name must be set for the control to display.")]
		public string ServiceDisplayName
		{
			get 
			{
                string displayname = "n/a";
				if (sc != null)
				{
					displayname = sc.DisplayName;
				}
				return displayname;
			}
			set
			{
			}
		}

		private void SetText()
		{
			if (!this.DesignMode && IsInstalled)
			{
				try 
				{
                    if (TaltezoServiceUtils.IsRunning(sc))
					{					
						linkNotifier.Visible = false;
                        panel1.Visible = false;
                        pictureBox1.Visible = false;
						return;
					}
				}
				catch(Exception ex)
				{
					if (ex != null)
					{
						linkNotifier.Text = "Error checking the service status";
					}
				}
			}
			
			// Make notifier visible anyway, service not running
			linkNotifier.Visible = true;
            panel1.Visible = true;
            pictureBox1.Visible = true;

			// Check if we are administrator
			if (UserInformation.IsAdministrator)
			{
				string lnk = String.Format("The {0} service is not running. Click here to start the service", ServiceName);
				if (IsInstalled)
				{
					if (!linkNotifier.Text.Equals(lnk))
					{
						linkNotifier.Links.Clear();
                        linkNotifier.Text = lnk;
                        linkNotifier.Links.Add(lnk.IndexOf(ServiceName) + ServiceName.Length + 31, 4, ServiceName);
					}
				}
				else
				{
					linkNotifier.Links.Clear();
					linkNotifier.Text = String.Format("The {0} service has not been installed", ServiceName);
				}
			}
			else
			{
				linkNotifier.Links.Clear();
				if (IsInstalled)
					linkNotifier.Text = String.Format("The {0} service is not running.", ServiceName);
				else
					linkNotifier.Text = String.Format("The {0} service has not been installed", ServiceName);
			}
		}

        private void linkNotifier_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            if (e.Link.LinkData is string)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    this.StartService();
                }
                catch (Exception)
                {
                    MessageBox.Show(this, "Could not start the " + ServiceName + " service", "Start service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void timer_Tick(object sender, System.EventArgs e)
        {
            SetText();
            if (this.IsInstalled == false) UpdateStatus();
        }

        /// <summary>
        /// Check if the monitored service is installed.
        /// </summary>
        public bool IsInstalled
        {
            get { return this.sc != null; }
        }

        /// <summary>
        /// Force an update of the status display without waiting for
        /// the status timer to fire.
        /// </summary>
        public void UpdateStatus()
        {
            SetText();
        }

        /// <summary>
        /// Get the service controller status
        /// </summary>
        public ServiceControllerStatus Status 
        {
            get
            {
                ServiceControllerStatus sts = ServiceControllerStatus.Stopped;

                if (this.sc != null)
                {
                    sts = this.sc.Status;
                }

                return sts;
            }
        }

        /// <summary>
        /// Start the service.
        /// </summary>
        public void StartService()
        {
            if (UserInformation.IsAdministrator && this.IsInstalled)
            {
                TaltezoServiceUtils.StartService(this.sc);
            }
        }

        /// <summary>
        /// Stop the service.
        /// </summary>
        public void StopService() 
        {
            if (UserInformation.IsAdministrator && this.IsInstalled)
            {
                TaltezoServiceUtils.StopService(this.sc);
            }
        }
    }
}
