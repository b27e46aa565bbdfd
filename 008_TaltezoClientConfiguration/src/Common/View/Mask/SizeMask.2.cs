/*
 * SizeMask reuses all of PositionMask's typing, padding and validation behaviour, and changes only
 * the reported change type and the target property. The three complete numbers are written into
 * the item's Size instead of its Location.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Globalization;

using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Common.View.Mask
{
    public class SizeMask : PositionMask
    {
        #region constructors
        public SizeMask(TextBox target) : base(target){}    

        public override ItemChangeType ChangeType
        {
            get { return ItemChangeType.SizeChange; }
        }
        #endregion
        
        #region Generic Overrides 
        /// <summary>
        /// The groups come from the inherited complete pattern. They become the three SizeF3D
        /// components in order, and non-matching text leaves item.Size unchanged.
        /// </summary>
        protected override void UpdateConfigurationItem(IConfigurationViewObject item)
        {
            Regex regex = new Regex(CompleteRegexPattern);
            Match match = regex.Match(Target.Text);
            if(match.Success)
            {
                string x = match.Groups[1].Value;
                string y = match.Groups[2].Value;
                string z = match.Groups[3].Value;
                item.Size = new SizeF3D(Single.Parse(x, CultureInfo.InvariantCulture), Single.Parse(y, CultureInfo.InvariantCulture), Single.Parse(z, CultureInfo.InvariantCulture));
            }
        }
        #endregion
    }
}
