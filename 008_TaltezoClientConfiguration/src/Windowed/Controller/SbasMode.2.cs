/*
 * Three SBAS tracking modes; Disabled is the zero default.
 */
namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    public enum SbasMode
    {
        Disabled,
        Automatic,
        Manual,
    }

}
