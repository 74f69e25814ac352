/*
 * Declares storage split into a shared device and a per-player device. It covers readiness flags,
 * binding and clearing the current player, savegame checks, deletion, saving and loading, and a
 * high-score table that PostHighScore may update.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace BurgerJack
{
    public interface IStorageService
    {
        Boolean SharedSaveDeviceReady { get; }
        Boolean IndividualSaveDeviceReady { get; }
        void SetNewPlayer(PlayerIndex playerIndex, Action firstDeviceSelectedAction, Action deviceDisconnectedAction);
        void ClearPlayer();

        void PromptForSharedDevice();

        Boolean SavegameExists();
        void DeleteSavegame();

        void SaveGame(Savegame savegame);
        Savegame LoadGame();

        List<HighScore> GetHighScores();
        Boolean PostHighScore(HighScore score, out int position);
    }
}
