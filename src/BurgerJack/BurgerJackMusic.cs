namespace BurgerJack
{
    /// <summary>
    /// These are all the BurgerJack music tracks that we could potentially play.  Each
    /// corresponds to an entry in the content manifest enclosed in XACT project file.
    /// </summary>
    public enum BurgerJackMusic : int
    {
        // Menu Music
        Menu,

        // Album Music
        AlbumLoop,

        /// <summary>
        /// Values count up implicitly from 0 in declaration order, so inserting an entry renumbers
        /// every track after it.
        /// </summary>
        IntroHipHop,
        IntroDoTheCobra,
        OwnerDialog,
        OwnerFiring,
        ConcertDialog,

        Morning,
        Noon,
        Night,

        Bonus,
        Dramatic
    }
}
