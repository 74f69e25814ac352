using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using ScreenSystem;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BurgerJack.Tests
{
    /// <summary>
    /// Runs the real BurgerJackGame with game time that the test chooses, and presses keys the way
    /// the keyboard does. Saves go to a fresh folder each time. Games are not disposed: disposing
    /// one closes MonoGame's OpenAL device for every later game in the process.
    /// </summary>
    public sealed class GameDriver
    {
        /// <summary>
        /// Update and Draw are protected; reflection lets the driver pass its own GameTime instead
        /// of a clock.
        /// </summary>
        private static readonly MethodInfo UpdateMethod = typeof(BurgerJackGame).GetMethod("Update", BindingFlags.NonPublic | BindingFlags.Instance);
        private static readonly MethodInfo DrawMethod = typeof(BurgerJackGame).GetMethod("Draw", BindingFlags.NonPublic | BindingFlags.Instance);
        /// <summary>
        /// MonoGame's Keyboard keeps the keys it reports as down in this static list; Press edits
        /// it directly.
        /// </summary>
        private static readonly FieldInfo KeysField = typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static);
        /// <summary>
        /// Holds every game made, so none becomes unreachable while the process runs.
        /// </summary>
        private static readonly List<BurgerJackGame> Games = new List<BurgerJackGame>();

        /// <summary>
        /// Game time summed over this driver's updates, handed to each update and draw.
        /// </summary>
        private TimeSpan total;

        public BurgerJackGame Game { get; private set; }

        public ScreenManager Screens
        {
            get { return Game.Components.OfType<ScreenManager>().Single(); }
        }

        public IStorageService Storage
        {
            get { return (IStorageService)Game.Services.GetService(typeof(IStorageService)); }
        }

        /// <summary>
        /// The music cue playing now.
        /// </summary>
        public Microsoft.Xna.Framework.Audio.Cue Music
        {
            get { return Read<Microsoft.Xna.Framework.Audio.Cue>(Game.Services.GetService(typeof(IBurgerJackAudioService)), "musicCue"); }
        }

        public GameScreen Top
        {
            get { return Screens.GetScreens().LastOrDefault(); }
        }

        /// <summary>
        /// Where the storage devices keep their folders.
        /// </summary>
        public string DataFolder { get; private set; }

        public GameDriver(bool trial = true)
        {
            // A fresh folder per driver, so no test sees another's saves or high scores.
            DataFolder = Directory.CreateTempSubdirectory("burgerjack").FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
            // Process-wide, so each driver sets it for its own game.
            Guide.SimulateTrialMode = trial;
            // Earlier tests' games stay alive, undisposed; only this one is to hear a sign-out.
            typeof(SignedInGamer).GetField("SignedOut", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Game = new BurgerJackGame();
            Games.Add(Game);
            // One frame, so the first screen exists before the test drives it.
            Game.RunOneFrame();
        }

        /// <summary>
        /// Plays the given seconds, then draws a frame.
        /// </summary>
        public void Run(double seconds)
        {
            // Updates in steps of 0.05 s until at least the given time has passed; zero or less
            // only draws.
            for (double t = 0; t < seconds; t += 0.05)
            {
                Step();
            }
            // The draw gets the same total as the last update.
            DrawMethod.Invoke(Game, new object[] { new GameTime(total, TimeSpan.FromSeconds(0.05)) });
        }

        public void Step()
        {
            // A fixed step keeps every run's timing the same.
            TimeSpan elapsed = TimeSpan.FromSeconds(0.05);
            total += elapsed;
            UpdateMethod.Invoke(Game, new object[] { new GameTime(total, elapsed) });
        }

        public void Press(Keys key)
        {
            // The key is down for exactly one update and up for the next.
            List<Keys> keys = (List<Keys>)KeysField.GetValue(null);
            keys.Add(key);
            Step();
            keys.Remove(key);
            Step();
        }

        /// <summary>
        /// Presses a key for the cook, then waits out his animation.
        /// </summary>
        public void Act(Keys key)
        {
            Press(key);
            // 0.6 s of updates, then a draw.
            Run(0.6);
        }

        /// <summary>
        /// Logo, "Press Start", sign-in and storage, up to the main menu.
        /// </summary>
        public MainMenu StartToMainMenu()
        {
            Run(7);
            Press(Keys.Enter);
            Press(Keys.Enter);
            Run(1);
            return (MainMenu)Top;
        }

        /// <summary>
        /// Moves the menu highlight down the given number of entries and selects that entry.
        /// </summary>
        public GameScreen Choose(int entry)
        {
            for (int i = 0; i < entry; i++)
            {
                Press(Keys.Down);
            }
            Press(Keys.Enter);
            Run(1);
            return Top;
        }

        /// <summary>
        /// From the main menu, through the debug scene menu, to the given scene of the script.
        /// </summary>
        public GameScreen StartScene(int scene)
        {
            StartToMainMenu();
            Press(Keys.Up); // Scene Select, the last entry
            Press(Keys.Enter);
            Run(1);
            // The scene menu lists the script from scene 0, so the index is the number of Down
            // presses.
            return Choose(scene);
        }

        /// <summary>
        /// The full game's main menu with a save in storage, then Continue Game.
        /// </summary>
        public GameScreen ContinueFrom(Savegame savegame)
        {
            StartToMainMenu();
            Storage.SaveGame(savegame);
            // The menu was built before the save existed; leaving it and coming back builds it
            // again with Continue Game.
            Press(Keys.Escape);
            Run(1);
            Press(Keys.Enter); // the menu loads again, now with Continue Game first
            Run(1);
            return Choose(0);
        }

        /// <summary>
        /// What a screen keeps to itself, read as the player reads it off the screen.
        /// </summary>
        public static T Read<T>(object target, string name)
        {
            // DeclaredOnly finds members of one type only, so each base type is searched in turn;
            // on each, a field wins over a property of the same name.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                FieldInfo field = type.GetField(name, flags);
                if (field != null)
                    return (T)field.GetValue(target);
                PropertyInfo property = type.GetProperty(name, flags);
                if (property != null)
                    return (T)property.GetValue(target);
            }
            // A renamed member fails the test by name instead of giving a default value.
            throw new MissingMemberException(target.GetType().Name, name);
        }

        /// <summary>
        /// The dialog lines a cutscene's shots will show, in order.
        /// </summary>
        public static IEnumerable<string> DialogLines(BaseCutscene cutscene)
        {
            FieldInfo shots = typeof(BaseCutscene).GetField("shots", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo line = typeof(BaseDialogShot).GetField("line", BindingFlags.NonPublic | BindingFlags.Instance);
            // Only dialog shots, in the order the cutscene keeps its shots.
            return ((IEnumerable<BaseCutsceneShot>)shots.GetValue(cutscene)).OfType<BaseDialogShot>().Select(shot => (string)line.GetValue(shot));
        }
    }
}
