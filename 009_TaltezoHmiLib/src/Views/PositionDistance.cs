/*
 * Shows either a geographic position (latitude, longitude, datum, optional UTM zone) or a
 * distance/bearing readout with an optional ETE, under a name label. Callers push data through
 * UpdatePosition, SetDTandBT and the ETE setter. Each stores the value, adds or removes the
 * affected labels from the ICaldeviaAnimator when that value is missing or invalid, and then calls
 * UpdateTexts to reformat. ShowPosition chooses which label group is visible. ShowETE and OnResize
 * both run ResizeLabels, which lays out every label in proportion to the client rectangle. The
 * animator is either set explicitly or taken from the parent on the first UpdatePosition call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;

namespace Taltezo.HmiLib.Views
{
    public class PositionDistance : CaldeviaUserControl
    {
        /// <summary>
        /// Last position given to UpdatePosition, or a newly constructed Geog after the position
        /// was reported lost.
        /// </summary>
        private Geog pos;

        /// <summary>
        /// NaN means no value yet; SetDTandBT always accepts the next value while the stored one is
        /// NaN.
        /// </summary>
        private double dt = double.NaN;
        private double bt = double.NaN;
        private double ete = double.NaN;
        /// <summary>
        /// Starts false so the constructor's ShowPosition = true passes the change guard and runs
        /// the full visibility and layout pass.
        /// </summary>
        private bool showPosition;
        private bool showEte;

        private ICaldeviaAnimator animator;
        private CaldeviaFillLabel measpoint;
        private CaldeviaFillLabel datum;
        private CaldeviaFillLabel labelDT;
        private CaldeviaFillLabel valueDT;
        private CaldeviaFillLabel unitDT;
        private CaldeviaFillLabel labelBT;
        private CaldeviaFillLabel valueBT;
        private CaldeviaFillLabel unitBT;
        private CaldeviaFillLabel valueLat;
        private CaldeviaFillLabel valueLon;
        private CaldeviaFillLabel utmzone;
        private CaldeviaFillLabel labelEte;
        private CaldeviaFillLabel valueEte;
        private System.ComponentModel.IContainer components;

        public PositionDistance()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);            
            
            InitializeComponent();
            ShowPosition = true;
            ShowETE = false;
            UpdateTexts();
            valueLat.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.FontBlackForInstrumentData;
            valueLon.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.FontBlackForInstrumentData;
            datum.TextAlign = System.Drawing.ContentAlignment.BottomRight;
        }

        /// <summary>
        /// Evaluated on each call, so a change of the global position format takes effect at the
        /// next UpdateTexts.
        /// </summary>
        private bool ShowUTMZone { get { return showPosition && Taltezo.Services.Conversion.Position.CurrentFormat == PositionFormat.UTM; } }

        public ICaldeviaAnimator Animator
        {
            get { return animator; }
            set { animator = value; }
        }

        /// <summary>
        /// NaN puts valueEte under animation; any number, even a negative one, removes it, while
        /// UpdateTexts still shows "-:--" for negatives.
        /// </summary>
        public double ETE
        {
            get { return ete; }
            set
            {
                ete = value;
                if (animator != null)
                {
                    if (double.IsNaN(ete))
                        animator.AddAnimation(valueEte);
                    else
                        animator.RemoveAnimation(valueEte);
                }
                UpdateTexts();
            }
        }

        public bool ShowPosition
        {
            get {return showPosition;}
            set
            {
                // Guard: setting the current value again does no relayout or refresh.
                if (showPosition != value)
                {
                    showPosition = value;
                    valueLat.Visible = showPosition;
                    valueLon.Visible = showPosition;
                    utmzone.Visible = ShowUTMZone;
                    labelDT.Visible = !showPosition;
                    labelBT.Visible = !showPosition;
                    labelEte.Visible = !showPosition && ShowETE;
                    valueDT.Visible = !showPosition;
                    valueBT.Visible = !showPosition;
                    valueEte.Visible = !showPosition && ShowETE;
                    unitDT.Visible = !showPosition;
                    unitBT.Visible = !showPosition;
                    ResizeLabels();
                    UpdateTexts();
                    this.Refresh();
                }
            }
        }

        public bool ShowSteelToSteel { get; set; }

        /// <summary>
        /// No change guard: every assignment, even an unchanged value, relayouts and refreshes.
        /// </summary>
        public bool ShowETE
        {
            get { return showEte; }
            set
            {
                showEte = value;
                labelEte.Visible = !showPosition && ShowETE;
                valueEte.Visible = !ShowPosition && showEte;
                UpdateTexts();
                ResizeLabels();
                this.Refresh();
            }
        }

        public void UpdatePosition(Taltezo.Services.GeoLib.Geog updatedPosition, bool positionLost)
        {
            // The animator is picked up from the parent only here, so before the first
            // UpdatePosition the ETE setter and SetDTandBT animate nothing unless Animator was
            // assigned.
            if (animator == null && Parent is ICaldeviaAnimator)
            {
                animator = Parent as ICaldeviaAnimator;
            }
            
            if (positionLost)
                pos = new Taltezo.Services.GeoLib.Geog();
            else
                pos = updatedPosition;

            // A lost position or one that fails Geog.IsValid animates both coordinate labels; any
            // valid update stops their animation.
            if (!Taltezo.Services.GeoLib.Geog.IsValid(pos) || positionLost)
            {
                if (animator != null)
                {
                    animator.AddAnimation(valueLat);
                    animator.AddAnimation(valueLon);
                }
            }
            else if (animator != null)
            {
                animator.RemoveAnimation(valueLat);
                animator.RemoveAnimation(valueLon);
            }
            
            UpdateTexts();
        }

        /// <summary>
        /// A change is detected at one decimal. Stored 12.31 and incoming 12.34 both round to 12.3,
        /// so nothing is stored or redrawn, and the stored value stays 12.31. An incoming NaN is
        /// always stored.
        /// </summary>
        public void SetDTandBT(double dt, double bt)
        {
            bool redraw = false;
            if(double.IsNaN(this.dt))
            {
                this.dt = dt;
                redraw = true;
            }
            else if(double.IsNaN(dt) || Math.Round(this.dt, 1) != Math.Round(dt, 1))
            {
                this.dt = dt;
                redraw = true; 
            }

            if(double.IsNaN(this.bt))
            {
                this.bt = bt;
                redraw = true; 
            }
            else if(double.IsNaN(bt) || Math.Round(this.bt, 1) != Math.Round(bt, 1))
            {
                this.bt = bt;
                redraw = true; 
            }

            if(redraw)
            {
                if(animator != null)
                {
                    // Uses the incoming arguments, not the stored fields. With ShowSteelToSteel, a
                    // valid dt together with a NaN bt stops animation of both labels; every other
                    // NaN combination animates both.
                    if (double.IsNaN(dt) || double.IsNaN(bt))
                    {
                        if (ShowSteelToSteel && !double.IsNaN(dt) && double.IsNaN(bt))
                        {
                            animator.RemoveAnimation(valueDT);
                            animator.RemoveAnimation(valueBT);
                        }
                        else
                        {
                            animator.AddAnimation(valueDT);
                            animator.AddAnimation(valueBT);
                        }
                    }
                    else
                    {
                        animator.RemoveAnimation(valueDT);
                        animator.RemoveAnimation(valueBT);
                    }
                }
                UpdateTexts();
            }
        }

        /// <summary>
        /// Only the visible group is reformatted. The hidden group's text stays stale until a
        /// ShowPosition change calls this method again.
        /// </summary>
        private void UpdateTexts()
        {
            utmzone.Visible = ShowUTMZone;
            datum.Visible = showPosition;

            if (showPosition)//position
            {
                datum.Text = Datum.ToString(Datum.CurrentDatum, true);
                valueLat.Text = Taltezo.Services.Conversion.Position.FormatLatitude(pos);
                valueLon.Text = Taltezo.Services.Conversion.Position.FormatLongitude(pos);
                utmzone.Text = string.Format("{0}", Taltezo.Services.GeoLib.UTM.ZoneAndSuffix(pos));
                
                if (utmzone.Visible)
                    utmzone.BringToFront();
            }
            else
            {
                if (ShowSteelToSteel)
                {
                    datum.Visible = true;
                    datum.Text = "Steel to steel";
                }
                // Any negative distance shows "< 0", but the unit text still comes from
                // Distance.Unit(dt).
                valueDT.Text = dt < 0 ? "< 0" : Taltezo.Services.Conversion.Distance.FormatDistance(dt);
                unitDT.Text = Taltezo.Services.Conversion.Distance.Unit(dt);
                
                valueBT.Text = Taltezo.Services.Conversion.Angle.FormatHeading(bt);
                // From one hour upward the format is h:mm:ss, otherwise m:ss. 3725 s gives
                // "1:02:05" and 125 s gives "2:05". Hours are capped at 99, so 400000 s (111 h 6 m
                // 40 s) gives "99:06:40".
                if (double.IsNaN(ete) || ete < 0)
                {
                    valueEte.Text = "-:--";
                }
                else
                {
                    TimeSpan ts = TimeSpan.FromSeconds(ete);
                    if ((int)ts.TotalHours > 0)
                        valueEte.Text = string.Format(ENFormat.FrameworkCulture, "{0:#0}:{1:00}:{2:00}", Math.Min(99, (int)ts.TotalHours), ts.Minutes, ts.Seconds);
                    else
                        valueEte.Text = string.Format(ENFormat.FrameworkCulture, "{0:#0}:{1:00}", ts.Minutes, ts.Seconds); 
                }
            }
        }

        public string MonitoringPointName
        {
            set
            {
                // Assigning the name already shown leaves the label untouched.
                if (string.CompareOrdinal(measpoint.Text, value) != 0)
                    measpoint.Text = value;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            ResizeLabels();
            base.OnResize(e);
        }

        /// <summary>
        /// The margin is Width/80 on each side. For the 705x101 designer size: margin 8, r.Width
        /// 689, valueHeight round(60.6)=61, labelHeight 49, valueWidth 86, distValueWidth 172,
        /// BTValueWidth 95. r.Y is not offset, so heights use the full client height.
        /// </summary>
        private void ResizeLabels()
        {
            Rectangle r = ClientRectangle;
            r.X += ClientRectangle.Width / 80;
            r.Width = ClientRectangle.Width - r.Left * 2;

            int valueHeight = (int)Math.Round(r.Height * (3.0/5.0));
            int labelHeight = (int)Math.Round(valueHeight * 0.8);
            int valueWidth = (int)Math.Round(r.Width / 8.0);
            int distValueWidth = 2 * valueWidth;
            int BTValueWidth = (int)Math.Round(distValueWidth * 0.55);
            int unitValueWidth = valueWidth;
            if (ShowETE)
            {
                // Math.Round rounds halves to even. With ETE at 705x101, valueHeight = round(50.5)
                // = 50 and distValueWidth = round(57*2.5 = 142.5) = 142.
                valueHeight = (int)Math.Round(r.Height * 0.5);
                labelHeight = (int)Math.Round(valueHeight * 0.7);
                valueWidth = (int)Math.Round(r.Width / 12.0);
                int mediumValueWidth = valueWidth;
                valueWidth = (int)Math.Round(mediumValueWidth * 1.2);
                distValueWidth = (int)Math.Round(mediumValueWidth * 2.5);
                BTValueWidth = (int)Math.Round(distValueWidth * 0.55);
                unitValueWidth = (int)Math.Round(mediumValueWidth * 1.2);
            }            
            
            
            //Set height
            valueDT.Height = valueHeight;
            valueBT.Height = valueDT.Height;
            valueEte.Height = valueBT.Height;
            valueLat.Height = (int)Math.Round(r.Height * 0.55);
            valueLon.Height = valueLat.Height;

            labelDT.Height = labelHeight;
            labelBT.Height = labelDT.Height;            
            labelEte.Height = labelBT.Height;
            unitDT.Height = labelDT.Height;
            unitBT.Height = labelBT.Height;
            
            //Set top position
            valueDT.Top = r.Height - valueDT.Height;
            valueBT.Top = r.Height - valueBT.Height;
            valueEte.Top = r.Height - valueEte.Height;
            valueLat.Top = r.Height - valueLat.Height;
            valueLon.Top = r.Height - valueLon.Height;

            labelDT.Top = r.Height - labelDT.Height - (int)Math.Round(labelDT.Height * 0.05);
            labelBT.Top = r.Height - labelBT.Height - (int)Math.Round(labelBT.Height * 0.05);
            labelEte.Top = r.Height - labelEte.Height - (int)Math.Round(labelEte.Height * 0.05);
            unitDT.Top = r.Height - unitDT.Height - (int)Math.Round(unitDT.Height * 0.05);
            unitBT.Top = valueBT.Top;
            
            //set width
            labelDT.Width = valueWidth;
            labelBT.Width = labelDT.Width;
            labelEte.Width = labelDT.Width;
            unitDT.Width = unitValueWidth;
            unitBT.Width = unitDT.Width;

            valueDT.Width = distValueWidth;
            valueBT.Width = BTValueWidth;
            
            //Set Left pos 
            labelDT.Left = r.Left;
            // The value overlaps its caption by a fifteenth of the caption width, and the unit
            // keeps the same gap after the value.
            valueDT.Left = labelDT.Right - labelDT.Width / 15;
            unitDT.Left = valueDT.Right + labelDT.Width / 15;

            // With ETE the bearing group follows the DT unit; otherwise it starts at half the
            // inner width.
            labelBT.Left = ShowETE ? unitDT.Right + labelDT.Width / 15 : r.Width / 2;
            valueBT.Left = labelBT.Right;
            unitBT.Left = valueBT.Right;

            //set ETE pos            
            labelEte.Left = (int)Math.Round(r.Width * 0.7);
            valueEte.Left = labelEte.Right;
            // Uses the full control Width rather than r, so valueEte runs to the right edge and
            // ignores the margin.
            valueEte.Width = Width - labelEte.Right;
            
            //Redo UTM pos
            int halfWidth = r.Width / 2;
            valueLat.Left = r.Left;
            valueLat.Width = halfWidth;
            valueLon.Left = valueLat.Right;
            valueLon.Width = Width - valueLon.Left;
            // Latitude takes the longitude label's font so both coordinates render at one size.
            valueLat.Font = valueLon.Font;

            //resize datum-thing
            datum.Width = r.Width / 6;

            //resize refpoint
            measpoint.Height = r.Height * 2 / 5;
            // Depends on datum.Width being set just above; keep that order.
            measpoint.Width = r.Width - datum.Width - r.Left;
            measpoint.Top = r.Top;
            measpoint.Left = r.Left;

            datum.Height = r.Height / 5;
            // The datum's bottom is aligned to measpoint's bottom, so measpoint must be placed
            // first.
            datum.Top = measpoint.Bottom - datum.Height;
            datum.Left = r.Right - datum.Width;

            utmzone.Height = r.Height / 5;
            // Uses labelDT.Bottom and datum.Right, both computed earlier in this method; the UTM
            // zone's right edge lines up with the datum's.
            utmzone.Top = labelDT.Bottom - utmzone.Height;
            utmzone.Width = r.Width / 18;
            utmzone.Left = datum.Right - utmzone.Width;          
        }

        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if (components != null) 
                        components.Dispose();
            }
            base.Dispose( disposing );
        }
        

        #region Component Designer generated code

        /// <summary>
        /// The sizes and locations set here are replaced whenever ResizeLabels runs, which the
        /// constructor already triggers through ShowPosition. The DT, BT and ETE labels start
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.utmzone = new Taltezo.UI.Controls.CaldeviaFillLabel();
            this.valueLon = new Taltezo.UI.Controls.CaldeviaFillLabel();
            this.valueLat = new Taltezo.UI.Controls.CaldeviaFillLabel();
            this.unitBT = new Taltezo.UI.Controls.CaldeviaFillLabel();
            this.datum = new Taltezo.UI.Controls.CaldeviaFillLabel();
            this.measpoint = new Taltezo.UI.Controls.CaldeviaFillLabel();
            this.valueBT = new Taltezo.UI.Controls.CaldeviaFillLabel();
            this.labelBT = new Taltezo.UI.Controls.CaldeviaFillLabel();
            this.unitDT = new Taltezo.UI.Controls.CaldeviaFillLabel();
            this.valueDT = new Taltezo.UI.Controls.CaldeviaFillLabel();
            this.labelDT = new Taltezo.UI.Controls.CaldeviaFillLabel();
            this.labelEte = new Taltezo.UI.Controls.CaldeviaFillLabel();
            this.valueEte = new Taltezo.UI.Controls.CaldeviaFillLabel();
            this.SuspendLayout();
            // 
            // utmzone
            // 
            this.utmzone.BackColor = System.Drawing.Color.Transparent;
            this.utmzone.Bold = false;
            this.utmzone.FillRatio = 1.3F;
            this.utmzone.Font = new System.Drawing.Font("Arial", 17.69231F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Pixel);
            this.utmzone.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.FontTextDark;
            this.utmzone.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.utmzone.ForeColor = System.Drawing.Color.Gray;
            this.utmzone.Location = new System.Drawing.Point(605, 78);
            this.utmzone.MaxText = "";
            this.utmzone.Name = "utmzone";
            this.utmzone.ScaleHeightOnly = true;
            this.utmzone.Size = new System.Drawing.Size(97, 23);
            this.utmzone.TabIndex = 10;
            this.utmzone.Text = "UTM Zone";
            this.utmzone.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.utmzone.Visible = false;
            // 
            // valueLon
            // 
            this.valueLon.BackColor = System.Drawing.Color.Transparent;
            this.valueLon.Bold = true;
            this.valueLon.FillRatio = 1.3F;
            this.valueLon.Font = new System.Drawing.Font("Arial", 17.69231F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Pixel);
            this.valueLon.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.FontBlackForInstrumentData;
            this.valueLon.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.valueLon.ForeColor = System.Drawing.Color.Black;
            this.valueLon.Location = new System.Drawing.Point(537, 37);
            this.valueLon.MaxText = "###° ##\' ##.##\'\' E";
            this.valueLon.Name = "valueLon";
            this.valueLon.ScaleHeightOnly = true;
            this.valueLon.Size = new System.Drawing.Size(144, 23);
            this.valueLon.TabIndex = 9;
            this.valueLon.Text = "##° ##\' ##.##\'\' E ";
            this.valueLon.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // valueLat
            // 
            this.valueLat.BackColor = System.Drawing.Color.Transparent;
            this.valueLat.Bold = true;
            this.valueLat.FillRatio = 1.3F;
            this.valueLat.Font = new System.Drawing.Font("Arial", 17.69231F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Pixel);
            this.valueLat.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.FontBlackForInstrumentData;
            this.valueLat.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.valueLat.ForeColor = System.Drawing.Color.Black;
            this.valueLat.Location = new System.Drawing.Point(3, 37);
            this.valueLat.MaxText = "###° ##\' ##.##\'\' N ";
            this.valueLat.Name = "valueLat";
            this.valueLat.ScaleHeightOnly = true;
            this.valueLat.Size = new System.Drawing.Size(350, 23);
            this.valueLat.TabIndex = 8;
            this.valueLat.Text = "##° ##\' ##.##\'\' N ";
            this.valueLat.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // unitBT
            // 
            this.unitBT.BackColor = System.Drawing.Color.Transparent;
            this.unitBT.Bold = false;
            this.unitBT.FillRatio = 1.3F;
            this.unitBT.Font = new System.Drawing.Font("Arial", 17.69231F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Pixel);
            this.unitBT.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.FontTextDark;
            this.unitBT.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.unitBT.ForeColor = System.Drawing.Color.Gray;
            this.unitBT.Location = new System.Drawing.Point(345, 60);
            this.unitBT.MaxText = "";
            this.unitBT.Name = "unitBT";
            this.unitBT.ScaleHeightOnly = true;
            this.unitBT.Size = new System.Drawing.Size(15, 23);
            this.unitBT.TabIndex = 7;
            this.unitBT.Text = "°";
            this.unitBT.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // datum
            // 
            this.datum.BackColor = System.Drawing.Color.Transparent;
            this.datum.Bold = false;
            this.datum.FillRatio = 1.3F;
            this.datum.Font = new System.Drawing.Font("Arial", 17.69231F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Pixel);
            this.datum.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.FontTextDark;
            this.datum.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.datum.ForeColor = System.Drawing.Color.Gray;
            this.datum.Location = new System.Drawing.Point(605, 0);
            this.datum.MaxText = "";
            this.datum.Name = "datum";
            this.datum.ScaleHeightOnly = true;
            this.datum.Size = new System.Drawing.Size(97, 23);
            this.datum.TabIndex = 1;
            this.datum.Text = "Datum";
            this.datum.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // measpoint
            // 
            this.measpoint.BackColor = System.Drawing.Color.Transparent;
            this.measpoint.Bold = false;
            this.measpoint.FillRatio = 1.3F;
            this.measpoint.Font = new System.Drawing.Font("Arial", 17.69231F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Pixel);
            this.measpoint.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.FontBlackForInstrumentData;
            this.measpoint.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.measpoint.ForeColor = System.Drawing.Color.Gray;
            this.measpoint.Location = new System.Drawing.Point(3, 0);
            this.measpoint.MaxText = "";
            this.measpoint.Name = "measpoint";
            this.measpoint.ScaleHeightOnly = true;
            this.measpoint.Size = new System.Drawing.Size(134, 23);
            this.measpoint.TabIndex = 0;
            this.measpoint.Text = "Refpoint";
            this.measpoint.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // valueBT
            // 
            this.valueBT.BackColor = System.Drawing.Color.Transparent;
            this.valueBT.Bold = true;
            this.valueBT.FillRatio = 1.2F;
            this.valueBT.Font = new System.Drawing.Font("Microsoft Sans Serif", 17F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Pixel);
            this.valueBT.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.FontBlackForInstrumentData;
            this.valueBT.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.valueBT.ForeColor = System.Drawing.Color.Black;
            this.valueBT.Location = new System.Drawing.Point(239, 60);
            this.valueBT.MaxText = "#####";
            this.valueBT.Name = "valueBT";
            this.valueBT.ScaleHeightOnly = true;
            this.valueBT.Size = new System.Drawing.Size(100, 23);
            this.valueBT.TabIndex = 6;
            this.valueBT.Text = "000";
            this.valueBT.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.valueBT.Visible = false;
            // 
            // labelBT
            // 
            this.labelBT.BackColor = System.Drawing.Color.Transparent;
            this.labelBT.Bold = false;
            this.labelBT.FillRatio = 1.3F;
            this.labelBT.Font = new System.Drawing.Font("Arial", 17.69231F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Pixel);
            this.labelBT.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.FontTextDark;
            this.labelBT.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.labelBT.ForeColor = System.Drawing.Color.Gray;
            this.labelBT.Location = new System.Drawing.Point(196, 60);
            this.labelBT.MaxText = "";
            this.labelBT.Name = "labelBT";
            this.labelBT.ScaleHeightOnly = true;
            this.labelBT.Size = new System.Drawing.Size(37, 23);
            this.labelBT.TabIndex = 5;
            this.labelBT.Text = "BT";
            this.labelBT.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.labelBT.Visible = false;
            // 
            // unitDT
            // 
            this.unitDT.BackColor = System.Drawing.Color.Transparent;
            this.unitDT.Bold = false;
            this.unitDT.FillRatio = 1.3F;
            this.unitDT.Font = new System.Drawing.Font("Arial", 17.69231F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Pixel);
            this.unitDT.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.FontTextDark;
            this.unitDT.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.unitDT.ForeColor = System.Drawing.Color.Gray;
            this.unitDT.Location = new System.Drawing.Point(153, 60);
            this.unitDT.MaxText = "";
            this.unitDT.Name = "unitDT";
            this.unitDT.ScaleHeightOnly = true;
            this.unitDT.Size = new System.Drawing.Size(37, 23);
            this.unitDT.TabIndex = 4;
            this.unitDT.Text = "m";
            this.unitDT.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.unitDT.Visible = false;
            // 
            // valueDT
            // 
            this.valueDT.BackColor = System.Drawing.Color.Transparent;
            this.valueDT.Bold = true;
            this.valueDT.FillRatio = 1.2F;
            this.valueDT.Font = new System.Drawing.Font("Arial", 19.16667F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Pixel);
            this.valueDT.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.FontBlackForInstrumentData;
            this.valueDT.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.valueDT.ForeColor = System.Drawing.Color.Black;
            this.valueDT.Location = new System.Drawing.Point(71, 60);
            this.valueDT.MaxText = "#####";
            this.valueDT.Name = "valueDT";
            this.valueDT.ScaleHeightOnly = true;
            this.valueDT.Size = new System.Drawing.Size(76, 23);
            this.valueDT.TabIndex = 3;
            this.valueDT.Text = "####0";
            this.valueDT.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.valueDT.Visible = false;
            // 
            // labelDT
            // 
            this.labelDT.BackColor = System.Drawing.Color.Transparent;
            this.labelDT.Bold = false;
            this.labelDT.FillRatio = 1.3F;
            this.labelDT.Font = new System.Drawing.Font("Arial", 17.69231F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Pixel);
            this.labelDT.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.FontTextDark;
            this.labelDT.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.labelDT.ForeColor = System.Drawing.Color.Gray;
            this.labelDT.Location = new System.Drawing.Point(20, 60);
            this.labelDT.MaxText = "";
            this.labelDT.Name = "labelDT";
            this.labelDT.ScaleHeightOnly = true;
            this.labelDT.Size = new System.Drawing.Size(45, 23);
            this.labelDT.TabIndex = 2;
            this.labelDT.Text = "DT";
            this.labelDT.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.labelDT.Visible = false;
            // 
            // labelEte
            // 
            this.labelEte.BackColor = System.Drawing.Color.Transparent;
            this.labelEte.Bold = false;
            this.labelEte.FillRatio = 1.3F;
            this.labelEte.Font = new System.Drawing.Font("Arial", 17.69231F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Pixel);
            this.labelEte.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.FontTextDark;
            this.labelEte.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.labelEte.ForeColor = System.Drawing.Color.Gray;
            this.labelEte.Location = new System.Drawing.Point(380, 60);
            this.labelEte.MaxText = "";
            this.labelEte.Name = "labelEte";
            this.labelEte.ScaleHeightOnly = true;
            this.labelEte.Size = new System.Drawing.Size(48, 23);
            this.labelEte.TabIndex = 11;
            this.labelEte.Text = "ETE";
            this.labelEte.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.labelEte.Visible = false;
            // 
            // valueEte
            // 
            this.valueEte.BackColor = System.Drawing.Color.Transparent;
            this.valueEte.Bold = true;
            this.valueEte.FillRatio = 1.4F;
            this.valueEte.Font = new System.Drawing.Font("Microsoft Sans Serif", 17F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Pixel);
            this.valueEte.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.FontBlackForInstrumentData;
            this.valueEte.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            this.valueEte.ForeColor = System.Drawing.Color.Black;
            this.valueEte.Location = new System.Drawing.Point(434, 60);
            this.valueEte.MaxText = "#####";
            this.valueEte.Name = "valueEte";
            this.valueEte.ScaleHeightOnly = true;
            this.valueEte.Size = new System.Drawing.Size(100, 23);
            this.valueEte.TabIndex = 12;
            this.valueEte.Text = "00:00:00";
            this.valueEte.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.valueEte.Visible = false;
            // 
            // PositionDistance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.valueEte);
            this.Controls.Add(this.labelEte);
            this.Controls.Add(this.utmzone);
            this.Controls.Add(this.valueLon);
            this.Controls.Add(this.valueLat);
            this.Controls.Add(this.unitBT);
            this.Controls.Add(this.datum);
            this.Controls.Add(this.measpoint);
            this.Controls.Add(this.valueBT);
            this.Controls.Add(this.labelBT);
            this.Controls.Add(this.unitDT);
            this.Controls.Add(this.valueDT);
            this.Controls.Add(this.labelDT);
            this.Name = "PositionDistance";
            this.Size = new System.Drawing.Size(705, 101);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
