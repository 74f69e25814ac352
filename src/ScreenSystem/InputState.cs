/*
 * Keeps the current and previous keyboard and gamepad snapshots, and answers queries by comparing
 * the two. Update shifts each current state into its "last" slot and then reads the hardware, so
 * it must run once per frame before any query. A new press means down now and up at the previous
 * Update. The menu helpers each test two keys and two buttons and report which player pressed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace ScreenSystem
{
    /// <summary>
    /// Reads the keyboard and the gamepads once a frame. The keyboard counts as PlayerIndex.One;
    /// a null controlling player means any player.
    /// </summary>
    public class InputState
    {
        /// <summary>
        /// Fixed at four players; every array below is indexed by (int)PlayerIndex, 0 through 3.
        /// </summary>
        public const int MaxInputs = 4;

        public KeyboardState CurrentKeyboardState;
        public KeyboardState LastKeyboardState;

        public readonly GamePadState[] CurrentGamePadStates = new GamePadState[MaxInputs];
        public readonly GamePadState[] LastGamePadStates = new GamePadState[MaxInputs];

        /// <summary>
        /// Once a pad has been seen connected its entry stays true, because Update sets entries but
        /// never clears them.
        /// </summary>
        public readonly bool[] GamePadWasConnected = new bool[MaxInputs];

        public void Update()
        {
            // The shift must come before the read; calling Update twice in one frame would make
            // both snapshots equal and hide every new press.
            LastKeyboardState = CurrentKeyboardState;
            CurrentKeyboardState = Keyboard.GetState();

            for (int i = 0; i < MaxInputs; i++)
            {
                LastGamePadStates[i] = CurrentGamePadStates[i];
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                if (CurrentGamePadStates[i].IsConnected)
                {
                    GamePadWasConnected[i] = true;
                }
            }
        }

        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer)
        {
            // Holding a key makes this true only in the first frame it is down; after that, both
            // snapshots show it down.
            return IsKeyboardPlayer(controllingPlayer) && CurrentKeyboardState.IsKeyDown(key) && LastKeyboardState.IsKeyUp(key);
        }

        public bool IsKeyHeld(Keys key, PlayerIndex? controllingPlayer)
        {
            return IsKeyboardPlayer(controllingPlayer) && CurrentKeyboardState.IsKeyDown(key);
        }

        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewButtonPress(button, controllingPlayer, out playerIndex);
        }

        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                playerIndex = (PlayerIndex)i;
                // With controllingPlayer Two only index 1 is tested; with null all four pads are
                // tested, and the lowest index with a new press wins and is reported.
                if ((controllingPlayer == null || controllingPlayer == playerIndex) &&
                    CurrentGamePadStates[i].IsButtonDown(button) && LastGamePadStates[i].IsButtonUp(button))
                {
                    return true;
                }
            }
            // With no press, the out value is controllingPlayer, or One when it is null, so
            // callers should read it only when the method returns true.
            playerIndex = controllingPlayer ?? PlayerIndex.One;
            return false;
        }

        public bool IsButtonHeld(Buttons button, PlayerIndex? controllingPlayer)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                if ((controllingPlayer == null || controllingPlayer == (PlayerIndex)i) && CurrentGamePadStates[i].IsButtonDown(button))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsMenuSelect(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsMenuSelect(controllingPlayer, out playerIndex);
        }

        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(Keys.Space, Keys.Enter, Buttons.A, Buttons.Start, controllingPlayer, out playerIndex);
        }

        public bool IsMenuCancel(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsMenuCancel(controllingPlayer, out playerIndex);
        }

        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Escape is passed twice because cancel has only one key.
            return IsNewPress(Keys.Escape, Keys.Escape, Buttons.B, Buttons.Back, controllingPlayer, out playerIndex);
        }

        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewPress(Keys.Up, Keys.Up, Buttons.DPadUp, Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex);
        }

        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewPress(Keys.Down, Keys.Down, Buttons.DPadDown, Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex);
        }

        private static bool IsKeyboardPlayer(PlayerIndex? controllingPlayer)
        {
            return controllingPlayer == null || controllingPlayer == PlayerIndex.One;
        }

        /// <summary>
        /// A new press of either key or either button; tells which player made it.
        /// </summary>
        private bool IsNewPress(Keys key1, Keys key2, Buttons button1, Buttons button2, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Keys are tested before buttons, so when a key and a button are both newly pressed,
            // PlayerIndex.One is reported.
            if (IsNewKeyPress(key1, controllingPlayer) || IsNewKeyPress(key2, controllingPlayer))
            {
                playerIndex = PlayerIndex.One;
                return true;
            }
            return IsNewButtonPress(button1, controllingPlayer, out playerIndex) || IsNewButtonPress(button2, controllingPlayer, out playerIndex);
        }
    }
}
