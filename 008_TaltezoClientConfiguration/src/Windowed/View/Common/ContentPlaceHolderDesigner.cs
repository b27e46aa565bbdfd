/*
 * Design-time support that lets the forms designer select and edit a ContentPlaceHolder's three
 * inner panels directly, each as its own child design surface.
 */
using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms.Design;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ContentPlaceHolderDesigner : ControlDesigner
    {
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // The direct cast means this designer works only on ContentPlaceHolder; any other
            // component throws InvalidCastException here.
            var cph = (ContentPlaceHolder)component;

            // The string is the name each panel is exposed under in the designer.
            EnableDesignMode(cph.MainPanel, "MainPanel");
            EnableDesignMode(cph.RightPanel, "RightPanel");
            EnableDesignMode(cph.LowerPanel, "LowerPanel");
        }
    }
}
