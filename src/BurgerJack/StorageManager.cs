/*
 * Implements save storage on EasyStorage with two devices: a shared one, created up front for the
 * high-score table, and a per-player one, created in SetNewPlayer for the savegame. Both are
 * registered as game components. EasyStorage save and load hand over a stream callback, so data
 * moves through tempSavegame and tempHighScores. Each public call sets or clears the field, runs
 * the device call whose callback uses XmlSerializer, then reads the field and nulls it. Savegame
 * methods need SetNewPlayer first, because the player device is null before that and after
 * ClearPlayer.
 */
using System;
using System.Collections.Generic;
using EasyStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using ScreenSystem;
using System.Xml.Serialization;
using System.IO;

namespace BurgerJack
{
    public class StorageManager : GameComponent, IStorageService
    {
        private const string GAME_NAME = "BurgerJack";
        private const string SAVE_CONTAINER_NAME = "SaveGames";
        private const string SCORES_CONTAINER_NAME = "HighScores";
        private const string SAVE_FILENAME = "progress.sav";
        private const string SCORES_FILENAME = "scores.dat";
        /// <summary>
        /// Size of a fresh score table. PostHighScore keeps that size by dropping the last entry
        /// whenever it inserts one.
        /// </summary>
        private const int HIGH_SCORE_COUNT = 5;

        private Action firstDeviceSelectedAction;
        /// <summary>
        /// Each device is held both as a SaveDevice, for events and the component list, and as an
        /// ISaveDevice for file calls. Both references point to the same object.
        /// </summary>
        SaveDevice sharedSaveDeviceComponent = null;
        SaveDevice individualSaveDeviceComponent = null;
        ISaveDevice sharedSaveDevice = null;
        ISaveDevice individualSaveDevice = null;

        public Boolean SharedSaveDeviceReady { get; private set; }
        public Boolean IndividualSaveDeviceReady { get; private set; }

        Savegame tempSavegame;
        List<HighScore> tempHighScores;
        XmlSerializer savegameSerializer;
        XmlSerializer highScoresSerializer;
        
        public StorageManager(Game game)
            : base(game)
        {
            sharedSaveDevice = sharedSaveDeviceComponent = new SharedSaveDevice();
            sharedSaveDeviceComponent.DeviceSelected += (s, e) =>
            {
                SharedSaveDeviceReady = true;
            };
            sharedSaveDeviceComponent.DeviceSelectorCanceled += (s, e) =>
            {
                // Canceling the device selector is answered with Force rather than accepted, so
                // storage is pressed to have a device chosen.
                e.Response = SaveDeviceEventResponse.Force;
            };
            sharedSaveDeviceComponent.DeviceDisconnected += (s, e) =>
            {
                // On disconnect, the response is Nothing and only the ready flag drops.
                e.Response = SaveDeviceEventResponse.Nothing;
                SharedSaveDeviceReady = false;
            };
            Game.Components.Add(sharedSaveDeviceComponent);
            SharedSaveDeviceReady = false;

            IndividualSaveDeviceReady = false;

            savegameSerializer = new XmlSerializer(typeof(Savegame));
            highScoresSerializer = new XmlSerializer(typeof(List<HighScore>));
        }

        public void SetNewPlayer(PlayerIndex playerIndex, Action firstDeviceSelectedAction, Action deviceDisconnectedAction)
        {
            this.firstDeviceSelectedAction = firstDeviceSelectedAction;

            if (individualSaveDeviceComponent != null)
            {
                // The previous player's component leaves the game before it is replaced, so only
                // one player device stays registered.
                Game.Components.Remove(individualSaveDeviceComponent);
            }

            individualSaveDevice = individualSaveDeviceComponent = new PlayerSaveDevice(playerIndex);
            individualSaveDeviceComponent.DeviceSelected += (s, e) =>
            {
                IndividualSaveDeviceReady = true;
                // This is the captured parameter, not the field. Nulling it makes the callback
                // fire only on the first selection; later selections only set the ready flag.
                if (firstDeviceSelectedAction != null)
                {
                    firstDeviceSelectedAction();
                    firstDeviceSelectedAction = null;
                }
            };
            individualSaveDeviceComponent.DeviceSelectorCanceled += (s, e) =>
            {
                e.Response = SaveDeviceEventResponse.Force;
            };
            individualSaveDeviceComponent.DeviceDisconnected += (s, e) =>
            {
                e.Response = SaveDeviceEventResponse.Nothing;
                // Unlike the first-selection callback, this one is never cleared and runs on every
                // disconnect.
                if (deviceDisconnectedAction != null)
                {
                    deviceDisconnectedAction();
                }
            };
            individualSaveDeviceComponent.PromptForDevice();
            Game.Components.Add(individualSaveDeviceComponent);
        }

