using System;
using Taltezo.Services.AppFramework;
using Taltezo.UI.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace Taltezo.HmiLib.Views.Controls
{
		/// <summary>
		/// Top-bar panel with three stacked bands: data status, a middle band with nothing drawn in
		/// it, and the system mode.
		/// </summary>
		public class SystemStatusPanel : CaldeviaTopBarPanel
		{
			private SystemMode _mode;
			private SystemDataSourceCategory _category;
			private int _structs;
			private bool _connected;
			private ushort _poolid;
			private bool _lic_ok;
			private int _maxstructs = 1;
			private string _ip = "";

			public SystemStatusPanel()
			{
				// UserPaint with double buffering lets OnPaint draw the whole panel without
				// flicker; ResizeRedraw repaints on every size change.
				this.SetStyle(ControlStyles.UserPaint
						| ControlStyles.ResizeRedraw
						| ControlStyles.OptimizedDoubleBuffer,
					 true);
				LicenseOK = false;
			}

			/// <summary>
			/// Gets/sets whether a valid license is present.
			/// </summary>
			public bool LicenseOK
			{
				get { return _lic_ok; }
				set
				{
					if (value != _lic_ok)
					{
						_lic_ok = value;
						// Each setter repaints only when the value really changes, so repeated
						// assignments cost no redraw.
						this.Refresh();
					}
				}
			}

			/// <summary>
			/// Gets/sets the category of the data source.
			/// </summary>
			public SystemDataSourceCategory DataSourceCategory
			{
				get { return _category; }
				set
				{
					if (_category != value)
					{
						_category = value;
						this.Refresh();
					}
				}
			}

			/// <summary>
			/// Gets/sets the system mode.
			/// </summary>
			public SystemMode SystemMode
			{
				get { return _mode; }
				set
				{
					if (_mode != value)
					{
						_mode = value;
						this.Refresh();
					}
				}
			}

			/// <summary>
			/// Gets/sets how many structs maximum per time period we should plan to receive.
			/// </summary>
			public int MaxStructs
			{
				get { return _maxstructs; }
				set
				{
					if (_maxstructs != value)
					{
						_maxstructs = value;
						this.Refresh();
					}
				}
			}

			/// <summary>
			/// Gets/sets how many structs we have received per time period.
			/// </summary>
			public int ReceivedStructs
			{
				get { return _structs; }
				set
				{
					if (_structs != value)
					{
						_structs = value;
						this.Refresh();
					}
				}
			}

			/// <summary>
			/// Gets/sets whether we are connected to some pool.
			/// </summary>
			public bool Connected
			{
				get { return _connected; }
				set
				{
					if (_connected != value)
					{
						_connected = value;
						this.Refresh();
					}
				}
			}

			/// <summary>
			/// Gets/sets the IP address that we are connected to. Use 0.0.0.0 for local pool.
			/// </summary>
			public string IPAddress
			{
				get { return _ip; }
				set
				{
					// Equals is called on the stored value, which starts as an empty string, so it
					// is never null before the first assignment; assigning null makes the next
					// assignment or paint throw.
					if (!_ip.Equals(value))
					{
						_ip = value;
						this.Refresh();
					}
				}
			}

			/// <summary>
			/// Gets/sets the pool ID. Only relevant for engineering mode, but should be set all the time.
			/// </summary>
			public ushort PoolID
			{
				get { return _poolid; }
				set
				{
					if (_poolid != value)
					{
						_poolid = value;
						this.Refresh();
					}
				}
			}

			private String ModeString
			{
				get
				{
					switch (_mode)
					{
						case SystemMode.Configuration: return "Configuration";
						case SystemMode.Engineering: return "Engineering";
						// Any mode other than Configuration or Engineering is shown as Operation.
						default: return "Operation";
					}
				}
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);

				e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
				e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

				// Splits the height, minus one pixel, into fifths: status gets two, the middle
				// band one, mode the rest. For a 51-pixel panel h is 10, giving bands at 0-20,
				// 20-30 and 30-48.
				int h = (this.ClientRectangle.Height - 1) / 5;

				Rectangle statusArea = new Rectangle(1, 0, this.ClientRectangle.Width - 2, 2 * h);
				Rectangle freqArea = new Rectangle(1, statusArea.Bottom, this.ClientRectangle.Width - 2, h);
				// Three pixels are kept free at the bottom so the mode border stays inside the
				// client area.
				Rectangle modeArea = new Rectangle(1, freqArea.Bottom, this.ClientRectangle.Width - 2, this.ClientRectangle.Bottom - freqArea.Bottom-3);

				string str = "";
				Color clr = Taltezo.UI.Drawing.CaldeviaColours.DisabledControlText;
				if (!_connected)
				{
					// While disconnected, the licence state decides the message and the text stays
					// in the disabled colour.
					str = LicenseOK ? "No data" : "No license";
				}
				else
				{
					clr = Taltezo.UI.Drawing.CaldeviaColours.Value;
					switch (_category)
					{
						case SystemDataSourceCategory.Replay:
							str = "Replay";
							break;
						case SystemDataSourceCategory.Simulation:
							str = "Simulation";
							break;
						case SystemDataSourceCategory.KSXServices:
							str = "KSX Services";
							break;
						default:
							if (_mode == SystemMode.Engineering)
							{
								str = string.Format("{0}/{1}", (_ip.Equals("0.0.0.0")) ? "Local" : IPAddress, PoolID);
							}
							else
							{
								if (_ip.Equals("0.0.0.0"))
								{
									str = "Local Data";
								}
								else
								{
									str = "Remote Data";
								}
							}
							break;
					}
				}

				// Normal (live) sources get a smaller font, half the band height, because the text there
				// may be an address and pool ID; other sources use 0.8 of the height.
				Font statusFont = Taltezo.UI.Drawing.CaldeviaFonts.GetScaledFont(Taltezo.UI.Drawing.CaldeviaFonts.TinyFont, statusArea.Height * (_category == SystemDataSourceCategory.Normal ? 0.50f : 0.8f));
				TextRenderer.DrawText(e.Graphics, str, statusFont, statusArea, clr, TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);				
				// Each scaled font is disposed right after use because a new one is made on every
				// paint.
				statusFont.Dispose();

				statusFont = Taltezo.UI.Drawing.CaldeviaFonts.GetScaledFont(Taltezo.UI.Drawing.CaldeviaFonts.TinyFont, modeArea.Height * 0.75f);
				// Any mode other than Operation is drawn as light text on a filled dark band so it
				// stands out.
				if (_mode != SystemMode.Operation)
				{
					e.Graphics.FillRectangle(Taltezo.UI.Drawing.CaldeviaBrushes.DarkDarkLine, modeArea);
					TextRenderer.DrawText(e.Graphics, ModeString, statusFont, modeArea, Taltezo.UI.Drawing.CaldeviaColours.LightBackground, TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);				
				}
				else
				{
					TextRenderer.DrawText(e.Graphics, ModeString, statusFont, modeArea, Taltezo.UI.Drawing.CaldeviaColours.Value, TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);				
				
				}
				e.Graphics.DrawRectangle(Taltezo.UI.Drawing.CaldeviaPens.DarkDarkLine, modeArea);
				statusFont.Dispose();

			}
		}
	
}
