/*
 * Draws a vessel heading dial as a Windows Forms control: a ring of alternating pie sectors, an
 * optional north label or compass rose, and a rotating vessel outline or symbol. ReCalcSize
 * derives the layout from the client size: it fixes a square canvas and the ring bounds, then
 * rebuilds a cached background bitmap through UpdateBitmapCache. OnPaintBackground draws that
 * bitmap and OnPaint draws only the heading shape on top of it. Property changes that alter static
 * content therefore rebuild the cache, while heading changes only repaint. Heading setters pass
 * values through ProcessHeadingValue, which normalizes them and, when smoothing is on, drops
 * changes below a threshold derived from HeadingFormat.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.Views.Controls
{
	/// <summary>
	/// Shows current vessel heading/course. Can also show static compass rose or north indicator.
	/// </summary>
	public class CompassVessel : Control 
	{
		private float _shapeWidth = 0.1f;
		private float _shapeHeight = 0.36f;
		private float _canvasWidth;
		/// <summary>
		/// NaN means no heading, and DrawHeading then draws no shape.
		/// </summary>
		private double _heading = Double.NaN;
		private double _magneticHeading = Double.NaN;
		private double _magneticDeviation = Double.NaN;
		/// <summary>
		/// Sector width in degrees. SectorSize converts it to and from radians, and DrawBackground
		/// steps around 360 degrees by this value, so 10 gives 36 sectors.
		/// </summary>
		private float _sectorSize = 10;
		private CompassRoseShape _compassRose;
		private SymbolShape _symbolShape = SymbolShape.TriangleShape;
		private Font _indicatorFont;
		private Font _staticIndicatorFont;
		private bool _showCompassRose = false;
		private bool _showNorthIndicator = false;
		private bool _useMagneticNorth = false;
		private bool _showStaticHeadingLabel = false;
		private bool _useSmoothing = false;
		/// <summary>
		/// Smoothing threshold in radians. This starting value is what HeadingFormat computes for
		/// the default "0.00": two decimals give (π/18)/10^3 ≈ 0.000175.
		/// </summary>
		private double _threshold = 0.00017453292519943294;
		private CaldeviaValueDisplay _headingDisplay;
		private CaldeviaValueDisplay _magneticDeviationDisplay;
		private ICustomVesselView _vesselShape;
		/// <summary>
		/// Holds everything except the heading shape; it is rebuilt by UpdateBitmapCache and is
		/// null while the client area is empty.
		/// </summary>
		private Bitmap _backgroundBitmap;
		/// <summary>
		/// Offset of the square canvas inside the client area; the diagram bounds below are
		/// relative to the canvas.
		/// </summary>
		private PointF _leftTop = new PointF();
		private RectangleF _outerDiagramBounds;
		private RectangleF _innerDiagramBounds;
		private float _outerDiagramRadius;
		private float _innerDiagramRadius;
		private string _headingFormat = "0.00";
		/// <summary>
		/// Absolute client-space box that the vessel outline is scaled to fit: 40% of the canvas
		/// and centred on it.
		/// </summary>
		private RectangleF _vesselShapeBounds = RectangleF.Empty;

		public CompassVessel()
		{
			SetStyle(ControlStyles.UserPaint |
					 ControlStyles.ResizeRedraw |
					 ControlStyles.AllPaintingInWmPaint |
					 ControlStyles.OptimizedDoubleBuffer, true);

			_compassRose = new CompassRoseShape();
			_compassRose.LightColour = CaldeviaColourTypes.Selected;
			_compassRose.DarkColour = CaldeviaColourTypes.Default;
			_compassRose.ShowLabels = true;

			_headingDisplay = new CaldeviaValueDisplay();
			_headingDisplay.Value = Speed.FormatSpeed( double.NaN );
			_headingDisplay.ValueName = "Hdg";
			_headingDisplay.ValueUnit = Angle.Unit( 1.0 );
			_headingDisplay.Visible = false;
			this.Controls.Add( _headingDisplay );

			_magneticDeviationDisplay = new CaldeviaValueDisplay();
			_magneticDeviationDisplay.Value = Speed.FormatSpeed( double.NaN );
			_magneticDeviationDisplay.ValueName = "Var";
			_magneticDeviationDisplay.ValueUnit = Angle.Unit( 1.0 );
			_magneticDeviationDisplay.Visible = false;
			this.Controls.Add( _magneticDeviationDisplay );

			// Must run after both value displays exist, since it sizes and positions them.
			ReCalcSize();

			// hook up colours changed event
			CaldeviaColours.SystemColoursChanged += new EventHandler( CaldeviaColours_SystemColoursChanged );

			_indicatorFont = CaldeviaFonts.GetScaledFont( CaldeviaFonts.MediumFont, OuterDiagramBounds.Width * 0.037f );
			_staticIndicatorFont = CaldeviaFonts.GetScaledFont( CaldeviaFonts.MediumFont, OuterDiagramBounds.Width * 0.03f );
		}

		[Browsable( false )]
		public float CanvasWidth
		{
			get { return _canvasWidth; }
		}

		[Browsable( false )]
		public PointF UpperLeft
		{
			get { return _leftTop; }
		}

		[Description("Angle of heading in radians")]
		public double Heading
		{
			get { return _heading; }
			// The value is always stored, but the text display and the repaint only follow it when
			// true north is selected; MagneticHeading does the reverse.
			set
			{
				double val = ProcessHeadingValue( _heading, value );

				// Equal treats two NaN values as equal, so clearing an already cleared heading
				// causes no refresh.
				if (Equal( val, _heading ) == false)
				{
					_heading = val;
					if (_useMagneticNorth == false)
					{
						_headingDisplay.Value = Angle.FormatHeading( val, HeadingFormat );
						_headingDisplay.ValueUnit = Angle.Unit( val );
						Refresh();
					}
				}
			}
		}

		[Description("Angle of magnetic heading in radians")]
		public double MagneticHeading
		{
			get { return _magneticHeading; }
			set
			{
				double val = ProcessHeadingValue( _magneticHeading, value );

				if (Equal( val, _magneticHeading ) == false)
				{
					_magneticHeading = val;
					if (_useMagneticNorth)
					{
						_headingDisplay.Value = Angle.FormatHeading( val, HeadingFormat );
						_headingDisplay.ValueUnit = Angle.Unit( val );
						Refresh();
					}
				}
			}
		}

		[Description("Magnetic deviation in radians")]
		public double MagneticDeviation
		{
			get { return _magneticDeviation; }
			set 
			{ 
				if (_magneticDeviation != value)
				{
					_magneticDeviation = value;
					_magneticDeviationDisplay.Value = Angle.FormatAngle( _magneticDeviation, 1 );
					_magneticDeviationDisplay.ValueUnit = Angle.Unit( value );
				}
			}
		}

		[Browsable( false )]
		public Pen BackgroundPen
		{
			get
			{
				return CaldeviaPens.DarkDarkLine;
			}
		}

		[Browsable( false )]
		public Brush LightBackgroundBrush
		{
			get
			{
				return CaldeviaBrushes.LightBackground;
			}
		}

		[Browsable( false )]
		public Brush DarkBackgroundBrush
		{
			get
			{
				return CaldeviaBrushes.WindowBackground;
			}
		}

		public SymbolShape Symbol
		{
			get { return _symbolShape; }
			set
			{
				if (_symbolShape != value)
				{
					// Width and height are fractions of the canvas width that DrawHeading
					// multiplies out; any shape not listed gets the triangle sizes.
					_symbolShape = value;

					// set size for preferred symbol
					switch (_symbolShape)
					{
						case SymbolShape.TriangleShape:
						default:
							_shapeHeight = 0.36f;
							_shapeWidth = 0.1f;
							break;

						case SymbolShape.ArrowShape:
							_shapeHeight = 0.35f;
							_shapeWidth = 0.3f;
							break;

						case SymbolShape.TriangleShapeFilled:
						case SymbolShape.GhostShape:
							_shapeHeight = 0.3f;
							_shapeWidth = 0.25f;
							break;
					}

					Refresh();
				}
			}
		}

		public bool ShowCompassRose
		{
			get { return _showCompassRose; }
			set
			{
				if (_showCompassRose != value)
				{
					_showCompassRose = value;
					// The rose is drawn into the background bitmap, so the cache is rebuilt rather
					// than just repainted.
					UpdateBitmapCache();
				}
			}
		}

		public bool ShowNorthIndicator
		{
			// Reports false while the compass rose is shown, matching DrawNorthIndicator, which
			// skips the label in that case even when the stored flag is set.
			get { return _showCompassRose == false && _showNorthIndicator; }
			set
			{
				if (_showNorthIndicator != value)
				{
					_showNorthIndicator = value;
					UpdateBitmapCache();
				}
			}
		}

		public bool ShowStaticHeadingLabel
		{
			get
			{
				return _showStaticHeadingLabel;
			}
			set
			{
				if (_showStaticHeadingLabel != value)
				{
					_showStaticHeadingLabel = value;
					_headingDisplay.Visible = value;
					Refresh();
				}
			}
		}

		public bool UseMagneticNorth
		{
			get { return _useMagneticNorth; }
			set
			{
				if (_useMagneticNorth != value)
				{
					_useMagneticNorth = value;
					_magneticDeviationDisplay.Visible = value;
					// CurrentHeading now reads the other source, so the display is refreshed from
					// it. The cache is rebuilt because the north label and the rose caption depend
					// on this flag.
					_headingDisplay.Value = Angle.FormatHeading( CurrentHeading, HeadingFormat );
					_headingDisplay.ValueUnit = Angle.Unit( CurrentHeading );
					UpdateBitmapCache();
				}
			}
		}

		public String HeadingFormat
		{
			get { return _headingFormat; }
			set
			{
				_headingFormat = value;
				// Counts the digits after the last decimal separator of the framework culture to
				// size the smoothing threshold; for "0.0" that count is 1.
				int sepIndex = _headingFormat.LastIndexOf( ENFormat.FrameworkCulture.NumberFormat.NumberDecimalSeparator );
				if (sepIndex >= 0)
				{
					int decimalPlaces = _headingFormat.Length - (sepIndex + 1);
					if (decimalPlaces == 0)
						decimalPlaces = 1; // assume at least 1 to avoid overflow
					// π/18 is 10 degrees, so d decimals give 10^-d degrees: 0.1° for one decimal,
					// 0.01° for two.
					_threshold = (Math.PI / 18) / Math.Pow( 10, decimalPlaces + 1 );
				}
				else
				{
					// With no separator, as in "0", the threshold is one degree.
					_threshold = (Math.PI / 180);
				}
			}
		}

		public bool UseSmoothing
		{
			get { return _useSmoothing; }
			set
			{
				if (_useSmoothing != value)
				{
					_useSmoothing = value;
				}
			}
		}

		[Browsable( false )]
		public ICustomVesselView VesselShape
		{
			get { return _vesselShape; }
			set 
			{ 
				_vesselShape = value;

				VesselShapeWasUpdated();
			}
		}

		[Browsable( false )]
		public float SectorSize
		{
			// Exposed in radians while _sectorSize keeps degrees. Setting it does not rebuild the
			// background bitmap, so the new size appears at the next cache rebuild.
			get { return Convert.ToSingle( Units.DegToRad( _sectorSize ) ); }
			set
			{
				float sectorsizeRadians = Convert.ToSingle( Units.DegToRad( _sectorSize ) );

				if (sectorsizeRadians != value)
				{
					_sectorSize = Convert.ToSingle( Units.RadToDeg( value ) );
				}
			}
		}

		/// <summary>
		/// Selects which heading drives the drawn shape and the heading display.
		/// </summary>
		protected double CurrentHeading
		{
			get
			{
				if (_useMagneticNorth)
					return _magneticHeading;
				else
					return _heading;
			}
		}

		protected RectangleF OuterDiagramBounds
		{
			get { return _outerDiagramBounds; }
		}

		protected RectangleF InnerDiagramBounds
		{
			get { return _innerDiagramBounds; }
		}

		protected PointF LeftTop
		{
			get { return _leftTop; }
		}

		protected Font IndicatorFont
		{
			get { return _indicatorFont; }
		}

		protected Font StaticIndicatorFont
		{
			get { return _staticIndicatorFont; }
		}

		protected PointF StaticLabelLocation // just next to left of compass
		{
			get
			{
				PointF pt = new PointF( OuterDiagramBounds.Left, OuterDiagramBounds.Top );
				pt.X += LeftTop.X;
				pt.Y += LeftTop.Y;
				return pt;
			}
		}

		public void VesselShapeWasUpdated()
		{
			if (VesselShape != null)
			{
				// Reset to a unit relation first, so a vessel with an empty size keeps 1:1:1.
				VesselShape.PixelToMeterRelation = new SizeF3D( 1, 1, 1 );

				SizeF size = VesselShape.VesselSize;

				if (!size.IsEmpty)
				{
					// Uniform scale that fits the vessel inside _vesselShapeBounds while keeping
					// its proportions; a 40x40 box and a 100x20 vessel give min(0.4, 2) = 0.4.
					float ratio = Math.Min( _vesselShapeBounds.Width / size.Width, _vesselShapeBounds.Height / size.Height );

					VesselShape.PixelToMeterRelation = new SizeF3D( ratio, ratio, ratio );

					Invalidate();
				}
			}
		}

		#region Events

		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );

			// The canvas, fonts, child display layout and background cache all depend on the
			// client size.
			ReCalcSize();

			Refresh();
		}

		/// <summary>
		/// Redraw drawing buffer with background
		/// </summary>
		protected override void OnPaintBackground( PaintEventArgs pevent )
		{
			// Uses the cache built by UpdateBitmapCache; when the control had no area there is no
			// bitmap, and a plain clear is drawn instead.
			if (_backgroundBitmap != null)
			{
				pevent.Graphics.DrawImage( _backgroundBitmap, new Point( 0, 0 ) );
			}
			else
			{
				// no background
				pevent.Graphics.Clear( 
					CaldeviaColours.WindowBackground );
			}
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			// Only the moving shape is drawn on each paint; all static parts come from the
			// background bitmap.
			DrawHeading( e.Graphics );
		}

		#endregion

		protected override Size DefaultSize
		{
			get { return new Size( 100, 100 ); }
		}

		/// <summary>
		/// Make sure we dont leave any gdi objects
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				// The colours event is static and would otherwise keep a reference to this
				// control. Removing a newly created delegate works because delegates compare by
				// target and method.
				CaldeviaColours.SystemColoursChanged -= new EventHandler( CaldeviaColours_SystemColoursChanged );
				if (_backgroundBitmap != null)
					_backgroundBitmap.Dispose();
				if (_indicatorFont != null)
					_indicatorFont.Dispose();
				if (_staticIndicatorFont != null)
					_staticIndicatorFont.Dispose();		
			}
			// Always call base.Dispose.
			base.Dispose( disposing );
		}

		protected SizeF CalculateStaticLabelOffset( Graphics g )
		{
			return g.MeasureString( "Vessel heading", StaticIndicatorFont );
		}

		private void ReCalcSize()
		{
			// The canvas is a square whose side is the smaller of Width and 97% of Height, centred
			// along the other axis; a 200x100 control gives side 97 and LeftTop.X = (200 - 97) / 2
			// = 51.5.
			if (Width < Height * 0.97f)
			{
				_leftTop.X = 0;
				_leftTop.Y = (Height * 0.97f - Width) / 2;
				_canvasWidth = Width;
			}
			else
			{
				_leftTop.Y = 0;
				_leftTop.X = (Width - (Height * 0.97f)) / 2;
				_canvasWidth = Height * 0.97f;
			}

			// The ring spans 85% of the canvas with a 7.5% margin; for side 97 that is origin
			// 7.275 and size 82.45.
			_outerDiagramBounds = new RectangleF(_canvasWidth * 0.075f, _canvasWidth * 0.075f, _canvasWidth * 0.85f, _canvasWidth * 0.85f);
			_outerDiagramRadius = _outerDiagramBounds.Width / 2;			
			_innerDiagramBounds = new RectangleF( _outerDiagramBounds.Location, _outerDiagramBounds.Size );
			// Shrinks each side by a quarter of the margin: 7.275 * 0.25 ≈ 1.82, so the inner disc
			// is about 78.81 wide.
			_innerDiagramBounds.Inflate( _innerDiagramBounds.X * -0.25f, _innerDiagramBounds.Y * -0.25f );
			_innerDiagramRadius = _innerDiagramBounds.Width / 2;

			// Rebuilt here because all background geometry has just changed.
			UpdateBitmapCache();

			// The fonts scale with the ring, so the old ones are disposed and recreated on every
			// resize.
			if (_indicatorFont != null)
				_indicatorFont.Dispose();
			_indicatorFont = CaldeviaFonts.GetScaledFont( CaldeviaFonts.MediumFont, OuterDiagramBounds.Width * 0.037f );
			if (_staticIndicatorFont != null)
				_staticIndicatorFont.Dispose();
			_staticIndicatorFont = CaldeviaFonts.GetScaledFont( CaldeviaFonts.MediumFont, OuterDiagramBounds.Width * 0.03f );

			// Both value displays share a size taken from the client area and sit at the canvas's
			// top corners: left for heading, right for variation.
			Size displaySize = new Size( (int)Math.Round( ClientSize.Width * 0.275 ), (int)Math.Round( ClientSize.Height * 0.055 ) );

			_headingDisplay.Size = displaySize;
			_headingDisplay.Location = new Point( (int)Math.Round( LeftTop.X ), (int)Math.Round( LeftTop.Y ) );
			_magneticDeviationDisplay.Size = displaySize;
			_magneticDeviationDisplay.Location = new Point( (int)Math.Round( ClientSize.Width - (LeftTop.X + _magneticDeviationDisplay.Width) ), (int)Math.Round( LeftTop.Y ) );

			// calculate the bounds of the vessel shape
			SizeF bounds = new SizeF( _canvasWidth * 0.4f, _canvasWidth * 0.4f );
			_vesselShapeBounds = new RectangleF( _leftTop.X + _canvasWidth / 2 - bounds.Width / 2, _leftTop.Y + _canvasWidth / 2 - bounds.Height / 2, bounds.Width, bounds.Height );
			
			// Rescales the vessel outline to the new bounds.
			VesselShapeWasUpdated();
		}

		protected void UpdateBitmapCache()
		{
			// The old bitmap is released first; if the client area is empty, the field stays null.
			if (_backgroundBitmap != null)
				_backgroundBitmap.Dispose();
			_backgroundBitmap = null;

			if (ClientRectangle.Width > 0 && ClientRectangle.Height > 0)
			{
				_backgroundBitmap = new Bitmap( ClientRectangle.Width, ClientRectangle.Height );

				using (Graphics g = Graphics.FromImage( _backgroundBitmap ))
				{
					// The drawing order sets the layering: sector ring first, then the north
					// label, then the compass rose over both.
					g.Clear( CaldeviaColours.WindowBackground );
					DrawBackground( g );
					DrawNorthIndicator( g );
					DrawCompass( g );
				}
			}

			// Repaints so that OnPaintBackground picks up the new bitmap.
			Refresh();
		}

		private void DrawNorthIndicator( Graphics g )
		{
			if (_showCompassRose == false && _showNorthIndicator)
			{
				// Top centre of the ring in client coordinates. With LineAlignment Far the text's
				// bottom sits on this point above the ring, and the two-line magnetic label grows
				// upward.
				PointF labelLocation = new PointF( OuterDiagramBounds.Left + OuterDiagramBounds.Width / 2, OuterDiagramBounds.Top );
				labelLocation.X += LeftTop.X;
				labelLocation.Y += LeftTop.Y;

				// This font is created and disposed within each cache rebuild and is separate from
				// the shared indicator fonts.
				using (Font directionIndicatorFont = CaldeviaFonts.GetScaledFont( CaldeviaFonts.MediumFont, CanvasWidth * 0.03f ))
				using (StringFormat s = new StringFormat())
				{
					s.Alignment = StringAlignment.Center;
					s.LineAlignment = StringAlignment.Far;

					string direction = "N";

					if (_useMagneticNorth)
					{
						direction = "Magnetic\nN";
					}

					g.DrawString( direction, directionIndicatorFont, CaldeviaBrushes.LabelText, labelLocation, s );
				}
			}
		}

		private void DrawCompass( Graphics g )
		{
			if (_showCompassRose)
			{
				// The rose is 15% of the canvas and is placed near the lower left of the ring,
				// just inside its left edge and 5% above its bottom.
				float size = _canvasWidth * 0.15f;
				PointF loc = new PointF( LeftTop.X + (OuterDiagramBounds.Left + (OuterDiagramBounds.Width * 0.015f)),
										 LeftTop.Y + (OuterDiagramBounds.Bottom - (OuterDiagramBounds.Height * 0.05f)) );

				_compassRose.Location = loc;
				_compassRose.Size = size;
				_compassRose.DrawShape( g );

				// do magnetic label too
				if (_useMagneticNorth)
				{
					using (Font magneticFont = CaldeviaFonts.GetScaledFont( CaldeviaFonts.SmallFont, size * 0.1f ))
					using (StringFormat s = new StringFormat())
					{
						s.Alignment = StringAlignment.Far;
						s.LineAlignment = StringAlignment.Near;

						string magneticText = "Magnetic";

						// Far alignment makes the caption end at the rose location offset by half
						// the rose size.
						loc.X = _compassRose.Location.X + size / 2;
						loc.Y = _compassRose.Location.Y + size / 2;

						g.DrawString( magneticText, magneticFont, CaldeviaBrushes.LabelText, loc, s );
					}
				}
			}
		}

		private void DrawMagneticDeviation( Graphics g )
		{
			if (_useMagneticNorth)
			{
				GraphicsContainer containerState = g.BeginContainer();
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
				g.SmoothingMode = SmoothingMode.AntiAlias;

				using (Matrix mat = new Matrix())
				{
					SizeF offset = CalculateStaticLabelOffset( g );

					PointF loc = StaticLabelLocation;

					mat.Translate( loc.X, loc.Y );


					g.Transform = mat;

					// calculate deviation text seperately
					double deviation = Math.Abs( _magneticDeviation );
					string magneticDeviation = String.Empty;
					if (_magneticDeviation < 0)
					{
						magneticDeviation = "W";
					}
					else if (_magneticDeviation > 0)
					{
						magneticDeviation = "E";
					}

					StringFormat format = new StringFormat();
					format.Alignment = StringAlignment.Near;
					format.LineAlignment = StringAlignment.Far;

					PointF hdgLocation = new PointF( offset.Width + offset.Height, 0 );
					g.DrawString( "Magnetic var", StaticIndicatorFont, CaldeviaBrushes.LabelText, 0, 0, format );

					string deviationText = String.Format( ENFormat.FrameworkCulture, "{0}{1} {2}", Angle.FormatAngle( deviation, 1 ), Angle.Unit( deviation ), magneticDeviation );
					
					// this is magnetic variation
					g.DrawString( deviationText, StaticIndicatorFont, CaldeviaBrushes.ControlText, hdgLocation, format );
				}

				g.EndContainer( containerState );
			}
		}

		private void DrawHeading(Graphics g)
		{
			// Without a heading, nothing is drawn over the background, not even the direction
			// indicators.
			if (!Double.IsNaN(CurrentHeading))
			{
				DrawDirectionIndicators( g );

				using (Matrix mat = new Matrix())
				{
					// The container confines the transform and smoothing changes to this shape.
					GraphicsContainer containerState = g.BeginContainer();

					g.SmoothingMode = SmoothingMode.AntiAlias;

					if (VesselShape != null) // if its set the display it
					{
						SizeF bounds = VesselShape.VesselSize;

						// Centres the vessel's box on the canvas and rotates it about its own
						// centre by heading minus 90 degrees, so a heading of π/2 leaves it
						// unrotated; the symbol path rotates by the plain heading.
						mat.Translate( _leftTop.X + _canvasWidth / 2 - bounds.Width / 2, _leftTop.Y + _canvasWidth / 2 - bounds.Height / 2);
						mat.RotateAt( Convert.ToSingle( Units.RadToDeg( CurrentHeading ) ) - 90, new PointF( bounds.Width / 2, bounds.Height / 2) );
						g.Transform = mat;

						VesselShape.VesselForegroundColour = CaldeviaColours.DarkDarkLine;
						VesselShape.VesselBackgroundColour = Color.FromArgb( 50, CaldeviaColours.DarkDarkLine);

						VesselShape.Paint( g );
					}
					else
					{
						// Moves the symbol's origin to half its height above the canvas centre and
						// pivots at (0, half height), which is the canvas centre, so the symbol
						// turns about the middle of the dial.
						mat.Translate( _leftTop.X + _canvasWidth / 2, _leftTop.Y + _canvasWidth / 2 - _canvasWidth * _shapeHeight * 0.5f );
						mat.RotateAt( Convert.ToSingle( Units.RadToDeg( CurrentHeading ) ), new PointF( 0.0f, _canvasWidth * _shapeHeight * 0.5f ) );
						g.Transform = mat;

						// draw shape
						Shapes.DrawShape( _symbolShape, g, CaldeviaColours.DarkDarkLine, Color.FromArgb( 50, CaldeviaColours.DarkDarkLine ), _canvasWidth * _shapeWidth, _canvasWidth * _shapeHeight );
					}

					g.EndContainer( containerState );
				}
			}
		}

		/// <summary>
		/// Hook for subclasses that the base leaves empty. It is called before the vessel is drawn,
		/// so the vessel lies over anything drawn here.
		/// </summary>
		protected virtual void DrawDirectionIndicators(Graphics g)
		{			
		}

		protected virtual void DrawBackground(Graphics g)
		{
			GraphicsContainer containerState = g.BeginContainer();

			// Diagram bounds are canvas-relative, so this translation places them in the client
			// area.
			g.TranslateTransform( _leftTop.X, _leftTop.Y );

			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			// draw the lovely shadow diagram background
			RectangleF bounds = OuterDiagramBounds;
			// The shadow disc extends 15% of the margin past the ring and is nudged down and right
			// by 0.6% of the ring size.
			bounds.Inflate( OuterDiagramBounds.X * 0.15f, OuterDiagramBounds.Y * 0.15f );
			bounds.Offset( OuterDiagramBounds.Width * 0.006f, OuterDiagramBounds.Height * 0.006f );

			GraphicsPath path = new GraphicsPath();
			path.AddEllipse( bounds );

			ColorBlend cb = new ColorBlend( 3 );
			cb.Positions = new float[] { 0, 0.1f, 1 };
			// In a path gradient, position 0 is the path's edge and 1 its centre, so the shadow
			// fades from almost transparent at the rim, through grey, to black inside, where the
			// ring later covers it.
			cb.Colors = new Color[] { Color.FromArgb( 16, CaldeviaColours.WindowBackground ), CaldeviaColours.GetColour( Color.FromArgb( 95, 95, 95 ) ), CaldeviaColours.GetColour( Color.Black ) };
			PathGradientBrush brush = new PathGradientBrush( path );
			brush.InterpolationColors = cb;
			g.FillEllipse( brush, bounds );
			path.Dispose();
			brush.Dispose();

			// Draw pie gauges
			RectangleF bnd = OuterDiagramBounds;
			bool isDark = true;
			// Sectors alternate light and dark, starting with light at 0 degrees, which GDI+
			// measures clockwise from the positive x axis.
			for (float t = 0; t < 360; t += _sectorSize)
			{
				if (isDark)
				{
					g.FillPie( LightBackgroundBrush,
								 bnd.Left, bnd.Top, bnd.Width, bnd.Height,
								 t, _sectorSize );
					isDark = false;
				}
				else
				{
					g.FillPie( DarkBackgroundBrush,
								 bnd.Left, bnd.Top, bnd.Width, bnd.Height,
								 t, _sectorSize );
					isDark = true;
				}
			}

			// lines around sectors
			for (float t = 0; t < 360; t += _sectorSize)
			{
				// The outlines are drawn in a second pass so that no later fill covers them.
				g.DrawPie( BackgroundPen, bnd, t, _sectorSize );
			}

			// Draw inner ellipse
			RectangleF innerEllipse = InnerDiagramBounds;

			// Covers the centre of the pies, leaving only an outer ring of sectors.
			g.FillEllipse( DarkBackgroundBrush, innerEllipse );
			g.DrawEllipse( BackgroundPen, innerEllipse );
			g.EndContainer( containerState );
		}

		protected PointF PointOnDiagramBorder(float angle)
		{
			// Subtracting π/2 puts angle 0 at the top. The point is relative to the origin rather
			// than the canvas and uses slightly different x and y radii: angle 0 gives (0, -0.46 *
			// CanvasWidth), and π/2 gives (0.475 * CanvasWidth, 0).
			float x = (float)Math.Cos(angle - Math.PI / 2) * CanvasWidth * 0.475f;
			float y = (float)Math.Sin(angle - Math.PI / 2) * CanvasWidth * 0.46f;

			return new PointF(x, y);
		}

		public void UpdateUnits()
		{
			UpdateBitmapCache();
		}

		private void CaldeviaColours_SystemColoursChanged( object sender, EventArgs e )
		{
			// Background colours are drawn into the bitmap, so a colour scheme change needs a
			// rebuild.
			UpdateBitmapCache();
		}

		protected double ProcessHeadingValue(double previousValue, double newValue)
		{
			// if heading is to be updated
			if (previousValue != newValue)
			{
				// make sure pointer is properly set
				if (!Double.IsNaN( newValue ))
				{
					// With smoothing off, the filter is 0, so any differing value passes and is
					// normalized. With smoothing on, a change smaller than _threshold keeps the
					// previous value: 1.0 followed by 1.0001 with a threshold of 0.000175 stays
					// 1.0.
					double filterValue = 0;
					if (_useSmoothing)
					{
						// smoothing threshold derived from the heading format
						filterValue = _threshold;
					}
					
					// smoothing
					if (Double.IsNaN( previousValue ) || Math.Abs( previousValue - newValue ) >= filterValue)
					{
						// The comparison above uses the raw new value, but the stored result is
						// normalized.
						previousValue = Units.NormalizeHeading( newValue );
					}
				}
				else
				{
					// no heading - unset heading pointer
					if (!Double.IsNaN( previousValue ))
						previousValue = Double.NaN;
				}
			}

			// Returns the old value unchanged when the input equals it or is filtered out, and the
			// setters detect this through Equal.
			return previousValue;
		}

		protected static bool Equal(double first, double second)
		{
			// Plain == is false for NaN against NaN, so that case is checked first.
			if (Double.IsNaN(first) && Double.IsNaN(second))
				return true;
			else if (first == second)
				return true;

			return false;
		}
	}
}