        public void ClearPlayer()
        {
            if (individualSaveDeviceComponent != null)
            {
                Game.Components.Remove(individualSaveDeviceComponent);
            }

            // Until SetNewPlayer runs again, savegame calls have no device to use.
            individualSaveDevice = individualSaveDeviceComponent = null;
            IndividualSaveDeviceReady = false;
        }

        public void PromptForSharedDevice()
        {
            sharedSaveDeviceComponent.PromptForDevice();
        }

        public Boolean SavegameExists()
        {
            return individualSaveDevice.FileExists(SAVE_CONTAINER_NAME, SAVE_FILENAME);
        }

        public void DeleteSavegame()
        {
            if (SavegameExists())
            {
                individualSaveDevice.Delete(SAVE_CONTAINER_NAME, SAVE_FILENAME);
            }
        }

        public void SaveGame(Savegame savegame)
        {
            this.tempSavegame = savegame;
            // The device calls SerializeSavegame with an open stream, which writes tempSavegame.
            // The field is cleared afterward so it holds no savegame between calls.
            individualSaveDevice.Save(SAVE_CONTAINER_NAME, SAVE_FILENAME, SerializeSavegame);
            this.tempSavegame = null;
        }

        public Savegame LoadGame()
        {
            if (!SavegameExists())
            {
                // A missing file gives null rather than a default savegame.
                return null;
            }

            // Will be set through the DeserializeSavegame method.
            tempSavegame = null;

            // Load and retrieve
            individualSaveDevice.Load(SAVE_CONTAINER_NAME, SAVE_FILENAME, DeserializeSavegame);
            // Stays null if the stream did not deserialize to a Savegame, because the as cast then
            // yields null.
            Savegame savegame = tempSavegame;
            tempSavegame = null;
            return savegame;
        }

        public List<HighScore> GetHighScores()
        {
            if (!sharedSaveDevice.FileExists(SCORES_CONTAINER_NAME, SCORES_FILENAME))
            {
                List<HighScore> prototypeHighScores = CreateEmptyHighScores();
                // On first use, five placeholder entries are written to the shared device, so the
                // next read finds a file.
                SaveHighScores(prototypeHighScores);
                return prototypeHighScores;
            }

            // Will be set through the DeserializeHighScores method.
            tempHighScores = null;

            // Load and retrieve
            sharedSaveDevice.Load(SCORES_CONTAINER_NAME, SCORES_FILENAME, DeserializeHighScores);
            List<HighScore> highScores = tempHighScores;
            tempHighScores = null;
            return highScores;
        }

        public Boolean PostHighScore(HighScore score, out int position)
        {
            List<HighScore> highScores = GetHighScores();

            // Sequential search
            bool scoreIsHigh = false;
            // Position is 1-based. It stays 0 when the score beats no entry.
            position = 0;
            for (int i = 0; i < highScores.Count; i++)
            {
                // Strict greater-than ranks a tie below the existing score. Posting 500 against
                // [900, 500, 300, 0, 0] skips 900 and 500, inserts at index 2 and reports position
                // 3. The table becomes [900, 500, 500, 300, 0].
                if (score.Score > highScores[i].Score)
                {
                    scoreIsHigh = true;
                    position = i + 1;
                    highScores.Insert(i, score);
                    highScores.RemoveAt(highScores.Count - 1); // drop the bottom entry
                    break;
                }
            }

            // The file is rewritten only when the table changed.
            if (scoreIsHigh)
            {
                SaveHighScores(highScores);
            }

            return scoreIsHigh;
        }

        private void SaveHighScores(List<HighScore> highScores)
        {
            tempHighScores = highScores;
            // While the save runs, SerializeHighScores writes whatever tempHighScores holds.
            sharedSaveDevice.Save(SCORES_CONTAINER_NAME, SCORES_FILENAME, SerializeHighScores);
            tempHighScores = null;
        }

        private void SerializeSavegame(Stream stream)
        {
            savegameSerializer.Serialize(stream, tempSavegame);
        }

        private void DeserializeSavegame(Stream stream)
        {
            tempSavegame = savegameSerializer.Deserialize(stream) as Savegame;
        }

        private static List<HighScore> CreateEmptyHighScores()
        {
            List<HighScore> defaultNames = new List<HighScore>();

            for (int i = 0; i < HIGH_SCORE_COUNT; i++)
            {
                // Placeholders hold "--" and 0, so any positive score beats them.
                defaultNames.Add(new HighScore { Gamertag = "--", Score = 0 });
            }

            return defaultNames;
        }

        private void SerializeHighScores(Stream stream)
        {
            highScoresSerializer.Serialize(stream, tempHighScores);
        }

        private void DeserializeHighScores(Stream stream)
        {
            // Set to null if the stored data is not a List<HighScore>, which GetHighScores then
            // returns as is.
            tempHighScores = highScoresSerializer.Deserialize(stream) as List<HighScore>;
        }
    }
}
