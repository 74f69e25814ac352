/*
 * Names the three times of day: morning, noon, night.
 */
namespace BurgerJack
{
    public enum TimeOfDay
    {
        Morning,
        Noon,
        Night
    }
}
