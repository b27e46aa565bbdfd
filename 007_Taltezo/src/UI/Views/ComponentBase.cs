using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Drawing;
using Taltezo.UI.Forms;
using Taltezo.Services.AppFramework;
using Taltezo.UI.Controls;

namespace Taltezo.UI.Views {
    [ToolboxBitmap(typeof(ComponentBase))]
    public class ComponentBase : UserControl, ICaldeviaComponent, Taltezo.UI.Controls.ICaldeviaAnimator {
        /// <summary>
        /// Both lifecycle events get an empty handler here, so after construction they are never
        /// null and the null checks in the Raise methods always pass.
        /// </summary>
        public ComponentBase() {
            this.ComponentInitialised += new EventHandler<CaldeviaComponentEventArgs>(ComponentBase_ComponentInitialised);
            this.ComponentShutdown += new EventHandler<CaldeviaComponentEventArgs>(ComponentBase_ComponentShutdown);
            animated_controls = new List<ICaldeviaAnimate>();
        }

        private void ComponentBase_ComponentShutdown(object sender, CaldeviaComponentEventArgs e) {
        }

        private void ComponentBase_ComponentInitialised(object sender, CaldeviaComponentEventArgs e) {
        }

        /// <summary>
        /// An <see cref="Taltezo.Services.AppFramework.ApplicationContext"/> object that can be used by
        /// user controls and component so that they can access the functionality required for a particular
        /// application class.
        /// </summary>
        public Taltezo.Services.AppFramework.ApplicationContext AppContext {
            get { return appcontext; }
            set { appcontext = value; }
        }

        /// <summary>
        /// A title for the component.
        /// </summary>
        public virtual String Title{
            get {
                return "ComponentBase";
            }
        }

        /// <summary>
        /// Called to animate graphics within a graphics context.
        /// The animation resulting from this method should cause some
        /// sort of repainting event on the device context.
        /// 
        /// Animation specific resources like 'timers' etc. should not be created until the animate instruction
        /// is fired.
        /// </summary>
        public virtual void Animate() {
            // Animations are called in the order they were added. Adding or removing an animation
            // from inside an Animate call throws, because the list is being enumerated.
            if (animated_controls != null && animated_controls.Count > 0) {
                foreach (ICaldeviaAnimate animation in animated_controls) {
                    animation.Animate();
                }
            }
        }

        /// <summary>
        /// Any <see cref="Taltezo.UI.Controls.ICaldeviaAnimate"/> based controls should
        /// be added using this method so that they will receive animation events from this
        /// <see cref="Taltezo.UI.Controls.ICaldeviaAnimator"/>
        /// </summary>
        /// <param name="control">A <see cref="Taltezo.UI.Controls.ICaldeviaAnimate"/> instance representing an animatable object</param>
        public void AddAnimation(ICaldeviaAnimate control) {
            // Null and duplicate registrations are ignored, so a control is animated at most once
            // per Animate call.
            if (control != null && !animated_controls.Contains(control))
                animated_controls.Add(control);
        }

        /// <summary>
        /// Removes an object implementing the <see cref="Taltezo.UI.Controls.ICaldeviaAnimate"/> interface
        /// from the internal animation method firing collection.
        /// </summary>
        /// <param name="control"></param>
        public void RemoveAnimation(ICaldeviaAnimate control) {
            // ForceDisplay is called before removal so the control is left in a displayed state
            // rather than partway through an animation. Controls that were never registered are
            // not touched.
            if (control != null && animated_controls.Contains(control)) {
                control.ForceDisplay();
                animated_controls.Remove(control);
            }
        }

        public event EventHandler<CaldeviaComponentEventArgs> ComponentInitialised;
        public event EventHandler<CaldeviaComponentEventArgs> ComponentShutdown;

        /// <summary>
        /// The sender is passed through as given, while the event args always carry this component.
        /// </summary>
        internal void RaiseInitialisedEvent(object sender) {
            if (ComponentInitialised != null) {
                ComponentInitialised(sender, new CaldeviaComponentEventArgs(this));
            }
        }

        internal void RaiseShutdownEvent(object sender) {
            if (ComponentShutdown != null) {
                ComponentShutdown(sender, new CaldeviaComponentEventArgs(this));
            }
        }


        /// <summary>
        /// Provides a wrapper for the Taltezo message box.
        /// </summary>
        /// <param name="message">The message to display to the user.</param>
        /// <param name="caption">The message box caption.</param>
        /// <param name="buttons">The buttons available to the user to dismiss the message.</param>
        /// <param name="icons">The icon shown with the dialog box.</param>
        public void MessageBox(String message, String caption, MessageButtons buttons, MessageIcons icons) {
           CaldeviaMessageBox.Show(message, caption, buttons, icons);
        }

        /// <summary>
        /// Fills only the clip rectangle with the application window background brush instead of
        /// the default BackColor fill.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) {
            e.Graphics.FillRectangle(CaldeviaBrushes.WindowBackground, e.ClipRectangle);
        }

        /// <summary>
        /// Only stores the flag; nothing in this class reads it to show a button or change the
        /// layout.
        /// </summary>
        public Boolean MaximiseButton {
            get { return maximise_button; }
            set {
                maximise_button = value;
            }
        }

        /// <summary>
        /// A plain flag; setting it does not resize the control.
        /// </summary>
        public Boolean IsMaximised {
            get { return maximised; }
            set { maximised = value; }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // ComponentBase
            // 
            this.Name = "ComponentBase";
            this.ResumeLayout(false);

        }

        private Boolean maximise_button;
        private Boolean maximised;
        protected Taltezo.Services.AppFramework.ApplicationContext appcontext;
        private List<ICaldeviaAnimate> animated_controls;
    }
}
