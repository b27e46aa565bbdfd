/*
 * Paragraph that reports itself as the page footer; all layout and rendering come from the
 * Paragraph base.
 */
using System;
using Taltezo.Services;
using O2S.Components.PDF4NET.Graphics;
using O2S.Components.PDF4NET.Graphics.Fonts;
using Taltezo.Services.i18n;

namespace Taltezo.HmiLib.PdfReport
{
    public class Footer : Paragraph
    {
        public Footer(IOwner owner, int index)
            : base(owner, index)
        {
        }

        public override ParagraphType Type
        {
            get
            {
                return ParagraphType.Footer;
            }
        }
    }
}
