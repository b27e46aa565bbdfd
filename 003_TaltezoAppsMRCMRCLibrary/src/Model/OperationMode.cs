/*
 * Lists operation modes with explicit values, where zero means Unknown.
 */
namespace Taltezo.Apps.MRC.MRCLibrary.Model
{
    public enum OperationMode
    {
        Unknown=0,
        Ahrs=1,
        IntegratedNavigation = 2,
        Manual = 3,
    }
}
