/*
 * Adds a settable column height to IOwner and defines a manual or automatic cell sizing mode.
 */
namespace Taltezo.HmiLib.PdfReport.Element
{
    public interface ITableOwner : IOwner
    {
        float ColumnHeight { get; set; }
    }

    public enum TableElementCellSizeMode
    {
        Manual,
        Auto
    }
}
