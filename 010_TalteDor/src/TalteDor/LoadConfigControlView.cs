/*
 * A form view for loading a configuration, built on LoadConfigControl. The constructor sets the
 * icon and title and creates a LoadConfigControlPresenter over this view. It also forwards clicks
 * of the close and disconnect-close buttons as public events. Its properties let a caller update
 * the file-data text box, status label and status panel, enable the buttons, toggle the title-bar
 * control box and set the form's DialogResult. Start records the file name and marks the view as
 * started.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonCode;
using SR;

namespace TalteDor
{
    public class LoadConfigControlView : LoadConfigControl, ILoadConfigControlView
    {
        public event EventHandler buttonCloseClick;         //Added for View Pattern
        public event EventHandler ControlLoad;         //Added for View Pattern
        public event EventHandler buttonDisconnectCloseClick;         //Added for View Pattern

        private SerialConnection _myConnection;

        public SerialConnection SerialConnection
        {
            get
            {
                return _myConnection;
            }

        }

        /// <summary>
        /// Written only through the ConfigFileName property, which Start also uses.
        /// </summary>
        private string _configFileName;


        public LoadConfigControlView(SerialConnection inConnection)
        {
            // Started begins false and changes only through Start or its public setter.
            Started = false;
            _myConnection = inConnection;
            this.Icon = TalteDor.Properties.Resources.PribeTro;
            this.Text = SharedResources.ApplicationNameVector;

            ILoadConfigControlView theView = this;
            LoadConfigControlPresenter thePresenter = new LoadConfigControlPresenter(theView);

            buttonClose.Click += new EventHandler(buttonClose_Click);
            buttonDisconnectClose.Click += new EventHandler(buttonDisconnectClose_Click);

            // Raised before the constructor returns, so only handlers attached while the presenter
            // above was being built can receive it; subscribers added later never see this call.
            if (ControlLoad != null)
                ControlLoad(this, new System.EventArgs());
        }

        private void buttonDisconnectClose_Click(object sender, EventArgs e)
        {
            if (buttonDisconnectCloseClick != null)
                buttonDisconnectCloseClick(sender, e);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            if (buttonCloseClick != null)
                buttonCloseClick(sender, e);
        }


        #region ILoadConfigControlView Members



        #region ButtonLoad
        public bool buttonClose_Enabled
        {
            get
            {
                return buttonClose.Enabled;
            }
            set
            {
                buttonClose.Enabled = value;
            }

        }


        public bool buttonDisconnectClose_Enabled
        {
            get
            {
                return buttonDisconnectClose.Enabled;
            }
            set
            {
                buttonDisconnectClose.Enabled = value;
            }

        }

        #endregion
        #region TextBoxFileData
        /// <summary>
        /// On a change, moves the caret to the end and scrolls to it so the newest text stays in
        /// view, then repaints the whole form at once. An unchanged value skips all of this.
        /// </summary>
        public string textBoxFileData_Text
        {
            get
            {
                return textBoxFileData.Text;
            }
            set
            {
                if (textBoxFileData.Text != value)
                {
                    textBoxFileData.Text = value;
                    textBoxFileData.SelectionStart = textBoxFileData.Text.Length;
                    textBoxFileData.ScrollToCaret();
                    this.Update();
                }
            }
        }
        #endregion

        #region LabelStatus
        public string labelStatus_Text
        {
            get
            {
                return labelStatus.Text;
            }
            set
            {
                if (labelStatus.Text != value)
                {
                    labelStatus.Text = value;
                    // Repaints only the label, and only when the text actually changed.
                    labelStatus.Update();
                }
            }
        }
        #endregion

        public string ConfigFileName
        {
            get
            {
                return _configFileName;
            }
            set
            {
                _configFileName = value;
            }

        }

        #region PanelStatus
        public bool panelStatus_Visible
        {
            get
            {
                return panelStatus.Visible;
            }
            set
            {
                panelStatus.Visible=value;
            }
        }
        #endregion

        #region LoadConfigControlView
        /// <summary>
        /// Setting false removes the title-bar control box, including its close button, from the
        /// form.
        /// </summary>
        public bool this_ControlBox
        {
            get
            {
                return this.ControlBox;
            }
            set
            {
                this.ControlBox = value;
            }

        }
        #endregion
        /// <summary>
        /// Only records state: nothing here opens the file or starts loading.
        /// </summary>
        public void Start(string Filename)
        {
            this.ConfigFileName = Filename;
            this.Started=true;
        }
        
        public bool Started
        {
            get;
            set;
        }
        
        public FormDialogResult FormDialogResult
        {
            get;
            set;
        }

        /// <summary>
        /// Explicit implementation that routes the interface to the form's own DialogResult. On a
        /// form shown with ShowDialog, setting any value other than None closes it.
        /// </summary>
        DialogResult ILoadConfigControlView.DialogResult
        {
            get
            {
                return base.DialogResult;
            }
            set
            {
                base.DialogResult = value;
            }
        }
                           

        #endregion
    }
}
