/*
 * Plain data settings for a bonus gameplay screen description.
 */
namespace BurgerJack
{
    public class BonusGameplayScreenDescription : BaseScreenDescription
    {
        public TimeOfDay TimeOfDay;

        public bool ShowIceCreamMachine;

        public float ArrowBlinkSeconds;
    }
}
