using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using ScreenSystem;

namespace BurgerJack
{

public abstract class BaseBurgerJackMenuScreen : BaseBurgerJackScreen
{
    /// <summary>
    /// Each entry is advanced down by this fraction of its own height, so consecutive entries
    /// slightly overlap.
    /// </summary>
    const float ENTRY_SPACING = 0.92f;
    /// <summary>
    /// Horizontal shift per entry; each entry sits this far left of the one above, forming a
    /// diagonal stack.
    /// </summary>
    const float SLOPE = 50.0f;
    List<MainMenuEntry> menuEntries = new List<MainMenuEntry>();
    int selectedEntry = 0;
    Sprite background;

    protected IList<MainMenuEntry> MenuEntries
    {
        get { return menuEntries; }
    }

    #region Initialization


    /// <summary>
    /// Constructor.
    /// </summary>
    public BaseBurgerJackMenuScreen()
        : base()
    {
        TransitionOnTime = TimeSpan.FromSeconds(0.5);
        TransitionOffTime = TimeSpan.FromSeconds(0.5);
    }

    public override void LoadContent()
    {
        base.LoadContent();
        background = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Menu/Main_menu_background"));
    }
    #endregion

    #region Handle Input
    public override void HandleInput(InputState input, GameTime gameTime)
    {
        base.HandleInput(input,gameTime);
        
        // Move to the previous menu entry?
        if (input.IsMenuUp(ControllingPlayer))
        {
            // Moving up from the first entry wraps to the last entry, and moving down from the
            // last wraps to the first.
            selectedEntry--;
            
            Audio.PlaySoundEffect(BurgerJackSoundEffect.MenuHighlight);

            if (selectedEntry < 0)
            {
                selectedEntry = menuEntries.Count - 1;
            }
        }

        // Move to the next menu entry?
        if (input.IsMenuDown(ControllingPlayer))
        {
            selectedEntry++;
            
            Audio.PlaySoundEffect(BurgerJackSoundEffect.MenuHighlight);
            
            if (selectedEntry >= menuEntries.Count)
            {
                selectedEntry = 0;
            }
        }

        // Accept or cancel the menu? We pass in our ControllingPlayer, which may
        // either be null (to accept input from any player) or a specific index.
        // If we pass a null controlling player, the InputState helper returns to
        // us which player actually provided the input. We pass that through to
        // OnSelectEntry and OnCancel, so they can tell which player triggered them.
        PlayerIndex playerIndex;

        // Select and cancel are exclusive within one call; if both are pressed, select wins.
        if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
        {
            OnSelectEntry(selectedEntry, playerIndex);
            Audio.PlaySoundEffect(BurgerJackSoundEffect.MenuClick);
        }
        else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
        {
            OnCancel(playerIndex);
            Audio.PlaySoundEffect(BurgerJackSoundEffect.MenuClick);
        }
    }


    /// <summary>
    /// Handler for when the user has chosen a menu entry.
    /// </summary>
    protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
    {
        // Uses the screen's own selection rather than entryIndex. This requires at least one
        // entry; with an empty list there is no valid index.
        menuEntries[selectedEntry].OnSelectEntry(playerIndex);
    }


    /// <summary>
    /// Handler for when the user has cancelled the menu.
    /// </summary>
    protected virtual void OnCancel(PlayerIndex playerIndex)
    {
        ExitScreen();
    }


    /// <summary>
    /// Event-handler signature, so an entry's event can be wired straight to the cancel behaviour.
    /// </summary>
    protected void OnCancel(object sender, PlayerIndexEventArgs e)
    {
        OnCancel(e.PlayerIndex);
    }
    #endregion

    #region Update and Draw

    /// <summary>
    /// Updates the menu.
    /// </summary>
    public override void Update(GameTime gameTime,
                                bool otherScreenHasFocus,
                                bool coveredByOtherScreen)
    {
        base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

        // Update each nested MenuEntry object.
        for (int i = 0; i < menuEntries.Count; i++)
        {
            // No entry is shown as selected while another screen holds focus.
            bool isSelected = IsActive && (i == selectedEntry);
            menuEntries[i].Update(isSelected, gameTime);
        }
    }


    /// <summary>
    /// Draws the menu.
    /// </summary>
    public override void Draw(GameTime gameTime)
    {
        SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

        Vector2 position = new Vector2(1040f, 480f );

        // Squaring eases the slide. For example, TransitionPosition 0.5 gives 0.25.
        float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

        if (ScreenState == ScreenState.TransitionOn)
        {
            // Sliding in starts up to 256 units to the left of the resting spot. At 0.5 that is 64
            // units.
            position.X -= transitionOffset * 256;
        }
        else
        {
            // Sliding out moves right, up to 512 units, twice as far as sliding in. At 0.5 that is
            // 128 units.
            position.X += transitionOffset * 512;
        }

        // Draw each menu entry in turn.
        spriteBatch.Begin(SpriteSortMode.Deferred,
                          BlendState.AlphaBlend,
                          SamplerState.LinearClamp,
                          DepthStencilState.None,
                          RasterizerState.CullCounterClockwise,
                          null, GameScale);

        // Drawn first in the deferred batch so the entries appear on top. The background ignores
        // the transition offset.
        background.Draw(spriteBatch);
        for (int i = 0; i < menuEntries.Count; i++)
        {
            MainMenuEntry menuEntry = menuEntries[i];

            bool isSelected = IsActive && (i == selectedEntry);

            // The entry is fully opaque when at rest and fades out as TransitionPosition reaches
            // 1.
            menuEntry.Draw(spriteBatch, position, isSelected, (1 - TransitionPosition), gameTime);

            position.X -= SLOPE;
            // The step is truncated to whole units. For example, an entry 100 high moves the next
            // one down by 92.
            position.Y += (int)(ENTRY_SPACING * menuEntry.Height);
        }
        spriteBatch.End();

        // SpriteBatch.Begin has not been called inside this call to Draw
        // This code calls the base class's Draw in order to draw the sprite fade
        base.Draw(gameTime);
    }
    #endregion
}    
}
