namespace Taltezo.HmiLib.PdfReport
{
    using System.Drawing;
    using System.Windows.Forms;
    using O2S.Components.PDF4NET;

    /// <summary>
    /// Declare an IOwner interface that is memeber of classe that can own other classes.
    /// </summary>
    public interface IOwner
    {
        /// <summary>
        /// Largest size available to owned elements.
        /// </summary>
        SizeF MaxSpace { get; }
    }

    public enum ParagraphType
    {
        Normal,
        Header,
        Footer
    }
}
