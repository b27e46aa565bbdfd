namespace Taltezo.HmiLib.Views
{
	partial class HeadingView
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
			if( disposing && (this.components != null) )
			{
				this.components.Dispose();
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
            this.headingControl = new Taltezo.HmiLib.Views.Controls.HeadingControl();
            this.SuspendLayout();
            // 
            // headingControl
            // 
            this.headingControl.DialColor = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlDarkDark;
            this.headingControl.Location = new System.Drawing.Point(0, 1);
            this.headingControl.Name = "headingControl";
            this.headingControl.Size = new System.Drawing.Size(327, 326);
            this.headingControl.TabIndex = 5;
            this.headingControl.Text = "headingControl1";
            // 
            // HeadingView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.headingControl);
            this.Name = "HeadingView";
            this.Size = new System.Drawing.Size(330, 330);
            this.ResumeLayout(false);

		}
        
		#endregion

        
        private Taltezo.HmiLib.Views.Controls.HeadingControl headingControl;



	}
}
