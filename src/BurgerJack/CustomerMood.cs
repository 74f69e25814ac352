/*
 * Lists the moods a customer can be in, from deciding to complaining.
 */
namespace BurgerJack
{
    public enum CustomerMood
    {
        Deciding,
        Satisfied,
        Annoyed,
        Angry,
        Furious,
        Complaining
    }
}
