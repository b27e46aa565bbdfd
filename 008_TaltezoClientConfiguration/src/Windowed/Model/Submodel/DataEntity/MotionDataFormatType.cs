/*
 * Members are numbered implicitly from Unknown at 0, so inserting a member anywhere but the end
 * renumbers every later one.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public enum MotionDataFormatType
    {
        Unknown,
        SeapathBinary22,
        SeapathBinary27,
        VMMMru,
        VMMMru6DofStatus,
        VMMMruStatus,
        MRUNormal,
        SeapathBinary3,
        EM3000,
        PSXN
    }
}
