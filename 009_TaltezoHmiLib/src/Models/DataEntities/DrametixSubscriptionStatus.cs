/*
 * Subscription states where NA is 0 and the rest count up to ExpireDisabled at 4.
 */
namespace Taltezo.HmiLib.Models.DataEntities
{
    public enum DrametixSubscriptionStatus
    {
        NA=0,
        OK,
        SoonExpire,
        Expired,
        ExpireDisabled
    }
}
