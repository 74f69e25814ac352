/*
 * Names the three phases of a gameplay screen: intro, playing, end.
 */
namespace BurgerJack
{
    public enum GameplayScreenState
    {
        Intro,
        Playing,
        End
    }
}
