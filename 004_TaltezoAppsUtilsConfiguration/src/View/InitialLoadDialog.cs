/*
 * Runs a model-loading callback and then an optional view-loading callback as soon as the dialog
 * is shown, then closes itself. The result is OK only when the model step returns true and the
 * view step is absent or returns true; otherwise it is Abort. Both delegates must be assigned
 * before the dialog is shown.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using Taltezo.Services;
using Taltezo.UI.Drawing;

#endregion


namespace Taltezo.Apps.Utils.Configuration.View
	{
	public class InitialLoadDialog : Taltezo.UI.Forms.DialogBox
		{
		public InitialLoadDialog()
			{
			InitializeComponent();

			// Configure aspects of dialog
			base.ShowCloseButton = false;
			// These are set after InitializeComponent, which turns both on, so these values take
			// effect.
			base.ShowStatusBar = false;

			iconBox.Image = CaldeviaImages.GetImage( iconBox.Image );
			}

		#region DELEGATES

		/// <summary>
		/// A return of true means the loading step succeeded.
		/// </summary>
		public delegate bool LoadDelegate();

		#endregion DELEGATES

		#region PROPERTIES

		public LoadDelegate LoadModelDelegate
			{
			get;
			set;
			}


		public LoadDelegate LoadViewDelegate
			{
			get;
			set;
			}

		#endregion PROPERTIES

		#region OVERRIDES

		/// <summary>
		/// The delegates run synchronously on the thread showing the dialog, after it first becomes
		/// visible.
		/// </summary>
		protected override void OnShown( EventArgs e )
			{
			base.OnShown( e );

			// Default result.
			base.DialogResult = DialogResult.Abort;

			// First check if we have a model-delegate and actually manage to load the model
			// Then check the View-delegate
			if ( LoadModelDelegate != null && LoadModelDelegate() )
				{
				// The view step is reached only after a successful model step, and a missing view
				// delegate counts as success.
				if ( LoadViewDelegate != null )
					{
					// Set dialog-result value.
					base.DialogResult = LoadViewDelegate() ? DialogResult.OK : DialogResult.Abort;
					}
				else
					{
					base.DialogResult = DialogResult.OK;
					}
				}

			// Close dialog.
			CloseDialog();
			}

		#endregion OVERRIDES

		#region METHODS

		public void CloseDialog()
			{
			// Invoke moves the close onto the form's own thread, so CloseDialog may be called from
			// any thread.
			if ( base.InvokeRequired )
				{
				base.Invoke( new MethodInvoker( this.CloseDialog ) );
				}
			else
				{
				base.Close();
				}
			}

		#endregion METHODS

		#region COMPONENT DESIGNER GENERATED CODE

		private System.ComponentModel.IContainer components = null;
		private Taltezo.UI.Controls.CaldeviaLabel stxLabel1;
		private System.Windows.Forms.PictureBox iconBox;

		protected override void Dispose( bool disposing )
			{
			if ( disposing && ( components != null ) )
				{
				components.Dispose();
				}
			base.Dispose( disposing );
			}

		private void InitializeComponent()
			{
			this.stxLabel1 = new Taltezo.UI.Controls.CaldeviaLabel();
			this.iconBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.iconBox)).BeginInit();
			this.SuspendLayout();
			// 
			// cbClose
			// 
			this.cbClose.Location = new System.Drawing.Point(391, 5);
			// 
			// stxLabel1
			// 
			this.stxLabel1.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.stxLabel1.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
			this.stxLabel1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Medium;
			this.stxLabel1.ForeColor = System.Drawing.Color.Black;
			this.stxLabel1.Location = new System.Drawing.Point(134, 43);
			this.stxLabel1.Name = "stxLabel1";
			this.stxLabel1.Size = new System.Drawing.Size(272, 97);
			this.stxLabel1.TabIndex = 2;
			this.stxLabel1.Text = "Loading configuration...";
			this.stxLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.stxLabel1.WordWrap = true;
			// 
			// iconBox
			// 
			this.iconBox.Image = global::Taltezo.Apps.Utils.Configuration.Properties.Resources.MsgBox_Info;
			this.iconBox.Location = new System.Drawing.Point(12, 43);
			this.iconBox.Name = "iconBox";
			this.iconBox.Size = new System.Drawing.Size(100, 97);
			this.iconBox.TabIndex = 3;
			this.iconBox.TabStop = false;
			// 
			// InitialLoadDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(418, 154);
			this.Controls.Add(this.iconBox);
			this.Controls.Add(this.stxLabel1);
			this.Name = "InitialLoadDialog";
			this.ShowCloseButton = true;
			this.ShowStatusBar = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "InitialLoadDialog";
			this.Title = "Loading...";
			this.Controls.SetChildIndex(this.stxLabel1, 0);
			this.Controls.SetChildIndex(this.iconBox, 0);
			((System.ComponentModel.ISupportInitialize)(this.iconBox)).EndInit();
			this.ResumeLayout(false);

			}

		#endregion COMPONENT DESIGNER GENERATED CODE
		}
	}
