/*
 * Paragraph that reports itself as the page header; everything else comes from Paragraph.
 */
using System;
using O2S.Components.PDF4NET.Graphics;
using Taltezo.Services;

namespace Taltezo.HmiLib.PdfReport
{
    public class Header : Paragraph
    {
        public Header(IOwner owner, int index)
            : base(owner, index)
        {
        }

        public override ParagraphType Type
        {
            get
            {
                return ParagraphType.Header;
            }
        }
    }
}
