/*
 * A menu item that, when given non-empty tooltip text, builds a one-label tooltip sized to that
 * text and shows it at the mouse position while the item is selected. The constructor creates and
 * sizes the tooltip, MouseMovedOver shows it, OnSelectedChanged hides it when selection is lost,
 * and Dispose releases it. With null or empty text the tooltip field stays null and all tooltip
 * handling is skipped.
 */
using Taltezo.UI.Controls;
using Taltezo.UI.Forms;
using Taltezo.UI.Drawing;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Taltezo.Apps.Utils.Configuration.View
{
    public class ToolTipsMenuItem : CaldeviaMenuItem
    {
        /// <summary>
        /// Null when no tooltip text was given, so every member checks it before use.
        /// </summary>
        private CaldeviaToolTip _toolTip = null;

        public ToolTipsMenuItem(string text, string toolTipText, CaldeviaMenuEventHandler eventhandler) : base(text, eventhandler)
        {
            if (!string.IsNullOrEmpty(toolTipText))
            {  
                _toolTip = new CaldeviaToolTip();
                 
                CaldeviaToolTipLabelItem toolTipInfo = new CaldeviaToolTipLabelItem("ToolTip", new CaldeviaToolTipLabelItem.FormatValue(FormatLabel), "", "", 1.0d);
                
                toolTipInfo.LabelText = toolTipText;
                
                _toolTip.AddToolTipItem(toolTipInfo);
                
                // Sizing has to come after the tooltip is created, because EstimateSize measures
                // with a Graphics object taken from the tooltip's window handle.
                _toolTip.Size = this.EstimateSize(toolTipInfo, toolTipText);
                
                _toolTip.SetToolTip(0, 1000);
               
                _toolTip.UpdateScale();
            }
        }

        public override void MouseMovedOver(Point pt)
        {
            base.MouseMovedOver(pt);

            if (_toolTip != null)
            {
                // Showing only while hidden keeps the tooltip at the point where it first appeared
                // instead of moving it on every mouse move.
                if (this.Selected && !_toolTip.Visible)
                {
                    _toolTip.Location = pt;
                    _toolTip.ManualShowToolTip();
                }
            }
        }

        protected override void OnSelectedChanged(EventArgs e)
        {
            base.OnSelectedChanged(e);
            if (_toolTip != null)
            {
                 if (!this.Selected)
                    _toolTip.ManualHideToolTip();
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose (disposing);

            if (disposing)
            {
                if (_toolTip != null)
                {
                    _toolTip.Dispose();
                }
            }
        }

        /// <summary>
        /// Estimeate the needed size for the tool tip.
        /// </summary>
        private Size EstimateSize(CaldeviaToolTipItem item, string toolTipText)
        {
            using (Graphics g = Graphics.FromHwnd(this._toolTip.Handle))
            {
                Font font = CaldeviaFonts.GetFont(item.FontType);
                Size labelSize = Size.Round(g.MeasureString( toolTipText , font));
                // Adds 2 pixels of width and 5 of height as padding, so a measured 120x15 becomes
                // 122x20.
                return new Size(labelSize.Width + 2, labelSize.Height + 5);
            }
        }

        /// <summary>
        /// A null value is shown as an empty label.
        /// </summary>
        private static string FormatLabel(object value)
        {
            if (value != null)
            {
                return value.ToString();
            }
            return string.Empty;
        }
    }
}
