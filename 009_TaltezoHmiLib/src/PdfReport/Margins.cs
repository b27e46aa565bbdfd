/*
 * Holds four page margins and derives Horizontal as Left plus Right and Vertical as Top plus
 * Bottom; for example, 20 and 30 give 50.
 */
namespace Taltezo.HmiLib.PdfReport
{
    public class Margins
    {
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int Left { get; set; }
        public int Right { get; set; }

        public int Horizontal
        {
            get { return this.Left + this.Right; }
        }

        public int Vertical
        {
            get { return this.Top + this.Bottom; }
        }
    }

}
