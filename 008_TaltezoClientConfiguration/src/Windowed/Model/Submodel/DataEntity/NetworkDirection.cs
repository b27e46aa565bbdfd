/*
 * In, Out and InOut are 1, 2 and 4; Undefined is zero.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public enum NetworkDirection
    {
        In = 1,
        Out = 2,
        InOut = 4,
        Undefined = 0
    }
}
