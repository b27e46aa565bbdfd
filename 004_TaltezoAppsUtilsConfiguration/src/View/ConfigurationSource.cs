/*
 * Shows a bordered two-pane strip: a left pane of 40% of the width with a source text label and a
 * right pane with a time label. Setting Source or Time only writes label text. OnResize recomputes
 * both pane rectangles and fits each label 2 pixels inside its pane. OnPaintBackground then
 * outlines the stored rectangles.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.Services.Conversion;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

#endregion


namespace Taltezo.Apps.Utils.Configuration.View
	{
	public class ConfigurationSource : CaldeviaUserControl
		{
		private Rectangle _leftRectangle;
		private Rectangle _rightRectangle;
        private CaldeviaLabel _sourceLabel;
        private CaldeviaLabel _timeLabel;

		public ConfigurationSource()
			{
			// ResizeRedraw repaints the whole control on every size change so the outlines are
			// redrawn at their new positions, and the double-buffering flags reduce flicker.
			SetStyle( ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true );

            _sourceLabel = new CaldeviaLabel();
            Controls.Add( _sourceLabel );

            _timeLabel = new CaldeviaLabel();
            Controls.Add( _timeLabel );

			// These stay empty until the first OnResize, so an earlier paint outlines zero-sized
			// rectangles.
			_leftRectangle = Rectangle.Empty;
			_rightRectangle = Rectangle.Empty;

			InitializeComponent();
			}

		#region PROPERTIES

        [System.ComponentModel.Browsable( false )]
        public string Source
			{
			set
				{
				_sourceLabel.Text = value;
				}
			}


        [System.ComponentModel.Browsable( false )]
        public DateTime Time
			{
			set
				{
				// DateTime.MinValue means no time, so the label is cleared rather than showing the
				// minimum date.
				if ( value == DateTime.MinValue )
					{
					_timeLabel.Text = string.Empty;
				}
				else
				{
					// The date and time parts are formatted separately and joined by one space.
					_timeLabel.Text = DateAndTime.CurrentDateFormat( value ) + " " + DateAndTime.CurrentTimeFormat( value );
					}
				}
			}

		#endregion PROPERTIES

		#region OVERRIDES

		protected override void OnPaintBackground( PaintEventArgs e )
			{
			base.OnPaintBackground( e );

			// Draw rectangles around left and right portions.
			e.Graphics.DrawRectangle( CaldeviaPens.DarkBackground, _leftRectangle );
			e.Graphics.DrawRectangle( CaldeviaPens.DarkBackground, _rightRectangle );
		}

		protected override void OnResize( EventArgs e )
			{
			base.OnResize( e );

            // Width and height are reduced by one because DrawRectangle covers width+1 by height+1
            // pixels, which would push the right and bottom edges outside the client area.
            Rectangle bounds = new Rectangle


			    (
                ClientRectangle.X,
                ClientRectangle.Y,
                ClientRectangle.Width  - 1,
                ClientRectangle.Height - 1 );


			// Get left and right rectangle.
			_leftRectangle = new Rectangle


			    (
                bounds.X,
                bounds.Y,
                ( int ) Math.Round( bounds.Width * 0.4 ),
                bounds.Height );


			// The right pane starts where the left pane ends and takes the remainder, so both
			// together span bounds.Width. For example, a client width of 208 gives bounds 207, a
			// left pane of Math.Round(82.8)=83 and a right pane at x 83 with width 124.
			_rightRectangle = new Rectangle


			    (
                _leftRectangle.Right,
                _leftRectangle.Y,
                bounds.Width - _leftRectangle.Width,
				_leftRectangle.Height );

			// Get content rectangles.
            Rectangle leftContentRectangle = _leftRectangle;
			// Rectangle is a struct, so shrinking this copy by 2 on each side leaves the outlined
			// rectangle unchanged and keeps the label clear of the border.
			leftContentRectangle.Inflate( -2, -2 );

            Rectangle rightContentRectangle = _rightRectangle;
			rightContentRectangle.Inflate( -2, -2 );

			// Update content.
            _sourceLabel.Location = leftContentRectangle.Location;
            _sourceLabel.Size = leftContentRectangle.Size;
            _timeLabel.Location = rightContentRectangle.Location;
            _timeLabel.Size = rightContentRectangle.Size;
			}

		protected override void Dispose( bool disposing )
			{
			if (disposing && (components != null))
				{
				components.Dispose();
			}
			base.Dispose( disposing );
			}

		#endregion OVERRIDES

		#region COMPONENT DESIGNER GENERATED CODE

        private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
			{
            this.SuspendLayout();
            // 
            // ConfigurationSource
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ConfigurationSource";
            this.Size = new System.Drawing.Size(207, 28);
            this.ResumeLayout(false);

			}

		#endregion
		}
	}
