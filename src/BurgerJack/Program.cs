/*
 * Entry point that creates the game, runs it, and disposes it afterwards.
 */
namespace BurgerJack
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (BurgerJackGame game = new BurgerJackGame())
            {
                game.Run();
            }
        }
    }
}
