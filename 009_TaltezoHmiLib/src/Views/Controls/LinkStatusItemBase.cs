namespace Taltezo.HmiLib.Views.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Taltezo.HmiLib.Models.DataEntities;
    using Taltezo.HmiLib.Views.StatusView;
    using Taltezo.UI.Drawing;
    using Taltezo.UI.Forms;

    /// <summary>
    /// Represents a link status element.
    /// </summary>
    public abstract class LinkStatusItemBase : Control
    {
        #region Fields

        private int identifier;
        private BarItemLabel linkLabelLine1;
        private BarItemLabel linkLabelLine2;

        private LinkStatus linkStatus;
        private BevelRoundButton linkStatusIndicator;

        private LinkTypes linkType;
        private string linkName;
        private CaldeviaToolTip toolTip;
        #endregion Fields

        #region Events

        #region ButtonClicked

        /// <summary>
        /// Indicates that the button was clicked.
        /// </summary>
        private EventHandler<EventArgs> buttonClicked;

        /// <summary>
        /// Called when the links disable/enable button is clicked.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Arguments.</param>
        private void OnLinkButtonClicked(object sender, EventArgs e)
        {
            if (this.buttonClicked != null)
            {
                this.buttonClicked(this, e);
            }
        }

        /// <summary>
        /// Event fires when the link button is clicked.
        /// </summary>
        public event EventHandler<EventArgs> ButtonClicked
        {
            add
            {
                this.buttonClicked += value;
            }

            remove
            {
                this.buttonClicked -= value;
            }
        }

        #endregion ButtonClicked

        #endregion Events

        #region Properties

        #region DefaultSize

        /// <summary>
        /// Gets the default size of the control.
        /// Overrides the definition in the Control class.
        /// </summary>
        /// <value>A size that represents the height and width values of a rectangle.</value>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(670, 40);
            }
        }

        #endregion DefaultSize

        #region Identifier

        /// <summary>
        /// Gets the Identifier attribute.
        /// </summary>
        /// <value>The Identifier.</value>
        public int Identifier
        {
            get
            {
                return this.identifier;
            }
        }

        #endregion Identifier

        #region LinkName

        /// <summary>
        /// Gets or sets link name.
        /// </summary>
        /// <value>The link name.</value>
        public string LinkName
        {
            get
            {
                return this.linkName;
            }

            set
            {
                // The comparison ignores case, so a name that differs only in letter case is not
                // stored, and neither the tooltip nor the layout is updated.
                if (!string.Equals(this.linkName, value, StringComparison.OrdinalIgnoreCase))
                {
                    this.linkName = value;

                    // The cast result is used directly, so InitializeToolTip in a derived class
                    // must register a label item with the identifier "LinkName".
                    CaldeviaToolTipLabelItem linkNameItem = this.toolTip.ToolTipItemByIdentifier("LinkName") as CaldeviaToolTipLabelItem;
                    linkNameItem.Value = value;

                    //// Since string value is changed it must be calculated again
                    this.ResizeControl();
                }
            }
        }

        #endregion LinkName

        #region LinkStatus

        /// <summary>
        /// Gets or sets the link status.
        /// </summary>
        /// <value>The link status.</value>
        public LinkStatus LinkStatus
        {
            get
            {
                return this.linkStatus;
            }

            set
            {
                // Setting the same status again does nothing, so the button colour and the tooltip
                // change only on a real transition.
                if (value != this.linkStatus)
                {
                    this.linkStatus = value;

                    this.linkStatusIndicator.ButtonColour = LinkStatusToStxColourType(value);

                    // A derived tooltip must register a label item named "LinkStatus", or this
                    // assignment throws.
                    CaldeviaToolTipLabelItem linkStatusItem = this.toolTip.ToolTipItemByIdentifier("LinkStatus") as CaldeviaToolTipLabelItem;
                    linkStatusItem.Value = value;
                }
            }
        }

        #endregion LinkStatus

        #region LinkType

        /// <summary>
        /// Gets or Sets the LinkType attribute.
        /// </summary>
        /// <value>The LinkType.</value>
        public LinkTypes LinkType
        {
            get
            {
                return this.linkType;
            }

            set
            {
                this.linkType = value;
            }
        }

        #endregion LinkType

        #endregion Properties

        #region Functions

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the LinkStatusItem class.
        /// </summary>
        public LinkStatusItemBase(int identifier, bool enableButton)
        {
            // No field is set from the LinkName setter before InitializeToolTip runs, so the
            // tooltip starts with a null link name.
            this.identifier = identifier;

            //// Link labels
            this.linkLabelLine1 = new BarItemLabel
                                { TextAlign = ContentAlignment.MiddleLeft, 
                                  FontType = CaldeviaFontTypes.Standard,
                                  FontColour = CaldeviaColourTypes.WindowText
                                };

            this.linkLabelLine2 = new BarItemLabel
                                { TextAlign = ContentAlignment.MiddleLeft,
                                  FontType = CaldeviaFontTypes.Standard,
                                  FontColour = CaldeviaColourTypes.WindowText
                                };

            this.linkStatus = LinkStatus.Unknown;

            //// Button which indicate link status and will be used for enable/disable
            this.linkStatusIndicator = new BevelRoundButton
                            {
                                FontColour = CaldeviaColourTypes.WindowText,

                                FontSizeRelation = 0.05f,
                                FontType = CaldeviaFontTypes.Standard,

                                ButtonColour = CaldeviaColourTypes.ButtonFace,

                                Enabled = enableButton,

                                ShowButtonShine = true,
                            };

            this.linkStatusIndicator.ButtonClicked += this.OnLinkButtonClicked;

            //// Add the controls to this control
            this.Controls.Add(this.linkLabelLine1);
            this.Controls.Add(this.linkLabelLine2);

            this.Controls.Add(this.linkStatusIndicator);

            this.BackColor = CaldeviaColours.WindowBackground;

            // This subscribes to a static event; Dispose unsubscribes it again.
            CaldeviaColours.SystemColoursChanged += this.OnSystemColoursChanged;

            this.toolTip = new CaldeviaToolTip();
            this.InitializeToolTip(this.toolTip);

            // The tooltip must exist and be filled before this point, because the LinkName and
            // LinkStatus setters look up its items by identifier and use the result without a null
            // check.
            this.toolTip.SetToolTip(this.linkLabelLine1, 0, 1000);  // 0 = item from ToolTipValueItem list in this class (0 = index of list) 
        }

        #endregion Constructors

        #region Methods

        #region Various methods

        protected void OnSystemColoursChanged(object sender, EventArgs e)
        {
            this.BackColor = CaldeviaColours.WindowBackground;
        }

        /// <summary>
        /// Raised when the control is resized.
        /// </summary>
        /// <param name="e">EventArgs instance.</param>
        protected override void OnResize(EventArgs e)
        {
            this.ResizeControl();
            base.OnResize(e);
        }

        #endregion Various methods

        /// <summary>
        /// Called when the Size of the control changes.
        /// </summary>
        private void ResizeControl()
        {
            Rectangle clientRect = this.ClientRectangle;
            // Skipped while the control has no area, such as during construction or when
            // minimised, because the sizes derived below would be zero or negative.
            if (clientRect.Width > 0 && clientRect.Height > 0)
            {
                // A 1 pixel border is left on every side. For example, a 670x40 client area
                // becomes 668x38, the button becomes 38x38, and the labels start at x = 1 + 43.
                clientRect.Inflate(-1, -1);

                //// Adjust fonts
                float fontSize = clientRect.Height * 0.3f;
                // Each line gets half the inner height, so the two stacked lines together fill the
                // height exactly.
                int labelHeight = (int)Math.Round(clientRect.Height * 1f / 2f);
                int statusIndicatorButtonSize = clientRect.Height;
                int linkLabelAreaStartPos = statusIndicatorButtonSize + 5;
                int linkLabelAreaWidth = clientRect.Width - linkLabelAreaStartPos;

                this.linkLabelLine1.FontSize = fontSize;
                this.linkLabelLine2.FontSize = fontSize;

                //// First update label text to avoid extreme cases where label height is too smal to hold text when it
                //// later is calculated in Drawing.TextRenderer.MeasureText()

                this.UpdateLinkLabelText(linkLabelAreaWidth);

                //// Adjust sizes
                this.linkLabelLine1.Size = new Size(linkLabelAreaWidth, labelHeight);
                this.linkLabelLine2.Size = this.linkLabelLine1.Size;

                //// Adjust locations - always keep first line aligned with the top and second line aligned with the bottom text
                if (!string.IsNullOrEmpty(this.linkLabelLine2.Text))
                {
                    this.linkLabelLine1.TextAlign = ContentAlignment.TopLeft;
                    this.linkLabelLine2.TextAlign = ContentAlignment.BottomLeft;

                    this.linkLabelLine1.Location = new Point(clientRect.Left + linkLabelAreaStartPos, clientRect.Top);
                    this.linkLabelLine2.Location = new Point(clientRect.Left + linkLabelAreaStartPos, this.linkLabelLine1.Bottom);
                    this.linkLabelLine2.Visible = true;
                }
                else
                {
                    this.linkLabelLine1.TextAlign = ContentAlignment.MiddleLeft;
                    this.linkLabelLine1.Location = new Point(clientRect.Left + linkLabelAreaStartPos, clientRect.Top + (int)Math.Round((clientRect.Height - labelHeight) / 2d));
                    this.linkLabelLine2.Visible = false;
                }

                // The button is square, with its side equal to the inner height, so its vertical
                // offset is always 0. The calculation is kept general.
                this.linkStatusIndicator.Location = new Point(clientRect.Left, clientRect.Top + (int)Math.Round((clientRect.Height - (double)statusIndicatorButtonSize) / 2d));
                this.linkStatusIndicator.Size = new Size(statusIndicatorButtonSize, statusIndicatorButtonSize);
            }
        }

        /// <summary>
        /// Updates the labels with the text.
        /// </summary>
        /// <param name="availableWidth">Available space for drawing the second line.</param>
        protected void UpdateLinkLabelText(int availableWidth)
        {
            // WordWrap always returns two elements, so both indexes are valid.
            string[] texts = this.WordWrap(this.LinkName, availableWidth);
            this.linkLabelLine1.Text = texts[0];
            this.linkLabelLine2.Text = texts[1];
        }

        /// <summary>
        /// Called to release any resources held by this instance.
        /// </summary>
        /// <param name="disposing">True if the object is being directly disposed, false if 
        /// finalization is disposing the object.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the first label, the button and the tooltip are disposed explicitly here.
                // Both labels and the button are also in Controls, which the base Dispose
                // disposes.
                this.linkLabelLine1.Dispose();
                this.linkStatusIndicator.Dispose();
                this.toolTip.Dispose();
                CaldeviaColours.SystemColoursChanged -= this.OnSystemColoursChanged;
            }

            base.Dispose(disposing);
        }

        #region Static methods

        /// <summary>
        /// Wraps text on words according to available width for drawing.
        /// </summary>
        /// <param name="text">Text to be wrapped. </param>
        /// <param name="availableWidth">Available space for drawing.</param>
        /// <returns>Array with desired wraped text.</returns>
        protected string[] WordWrap(string text, float availableWidth)
        {
            //// Initialize parts of text with empty strings to be safe	
            string[] result = new string[2] { text, string.Empty };

            //// If the length of the text is less than 1 there is nothing to wrap
            if (!string.IsNullOrEmpty(text))
            {
                // Measuring needs a device context from the label's window, so reading Handle
                // creates that window if it does not exist yet.
                using (Graphics g = Graphics.FromHwnd(this.linkLabelLine1.Handle))
                {
                    //// Leave a small margin to avoid mistakes at the very end of string
                    //// because of some small inconsistance. Platform to platform inconsistent calculation of fonts
                    availableWidth -= 5;

                    FitStringResult fitResult = FitString.FitStringToSpace(g, this.linkLabelLine1.Font, text, availableWidth, false);
                    result[0] = fitResult.FittedString.Trim();
                    result[1] = fitResult.UnFittedString.Trim();

                    //// Fitted string can be empty - take the other one and put it whole into first line
                    if (string.IsNullOrEmpty(result[0]))
                    {
                        result[0] = result[1];
                        result[1] = string.Empty;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Converts link status to stx color.
        /// </summary>
        /// <param name="status">Link status that should be converted.</param>
        /// <returns>Converted color.</returns>
        protected static CaldeviaColourTypes LinkStatusToStxColourType(LinkStatus status)
        {
            // NoData and TimeOut share the failure colour, and Inactive, Unknown and any unlisted
            // value fall back to the neutral button face.
            switch (status)
            {
                case LinkStatus.OK:
                    return CaldeviaColourTypes.StatusOk;

                case LinkStatus.NoData:
                case LinkStatus.TimeOut:
                    return CaldeviaColourTypes.StatusNotOk;

                case LinkStatus.Warning:
                    return CaldeviaColourTypes.StatusWarning;

                case LinkStatus.Inactive:
                case LinkStatus.Unknown:
                default:
                    return CaldeviaColourTypes.ButtonFace;
            }
        }

        /// <summary>
        /// Converts link status to bool.
        /// </summary>
        /// <param name="linkStatusColor">Link status color to be converted</param>
        /// <returns>BooleanToLinkStatusColor depending on link status color.</returns>
        protected static bool LinkStatusColorToBoolean(CaldeviaColourTypes linkStatusColor)
        {
            // Only StatusOk counts as true. Warning and every other colour map to false.
            if (linkStatusColor == CaldeviaColourTypes.StatusOk)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Converts bool to link status color.
        /// </summary>
        /// <param name="linkIsOk">Indicate if link state is ok.</param>
        /// <returns>LinkStatusColor depending on boolean variable.</returns>
        protected static CaldeviaColourTypes BooleanToLinkStatusColor(bool linkIsOk)
        {
            // This is not the inverse of LinkStatusToStxColourType: false always gives
            // StatusNotOk, never Warning or the neutral colour.
            if (linkIsOk)
            {
                return CaldeviaColourTypes.StatusOk;
            }
            else
            {
                return CaldeviaColourTypes.StatusNotOk;
            }
        }
        #endregion Static methods

        /// <summary>
        /// Returns null when the identifier is unknown or the item is not a label item. Callers in
        /// this file dereference the result without checking.
        /// </summary>
        protected CaldeviaToolTipLabelItem GetToolTipItemByIdentifier(string id)
        {
            return this.toolTip.ToolTipItemByIdentifier(id) as CaldeviaToolTipLabelItem;
        }

        /// <summary>
        /// Initializes the tool tip.
        /// </summary>
        protected abstract void InitializeToolTip(CaldeviaToolTip toolTip);

        #endregion Methods

        #endregion Functions
    }
}
