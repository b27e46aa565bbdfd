/*
 * Edits the size of a vessel shape in the same three-coordinate format as PositionMask, whose key
 * and text handling it inherits unchanged, and reports Size as its change type.
 */
using System.Windows.Forms;

using Taltezo.HmiLib.VesselShape.View;
using Taltezo.Services.i18n;
using System.Text.RegularExpressions;
using Taltezo.HmiLib.VesselShape.Common;
using System.Globalization;

namespace Taltezo.ClientConfiguration.Common.View.Mask
{
    public class SizeMask : PositionMask
    {
        #region Constructor

        /// <summary>
        /// Initializes a new mask handling input of the size of a vessel shape.
        /// </summary>
        public SizeMask(TextBox target) : 
            base(target) { }

        #endregion

        #region Override
        public override ItemChangeType ChangeType
        {
            get { return ItemChangeType.Size; }
        }

        /// <summary>
        /// Uses PositionMask's complete pattern but writes the parsed values into Size. For
        /// example, "10.00 4.50 2.00" gives a size of (10, 4.5, 2), and incomplete text leaves the
        /// cloned size as it was.
        /// </summary>
        protected override void UpdateConfigurationItem(IConfigurationViewObject item)
        {
            Regex regex = new Regex(PositionMask.CompleteRegexPattern);
            Match match = regex.Match(Target.Text);

            if (match.Success)
            {
                string x = match.Groups[1].Value;
                string y = match.Groups[2].Value;
                string z = match.Groups[3].Value;

                item.Size = new Taltezo.HmiLib.VesselShape.Common.SizeF3D(
                            float.Parse(x, CultureInfo.InvariantCulture),
                            float.Parse(y, CultureInfo.InvariantCulture),
                            float.Parse(z, CultureInfo.InvariantCulture));


            }
        }

        #endregion
    }
}
