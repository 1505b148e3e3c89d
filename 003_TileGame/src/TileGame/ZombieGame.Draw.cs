/*
 * Renders one frame by choosing exactly one path: the point-hit screen, the loading splash, a
 * full-screen menu over the splash image, or the gameplay world with its HUD and an optional
 * overlay menu on top. The checks run in a fixed order and the first match wins, so the order
 * decides which screen appears when several flags are set at once. Every path opens and closes
 * spriteBatch itself, and DrawAandBButtons is only called after End. Draw reads menu objects, the
 * players list and the save-device state set elsewhere in the class. It also changes some of them:
 * the scroll window of the load menus and the anchor point of tracking particles.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using System.Xml.Serialization;
using TileEngine;

namespace TileGame
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class ZombieGame : Microsoft.Xna.Framework.Game
    {

        

        #region Draw
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Clearing to dark gray every frame is what shows through on any path that draws no
            // full-screen image, such as the empty tutorial batch or the point-hit screen while
            // the Guide is open.
            graphics.GraphicsDevice.Clear(Color.DarkGray);
            // The title-safe area excludes the screen border that may be cut off on a TV. Only the
            // credits and the start-screen high-score table use this cached copy; the gameplay
            // branches read the viewport's area again directly.
            Rectangle screenRectangle = this.GraphicsDevice.Viewport.TitleSafeArea;

            // ContentManager caches each asset by name, so loading the font every frame returns
            // the same instance after the first load. Every branch below measures and draws with
            // this one font.
            SpriteFont textFont = Content.Load<SpriteFont>(@"Fonts\Perticles");

            // This check comes before the loading flag, so the point-hit screen wins even while a
            // level is loading. If the Guide is visible or pointHitGames is null, nothing is drawn
            // and the frame stays plain gray.
            if (menuState == Menus.PointHitMenu)
            {
                if (!Guide.IsVisible)
                {
                    if (pointHitGames != null)
                    {
                        // The point-hit object draws into a batch opened and closed here, so its
                        // Draw must not call Begin or End itself.
                        spriteBatch.Begin();
                        pointHitGames.Draw(spriteBatch);
                        spriteBatch.End();
                    }
                }
            }
            else if (loading)
            {
                // Loading screen: the splash image is drawn first and one of three messages goes
                // on top. The default Begin uses deferred sorting, so sprites appear in the order
                // they are submitted.
                spriteBatch.Begin();
                spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);
                // The "saving" text needs all four conditions: a device exists, it is connected,
                // the game is not quick play and it is not a trial. If any of them fails, the next
                // checks pick a different message.
                if (device != null && !quickPlay && device.IsConnected && !Guide.IsTrialMode)
                {
                    string loadingText = "Generating Level and Saving... Please wait.";
                    Vector2 measure = textFont.MeasureString(loadingText);
                    // Horizontal centering is width/2 - textWidth/2. For example, a 1280-wide
                    // viewport and text 600 wide gives x = 640 - 300 = 340. The y value is fixed
                    // at 300.
                    spriteBatch.DrawString( textFont, loadingText, new Vector2(graphics.GraphicsDevice.Viewport.Width/2 - measure.X/2, 300), unselectedTextColor );
                }
                else if (quickPlay || mazeRace)
                {
                    // This branch is reached only when the saving condition failed and the game is
                    // quick play or a maze race, whatever the device state.
                    string loadingText = "Generating Level.. Please wait.";
                    Vector2 measure = textFont.MeasureString(loadingText);
                    spriteBatch.DrawString(textFont, loadingText, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - measure.X / 2, 300), unselectedTextColor);
                }
                else
                {
                    // This is the fallback. It covers a campaign start with no device, but also
                    // one where the device is disconnected or the game is a trial, even though the
                    // text mentions only the missing device.
                    string loadingText = "Generating Level.. Please wait. Not saving since no device selected.";
                    Vector2 measure = textFont.MeasureString(loadingText);
                    spriteBatch.DrawString(textFont, loadingText, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - measure.X / 2, 300), unselectedTextColor);
                }
                spriteBatch.End();
            }
            else if (menuState == Menus.StartMenu)
            {
                // Start screen. The optional message, the controller prompts or the menu list are
                // all drawn over the splash in one deferred batch.
                spriteBatch.Begin();
                spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                if (showMessage)
                {
                    // Only the measured size is used here. The message starts at a fixed x of
                    // width/2 - 350 instead of being centered, so a message wider than 700 pixels
                    // extends past the right half.
                    Vector2 measure =  textFont.MeasureString(message); 
                    Vector2 position = new Vector2(graphics.GraphicsDevice.Viewport.Width/2 - 350 ,200);
                    // The background panel is submitted before the text. In deferred mode that
                    // order puts the text on top of the panel.
                    DrawBackgroundForText(measure, position, false);
                    spriteBatch.DrawString(textFont, message, position, unselectedTextColor);
                }

                // A controller prompt replaces the whole item list. Player one's check is tested
                // first, so if both flags are set only the player-one prompt appears.
                if (startMenu.ControllerOneCheck)
                {
                    string prompt = "Player 1, please press start";
                    Vector2 measure = textFont.MeasureString(prompt);
                    Vector2 position = new Vector2(graphics.GraphicsDevice.Viewport.Width/2 - measure.X/2, 300);
                    DrawBackgroundForText(measure, position, false);
                    spriteBatch.DrawString(textFont, prompt, position, unselectedTextColor);
                    // The start-button icon is drawn at its own size and centered horizontally.
                    // Its top is one icon height below y = 300, so it sits under the prompt line.
                    spriteBatch.Draw(controllerStart, new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - controllerStart.Width/2, 300 + controllerStart.Height, controllerStart.Width, controllerStart.Height), unselectedTextColor);

                }
                else if (startMenu.ControllerTwoCheck)
                {
                    string prompt = "Player 2, please press start";
                    Vector2 measure = textFont.MeasureString(prompt);
                    Vector2 position = new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - measure.X / 2, 300);
                    DrawBackgroundForText(measure, position, false);
                    spriteBatch.DrawString(textFont, prompt, position, unselectedTextColor);
                    spriteBatch.Draw(controllerStart, new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - controllerStart.Width / 2, 300 + controllerStart.Height, controllerStart.Width, controllerStart.Height), unselectedTextColor);
                }
                else
                {
                    // Menu rows follow a fixed grid: row i has its text at x = width/2 - 100 and y
                    // = i*40 + 300, and the selection bubble sits 30 pixels further left and 4
                    // pixels lower. For example, row 2 puts its text at y 380 and its bubble at y
                    // 384.
                    int i = 0;
                    foreach (string item in startMenu.ItemList)
                    {
                        
                        Vector2 measure = textFont.MeasureString(item);
                        Vector2 position = new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, i * 40 + 300);
                        // SelectedItem is compared with the running row index, so a value outside
                        // the list's range highlights no row.
                        if (i == startMenu.SelectedItem)
                        {
                            DrawBackgroundForText(measure, position, true);
                            // On this screen the bubble is tinted with selectedTextColor and the
                            // selected text is drawn in white. Other menus swap these colors.
                            spriteBatch.Draw(menuSelectBubble, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 130, i * 40 + 304), selectedTextColor);
                            spriteBatch.DrawString(textFont, item, position, Color.White);
                        }
                        else
                        {
                            DrawBackgroundForText(measure, position, false);
                            spriteBatch.DrawString(textFont, item, position, unselectedTextColor);
                        }
                        i++;
                    }
                    // With no storage device chosen, the start-button hint is drawn inside the
                    // same open batch. This differs from DrawAandBButtons, which is only called
                    // after End.
                    if (device == null)
                    {
                        DrawStartButton();
                    }

                }
                spriteBatch.End();
                // The A and B hints are skipped while player one is being asked to press start.
                // Each screen passes its own pattern of four flags; the start screen passes only
                // the first.
                if (!startMenu.ControllerOneCheck)
                    DrawAandBButtons(true, false, false, false);
            }
            else if (menuState == Menus.LoadSaveGamesMenu && players.Count == 0)
            {
                // The load-saves screen over the splash is drawn only while no character is in
                // play. The same menu state with players present falls through to the gameplay
                // path and is drawn there as an overlay.
                if (device == null)
                {
                    spriteBatch.Begin();
                    spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                    // The gamertag is shown only while the sign-in flag is set or the Guide is
                    // open, and only if the signed-in list holds the entry at playerIndex.
                    if ((signin || Guide.IsVisible) && Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]))
                    {
                        Vector2 measure = textFont.MeasureString(Gamer.SignedInGamers[playerIndex].Gamertag);
                        Vector2 position = new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 130, 250);
                        DrawBackgroundForText(measure, position, false);
                        spriteBatch.DrawString(textFont, Gamer.SignedInGamers[playerIndex].Gamertag, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 130, 250), selectedTextColor);
                    }
                    spriteBatch.End();
                    // With no device there is no list to show, so only the back hint is passed as
                    // true.
                    DrawAandBButtons(false, true, false, false);
                }
                else
                {
                    // With a device, the save list is drawn as a scrolling window between
                    // IndexTopOfList and IndexBottomOfList, both inclusive.
                    spriteBatch.Begin();
                    spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                    if ((signin || Guide.IsVisible) && Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]))
                    {
                        Vector2 measure = textFont.MeasureString(Gamer.SignedInGamers[playerIndex].Gamertag);
                        Vector2 position = new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 130, 200);
                        DrawBackgroundForText(measure, position, false);

                        spriteBatch.DrawString(textFont, Gamer.SignedInGamers[playerIndex].Gamertag, position, Color.White);
                        string selectcharacter = "Select a Character";
                        measure = textFont.MeasureString(selectcharacter);
                        position = new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 130, 250);
                        DrawBackgroundForText(measure, position, false);
                        spriteBatch.DrawString(textFont, selectcharacter, position, selectedTextColor);
                    }
                    // i is the absolute index of each item in the full list, not the visible row.
                    // Visible rows are placed by subtracting IndexTopOfList.
                    int i = 0;
                    if (loadSaveGamesMenu.ItemList.Count > 0)
                    {
                        // The arrows are drawn before the window is adjusted below. On the frame
                        // where the window shifts, they still reflect the previous window.
                        if (loadSaveGamesMenu.IndexTopOfList > 0)
                        {
                            spriteBatch.Draw(upArrow, new Vector2(450, 300), Color.White);
                        }
                        // The down arrow appears while the last visible index is below the final
                        // list index. For example, with 5 items and bottom = 3, 3 < 4 shows the
                        // arrow.
                        if (loadSaveGamesMenu.IndexBottomOfList < loadSaveGamesMenu.ItemList.Count - 1)
                        {
                            spriteBatch.Draw(downArrow, new Vector2(450, 364), Color.White);
                        }
                        // The window follows the selection by one step per frame. For example, top
                        // = 2, bottom = 3 and selection 1 becomes top = 1, bottom = 2. A jump of
                        // more than one item catches up over several frames, and during that time
                        // the selected row is not visible.
                        if (loadSaveGamesMenu.SelectedItem < loadSaveGamesMenu.IndexTopOfList)
                        {
                            loadSaveGamesMenu.IndexBottomOfList -= 1;
                            loadSaveGamesMenu.IndexTopOfList -= 1;
                        }

                        // This is the same one-step follow in the downward direction. Both ends
                        // move together, so the window size never changes.
                        if (loadSaveGamesMenu.SelectedItem > loadSaveGamesMenu.IndexBottomOfList)
                        {
                            loadSaveGamesMenu.IndexBottomOfList += 1;
                            loadSaveGamesMenu.IndexTopOfList += 1;
                        }

                        // count and i increase on every item in both branches, so they always hold
                        // the same value. An item is drawn only when top <= count <= bottom.
                        int count = 0;
                        foreach (string item in loadSaveGamesMenu.ItemList)
                        {
                            if (loadSaveGamesMenu.IndexBottomOfList >= count && loadSaveGamesMenu.IndexTopOfList <= count)
                            {
                                Vector2 measure = textFont.MeasureString(item);
                                // Visible rows are renumbered from the top of the window. For
                                // example, with top = 3, item 4 goes to y = (4 - 3)*40 + 300 =
                                // 340.
                                Vector2 position = new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, (i - loadSaveGamesMenu.IndexTopOfList) * 40 + 300);
                                if (i == loadSaveGamesMenu.SelectedItem)
                                {
                                    // The highlighted panel, the bubble and the text all use the
                                    // same window-relative row. The bubble keeps the usual 4-pixel
                                    // drop.
                                    DrawBackgroundForText(measure, position, true);
                                    spriteBatch.Draw(menuSelectBubble, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 130, (i - loadSaveGamesMenu.IndexTopOfList) * 40 + 304), selectedTextColor);
                                    spriteBatch.DrawString(textFont, item, position, selectedTextColor);
                                }
                                else
                                {
                                    DrawBackgroundForText(measure, position, false);
                                    spriteBatch.DrawString(textFont, item, position, unselectedTextColor);
                                }

                                i++;
                                count++;
                            }
                            else
                            {
                                count++;
                                i++;
                            }
                        }
                    }
                    else
                    {
                        // The empty-list text uses i while it is still 0, so it sits on the first
                        // row at y 300.
                        Vector2 measure = textFont.MeasureString("No saved games have been found.");
                        Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/2 - 100, i * 40 + 300);
                        DrawBackgroundForText(measure, position, false);
                        spriteBatch.DrawString(textFont, "No saved games have been found.", position, unselectedTextColor);
                    }
                    spriteBatch.End();
                    // Only the load-saves screens pass all four flags as true.
                    DrawAandBButtons(true, true, true, true);
                }
            }
            else if (menuState == Menus.LoadCharacterMenu && players.Count == 0)
            {
                // The character-load screen mirrors the save-list screen: the same no-device
                // branch, gamertag header, scrolling window and empty-list text, but it reads
                // loadCharacterMenu.
                if (device == null)
                {
                    spriteBatch.Begin();
                    spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                    if ((signin || Guide.IsVisible) && Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]))
                    {
                        Vector2 measure = textFont.MeasureString(Gamer.SignedInGamers[playerIndex].Gamertag);
                        Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 130, 250);
                        DrawBackgroundForText(measure, position, false);
                        spriteBatch.DrawString(textFont, Gamer.SignedInGamers[playerIndex].Gamertag, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 130, 250), selectedTextColor);
                    }
                    spriteBatch.End();
                    DrawAandBButtons(false, true, false, false);
                }
                else
                {
                    spriteBatch.Begin();
                    spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                    if ((signin || Guide.IsVisible) && Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]))
                    {
                        Vector2 measure = textFont.MeasureString(Gamer.SignedInGamers[playerIndex].Gamertag);
                        Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 130, 200);
                        DrawBackgroundForText(measure, position, false);
                        spriteBatch.DrawString(textFont, Gamer.SignedInGamers[playerIndex].Gamertag, position, Color.White);
                        string selectcharacter = "Select a Character";
                        measure = textFont.MeasureString(selectcharacter);
                        position = new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 130, 250);
                        DrawBackgroundForText(measure, position, false);
                        spriteBatch.DrawString(textFont, selectcharacter, position, selectedTextColor);
                    }
                    int i = 0;
                    if (loadCharacterMenu.ItemList.Count > 0)
                    {
                        // The arrows sit at x 450, at y 300 and 364. Like the save list, they are
                        // drawn before the window is moved to follow the selection.
                        if (loadCharacterMenu.IndexTopOfList > 0)
                        {
                            spriteBatch.Draw(upArrow, new Vector2(450, 300), Color.White);
                        }
                        if (loadCharacterMenu.IndexBottomOfList < loadCharacterMenu.ItemList.Count - 1)
                        {
                            spriteBatch.Draw(downArrow, new Vector2(450, 364), Color.White);
                        }
                        // The window moves up or down by one row per frame until it contains
                        // SelectedItem again.
                        if (loadCharacterMenu.SelectedItem < loadCharacterMenu.IndexTopOfList)
                        {
                            loadCharacterMenu.IndexBottomOfList -= 1;
                            loadCharacterMenu.IndexTopOfList -= 1;
                        }

                        if (loadCharacterMenu.SelectedItem > loadCharacterMenu.IndexBottomOfList)
                        {
                            loadCharacterMenu.IndexBottomOfList += 1;
                            loadCharacterMenu.IndexTopOfList += 1;
                        }

                        int count = 0;
                        foreach (string item in loadCharacterMenu.ItemList)
                        {
                            if (loadCharacterMenu.IndexBottomOfList >= count && loadCharacterMenu.IndexTopOfList <= count)
                            {
                                Vector2 measure = textFont.MeasureString(item);
                                Vector2 position = new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, (i - loadCharacterMenu.IndexTopOfList) * 40 + 300);
                                if (i == loadCharacterMenu.SelectedItem)
                                {
                                    DrawBackgroundForText(measure, position, true);
                                    // Unlike the save list, the selected bubble and text here are
                                    // drawn in white.
                                    spriteBatch.Draw(menuSelectBubble, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 130, (i - loadCharacterMenu.IndexTopOfList) * 40 + 304), Color.White);
                                    spriteBatch.DrawString(textFont, item, position, Color.White);
                                }
                                else
                                {
                                    DrawBackgroundForText(measure, position, false);
                                    spriteBatch.DrawString(textFont, item, position, unselectedTextColor);
                                }

                                i++;
                                count++;
                            }
                            else
                            {
                                count++;
                                i++;
                            }
                        }
                    }
                    else
                    {
                        Vector2 measure = textFont.MeasureString("No saved games have been found.");
                        Vector2 position = new Vector2(graphics.GraphicsDevice.Viewport.Width/2 - 100, i * 40 + 300);
                        DrawBackgroundForText(measure, position, false);
                        spriteBatch.DrawString(textFont, "No saved games have been found.", position, unselectedTextColor);
                    }
                    spriteBatch.End();
                    // This screen passes only the first two button flags.
                    DrawAandBButtons(true, true, false, false);
                }

            }
            else if (menuState == Menus.CreateCharacterMenu && (players.Count == 0 || (players.Count == 1 && battleSettings.twoPlayer)))
            {
                // Character creation is drawn over the splash before any player exists, or while
                // the second player joins a two-player battle with one player already in.
                spriteBatch.Begin();
                spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                // The gamertag is shown only with a device. Without one, a warning appears unless
                // the game is quick play.
                if (Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]) && device != null )
                {
                    Vector2 measure = textFont.MeasureString(Gamer.SignedInGamers[playerIndex].Gamertag);
                    Vector2 position = new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, 200 );
                    DrawBackgroundForText(measure, position, false);
                    spriteBatch.DrawString(textFont, Gamer.SignedInGamers[playerIndex].Gamertag, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, 200 ), selectedTextColor);
                }
                else
                {
                    if (!quickPlay)
                    {
                        string save = "No device was selected, so progress will not be saved.";
                        Vector2 measure = textFont.MeasureString(save);
                        // Subtracting half of the measured size from both coordinates centers the
                        // text on (width/2, 200). For example, a size of (500, 30) puts its
                        // top-left corner at (width/2 - 250, 185).
                        spriteBatch.DrawString(textFont, save, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, 200) - measure / 2, Color.White);               
                    }                
                }
                
                int i = 0;
                foreach (var item in createCharacterMenu.ItemList)
                {
                    Vector2 measure = textFont.MeasureString(item);
                    // The rows use the standard grid starting at y 300. The selected row gets a
                    // white bubble and selectedTextColor text, the reverse of the start screen.
                    Vector2 position = new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100,i * 40 + 300 );
                    if (i == createCharacterMenu.SelectedItem)
                    {
                        DrawBackgroundForText(measure, position, true);
                        spriteBatch.Draw(menuSelectBubble, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 130, i * 40 + 304 ), Color.White);
                        spriteBatch.DrawString(textFont, item, position, selectedTextColor);
                    }
                    else
                    {
                        DrawBackgroundForText(measure, position, false);
                        spriteBatch.DrawString(textFont, item, position, unselectedTextColor);
                    }
                    i++;
                }

                spriteBatch.End();
                DrawAandBButtons(true, true, false, false);
            }
            else if (menuState == Menus.VerifyDeleteSavedGameMenu)
            {
                // The delete confirmation uses the same row grid. The text position is recomputed
                // inline but matches the position vector that the background uses.
                spriteBatch.Begin();
                spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                int i = 0;
                foreach (var item in verifyDeleteSavedGameMenu.ItemList)
                {
                    Vector2 measure = textFont.MeasureString(item);
                    Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 300);
                    if (i == verifyDeleteSavedGameMenu.SelectedItem)
                    {
                        DrawBackgroundForText(measure, position, true);
                        spriteBatch.Draw(menuSelectBubble, new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 130, i * 40 + 304 ), Color.White);
                        spriteBatch.DrawString(textFont, item, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 -100, i * 40 + 300), selectedTextColor);
                    }
                    else
                    {
                        DrawBackgroundForText(measure, position, false);
                        spriteBatch.DrawString(textFont, item, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, i * 40 + 300), unselectedTextColor);
                    }
                    i++;
                }
                spriteBatch.End();
                DrawAandBButtons(true, true, false, false);
            }
            else if (menuState == Menus.QuickPlayMenu)
            {
                // Quick-play options use the standard grid and color scheme over the splash.
                spriteBatch.Begin();
                spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                int i = 0;
                foreach (var item in quickPlayMenu.ItemList)
                {
                    Vector2 measure = textFont.MeasureString(item);
                    Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 300);
                    if (i == quickPlayMenu.SelectedItem)
                    {
                        DrawBackgroundForText(measure, position, true);
                        spriteBatch.Draw(menuSelectBubble, new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 130, i * 40 + 304 ), Color.White);
                        spriteBatch.DrawString(textFont, item, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, i * 40 + 300), selectedTextColor);
                    }
                    else
                    {
                        DrawBackgroundForText(measure, position, false);
                        spriteBatch.DrawString(textFont, item, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, i * 40 + 300), unselectedTextColor);
                    }
                    i++;
                }
                spriteBatch.End();
                DrawAandBButtons(true, true, false, false);
            }
            else if (menuState == Menus.CampaignMenu)
            {
                // Campaign options use the same grid, highlight and button flags as quick play.
                spriteBatch.Begin();
                spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                int i = 0;
                foreach (var item in campaignMenu.ItemList)
                {
                    Vector2 measure = textFont.MeasureString(item);
                    Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 300);
                    if (i == campaignMenu.SelectedItem)
                    {
                        DrawBackgroundForText(measure, position, true);
                        spriteBatch.Draw(menuSelectBubble, new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 130, i * 40 + 304 ), Color.White);
                        spriteBatch.DrawString(textFont, item, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, i * 40 + 300), selectedTextColor);
                    }
                    else
                    {
                        DrawBackgroundForText(measure, position, false);
                        spriteBatch.DrawString(textFont, item, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, i * 40 + 300), unselectedTextColor);
                    }
                    i++;
                }

                spriteBatch.End();
                DrawAandBButtons(true, true, false, false);
            }
            else if (menuState == Menus.SelectLevelMenu)
            {
                // The level list starts at y 110 instead of 300, and its bubble starts at 114.
                // This leaves 190 more pixels below the first row than the other menus have.
                spriteBatch.Begin();
                spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                int i = 0;
                foreach (var item in selectLevelMenu.ItemList)
                {

                    Vector2 measure = textFont.MeasureString(item);
                    Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 110);
                    if (i == selectLevelMenu.SelectedItem)
                    {
                        DrawBackgroundForText(measure, position, true);
                        spriteBatch.Draw(menuSelectBubble, new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 130, i * 40 + 114 ), Color.White);
                        spriteBatch.DrawString(textFont, item, position, selectedTextColor);
                    }
                    else
                    {
                        DrawBackgroundForText(measure, position, false);
                        spriteBatch.DrawString(textFont, item, position, unselectedTextColor);
                    }
                    i++;
                }
                spriteBatch.End();
                DrawAandBButtons(true, true, false, false);
            }
            else if (menuState == Menus.SoundCheckMenu)
            {
                // The sound-check list is drawn without the background panels. The selected row is
                // white and the others use unselectedTextColor.
                spriteBatch.Begin();
                spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                int i = 0;
                foreach (var item in soundCheckMenu.ItemList)
                {
                    Vector2 measure = textFont.MeasureString(item);
                    Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 300 );
                    if (i == soundCheckMenu.SelectedItem)
                    {
                        spriteBatch.Draw(menuSelectBubble, new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 130, i * 40 + 304 ), Color.White);
                        spriteBatch.DrawString(textFont, item, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, i * 40 + 300), Color.White);
                    }
                    else
                    {
                        spriteBatch.DrawString(textFont, item, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, i * 40 + 300), unselectedTextColor);
                    }

                    i++;
                }
                spriteBatch.End();
                DrawAandBButtons(true, false, false, false);
            }
            else if (menuState == Menus.CreditsMenu)
            {
                // The credits are drawn in two columns inside the safe area: labels at its left
                // edge and values at half its right edge plus 15. The rows are 40 pixels apart,
                // starting at 300.
                spriteBatch.Begin();
                spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                // The credits background is drawn before any text, so in deferred order every line
                // appears on top of it.
                DrawBackgroundForCredits(screenRectangle);
                spriteBatch.DrawString(textFont, "Progamming and Design : ",  new Vector2(screenRectangle.Left, 300 ), Color.White);
                spriteBatch.DrawString(textFont, "Jordan Vale", new Vector2(screenRectangle.Right/ 2 + 15, 300 ), Color.White);
                spriteBatch.DrawString(textFont, "Art : ", new Vector2(screenRectangle.Left, 340 ), Color.White);
                spriteBatch.DrawString(textFont, "Dana Hollis", new Vector2(screenRectangle.Right/ 2 + 15, 340 ), Color.White);
                spriteBatch.DrawString(textFont, "Cover Art and Title: ", new Vector2(screenRectangle.Left, 380 ), Color.White);
                spriteBatch.DrawString(textFont, "Pat L. from www.retro-art.example", new Vector2(screenRectangle.Right/ 2 + 15, 380 ), Color.White);
                spriteBatch.DrawString(textFont, "Music : ", new Vector2(screenRectangle.Left, 420 ), Color.White);
                // The music entry continues on a second value row at 460, so the next label moves
                // down to 500.
                spriteBatch.DrawString(textFont, "Robin Vale, Scott Joplin,", new Vector2(screenRectangle.Right/ 2 + 15, 420 ), Color.White);
                spriteBatch.DrawString(textFont, "Tom Turpin", new Vector2(screenRectangle.Right/ 2 + 15, 460 ), Color.White);
                spriteBatch.DrawString(textFont, "Special Thanks : ", new Vector2(screenRectangle.Left, 500 ), Color.White);
                spriteBatch.DrawString(textFont, "XNA Forums, Casey Marlow", new Vector2(screenRectangle.Right/ 2 + 15, 500 ), Color.White);
                spriteBatch.End();
                DrawAandBButtons(false, true, false, false);
            }
            else if (menuState == Menus.MazeRaceMenu)
            {
                spriteBatch.Begin();
                spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                // The gamertag needs a signed-in gamer and a device. The save warning appears only
                // when the device is missing or disconnected. With a connected device but no match
                // in the signed-in list, neither line is drawn.
                if (Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]) && device != null)
                {
                    spriteBatch.DrawString(textFont, Gamer.SignedInGamers[playerIndex].Gamertag, new Vector2(graphics.GraphicsDevice.Viewport.Width/2-100, 200), Color.White);
                }
                else if (device == null || !device.IsConnected)
                {
                    string save = "No device was selected, so time will not be saved.";
                    Vector2 measure = textFont.MeasureString(save);
                    // The warning is centered on (width/2, 200) by subtracting half its measured
                    // size, as on the character-creation screen.
                    spriteBatch.DrawString(textFont, save, new Vector2(graphics.GraphicsDevice.Viewport.Width/2,200) - measure/2, Color.White);               
                }

                int i = 0;
                foreach (var item in mazeRaceMenu.ItemList)
                {
                    Vector2 measure = textFont.MeasureString(item);
                    Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 300);
                    if (i == mazeRaceMenu.SelectedItem)
                    {
                        DrawBackgroundForText(measure, position, true);
                        spriteBatch.Draw(menuSelectBubble, new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 130, i * 40 + 304 ), Color.White);
                        spriteBatch.DrawString(textFont, item, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, i * 40 + 300), Color.White);
                    }
                    else
                    {
                        DrawBackgroundForText(measure, position, false);
                        spriteBatch.DrawString(textFont, item, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, i * 40 + 300), unselectedTextColor);
                    }

                    i++;
                }
                // The first batch ends here. Without a device, a second batch adds the gamertag at
                // y 250 and the start hint on top of what was already drawn.
                spriteBatch.End();
                if (device == null)
                {
                    spriteBatch.Begin();

                    if ((signin || Guide.IsVisible) && Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]))
                    {
                        spriteBatch.DrawString(textFont, Gamer.SignedInGamers[playerIndex].Gamertag, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 130, 250), Color.White);
                    }
                    DrawStartButton();
                    spriteBatch.End();
                }
                
                // The button hints come after both batches have closed, so they are drawn over the
                // whole screen.
                DrawAandBButtons(true, true, false, false);
            }
            else if (menuState == Menus.HighScoreMenu && players.Count == 0)
            {
                // High scores over the splash, only while no one is in play. The gameplay path has
                // its own copy drawn without the splash.
                spriteBatch.Begin();
                spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);
                // Both lists empty means there are no tables to draw. Otherwise both tables are
                // drawn, each filtering out its own empty-slot marker.
                if (mazeRaceHighScores.Count == 0 && quickPlayHighScores.Count == 0)
                {
                    spriteBatch.DrawString(textFont, "No scores yet!", new Vector2(screenRectangle.Right/2,300), Color.White);
                }
                else if(mazeRaceHighScores[0] == 0 && quickPlayHighScores.Count == -1)
                {
                    spriteBatch.DrawString(textFont, "No scores yet!", new Vector2(screenRectangle.Right / 2, 300), Color.White);
                }
                else
	            {
                    // k is the rank shown before each time. The maze table sits to the right of
                    // the safe area's midpoint, with TIME at +130 and NAME at +280.
                    int k = 1;
                    spriteBatch.DrawString(textFont, "Maze Race High Scores", new Vector2(screenRectangle.Right / 2 + 100, 160 ), Color.White);
                    int y = 0;
                    spriteBatch.DrawString(textFont, "NAME", new Vector2(screenRectangle.Right / 2 + 280, 200 + y), Color.White);

                    spriteBatch.DrawString(textFont, "TIME", new Vector2(screenRectangle.Right / 2 + 130, 200 + y), Color.White);
                    y += 40;
                    foreach (var score in mazeRaceHighScores)
                    {
                        // A zero time is treated as an empty slot. It prints "No scores yet" at
                        // the current row without moving y or k. For example, [65000, 0, 0] draws
                        // "1." and a time at y 240, then that text twice at y 280.
                        if (score == 0)
                        {
                            spriteBatch.DrawString(textFont, "No scores yet", new Vector2(screenRectangle.Right / 2 + 100, 200 + y), Color.White);
                        }
                        else
                        {
                            spriteBatch.DrawString(textFont, k.ToString() + ".", new Vector2(screenRectangle.Right / 2 + 100, 200 + y), Color.White);
                            // Maze scores are stored in milliseconds and formatted by Timer for
                            // display.
                            spriteBatch.DrawString(textFont, Timer.PrintTimeFromMilliSeconds(score), new Vector2(screenRectangle.Right / 2 + 130, 200 + y), Color.White);
                            y += 40;
                            k++;
                        }
                    } 
                    
                    // The name column restarts at the first data row, and y moves only for names
                    // that are not empty. The nth non-empty name therefore lines up with the nth
                    // drawn time, as long as both lists are filled in the same order.
                    y = 40;
                    foreach( var name in mazeRaceHighScoresNames)
                    {
                        if (name != "")
                        {
                            spriteBatch.DrawString(textFont, name, new Vector2(screenRectangle.Right / 2 + 280, 200 + y), Color.White);
                            y += 40;
                        }
                    }
                  
                    // The quick-play table is drawn near the safe area's left edge: rank at +50,
                    // score at +90, NAME at +170.
                    spriteBatch.DrawString(textFont, "Quick Play High Scores", new Vector2( screenRectangle.Left + 50, 160), Color.White);
                    
                    y = 0;
                    k = 1;
                    spriteBatch.DrawString(textFont, "NAME", new Vector2(screenRectangle.Left + 170, 200 + y), Color.White);
                    spriteBatch.DrawString(textFont, "SCORE", new Vector2(screenRectangle.Left + 70, 200 + y), Color.White);
                    y += 40;
                    foreach (var score in quickPlayHighScores)
                    {
                        // A value of -1 marks an empty quick-play slot and is skipped entirely, so
                        // ranks stay consecutive. For example, [-1, 300, 120] draws "1. 300" at y
                        // 240 and "2. 120" at y 280.
                        if (score == -1)
                        {
                            continue;
                        }
                        else
                        {
                            spriteBatch.DrawString(textFont, k.ToString() + ".", new Vector2(screenRectangle.Left + 50, 200 + y), Color.White);
                            spriteBatch.DrawString(textFont, score.ToString(), new Vector2(screenRectangle.Left + 90, 200 + y), Color.White);
                            y += 40;
                            k++;
                        }
                    }

                    // As with the maze table, names are placed by counting only non-empty strings
                    // from y 240.
                    y = 40;
                    foreach( var name in quickPlayHighScoresNames)
                    {
                        if (name != "")
                        {
                            spriteBatch.DrawString(textFont, name, new Vector2(screenRectangle.Left + 160, 200 + y), Color.White);
                            y += 40;
                        }
                    }
	            }
                spriteBatch.End();
                DrawAandBButtons(false, true, false, false);

            }
            else if (menuState == Menus.TutorialMenu)
            {
                // The tutorial menu state opens and closes an empty batch, so only the gray clear
                // shows for that frame.
                spriteBatch.Begin();
                spriteBatch.End();
            }
            else if (menuState == Menus.BattleMenu)
            {
                spriteBatch.Begin();
                spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                // With twoPlayer off, the list shows only while no player exists. With it on, the
                // list shows until a second player has joined. For example, with twoPlayer on and
                // one player, the first test passes because twoPlayer is true, and the second
                // passes because the count is not 2.
                if ((players.Count == 0 || battleSettings.twoPlayer) && (players.Count != 2 || !battleSettings.twoPlayer))
                {
                    int i = 0;
                    foreach (var item in battleMenu.ItemList)
                    {
                        Vector2 measure = textFont.MeasureString(item);
                        Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 300);
                        if (i == battleMenu.SelectedItem)
                        {
                            DrawBackgroundForText(measure, position, true);
                            spriteBatch.Draw(menuSelectBubble, new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 130, i * 40 + 304 ), Color.White);
                            spriteBatch.DrawString(textFont, item, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, i * 40 + 300), selectedTextColor);
                        }
                        else
                        {
                            DrawBackgroundForText(measure, position, false);
                            spriteBatch.DrawString(textFont, item, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, i * 40 + 300), unselectedTextColor);
                        }

                        i++;
                    }
                }
                else
                {
                    if (players.Count == 1 && battleSettings.twoPlayer)
                    {
                        spriteBatch.DrawString(textFont, "Player Two, please press start", new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, 300), Color.White);
                    }

                }
                spriteBatch.End();
                DrawAandBButtons(true, false, false, false);
            }
            else if (menuState == Menus.BattleSettingsMenu)
            {
                // Battle settings: each row's label uses the standard grid, and rows 0 to 3 also
                // show their current number in a second column at width/2 + 100.
                spriteBatch.Begin();
                spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                int i = 0;
                foreach (var item in battleSettingsMenu.ItemList)
                {


                    Vector2 measure = textFont.MeasureString(item);
                    Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 300);
                    if (i == battleSettingsMenu.SelectedItem)
                    {
                        spriteBatch.Draw(menuSelectBubble, new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 130, i * 40 + 304 ), Color.White);
                        spriteBatch.DrawString(textFont, item, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, i * 40 + 300), selectedTextColor);
                    }
                    else
                    {
                        spriteBatch.DrawString(textFont, item, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, i * 40 + 300), unselectedTextColor);
                    }
                    // Row position decides which value appears. Rows 0 and 1 show the ally and
                    // enemy counts, and rows 2 and 3 show how many of each are allowed at once.
                    // Rows beyond 3 get no value.
                    if (i == 0)
                    {
                        spriteBatch.DrawString(textFont, battleSettings.numberAllies.ToString(), new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 + 100, i * 40 + 300), unselectedTextColor);
                    }
                    else if (i == 1)
                    {
                        spriteBatch.DrawString(textFont, battleSettings.numberEnemies.ToString(), new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 + 100, i * 40 + 300), unselectedTextColor);
                    }
                    else if (i == 2)
                    {
                        spriteBatch.DrawString(textFont, battleSettings.allowedAtOnceAllies.ToString(), new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 + 100, i * 40 + 300), unselectedTextColor);
                    }
                    else if (i == 3)
                    {
                        spriteBatch.DrawString(textFont, battleSettings.allowedAtOnceEnemies.ToString(), new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 + 100, i * 40 + 300), unselectedTextColor);
                    }

                    i++;
                }

                spriteBatch.End();
                DrawAandBButtons(true, false, false, false);
            }
            else
            {
                // The gameplay path. The bottom map layers are drawn first, before any batch here
                // is opened, so everything after them appears on top.
                tileMap.DrawBottomLayers(spriteBatch, camera);
                // This batch uses the camera's matrix, so positions below are world coordinates.
                // BackToFront orders the sprites by layer depth when End is called.
                spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, camera.TransformMatrix);
                // The render list is sorted in place every frame with renderSort before it is
                // submitted, so its order changes as objects move. Objects whose Alive flag is
                // false stay in the list but are skipped.
                renderList.Sort(renderSort);
                foreach (GameObject ob in renderList)
                {
                    if( ob.Alive )
                        ob.Draw(spriteBatch); // *use* spritebatch.draw method for any entites in the engine, not the player
                }
                // Attack objects are drawn in the same world-space batch after the render list.
                // BackToFront sorting can still place them behind other sprites, depending on the
                // depths they use.
                foreach (AttackObject attack in attackObjectList)
                {
                    attack.Draw(spriteBatch);
                }
                spriteBatch.End();
                
                // This Begin pairs with the End at the start of each player iteration. When the
                // players list is empty it simply stays open for the world-space text after the
                // loop.
                spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, camera.TransformMatrix);
                int numLetters = 0;

                int oldHealthBarHeight = healthbar.Height;
                bool firstPlayer = true;
                
                // Each player switches between batches. First a screen-space batch draws the name,
                // health bar, power-up and prompt. Then a camera-space batch draws the aim cursor,
                // target marker and label. The camera batch is left open for the next step.
                foreach (MainCharacter player in players)
                {
                    Vector2 position = Vector2.Zero;
                    
                    spriteBatch.End();
                    spriteBatch.Begin();
                    
                    // The first player in the list draws at the top-left of the safe area. The
                    // next player's block is moved so that its bar ends at the top-right edge.
                    if (!firstPlayer)
                        position = new Vector2( this.GraphicsDevice.Viewport.TitleSafeArea.Right- healthbar.Width, this.GraphicsDevice.Viewport.TitleSafeArea.Top );
                    else
                        position = new Vector2(this.GraphicsDevice.Viewport.TitleSafeArea.Left, GraphicsDevice.Viewport.TitleSafeArea.Top);


                    if (firstPlayer)
                    {
                        spriteBatch.DrawString(textFont, player.Name, position, Color.White );
                        position.Y += textFont.MeasureString(player.Name).Y;
                    }
                    else
                    {
                        // The second player's name is passed Alignment.Right and anchored at the
                        // right end of the health bar, which is also the safe area's right edge.
                        spriteBatch.DrawString(textFont, player.Name, position + new Vector2(healthbar.Width, 0), Color.White , Alignment.Right);
                        position.Y += textFont.MeasureString(player.Name).Y;
                    }

                    // The full-width gray bar is drawn first. The red bar over it is sized by
                    // HitPoints / StartHitPoints, computed in double. For example, a 200-pixel bar
                    // at 30 of 120 points shows 50 red pixels.
                    spriteBatch.Draw(healthbar, new Rectangle((int)position.X, (int)position.Y, healthbar.Width, healthbar.Height), Color.Gray);
                    spriteBatch.Draw(healthbar, new Rectangle((int)position.X, (int)position.Y, (int)(healthbar.Width * ((double)player.HitPoints / (double)player.StartHitPoints)), healthbar.Height), Color.Red);

                    position.Y += healthbar.Height;

                    // The power-up icon is half the sprite's size. The source rectangle starts at
                    // (0, 0) and spans one sprite frame of the texture. Its position is the
                    // top-right of the safe area for every player.
                    if (player.PowerUp != null)
                    {
                        Vector2 powerUpPos = new Vector2( GraphicsDevice.Viewport.TitleSafeArea.Right - player.PowerUp.AnimatedSprite.Width, GraphicsDevice.Viewport.TitleSafeArea.Top);
                        spriteBatch.Draw(player.PowerUp.AnimatedSprite.Texture, new Rectangle((int)powerUpPos.X, (int)powerUpPos.Y, player.PowerUp.AnimatedSprite.Width / 2, player.PowerUp.AnimatedSprite.Height / 2), new Rectangle(0, 0, player.PowerUp.AnimatedSprite.Width, player.PowerUp.AnimatedSprite.Height), Color.White);
                    }

                    // The "Press Start!" prompt is right-aligned at the top-right of the safe
                    // area. It appears only with exactly one player, outside the tutorial and
                    // outside battle mode.
                    if (players.Count == 1 && !tutorial && !battleMode )
                    {
                        position = new Vector2( this.GraphicsDevice.Viewport.TitleSafeArea.Right, GraphicsDevice.Viewport.TitleSafeArea.Top );
                        spriteBatch.DrawString(textFont, "Press Start!", position, unselectedTextColor, Alignment.Right);
                    }

                    spriteBatch.End();
                    // World space again, for markers that follow the player in the map.
                    spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, camera.TransformMatrix);
                    // The cursor sits 32 pixels from the sprite's center in the facing direction:
                    // x moves by sin(rotation)*32 and y by -cos(rotation)*32. For example,
                    // rotation 0 puts it 32 pixels above the center, and rotation π/2 puts it 32
                    // pixels to the right.
                    Vector2 halfWay = new Vector2( player.AnimatedSprite.Position.X + player.AnimatedSprite.Center.X + (float)Math.Sin(player.AnimatedSprite.Rotation) * 32, player.AnimatedSprite.Position.Y + player.AnimatedSprite.Center.Y + (float)Math.Cos(player.AnimatedSprite.Rotation) * -1 * 32);
                    // Half the cursor texture's size is subtracted so the texture is centered on
                    // the computed point.
                    spriteBatch.Draw( player.Cursor, halfWay - new Vector2(player.Cursor.Width / 2, player.Cursor.Height/2), Color.White);

                    // The target icon is stretched over the target sprite's bounds and tinted by
                    // player: blue for the first player in the list, red for the other.
                    if (player.AttackedTarget != null)
                    {
                        if (firstPlayer)
                            spriteBatch.Draw(targetedIcon, new Rectangle((int)player.AttackedTarget.AnimatedSprite.Position.X, (int)player.AttackedTarget.AnimatedSprite.Position.Y, player.AttackedTarget.AnimatedSprite.Width, player.AttackedTarget.AnimatedSprite.Height), Color.Blue);
                        else
                            spriteBatch.Draw(targetedIcon, new Rectangle((int)player.AttackedTarget.AnimatedSprite.Position.X, (int)player.AttackedTarget.AnimatedSprite.Position.Y, player.AttackedTarget.AnimatedSprite.Width, player.AttackedTarget.AnimatedSprite.Height), Color.Red);
                    }

                    // The P1 and P2 labels are offset (16, -24) from the sprite's top-left corner
                    // and are skipped for dead players. The color matches the target marker.
                    if (firstPlayer && player.Alive)
                        spriteBatch.DrawString(textFont, "P1", player.AnimatedSprite.Position + new Vector2(16, -24), Color.Blue);
                    else if(player.Alive)
                        spriteBatch.DrawString(textFont, "P2", player.AnimatedSprite.Position + new Vector2(16, -24), Color.Red);


                    // Only the first player in the list counts as player one. Any later entries
                    // all take the second layout and red colors.
                    firstPlayer = false;
                    position.Y -= oldHealthBarHeight;
                    

                }

                // While displayLevel is positive, the level text is drawn at half alpha in the
                // open world-space batch. camera.Position is added to the screen center because
                // this batch applies the camera matrix.
                if (displayLevel > 0)
                {
                    float x = this.graphics.GraphicsDevice.Viewport.Width / 2;

                    Vector2 levelPosition = new Vector2(x, this.graphics.GraphicsDevice.Viewport.Height / 2);

                    Vector2 middle = textFont.MeasureString(level) ;

                    // The text is drawn at scale 2 but offset by its unscaled size. The top-left
                    // is center - size, and the scaled text spans 2*size, so its middle lands
                    // exactly on the screen center.
                    spriteBatch.DrawString(textFont, level, levelPosition + camera.Position - middle, new Color(Color.White.R, Color.White.G, Color.White.B, (float)0.5), 0, Vector2.Zero, 2, SpriteEffects.None, 0);

                    int y = this.graphics.GraphicsDevice.Viewport.Height / 4;

                    // The second line is placed a quarter of the viewport height below the center
                    // and centered with the same scale-2 trick. It appears only on the first
                    // quick-play level.
                    levelPosition = new Vector2(x, y + this.graphics.GraphicsDevice.Viewport.Height / 2);
                    if (quickPlayLevel == 1)
                    {
                        string message = "Find the Exit and Live!";

                        middle = textFont.MeasureString(message);

                        spriteBatch.DrawString(textFont, message, levelPosition + camera.Position - middle, new Color(Color.Red.R, Color.Red.G, Color.Red.B, (float)0.5), 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                    }
                }

                // The "Incoming!!" text is drawn at displayIncomingSize, and its measured width is
                // scaled to match, so it stays centered at the top of the safe area. For example,
                // width 200 at size 1.5 becomes 300, with an offset of 150.
                if (displayIncomingMsg)
                {
                    string message = "Incoming!!";

                    Vector2 position = new Vector2(this.graphics.GraphicsDevice.Viewport.Width / 2, this.GraphicsDevice.Viewport.TitleSafeArea.Top);

                    Vector2 middle = textFont.MeasureString(message);

                    middle = middle * displayIncomingSize;

                    spriteBatch.DrawString(textFont, message, position + camera.Position - new Vector2(middle.X / 2,0), new Color(Color.Red.R, Color.Red.G, Color.Red.B, (float)0.5), 0, Vector2.Zero, displayIncomingSize, SpriteEffects.None, 0);
                }
                // On-screen messages are drawn at their stored positions in the camera batch.
                // Their positions must therefore be world coordinates.
                foreach (OnScreenMessage osm in onScreenMessages)
                {
                    spriteBatch.DrawString(textFont, osm.Content, osm.Position, Color.Red, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                }

                

                // height grows by 40 for each boss and mini-boss. That total moves the timer
                // further down below the boss bars.
                int height = 0;
                spriteBatch.End();

                // The boss bars use a plain screen-space batch. Each entry places its double-size
                // bar from the safe area's middle minus half the name's width, at the top plus a
                // quarter of the name's height.
                spriteBatch.Begin();
                foreach (GameObject boss in bosses)
                {
                    Vector2 middle = textFont.MeasureString(boss.Name);
                    spriteBatch.Draw(healthbar, new Rectangle(this.GraphicsDevice.Viewport.TitleSafeArea.Width / 2 - (int)(middle.X / 2), this.GraphicsDevice.Viewport.TitleSafeArea.Top + (int)(middle.Y / 4), healthbar.Width*2, healthbar.Height*2), Color.Gray);
                    // The red fill is scaled by HitPoints / StartHitPoints against the doubled bar
                    // width, at half alpha. The name is drawn after it at 0.75 alpha, so it
                    // appears on top in deferred order.
                    spriteBatch.Draw(healthbar, new Rectangle(this.GraphicsDevice.Viewport.TitleSafeArea.Width / 2 - (int)(middle.X / 2), this.GraphicsDevice.Viewport.TitleSafeArea.Top + (int)(middle.Y / 4), (int)(healthbar.Width * 2 * ((double)boss.HitPoints / (double)boss.StartHitPoints)), healthbar.Height*2), new Color(Color.Red.R, Color.Red.G, Color.Red.B, (float)0.5));
                    spriteBatch.DrawString(textFont, boss.Name, new Vector2(this.GraphicsDevice.Viewport.TitleSafeArea.Width / 2 - (middle.X / 2), this.GraphicsDevice.Viewport.TitleSafeArea.Top + (int)(middle.Y / 4)), new Color(Color.White.R, Color.White.G, Color.White.B, (float)0.75), 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                    height += 40;
                }

                // Mini-bosses use exactly the same bar layout and add to the same height offset.
                foreach (GameObject boss in miniBosses)
                {
                    Vector2 middle = textFont.MeasureString(boss.Name);
                    spriteBatch.Draw(healthbar, new Rectangle(this.GraphicsDevice.Viewport.TitleSafeArea.Width / 2 - (int)(middle.X / 2), this.GraphicsDevice.Viewport.TitleSafeArea.Top + (int)(middle.Y / 4), healthbar.Width*2, healthbar.Height*2), Color.Gray);
                    spriteBatch.Draw(healthbar, new Rectangle(this.GraphicsDevice.Viewport.TitleSafeArea.Width / 2 - (int)(middle.X / 2), this.GraphicsDevice.Viewport.TitleSafeArea.Top + (int)(middle.Y / 4), (int)(healthbar.Width * 2 * ((double)boss.HitPoints / (double)boss.StartHitPoints)), healthbar.Height*2), new Color(Color.Red.R, Color.Red.G, Color.Red.B, (float)0.5));
                    spriteBatch.DrawString(textFont, boss.Name, new Vector2(this.GraphicsDevice.Viewport.TitleSafeArea.Width / 2 - (middle.X / 2), this.GraphicsDevice.Viewport.TitleSafeArea.Top + (int)(middle.Y / 4)), new Color(Color.White.R, Color.White.G, Color.White.B, (float)0.75), 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                    height += 40;
                }

                
                // The timer appears for maps whose SpecialMapAttributes is "TimeLimit", for maze
                // races and for races to the end. It is drawn at double size, pushed down by 40
                // pixels for each boss bar.
                if (tileMap.SpecialMapAttributes == "TimeLimit" || mazeRace || raceToEnd)
                {
                    string clock = timer.PrintTime();
                    spriteBatch.DrawString(textFont, clock, new Vector2( GraphicsDevice.Viewport.TitleSafeArea.Right/2 - 75, GraphicsDevice.Viewport.TitleSafeArea.Top + height), Color.Red, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                }

                // Tutorial text shows only while a task is active (NextOne false), no menu is open
                // and time remains. It is wrapped to 600 pixels and starts a third of the way
                // across the safe area.
                if (tutorial && !tut.NextOne && menuState == Menus.NoMenu)
                {
                    if (tut.timeLeft > 0)
                    {
                        string text = WrapText(tut.Tasks[tut.CurrentItem].Text, textFont, 600);
                        spriteBatch.DrawString(textFont, text, new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Right / 3, GraphicsDevice.Viewport.TitleSafeArea.Top), new Color(Color.White.R, Color.White.G, Color.White.B, (float)0.75));
                    }
                }

                // The army counts appear only when normalHallLong is 3. Each line adds the map's
                // count to the live list's count, placed 3 and 5 bar heights below the top.
                if (tileMap.normalHallLong == 3)
                {
                    // On "Zombie Castle" maps the labels swap, so the ally total is shown as
                    // monsters and the enemy total as humans.
                    if (tileMap.BattleSetting.type != "Zombie Castle")
                    {
                        spriteBatch.DrawString(textFont, "Humans: " + (tileMap.NumberOfAllies + humanList.Count).ToString(), new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Top, GraphicsDevice.Viewport.TitleSafeArea.Top + healthbar.Height * 3), Color.White);
                        spriteBatch.DrawString(textFont, "Monsters: " + (tileMap.NumberOfEnemies + zombieList.Count).ToString(), new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Top, GraphicsDevice.Viewport.TitleSafeArea.Top + healthbar.Height * 5), Color.White);
                    }
                    else
                    {
                        spriteBatch.DrawString(textFont, "Monsters: " + (tileMap.NumberOfAllies + humanList.Count).ToString(), new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Top, GraphicsDevice.Viewport.TitleSafeArea.Top + healthbar.Height * 3), Color.White);
                        spriteBatch.DrawString(textFont, "Humans: " + (tileMap.NumberOfEnemies + zombieList.Count).ToString(), new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Top, GraphicsDevice.Viewport.TitleSafeArea.Top + healthbar.Height * 5), Color.White);
                    }
                }

                // The batch must be closed here, because the particle systems are handed the
                // sprite batch and camera and are drawn outside any batch opened by this method.
                spriteBatch.End();

                foreach (ParticleSystem system in particles)
                {
                    system.Draw(gameTime, spriteBatch, camera);
                }
                foreach (var kvp in trackingParticles)
                {
                    // Each tracking effect's anchor is moved to its object's sprite center before
                    // drawing. This is a state change made during Draw, and it keeps the effect
                    // attached to a moving object.
                    kvp.Value.Where = kvp.Key.AnimatedSprite.Position + kvp.Key.AnimatedSprite.Center;
                    kvp.Value.Draw(gameTime, spriteBatch, camera);
                }

                // Overlay menus are drawn after the world and particles, with no splash image, so
                // the game stays visible underneath.
                if (menuState == Menus.PauseMenu)
                {
                    spriteBatch.Begin();
                    
                    int i = 0;
                    // The optional message on the pause overlay sits at y 50, above the item list,
                    // which starts at y 100.
                    if (showMessage)
                    {
                        Vector2 measureString = textFont.MeasureString(message);
                        Vector2 position = new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 350, 50);
                        DrawBackgroundForText(measureString, position, false);
                        spriteBatch.DrawString(textFont, message, position, unselectedTextColor);
                    }
                    foreach (var item in pauseMenu.ItemList)
                    {
                        Vector2 measure = textFont.MeasureString(item);
                        Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 100);
                        if (i == pauseMenu.SelectedItem)
                        {
                            DrawBackgroundForText(measure, position, true);
                            spriteBatch.Draw(menuSelectBubble, new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 130, i * 40 + 104 ), Color.White);
                            spriteBatch.DrawString(textFont, item, position, selectedTextColor);
                        }
                        else
                        {
                            DrawBackgroundForText(measure, position, false);
                            spriteBatch.DrawString(textFont, item, position, unselectedTextColor);
                        }
                        i++;
                    }
                    // Under the pause items, the move list is shown for the player whose
                    // PlayersIndex matches playerIndex. For each attack of the class, every move
                    // with the same name produces one row.
                    foreach(var player in players)
                    {
                        i = 0;
                    
                        if (player.PlayersIndex == playerIndex)
                        {
                            // i is reset for each player and is 0 here, so rows start at y 390 and
                            // x = width/5. For example, a 1280-wide viewport gives x = 256.
                            Vector2 position = new Vector2(graphics.GraphicsDevice.Viewport.Width / 5, i * 40 + 350);
                            position.Y += 40;
                            int j = 0;
                            foreach (var attack in player.CharClass.ListOfAttacks)
                            {
                                string attackName = "";
                                foreach (Move move in player.InputAttack.MoveList.Moves)
                                {
                                    if (attack.Name == move.Name)
                                    {
                                        foreach (Buttons button in move.Sequence)
                                        {
                                            Buttons direction = Direction.FromButtons(button);
                                            // Buttons is a flags enum, so each test checks one
                                            // flag. Stick and trigger icons go 50 pixels to the
                                            // left, and face-button icons go at x. All icons of
                                            // one sequence share that spot, so a sequence with
                                            // several steps shows its icons overlapping.
                                            if ((button & Buttons.RightThumbstickRight) > 0)
                                            {
                                                spriteBatch.Draw(controllerRight, new Rectangle((int)position.X - 50, (int)position.Y, controllerX.Width / 2, controllerX.Height / 2), Color.White);
                                            }
                                            if ((button & Buttons.RightThumbstickLeft) > 0)
                                            {
                                                spriteBatch.Draw(controllerLeft, new Rectangle((int)position.X - 50, (int)position.Y, controllerX.Width / 2, controllerX.Height / 2), Color.White);
                                            }

                                            if ((button & Buttons.RightTrigger) > 0)
                                            {
                                                spriteBatch.Draw(controllerRightTrigger, new Rectangle((int)position.X - 50, (int)position.Y, controllerX.Width / 2, controllerX.Height / 2), Color.White);
                                            }
                                            if ((button & Buttons.LeftTrigger) > 0)
                                            {
                                                spriteBatch.Draw(controllerLeftTrigger, new Rectangle((int)position.X - 50, (int)position.Y, controllerX.Width / 2, controllerX.Height / 2), Color.White);
                                            }

                                            if ((button & Buttons.LeftThumbstickRight) > 0)
                                            {
                                                spriteBatch.Draw(controllerRightStick, new Rectangle((int)position.X - 50, (int)position.Y, controllerX.Width / 2, controllerX.Height / 2), Color.White);
                                            }
                                            if ((button & Buttons.LeftThumbstickLeft) > 0)
                                            {
                                                spriteBatch.Draw(controllerLeftStick, new Rectangle((int)position.X - 50, (int)position.Y, controllerX.Width / 2, controllerX.Height / 2), Color.White);
                                            }

                                            if ((button & Buttons.A) > 0)
                                            {
                                                spriteBatch.Draw(controllerA, new Rectangle((int)position.X, (int)position.Y, controllerX.Width / 2, controllerX.Height / 2), Color.White);
                                            }
                                            if ((button & Buttons.B) > 0)
                                            {
                                                spriteBatch.Draw(controllerB, new Rectangle((int)position.X, (int)position.Y, controllerX.Width / 2, controllerX.Height / 2), Color.White);
                                            }
                                            if ((button & Buttons.X) > 0)
                                            {
                                                spriteBatch.Draw(controllerX, new Rectangle((int)position.X, (int)position.Y, controllerX.Width / 2, controllerX.Height / 2), Color.White);
                                            }
                                            if ((button & Buttons.Y) > 0)
                                            {
                                                spriteBatch.Draw(controllerY, new Rectangle((int)position.X, (int)position.Y, controllerX.Width / 2, controllerX.Height / 2), Color.White);
                                            }
                                        }
                                        // The attack's display name comes from its attack object,
                                        // not the move name. It is drawn one controllerY width to
                                        // the right, and the next row starts 40 pixels down with x
                                        // reset.
                                        attackName = attack.attackObject.Name;
                                        position.X += controllerY.Width;

                                        spriteBatch.DrawString(textFont, attackName, position, unselectedTextColor);
                                        i++;
                                        position.Y += 40;
                                        position.X = graphics.GraphicsDevice.Viewport.Width / 5;
                                    }
                                }
                            }

                            // The last row shows the sprint control. Its icon depends on
                            // NewControllerSetUp: the left stick when it is set, the right trigger
                            // otherwise.
                            if (player.NewControllerSetUp)
                                spriteBatch.Draw(controllerLeftStick, new Rectangle((int)position.X, (int)position.Y, controllerX.Width / 2, controllerX.Height / 2), Color.White);
                            else
                                spriteBatch.Draw(controllerRightTrigger, new Rectangle((int)position.X, (int)position.Y, controllerX.Width / 2, controllerX.Height / 2), Color.White);
                            position.X = position.X + controllerY.Width; 
                            spriteBatch.DrawString(textFont, "Sprint : Abilities Disabled", position, unselectedTextColor);
                        }
                    }
                    spriteBatch.End();
                    DrawAandBButtons(true, false, false, false);
                }
                else if (menuState == Menus.HighScoreMenu)
                {
                    // High scores during play follow the same rules as the start-screen copy: zero
                    // times and -1 scores are empty slots, and names are placed by counting
                    // non-empty entries. Positions come from the device's title-safe area.
                    spriteBatch.Begin();

                    if( mazeRaceHighScores.Count == 0 && quickPlayHighScores.Count == 0 )
                    {
                        spriteBatch.DrawString(textFont, "No scores yet!", new Vector2( GraphicsDevice.Viewport.TitleSafeArea.Right/ 2, 300 ), Color.White);
                    }
                    else if (mazeRaceHighScores[0] == 0 && quickPlayHighScores.Count == -1)
                    {
                        spriteBatch.DrawString(textFont, "No scores yet!", new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Right / 2, 300), Color.White);
                    }
                    else
                    {
                        int k = 1;
                        spriteBatch.DrawString(textFont, "Maze Race High Scores", new Vector2( GraphicsDevice.Viewport.TitleSafeArea.Right/ 2 + 100, 160 ), Color.White);
                        int y = 0;
                        spriteBatch.DrawString(textFont, "NAME", new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Right / 2 + 280, 200 + y), Color.White);

                        spriteBatch.DrawString(textFont, "TIME", new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Right / 2 + 130, 200 + y), Color.White);
                        y += 40;
                        foreach (var score in mazeRaceHighScores)
                        {
                            if (score == 0)
                            {
                                spriteBatch.DrawString(textFont, "No scores yet", new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Right / 2 + 100, 200 + y), Color.White);
                            }
                            else
                            {
                                spriteBatch.DrawString(textFont, k.ToString() + ".", new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Right / 2 + 100, 200 + y), Color.White);
                                spriteBatch.DrawString(textFont, Timer.PrintTimeFromMilliSeconds(score), new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Right / 2 + 130, 200 + y), Color.White);
                                y += 40;
                                k++;
                            }
                        }
                      
                        y = 40;
                        foreach (var name in mazeRaceHighScoresNames)
                        {
                            if (name != "")
                            {
                                spriteBatch.DrawString(textFont, name, new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Right / 2 + 280, 200 + y), Color.White);
                                y += 40;
                            }
                        }

                        spriteBatch.DrawString(textFont, "Quick Play High Scores", new Vector2( GraphicsDevice.Viewport.TitleSafeArea.Left + 50, 160 ), Color.White);
                        
                        y = 0;
                        k = 1;
                        spriteBatch.DrawString(textFont, "NAME", new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Left + 170, 200 + y), Color.White);
                        spriteBatch.DrawString(textFont, "SCORE", new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Left + 70, 200 + y), Color.White);
                        y += 40;
                        foreach (var score in quickPlayHighScores)
                        {
                            if (score == -1)
                            {
                                continue;
                            }
                            else
                            {
                                spriteBatch.DrawString(textFont, k.ToString() + ".", new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Left + 50, 200 + y), Color.White);
                                spriteBatch.DrawString(textFont, score.ToString(), new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Left + 90, 200 + y), Color.White);
                                y += 40;
                                k++;
                            }
                        }
                        
                        y = 40;
                        foreach (var name in quickPlayHighScoresNames)
                        {
                            if (name != "")
                            {
                                spriteBatch.DrawString(textFont, name, new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Left + 160, 200 + y), Color.White);
                                y += 40;
                            }
                        }
                    }
                    spriteBatch.End();
                    DrawAandBButtons(false, true, false, false);
                }
                else if (menuState == Menus.DialogueMenu)
                {
                    // The dialogue box's left edge is width/2 - width/3 + 30, and its top is
                    // height/2 - height/4 + 29. For example, 1280x720 gives (244, 209), using
                    // integer division.
                    int boxStartY = graphics.GraphicsDevice.Viewport.Width / 2;
                    float dialogueStartX = boxStartY - graphics.GraphicsDevice.Viewport.Width / 3 + 30;
                    int dialogueStartY = graphics.GraphicsDevice.Viewport.Height / 2;
                    Vector2 position = new Vector2(dialogueStartX, dialogueStartY - graphics.GraphicsDevice.Viewport.Height/4 + 29);

                    // Only the first talk in the list is shown, and only if a talker text exists
                    // under its name. That text is moved to the box position before it draws
                    // itself.
                    if (dialogue.Talks != null && dialogue.Talks.Count > 0)
                    {
                        if (talkerTextDictionary.ContainsKey(dialogue.Talks[0].Name))
                        {
                            spriteBatch.Begin();
                            spriteBatch.Draw(dialogueBox, position, Color.White);
                            talkerTextDictionary[dialogue.Talks[0].Name].Position = position;
                            talkerTextDictionary[dialogue.Talks[0].Name].Draw(spriteBatch);
                            spriteBatch.End();
                        }
                    }

                }
                else if (menuState == Menus.CharacterInfoMenu)
                {
                    // The character info screen is a vertical list of the matching player's moves.
                    // Each row shows the face-button icons and then the attack's name and
                    // description.
                    spriteBatch.Begin();
                    int i = 0;
                    foreach (var player in players)
                    {
                        if (player.PlayersIndex == playerIndex)
                        {
                            Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 100);
                            spriteBatch.DrawString(textFont, player.Name, new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 100), unselectedTextColor);
                            position.Y += 40;
                            int j = 0;
                            foreach (Move move in player.InputAttack.MoveList.Moves)
                            {
                                foreach (Buttons button in move.Sequence)
                                {
                                    Buttons direction = Direction.FromButtons(button);


                                    // Only the A, X, Y and B flags are drawn here. All icons go at
                                    // the same spot at the row's start, where the text is drawn
                                    // too.
                                    if ((button & Buttons.A) > 0)
                                    {
                                        spriteBatch.Draw(controllerA, new Rectangle((int)position.X, (int)position.Y, controllerX.Width / 2, controllerX.Height / 2), Color.White);
                                    }
                                    if ((button & Buttons.X) > 0)
                                    {
                                        spriteBatch.Draw(controllerX, new Rectangle((int)position.X, (int)position.Y, controllerX.Width / 2, controllerX.Height / 2), Color.White);
                                    }
                                    if ((button & Buttons.Y) > 0)
                                    {
                                        spriteBatch.Draw(controllerY, new Rectangle((int)position.X, (int)position.Y, controllerX.Width / 2, controllerX.Height / 2), Color.White);
                                    }
                                    if ((button & Buttons.B) > 0)
                                    {
                                        spriteBatch.Draw(controllerB, new Rectangle((int)position.X, (int)position.Y, controllerX.Width / 2, controllerX.Height / 2), Color.White);
                                    }

                                }
                                // The label stays empty if no attack has the move's name. If
                                // several attacks match, the last one wins.
                                string attackName = "";
                                foreach (var attack in player.CharClass.ListOfAttacks)
                                {
                                    if (attack.Name == move.Name)
                                    {
                                        attackName = attack.attackObject.Name;
                                        attackName += " - " + attack.attackObject.Description;

                                    }
                                }

                                spriteBatch.DrawString(textFont, attackName, position, unselectedTextColor);
                                position.X += textFont.MeasureString(attackName).X;
                                i++;
                                position.Y += 40;
                                // Each row returns to the left margin of width/2 - 100. i is never
                                // reset inside the player loop, so a second matching player's name
                                // would start below the first one's rows.
                                position.X = graphics.GraphicsDevice.Viewport.Width / 2 - 100;
                            }
                        }

                    }
                    spriteBatch.End();
                    DrawAandBButtons(false, true, false, false);
                }
                else if (menuState == Menus.CharacterEnterGameMenu)
                {
                    // The character-enter options use the standard grid with the background panels
                    // and both hints.
                    spriteBatch.Begin();
                    int i = 0;
                    foreach (var item in characterEnterGameMenu.ItemList)
                    {
                        Vector2 measure = textFont.MeasureString(item);
                        Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 300);
                        if (i == characterEnterGameMenu.SelectedItem)
                        {
				            DrawBackgroundForText(measure,position,true);
                            spriteBatch.Draw(menuSelectBubble, new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 130, i * 40 + 304 ), Color.White);
                            spriteBatch.DrawString(textFont, item, position, selectedTextColor);
                        }
                        else
                        {
                        DrawBackgroundForText(measure,position,false);
                            spriteBatch.DrawString(textFont, item, position, unselectedTextColor);
                        }
                        i++;
                    }
                    spriteBatch.End();
                    DrawAandBButtons(true, true, false, false);
                }
                else if (menuState == Menus.ExitGameMenu)
                {
                    // The exit confirmation uses the standard grid and passes only the first
                    // button flag.
                    spriteBatch.Begin();
                    int i = 0;
                    foreach (var item in exitGameMenu.ItemList)
                    {
                        Vector2 measure = textFont.MeasureString(item);
                        Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 300);
                        if (i == exitGameMenu.SelectedItem)
                        {
				            DrawBackgroundForText(measure,position,true);
                            spriteBatch.Draw(menuSelectBubble, new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 130, i * 40 + 304 ), Color.White);
                            spriteBatch.DrawString(textFont, item, position, selectedTextColor);
                        }
                        else
                        {
                    			DrawBackgroundForText(measure,position,false);
                            spriteBatch.DrawString(textFont, item, position, unselectedTextColor);
                        }
                        i++;
                    }
                    spriteBatch.End();
                    DrawAandBButtons(true, false, false, false);
                }
                else if (menuState == Menus.CreateCharacterMenu)
                {
                    // Character creation while players already exist (the earlier branch covers
                    // the start case). Without a device, the warning appears only when the list is
                    // empty.
                    spriteBatch.Begin();
                    if (Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]) && device != null)
                    {
                        spriteBatch.DrawString(textFont, Gamer.SignedInGamers[playerIndex].Gamertag, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, 200), Color.White);
                    }
                    else
                    {
                        if (players.Count == 0)
                        {
                            string save = "No device was selected, so progress will not be saved.";
                            spriteBatch.DrawString(textFont, save, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, 200), Color.White);
                        }
                    }
                    int i = 0;
                    foreach (var item in createCharacterMenu.ItemList)
                    {
                        Vector2 measure = textFont.MeasureString(item);
                        Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 300);
                        if (i == createCharacterMenu.SelectedItem)
                        {
				            DrawBackgroundForText(measure,position,true);
                            spriteBatch.Draw(menuSelectBubble, new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 130, i * 40 + 304 ), Color.White);
                            spriteBatch.DrawString(textFont, item, position, selectedTextColor);
                        }
                        else
                        {
                    			DrawBackgroundForText(measure,position,false);
                            spriteBatch.DrawString(textFont, item, position, unselectedTextColor);
                        }
                        i++;
                    }
                    spriteBatch.End();
                    DrawAandBButtons(true, true, false, false);

                }
                else if (menuState == Menus.GameOverMenu)
                {
                    // The game-over options use the standard grid, with the panel behind every
                    // row.
                    spriteBatch.Begin();
                    int i = 0;
                    foreach (var item in gameOverMenu.ItemList)
                    {
                        Vector2 measure = textFont.MeasureString(item);
                        Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 300);
                        if (i == gameOverMenu.SelectedItem)
                        {
				            DrawBackgroundForText(measure,position,true);
                            spriteBatch.Draw(menuSelectBubble, new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 130, i * 40 + 304 ), Color.White);
                            spriteBatch.DrawString(textFont, item, position, selectedTextColor);
                        }
                        else
                        {
				            DrawBackgroundForText(measure,position,false);
                            spriteBatch.DrawString(textFont, item, position, unselectedTextColor);
                        }
                        i++;

                    }
                    spriteBatch.End();
                    DrawAandBButtons(true, false, false, false);
                }
                else if (menuState == Menus.LoadSaveGamesMenu)
                {
                    // The load-saves screen when players exist. It is drawn over the splash like
                    // the start-time version, but with the gamertag at y 250 and the start hint
                    // when there is no device.
                    if (device == null)
                    {
                        spriteBatch.Begin();
                        spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                        if ((signin || Guide.IsVisible) && Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]))
                        {
                            spriteBatch.DrawString(textFont, Gamer.SignedInGamers[playerIndex].Gamertag, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 130, 250), Color.White);
                        }
                        DrawStartButton();
                        spriteBatch.End();
                        DrawAandBButtons(false, true, false, false);
                    }
                    else
                    {
                        spriteBatch.Begin();
                        spriteBatch.Draw(splashScreen, new Vector2(0, 0), Color.White);

                        if ((signin || Guide.IsVisible) && Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]))
                        {
                            spriteBatch.DrawString(textFont, Gamer.SignedInGamers[playerIndex].Gamertag, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 130, 250), Color.White);
                        }
                        int i = 0;
                        if (loadSaveGamesMenu.ItemList.Count > 0)
                        {
                            if (loadSaveGamesMenu.IndexTopOfList > 0)
                            {
                                // The arrows here sit at x 400 instead of 450. The window follows
                                // the selection by one row per frame, as in the start-time list.
                                spriteBatch.Draw(upArrow, new Vector2(400, 300), Color.White);
                            }
                            if (loadSaveGamesMenu.IndexBottomOfList < loadSaveGamesMenu.ItemList.Count - 1)
                            {
                                spriteBatch.Draw(downArrow, new Vector2(400, 364), Color.White);
                            }
                            if (loadSaveGamesMenu.SelectedItem < loadSaveGamesMenu.IndexTopOfList)
                            {
                                loadSaveGamesMenu.IndexBottomOfList -= 1;
                                loadSaveGamesMenu.IndexTopOfList -= 1;
                            }

                            if (loadSaveGamesMenu.SelectedItem > loadSaveGamesMenu.IndexBottomOfList)
                            {
                                loadSaveGamesMenu.IndexBottomOfList += 1;
                                loadSaveGamesMenu.IndexTopOfList += 1;
                            }

                            int count = 0;
                            foreach (string item in loadSaveGamesMenu.ItemList)
                            {
                                // The window filter and row renumbering are the same as in the
                                // start-time list. Items outside top..bottom still advance both
                                // counters.
                                if (loadSaveGamesMenu.IndexBottomOfList >= count && loadSaveGamesMenu.IndexTopOfList <= count)
                                {
                                    Vector2 measure = textFont.MeasureString(item);
                                    Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, (i - loadSaveGamesMenu.IndexTopOfList) * 40 + 300);
                                    if (i == loadSaveGamesMenu.SelectedItem)
                                    {
                                        DrawBackgroundForText(measure, position, true);
                                        spriteBatch.Draw(menuSelectBubble, new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 130, (i - loadSaveGamesMenu.IndexTopOfList) * 40 + 304 ), Color.White);
                                        spriteBatch.DrawString(textFont, item, position, selectedTextColor);
                                    }
                                    else
                                    {
                                        DrawBackgroundForText(measure, position, false);
                                        spriteBatch.DrawString(textFont, item, position, unselectedTextColor);
                                    }

                                    i++;
                                    count++;
                                }
                                else
                                {
                                    count++;
                                    i++;
                                }
                            }
                        }
                        else
                        {
                            spriteBatch.DrawString(textFont, "No saved games have been found.", new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 300), unselectedTextColor);
                        }
                        spriteBatch.End();
                        DrawAandBButtons(true, true, true, true);
                    }
                }
                else if (menuState == Menus.AutoTarget)
                {
                    // The auto-target options use the standard grid, panels and both hints.
                    spriteBatch.Begin();
                    int i = 0;
                    foreach (var item in autoTargetMenu.ItemList)
                    {
                        Vector2 measure = textFont.MeasureString(item);
                        Vector2 position = new Vector2( graphics.GraphicsDevice.Viewport.Width/ 2 - 100, i * 40 + 300);
                        if (i == autoTargetMenu.SelectedItem)
                        {
				            DrawBackgroundForText(measure,position,true);
                            spriteBatch.Draw(menuSelectBubble, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 130, i * 40 + 304), Color.White);
                            spriteBatch.DrawString(textFont, item, position, selectedTextColor);
                        }
                        else
                        {
				            DrawBackgroundForText(measure,position,false);
                            spriteBatch.DrawString(textFont, item, position, unselectedTextColor);
                        }
                        i++;
                    }
                    spriteBatch.End();
                    DrawAandBButtons(true, true, false, false);
                }
                else if (menuState == Menus.NewController)
                {
                    spriteBatch.Begin();
                    int i = 0;
                    foreach (var item in newControllerMenu.ItemList)
                    {
                        Vector2 measure = textFont.MeasureString(item);
                        // The new-controller list is left-aligned at a quarter of the viewport
                        // width, with the bubble 30 pixels left of it instead of the centered
                        // layout.
                        Vector2 position = new Vector2(graphics.GraphicsDevice.Viewport.Width / 4, i * 40 + 300);
                        if (i == newControllerMenu.SelectedItem)
                        {
                            DrawBackgroundForText(measure, position, true);
                            spriteBatch.Draw(menuSelectBubble, new Vector2(graphics.GraphicsDevice.Viewport.Width / 4 - 30, i * 40 + 304), Color.White);
                            spriteBatch.DrawString(textFont, item, position, selectedTextColor);
                        }
                        else
                        {
                            DrawBackgroundForText(measure, position, false);
                            spriteBatch.DrawString(textFont, item, position, unselectedTextColor);
                        }
                        i++;
                    }
                    spriteBatch.End();
                    DrawAandBButtons(true, true, false, false);
                }
                else if (menuState == Menus.SelectSkillsMenu)
                {
                    spriteBatch.Begin();
                    int i = 0;
                    foreach (var item in selectSkillsMenu.ItemList)
                    {
                        // The skill rows have no background panel. The selected row is white with
                        // the bubble.
                        if (i == selectSkillsMenu.SelectedItem)
                        {
                            spriteBatch.Draw(menuSelectBubble, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 130, i * 40 + 304), Color.White);
                            spriteBatch.DrawString(textFont, item, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, i * 40 + 300), Color.White);
                        }
                        else
                        {
                            spriteBatch.DrawString(textFont, item, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, i * 40 + 300), unselectedTextColor);
                        }

                        foreach (var player in players)
                        {
                            if (player.PlayersIndex == playerIndex)
                            {
                                // For the active player, any move whose name equals the row text
                                // gets an icon for the first button of its sequence. A, B, X and Y
                                // are each placed 10 pixels further right, from width/2 - 150 to
                                // width/2 - 120.
                                foreach (Move move in player.InputAttack.Moves)
                                {
                                    if (move.Name == item)
                                    {
                                        if (move.Sequence[0] == Buttons.A)
                                        {
                                            spriteBatch.Draw(controllerA, new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - 150, (i * 40) + 300, controllerA.Width / 2, controllerA.Height / 2), Color.White);
                                        }

                                        if (move.Sequence[0] == Buttons.B)
                                        {
                                            spriteBatch.Draw(controllerB, new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - 140, (i * 40) + 300, controllerA.Width / 2, controllerA.Height / 2), Color.White);
                                        }

                                        if (move.Sequence[0] == Buttons.X)
                                        {
                                            spriteBatch.Draw(controllerX, new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - 130, (i * 40) + 300, controllerA.Width / 2, controllerA.Height / 2), Color.White);
                                        }

                                        if (move.Sequence[0] == Buttons.Y)
                                        {
                                            spriteBatch.Draw(controllerY, new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - 120, (i * 40) + 300, controllerA.Width / 2, controllerA.Height / 2), Color.White);
                                        }
                                    }
                                }
                            }
                        }
                        i++;
                    }
                    spriteBatch.End();
                    DrawAandBButtons(true, true, false, false);
                }
                else if (menuState == Menus.VolumeMenu)
                {
                    spriteBatch.Begin();
                    // Every item in volumeMenu draws the same heading and bar at the same spot, so
                    // the list only has to be non-empty for the bar to appear.
                    foreach (var item in volumeMenu.ItemList)
                    {
                        spriteBatch.DrawString(textFont, "Volume", new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100, 250), Color.White);
                        // barLevel moves in steps of 0.1, giving ten segments. A segment is yellow
                        // while barLevel < volumeLevel. For example, volume 0.35 lights segments
                        // 0, 0.1, 0.2 and 0.3. Yellow segments start at width/2 - 200 and white
                        // ones at width/2 - 100, both 32 pixels apart.
                        for (float barLevel = 0; barLevel < 1; barLevel += 0.1f)
                        {
                            if (barLevel < volumeLevel)
                            {
                                spriteBatch.Draw(barIcon, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 200 + (barLevel * 320), 300), Color.Yellow);
                            }
                            else
                            {
                                spriteBatch.Draw(barIcon, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 100 + (barLevel * 320), 300), Color.White);
                            }
                        }
                    }
                    spriteBatch.End();
                    DrawAandBButtons(false, true, false, false);
                }
                else if (menuState == Menus.MapMenu)
                {
                    // The helper map draws itself with no batch opened here. It marks the cell of
                    // the first player in the list, so players must not be empty in this state.
                    tileMap.SmallHelperMap.Draw(spriteBatch, box, GraphicsDevice.Viewport.TitleSafeArea, tileMap.GetWidth(), tileMap.GetHeight(), xmark, Engine.ConvertPositionToCell(players[0].AnimatedSprite.Position));
                    DrawAandBButtons(false, true, false, false);
                }
                else if (menuState == Menus.EndLevel)
                {
                    spriteBatch.Begin();

                    // The end-level banner is drawn at half alpha and scale 2, offset by its
                    // unscaled size. As with the level title, this centers it on the screen, with
                    // no camera offset because this batch is screen space.
                    string clock = "Level Cleared!";

                    float x = this.graphics.GraphicsDevice.Viewport.Width / 2;


                    Vector2 levelPosition = new Vector2(x, this.graphics.GraphicsDevice.Viewport.Height / 2);

                    Vector2 middle = textFont.MeasureString(clock);

                    spriteBatch.DrawString(textFont, clock, levelPosition - middle , new Color(Color.White.R, Color.White.G, Color.White.B, (float)0.5), 0, Vector2.Zero, 2, SpriteEffects.None, 0);

                    spriteBatch.End();
                }
            }
            
            // The base call runs after every branch, so any drawable components registered with
            // the game draw over this frame's output.
            base.Draw(gameTime);
        }
        #endregion

    }
}
