/*
 * Declares the audio calls screens use. These play music and sound effects chosen from the game's
 * enums, and pause, resume or stop gameplay sounds, cutscene sounds and music separately.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using System.Xml.Serialization;

namespace BurgerJack
{
    public interface IBurgerJackAudioService
    {
        void PlayMusic(BurgerJackMusic music);
        
        void PlaySoundEffect(BurgerJackSoundEffect soundEffect);
        void PauseGameplaySounds();
        void ResumeGameplaySounds();
        void StopGameplaySounds();
        
        void StopCutsceneSounds();

        void PauseMusic();
        void ResumeMusic(); 
        void StopMusic();
    }
}
