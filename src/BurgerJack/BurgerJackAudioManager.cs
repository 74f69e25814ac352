/*
 * Plays the game's music and sound effects through the XACT audio engine. The constructor builds
 * two tables that map enum values to cue names. LoadContent opens the engine, one wave and sound
 * bank pair for music and one for effects, and two categories. Update pumps the engine every
 * frame. Callers name a sound by enum value, and the manager looks up its cue name and plays it
 * from the matching sound bank. LoadContent must run before any other member is used, because the
 * engine, banks and categories stay null until then.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace BurgerJack
{
    public class BurgerJackAudioManager : GameComponent, IBurgerJackAudioService
    {
        #region Fields

        /// <summary>
        /// All four banks and both categories are created from this one engine.
        /// </summary>
        AudioEngine ae;

        WaveBank mwb;
        SoundBank msb;

        WaveBank swb;
        SoundBank ssb;
        
        /// <summary>
        /// Both tables are keyed by the enum value cast to int, filled once in the constructor and
        /// never changed afterwards. Dictionary.Add throws on a repeated key, so two enum members
        /// sharing a value would make the constructor throw.
        /// </summary>
        Dictionary<int, string> musicCueNames;
        Dictionary<int, string> soundCueNames;
        
        /// <summary>
        /// Holds only the music cue started most recently, and PauseMusic, ResumeMusic and
        /// StopMusic act on this one cue.
        /// </summary>
        Cue musicCue;

        /// <summary>
        /// Categories are fetched by name from the engine's settings. Pausing or stopping a
        /// category affects every playing cue that the audio project assigns to it.
        /// </summary>
        AudioCategory gameplayCategory;
        AudioCategory cutsceneCategory;

        #endregion

        #region Constructor

        public BurgerJackAudioManager(Game game)
            : base(game)
        {
            //
            // Add cues to the list
            //
            
            // Music cues:
            musicCueNames = new Dictionary<int, string>();
            musicCueNames.Add((int)BurgerJackMusic.Menu, "Menu");
            musicCueNames.Add((int)BurgerJackMusic.Morning, "Morning");
            musicCueNames.Add((int)BurgerJackMusic.Noon, "Noon");
            musicCueNames.Add((int)BurgerJackMusic.Night, "Night");
            musicCueNames.Add((int)BurgerJackMusic.Bonus, "Bonus");
            musicCueNames.Add((int)BurgerJackMusic.Dramatic, "Dramatic");
            musicCueNames.Add((int)BurgerJackMusic.IntroHipHop, "IntroHipHop");
            musicCueNames.Add((int)BurgerJackMusic.IntroDoTheCobra, "IntroDoTheCobra");
            musicCueNames.Add((int)BurgerJackMusic.OwnerDialog, "OwnerDialog");
            musicCueNames.Add((int)BurgerJackMusic.OwnerFiring, "OwnerFiring");
            musicCueNames.Add((int)BurgerJackMusic.ConcertDialog, "ConcertDialog");
            musicCueNames.Add((int)BurgerJackMusic.AlbumLoop, "AlbumLoop");

            // Sound cue names names:
            soundCueNames = new Dictionary<int, string>();
            soundCueNames.Add((int)BurgerJackSoundEffect.WinningJingle, "win");
            soundCueNames.Add((int)BurgerJackSoundEffect.LosingJingle, "lose");
            soundCueNames.Add((int)BurgerJackSoundEffect.TakeItem, "take");
            soundCueNames.Add((int)BurgerJackSoundEffect.TraySlide, "send");
            soundCueNames.Add((int)BurgerJackSoundEffect.BonusTap, "tap");
            soundCueNames.Add((int)BurgerJackSoundEffect.ArenaFlyover, "ArenaFlyover");
            soundCueNames.Add((int)BurgerJackSoundEffect.ConcertEnd, "ConcertEnd");
            soundCueNames.Add((int)BurgerJackSoundEffect.OutroJingle, "OutroJingle");
            soundCueNames.Add((int)BurgerJackSoundEffect.BusDriving, "bus_engine");
            soundCueNames.Add((int)BurgerJackSoundEffect.Typing, "typing");
            soundCueNames.Add((int)BurgerJackSoundEffect.ClockTick, "tock");
            soundCueNames.Add((int)BurgerJackSoundEffect.CollectBling, "pickup_chime");
            soundCueNames.Add((int)BurgerJackSoundEffect.BonusArrowChange, "BJ_bonus_arrowmove");
            soundCueNames.Add((int)BurgerJackSoundEffect.HighScore, "BJ_ingame_hiscore");
            soundCueNames.Add((int)BurgerJackSoundEffect.MenuHighlight, "BJ_menu_move");
            soundCueNames.Add((int)BurgerJackSoundEffect.MenuClick, "BJ_menu_click");
            soundCueNames.Add((int)BurgerJackSoundEffect.CustomerServed, "BJ_ingame_customerserved");
            soundCueNames.Add((int)BurgerJackSoundEffect.TrayWasted, "BJ_ingame_foodcrash");
            soundCueNames.Add((int)BurgerJackSoundEffect.ReturnFood, "BJ_ingame_foodback");
            soundCueNames.Add((int)BurgerJackSoundEffect.IntroWow, "intro_wow");
            soundCueNames.Add((int)BurgerJackSoundEffect.IntroIDreamGlimmer, "intro_idreamglimmer");
            soundCueNames.Add((int)BurgerJackSoundEffect.IntroDisappointment, "intro_disappoint");
            soundCueNames.Add((int)BurgerJackSoundEffect.IntroSignGlimmer, "intro_ideaglimmer");
            soundCueNames.Add((int)BurgerJackSoundEffect.IntroSignChime, "intro_signchime");
        }

        #endregion

        /// <summary>
        /// Loads xnb files, sets up the audio engine, and does all other fun stuff.
        /// </summary>
        public void LoadContent()
        {
            //
            // Set up the audio engine, wavebanks, and soundbanks
            //
            ae = new AudioEngine("Content/Audio/BurgerJackAudio.xgs");
            mwb = new WaveBank(ae, "Content/Audio/Music Wave Bank.xwb"); // MonoGame DesktopGL has no XACT streaming
            msb = new SoundBank(ae, "Content/Audio/Music Sound Bank.xsb");
            swb = new WaveBank(ae, "Content/Audio/SFX Wave Bank.xwb");
            ssb = new SoundBank(ae, "Content/Audio/SFX Sound Bank.xsb");

            // Set up categories
            gameplayCategory = ae.GetCategory("Gameplay");
            cutsceneCategory = ae.GetCategory("Cutscene");
            
            // Advances the engine once right after setup, before the first Update call services
            // it.
            ae.Update();
        }

        /// <summary>
        /// Updates the component.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // The XACT engine must be updated regularly for cue playback and pause, resume and
            // stop requests to take effect.
            ae.Update();
            base.Update(gameTime);
        }

        /// <summary>
        /// Tells the game to play a music cue.
        /// </summary>
        public void PlayMusic(BurgerJackMusic music)
        {
            // GetCue returns a fresh cue instance on each call. A music value missing from
            // musicCueNames throws KeyNotFoundException. The assignment replaces the handle to any
            // earlier music cue.
            musicCue = msb.GetCue(musicCueNames[(int)music]);
            musicCue.Play();
        }
        
        public void PauseMusic(){
            // Throws NullReferenceException if PlayMusic has never been called, because musicCue
            // is still null. The same holds for ResumeMusic and StopMusic.
            musicCue.Pause();
        }

        public void ResumeMusic(){
            musicCue.Resume();
        }

        public void StopMusic(){
            // AsAuthored lets the cue end the way its sound-bank authoring specifies, for example
            // with a release fade, instead of cutting off at once.
            musicCue.Stop(AudioStopOptions.AsAuthored);
        }
        
        public void PlaySoundEffect(BurgerJackSoundEffect soundEffect)
        {
            // PlayCue starts an instance without returning a handle, so one effect cannot be
            // paused or stopped on its own; only its whole category can. An unmapped value throws
            // KeyNotFoundException.
            ssb.PlayCue(soundCueNames[(int)soundEffect]);
        }

        /// <summary>
        /// Sets the gameplay sound effects to be paused.
        /// </summary>
        public void PauseGameplaySounds()
        {
            gameplayCategory.Pause();
        }

        /// <summary>
        /// Sets the gameplay sound effects to be resumed.
        /// </summary>
        public void ResumeGameplaySounds()
        {
            gameplayCategory.Resume();
        }

        /// <summary>
        /// Sets the gameplay sound effects to be stopped.
        /// </summary>
        public void StopGameplaySounds()
        {
            // Uses the same authored ending as StopMusic, applied here to every gameplay cue.
            gameplayCategory.Stop(AudioStopOptions.AsAuthored);
        }

        public void StopCutsceneSounds()
        {
            // Immediate cuts every cutscene cue off at once, unlike the authored endings used for
            // music and gameplay sounds.
            cutsceneCategory.Stop(AudioStopOptions.Immediate);
        }
    }
}
