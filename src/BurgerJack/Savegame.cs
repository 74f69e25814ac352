namespace BurgerJack
{
    public class Savegame
    {
        /// <summary>
        /// Index into the script to resume at. SaveGame only writes values above 0.
        /// </summary>
        public int NextScene;
        public int PreviousAttempts; // number of previous attempts at the scene
        public int Score; // the starting game score 
        public int AllowedWaste; // the starting waste amount
    } /* END OF CLASS */
} /* END OF NAMESPACE */
