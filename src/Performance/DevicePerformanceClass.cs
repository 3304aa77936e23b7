/*
 * Three device speed tiers with implicit values Slow 0, Medium 1, Fast 2.
 */
namespace Performance
{
    public enum DevicePerformanceClass
    {
        Slow,
        Medium,
        Fast
    }
}
