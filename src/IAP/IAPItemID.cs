/*
 * Each item identifier has an explicit integer, so reordering members keeps its value.
 */
namespace IAP
{
    public enum IAPItemID
    {
        iap_level_Kids = 0,
        iap_car_Monster = 1,
        iap_level_all = 2,
        iap_no_ads = 3,
    }
}
