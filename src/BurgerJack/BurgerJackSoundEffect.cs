namespace BurgerJack
{
    /// <summary>
    /// These are all the BurgerJack sound effects that we could potentially play.  Each
    /// corresponds to an entry in the content manifest enclosed in XACT project file.
    /// </summary>
    public enum BurgerJackSoundEffect : int
    {
        // Intro
        IntroWow,
        /// <summary>
        /// Values count up implicitly from 0, so inserting or reordering an entry anywhere
        /// renumbers every effect after it.
        /// </summary>
        IntroIDreamGlimmer,
        IntroDisappointment,
        IntroSignGlimmer,
        IntroSignChime,

        // Arena Flyover
        ArenaFlyover,

        // Concert
        ConcertEnd,

        // Bus Arrival
        BusDriving,
        Typing,
        ClockTick,

        // Office Lunch
        CollectBling,

        // Outro
        OutroJingle,

        // Standard Gameplay
        TakeItem,
        TraySlide,
        WinningJingle,
        LosingJingle,

        // Bonus
        BonusTap,

        // Menu Interface
        MenuHighlight,
        MenuClick,

        // Bonus
        BonusArrowChange,

        // Credits
        HighScore,

        // Albums
        CustomerServed,
        /// <summary>
        /// Adding new effects at the end leaves the numeric values of existing entries unchanged.
        /// </summary>
        TrayWasted,
        ReturnFood
    }
}
