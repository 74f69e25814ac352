/*
 * Names the cutscenes the game can play, from the intro to the outro.
 */
namespace BurgerJack
{
    public enum CutsceneName
    {
        Intro,
        FryerFixed,
        StaringOutWindow,
        OfficeLunch,
        IceCreamMachine,
        BusArrival,
        ArenaFlyover,
        Concert,
        Outro
    }
}
