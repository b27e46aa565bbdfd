/*
 * Two kinds of custom symbol: one shown as an image, one as text.
 */
namespace Taltezo.ClientConfiguration.Common
{
    public enum CustomSymbolType
    {
        Image,
        Text
    }
}
