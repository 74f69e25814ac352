/*
 * Holds a gamertag and its score as public fields, with no checks.
 */
namespace BurgerJack
{
	public class HighScore
	{
		public string Gamertag;
		public int Score;
	}
}
