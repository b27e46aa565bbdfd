using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace CustomControls
{
    /// <summary>
    /// Custom Button Control. Overriden PictureBox with four property attributes:
    /// 1. ImageDefault
    /// Default image to be drawn on the control.
    /// 2. ImageMouseOver
    /// This image is drawn on the control when the control's on Mouse Over event is triggered
    /// 3. ImageMouseDown
    /// This image is drawn on the control when the control's on Mouse Down event is triggered
    /// 4. ImageDisabled
    /// This image is drawn on the control when the control is disabled
    /// </summary>
    public class CustomButton : PictureBox
    {
        /// <summary>
        /// Backing field, so assigning ImageDefault also displays it right away.
        /// </summary>
        Image _myImageDefault;               // Store image for button

        /// <summary>
        /// Added in constructor for calling class methods on Mouse Down, Up, Hover, and Disable events
        /// Sets BackColor to transparent when Button is drawn
        /// </summary>
        public CustomButton()
        {
            this.BackColor = Color.Transparent;                 // Transparent Button
            this.MouseEnter+=new EventHandler(CustomButton_MouseEnter);
            this.MouseLeave += new EventHandler(CustomButton_MouseLeave);
            this.MouseDown += new MouseEventHandler(CustomButton_MouseDown);
            this.MouseUp += new MouseEventHandler(CustomButton_MouseUp);
            this.EnabledChanged += new EventHandler(CustomButton_EnabledChanged);

        }
        /// <summary>
        /// ImageDefault
        /// Acts as aesthetic property with UI Editor dialogs
        /// Replaces image property in PictureBox class
        /// This is the image that is first loaded when the control appears on the form
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
        [System.ComponentModel.Description("The default image")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        public Image ImageDefault
        {
            get { return _myImageDefault; }
            set
            {
                _myImageDefault = value;
                OnDefaultImageChanged();
            }
        }
        /// <summary>
        /// Assigns directly, so an image set while the control is disabled replaces the disabled
        /// image until the next state change.
        /// </summary>
        private void OnDefaultImageChanged()
        {
            Image = _myImageDefault;
        }
        /// <summary>
        /// ImageMouseDown
        /// Acts as aesthetic property with UI Editor dialogs
        /// This is the image that is drawn when the cursor triggers the MouseDown event handler
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
        [System.ComponentModel.Description("The image associated with the mouse down event")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        public Image ImageMouseDown { get; set; }
        /// <summary>
        /// ImageMouseOver
        /// Acts as aesthetic property with UI Editor dialogs
        /// This is the image that is drawn when the cursor triggers the MouseOver event handler
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
        [System.ComponentModel.Description("The image associated with the mouse hover event")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        public Image ImageMouseOver { get; set; }
        /// <summary>
        /// ImageDisabled
        /// Acts as aesthetic property with UI Editor dialogs
        /// This is the image that is drawn when the control's on Enable property is changed
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
        [System.ComponentModel.Description("The image associated with the control disabled")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        public Image ImageDisabled { get; set; }

        /// <summary>
        /// When the Mouse enters the control's region show the ImageMouseOver Image 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CustomButton_MouseEnter(object sender, EventArgs e)
        {
            // With no hover image set, the current picture stays. A disabled button ignores hover.
            if (Enabled)
                if (ImageMouseOver != null)
                    Image = ImageMouseOver;
        }
        /// <summary>
        /// When the mouse leaves the control's region show the ImageDefault 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CustomButton_MouseLeave(object sender, EventArgs e)
        {
            // Unlike enter, this assigns ImageDefault even when it is null, which clears the
            // picture.
            if (Enabled)
                Image = ImageDefault;
        }
        /// <summary>
        /// When the mouse enters the control's region and clicks the primary mouse button
        /// show the ImageMouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CustomButton_MouseDown(object sender, EventArgs e)
        {
            // Only while enabled and only when a pressed image exists. Otherwise the current
            // picture remains.
            if (Enabled)
                if (ImageMouseDown != null)
                    Image = ImageMouseDown;
        }
        /// <summary>
        /// When the mouse enters the control's region and releases the primary mouse button
        /// show the ImageDefault
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CustomButton_MouseUp(object sender, EventArgs e)
        {
            // Restores ImageDefault rather than the hover image, even if the cursor is still over
            // the button. The hover picture returns only on the next MouseEnter.
            if (Enabled)
                Image = ImageDefault;
        }
        /// <summary>
        /// When Enabled, show the ImageDefault
        /// When Disabled: show the ImageDisabled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CustomButton_EnabledChanged(object sender, EventArgs e)
        {
            // A null image is skipped, so the previous picture stays. For example, disabling while
            // the hover image shows and no ImageDisabled is set leaves the hover image visible.
            if (Enabled)
            {
                if (ImageDefault != null)
                    Image = ImageDefault;
            }
            else
            {
                if (ImageDisabled != null)
                    Image = ImageDisabled;
            }
        }
    }
}
