/*
 * Handles the game's map events, spawns and removes game objects, and draws menu backgrounds and
 * controller button hints for the ZombieGame class. TriggerEvent looks up an event by number in
 * the tile map's event layer and branches on its exact runtime type. It then changes shared game
 * state: menu state, dialogue, loading and game-over flags, the camera, and the render, flock and
 * allegiance lists. SpawnZombies and DeleteSoldier keep those lists consistent when objects are
 * added or removed. The background helpers must be called while a sprite batch is open, because
 * they end it and begin it again.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using TileEngine;

#endregion
namespace TileGame
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class ZombieGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Matches the event's type exactly with GetType, so a subclass of an event type falls
        /// through every branch and nothing happens. Each handled branch sets Triggered on the
        /// event.
        /// </summary>
        private void TriggerEvent(int eventNumber)
        {
            //check for specific events here
            if (tileMap.eventLayer.eventsDict[eventNumber].GetType() == typeof(ChangeLevel))
            {
                tileMap.eventLayer.eventsDict[eventNumber].Triggered = true;
                // Mode flags are checked in order: quick play, maze race, tutorial, battle, then
                // story progression. Only the first one that is set decides what the level end
                // does.
                if (quickPlay == true)
                {
                    // In quick play every exit just advances quickPlayLevel and sets loading, so
                    // the next map loads with no menu shown.
                    quickPlayLevel++;
                    menuState = Menus.NoMenu;
                    loading = true;
                }
                else if (mazeRace == true)
                {
                    // A maze race runs quickPlayLevel up to 3. For example, at level 2 it becomes
                    // 3 and loads; at level 3 the race ends and the high score menu opens.
                    if (quickPlayLevel < 3)
                    {
                        quickPlayLevel++;
                        menuState = Menus.NoMenu;
                        loading = true;
                    }
                    else
                    {
                        // The score is saved only when a storage device exists and is connected,
                        // quick play is off, the game is not in trial mode, and a gamer is signed
                        // in at the first player's index.
                        if (device != null && quickPlay == false && device.IsConnected == true && Guide.IsTrialMode == false && Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[players[0].PlayersIndex]) == true)
                            SaveHighScore(timer, -1);

                        menuState = Menus.HighScoreMenu;
                        // Setting the previous state to StartMenu makes leaving the high score
                        // menu return to the start menu.
                        previousMenuState = Menus.StartMenu;
                    }
                }
                else if (tutorial == true)
                {
                    // Only the last tutorial map ends the tutorial. Earlier maps increment
                    // currentLevel and set loading to move to the next tutorial map.
                    if (currentLevel >= tutorialMapProperties.Count - 1)
                    {
                        // If CurrentItem is the last completed-task index, three talks are queued:
                        // the previous completion, the current task and its completion. For
                        // example, with 5 completed tasks and CurrentItem 4, it queues
                        // CompletedTasks[3], Tasks[4] and CompletedTasks[4].
                        if (tut.CompletedTasks.Count - 1 == tut.CurrentItem)
                        {
                            dialogue.Talks.Add(tut.CompletedTasks[tut.CurrentItem - 1]);
                            dialogue.Talks.Add(tut.Tasks[tut.CurrentItem]);
                            dialogue.Talks.Add(tut.CompletedTasks[tut.CurrentItem]);
                        }
                        else if (tut.CompletedTasks.Count - 1 > tut.CurrentItem)
                        {
                            // When more items remain, it queues the current completion followed by
                            // the next task's instructions.
                            dialogue.Talks.Add(tut.CompletedTasks[tut.CurrentItem]);
                            dialogue.Talks.Add(tut.Tasks[tut.CurrentItem + 1]);
                        }
                        menuState = Menus.DialogueMenu;
                        gameOver = true;
                    }
                    else
                    {
                        currentLevel += 1;
                        loading = true;
                    }
                }
                else if (battleMode == true)
                {
                    // With one player, that player is declared the winner. With two players,
                    // player 0 wins while its HitPoints are above zero; otherwise player 1 wins.
                    if (players.Count == 1)
                        dialogue.Talks.Add(new Talk(players[0].Name, "Victory!"));
                    else if (players.Count == 2)
                    {
                        if (players[0].HitPoints > 0)
                        {
                            dialogue.Talks.Add(new Talk(players[0].Name, "Victory!"));
                        }
                        else
                        {
                            dialogue.Talks.Add(new Talk(players[1].Name, "Victory!"));
                        }
                    }
                    menuState = Menus.DialogueMenu;
                    dialogue.Enabled = true;
                    dialogue.Visible = true;
                    // gameOver is set together with the dialogue menu, so the match ends once the
                    // victory talk is shown.
                    gameOver = true;
                }
                else if (tileMap.QuoteAtEnd == true)
                {
                    // A map flagged QuoteAtEnd replaces the dialogue with one "New Skill!" talk
                    // per player, taken from GetEndingSkillQuote for the current level.
                    raceToEnd = false;
                    raceToEnd = false;
                    menuState = Menus.DialogueMenu;
                    victory = false;
                    dialogue.Enabled = true;
                    dialogue.Visible = true;
                    dialogue.Talks = new List<Talk>();
                    string quote = "";

                    // The player-count checks keep the indexing within range, giving zero, one or
                    // two skill talks.
                    if (players.Count >= 1)
                    {
                        quote = players[0].GetEndingSkillQuote(currentLevel);
                        dialogue.Talks.Add(new Talk("New Skill!", quote));
                    }

                    if (players.Count >= 2)
                    {
                        quote = players[1].GetEndingSkillQuote(currentLevel);
                        dialogue.Talks.Add(new Talk("New Skill!", quote));
                    }
                    

                }
                else if (currentLevel < tileMapProperties.Count - 1)
                {
                    raceToEnd = false;
                    raceToEnd = false;
                    menuState = Menus.DialogueMenu;
                    victory = false;
                    dialogue.Enabled = true;
                    dialogue.Visible = true;
                    dialogue.Talks = new List<Talk>();
                    dialogue.Talks = Quotes.GetEndQuotes(currentLevel, players[0].Name);
                }
                else
                {
                    // Finishing the final story level is the only path here that sets victory to
                    // true.
                    menuState = Menus.DialogueMenu;
                    victory = true;
                    dialogue.Enabled = true;
                    dialogue.Visible = true;
                    dialogue.Talks = new List<Talk>();
                    dialogue.Talks.Add(new Talk("Congratulations", "You have finished the game!"));
                    gameOver = true;
                }
            }
            else if (tileMap.eventLayer.eventsDict[eventNumber].GetType() == typeof(SpawnZombies))
            {
                // RunEvent takes the collision layer, camera, viewport size and the zombie and
                // human lists. It returns a map from spawn points to template objects, and each
                // template is rebuilt below from its loaded texture.
                Dictionary<Point, GameObject> b = tileMap.eventLayer.eventsDict[eventNumber].RunEvent(tileMap.CollisionLayer, camera, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height, zombieList, humanList);
                // currentFlock counts spawn events. The BossFight branch uses it as the new
                // flock's first constructor argument.
                currentFlock++;

                if (tileMap.eventLayer.eventsDict[eventNumber].FreezeCamera == true)
                {
                    // The freeze song starts only on the transition into a frozen camera, so
                    // repeated spawns do not restart the music. newSongCounter is reset along with
                    // it.
                    if (freezeCamera == false)
                    {
                        MediaPlayer.Play(freezeScreenSong);
                        newSongCounter = 0;
                    }

                    freezeCamera = true;



                    // Starts the incoming-message display with a 3-second lifetime and a size of
                    // zero.
                    displayIncomingMessageTime = 3.0f;
                    displayIncomingSize = 0.0f;
                    displayIncomingMsg = true;
                }

                foreach (KeyValuePair<Point, GameObject> newZombie in b)
                {
                    // The object is recreated from the texture file tied to the returned template.
                    // Setting texture.Name to the file name lets GetGameObjectFromTexture work out
                    // the object type.
                    string Filename = ListofGameObjects.FileNameForGameObject(newZombie.Value);
                    Texture2D texture = Content.Load<Texture2D>(Filename);
                    texture.Name = Filename;
                    GameObject zombie = ListofGameObjects.GetGameObjectFromTexture(texture);
                    zombie.AnimatedSprite.Position = new Vector2(newZombie.Key.X, newZombie.Key.Y);
                    zombie.ActionState = GameObject.State.Resting;

                    // Objects left at Vector2.Zero are still added to an allegiance list, but they
                    // join no flock and are not rendered.
                    if (zombie.AnimatedSprite.Position != Vector2.Zero)
                    {
                        if (zombie.allegiance == "humans")
                        {
                            // flockList[0], [1] and [2] hold the human, zombie and neutral flocks,
                            // matched by the allegiance string.
                            flockList[0].Members.Add(zombie);
                            zombie.flock = flockList[0];
                        }
                        else if (zombie.allegiance == "zombies")
                        {
                            flockList[1].Members.Add(zombie);
                            zombie.flock = flockList[1];
                        }
                        else if (zombie.allegiance == "neutrals")
                        {
                            flockList[2].Members.Add(zombie);
                            zombie.flock = flockList[2];
                        }

                        renderList.Add(zombie);
                    }

                    // Any allegiance other than "humans" or "zombies" goes into neutralList, so
                    // every spawned object ends up in exactly one list.
                    if (zombie.allegiance == "humans")
                        humanList.Add(zombie);
                    else if (zombie.allegiance == "zombies")
                        zombieList.Add(zombie);
                    else
                        neutralList.Add(zombie);
                }

                if (tileMap.eventLayer.eventsDict[eventNumber].FreezeCameraUntilDead == true && tileMap.eventLayer.eventsDict[eventNumber].FreezeCamera == true)
                {
                    // Centres the camera on the event. Position is scaled by 64 into sprite units,
                    // then half the viewport is subtracted. For example, Position (10,5) on a
                    // 1280x720 viewport gives (640,320) minus (640,360), which is (0,-40).
                    camera.Destination = new Vector2((tileMap.eventLayer.eventsDict[eventNumber].Position.X * 64), (tileMap.eventLayer.eventsDict[eventNumber].Position.Y * 64)) - new Vector2(GraphicsDevice.Viewport.Width / 2,GraphicsDevice.Viewport.Height / 2);
                }


                // Resetting CurrentTimeToEvent to TimeToRepeat starts the countdown again, so a
                // repeating spawn can fire again.
                tileMap.eventLayer.eventsDict[eventNumber].CurrentTimeToEvent = (float)tileMap.eventLayer.eventsDict[eventNumber].TimeToRepeat;
                tileMap.eventLayer.eventsDict[eventNumber].Triggered = true;
            }
            else if (tileMap.eventLayer.eventsDict[eventNumber].GetType() == typeof(BossFight))
            {
                // Unlike the SpawnZombies branch, this call passes humanList before zombieList.
                Dictionary<Point, GameObject> b = tileMap.eventLayer.eventsDict[eventNumber].RunEvent(tileMap.CollisionLayer, camera, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height, humanList, zombieList);
                // All bosses from this event share one new flock, built with currentFlock and
                // fixed parameters.
                Flock f = new Flock(currentFlock,100,50,0.1f);
                currentFlock++;

                if (tileMap.eventLayer.eventsDict[eventNumber].FreezeCamera == true)
                {
                    MediaPlayer.Play(freezeScreenSong);
                    newSongCounter = 0;
                    freezeCamera = true;
                }

                foreach (KeyValuePair<Point, GameObject> newEnemy in b)
                {
                    // The boss type comes from the event's Name, prefixed with "TileEngine.".
                    // Every returned entry gets that same type, placed at the event position
                    // rather than at the entry's key.
                    GameObject zombie = ListofGameObjects.CheckType("TileEngine." + tileMap.eventLayer.eventsDict[eventNumber].Name);
                    string Filename = ListofGameObjects.FileNameForGameObject(zombie);
                    Texture2D texture = Content.Load<Texture2D>(Filename);
                    texture.Name = Filename;
                    zombie = ListofGameObjects.GetGameObjectFromTexture(texture);
                    zombie.AnimatedSprite.Position = tileMap.eventLayer.eventsDict[eventNumber].Position * 64;
                    // Boss hit points scale with the number of players. For example, 300 HP with
                    // two players becomes 600.
                    zombie.HitPoints *= players.Count;
                    zombie.flock.SpottedTarget = true;
                    f.Members.Add(zombie);
                    zombie.flock = f;
                    renderList.Add(zombie);
                    
                    if (zombie.allegiance == "humans")
                        humanList.Add(zombie);
                    else
                        zombieList.Add(zombie);
                    
                    // Every spawned boss is added to bosses and stored as the event's GameObj.
                    // With several entries, GameObj ends up holding the last one.
                    bosses.Add(zombie);
                    tileMap.eventLayer.eventsDict[eventNumber].GameObj = zombie;

                    // Only zombie-allegiance bosses lock the camera. Adding them to
                    // freezeCameraUntilDeadGameObjects ties the camera to the boss staying alive.
                    if (tileMap.eventLayer.eventsDict[eventNumber].FreezeCameraUntilDead == true && tileMap.eventLayer.eventsDict[eventNumber].FreezeCamera == true && zombie.allegiance == "zombies")
                    {
                        camera.Destination = new Vector2((tileMap.eventLayer.eventsDict[eventNumber].Position.X * 64), (tileMap.eventLayer.eventsDict[eventNumber].Position.Y * 64)) - new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height / 2);
                        freezeCameraUntilDeadGameObjects.Add(zombie);
                    }
                    
                }
                tileMap.eventLayer.eventsDict[eventNumber].Triggered = true;
            }
            else if (tileMap.eventLayer.eventsDict[eventNumber].GetType() == typeof(StartDialogue))
            {
                menuState = Menus.DialogueMenu;
                // continueLeveling is set so play resumes after the dialogue closes.
                continueLeveling = true;
                dialogue.Visible = true;
                dialogue.Enabled = true;
                // The dialogue uses the event's own Talks list rather than a copy.
                dialogue.Talks = tileMap.eventLayer.eventsDict[eventNumber].Talks;
                tileMap.eventLayer.eventsDict[eventNumber].Triggered = true;
                // An event with no talks closes the menu straight away, so the player does not get
                // stuck on an empty dialogue.
                if (dialogue.Talks.Count <= 0)
                {
                    menuState = Menus.NoMenu;
                    dialogue.Visible = false;
                    dialogue.Enabled = false;
                }
            }
            else if (tileMap.eventLayer.eventsDict[eventNumber].GetType() == typeof(Doorways))
            {
                GameObject barrier;
                string Filename;
                Texture2D texture;

                // Only the first player's overlap with the door opens it. The event is marked
                // triggered only when that overlap happens.
                if (Rectangle.Intersect(players[0].AnimatedSprite.Rectangle(), ((Doorways)tileMap.eventLayer.eventsDict[eventNumber]).Door.AnimatedSprite.Rectangle()) != Rectangle.Empty)
                {

                    barrier = ListofGameObjects.CheckType("TileEngine." + tileMap.eventLayer.eventsDict[eventNumber].Name);
                    // When the door is on frame 0, it is replaced by a new object of the event's
                    // type at the event position, and that object is added to the render list.
                    if (((Doorways)tileMap.eventLayer.eventsDict[eventNumber]).Door.AnimatedSprite.CurrentFrame == 0)
                    {
                        Filename = ListofGameObjects.FileNameForGameObject(barrier);
                        texture = Content.Load<Texture2D>(Filename);
                        texture.Name = Filename;
                        barrier = ListofGameObjects.GetGameObjectFromTexture(texture);
                        barrier.AnimatedSprite.Position = tileMap.eventLayer.eventsDict[eventNumber].Position * 64;
                        ((Doorways)tileMap.eventLayer.eventsDict[eventNumber]).Door = barrier;
                        renderList.Add(barrier);
                    }

                    ((Doorways)tileMap.eventLayer.eventsDict[eventNumber]).Door.ActionState = GameObject.State.Moving;
                    ((Doorways)tileMap.eventLayer.eventsDict[eventNumber]).CurrentTimeToReset = ((Doorways)tileMap.eventLayer.eventsDict[eventNumber]).TimeToClose;
                    ((Doorways)tileMap.eventLayer.eventsDict[eventNumber]).Triggered = true;

                }

            }
            else if (tileMap.eventLayer.eventsDict[eventNumber].GetType() == typeof(FindStart))
            {
                tileMap.eventLayer.eventsDict[eventNumber].Triggered = true;
                // Reaching the start resets the timer to StartingTime and starts it. raceToEnd is
                // set, and a Goal object is placed at this event's position.
                timer.TimeLeft = timer.StartingTime;
                timer.Started = true;

                raceToEnd = true;

                GameObject goal = ListofGameObjects.CheckType("TileEngine.Goal");
                goal.AnimatedSprite.Position = tileMap.eventLayer.eventsDict[eventNumber].Position * 64;
                renderList.Add(goal);

            }
            else if (tileMap.eventLayer.eventsDict[eventNumber].GetType() == typeof(FindEnd))
            {
                tileMap.eventLayer.eventsDict[eventNumber].Triggered = true;
                timer.Started = false;

                // DeleteSoldier removes the item from renderList, which shifts later items down by
                // one. Decrementing i makes the loop check the item that moved into the freed
                // slot. Only MainCharacter objects remain.
                for (int i = 0; i < renderList.Count; i++)
                {
                    if (renderList[i].GetType().ToString() != "TileEngine.MainCharacter")
                    {
                        DeleteSoldier(renderList[i]);
                        i--;
                    }
                }

                camera.Destination = new Vector2((tileMap.eventLayer.eventsDict[eventNumber].Position.X * 64), (tileMap.eventLayer.eventsDict[eventNumber].Position.Y * 64)) - new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height / 2);
                raceToEnd = false;

                // This is the inverse of the save check: when any save requirement fails, the game
                // returns to the start menu. Otherwise it shows the high score menu, or stays
                // there if it is already open.
                if (menuState != Menus.HighScoreMenu && (device == null || quickPlay == true || device.IsConnected == false || Guide.IsTrialMode == true || Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[players[0].PlayersIndex]) == false))
                    menuState = Menus.StartMenu;
                else
                    menuState = Menus.HighScoreMenu;
            }
        }

        /// <summary>
        /// Maps a type name to a sprite and class. Any unknown name falls back to CommonZombie with
        /// the zombie1 sprite.
        /// </summary>
        private void SpawnZombies(Vector2 position, string typeOfSoldier)
        {
            Texture2D texture;
            GameObject zombie;
            if (typeOfSoldier == "CommonZombie")
            {
                texture = Content.Load<Texture2D>("Sprites/zombie1");
                zombie = new CommonZombie(texture);


            }
            else if (typeOfSoldier == "ZombieDog")
            {
                texture = Content.Load<Texture2D>("Sprites/zombiedog");
                zombie = new ZombieDog(texture);


            }
            else if (typeOfSoldier == "ZombieFatGuy")
            {
                texture = Content.Load<Texture2D>("Sprites/zombiefatguy");
                zombie = new ZombieFatGuy(texture);

            }

            else if (typeOfSoldier == "ZombieGrenadier")
            {
                texture = Content.Load<Texture2D>("Sprites/zombiegrenadier");
                zombie = new ZombieGrenadier(texture);

            }

            else if (typeOfSoldier == "ZombieBaby")
            {
                texture = Content.Load<Texture2D>("Sprites/zombiebaby");
                zombie = new ZombieBaby(texture);

            }
            else
            {
                texture = Content.Load<Texture2D>("Sprites/zombie1");
                zombie = new CommonZombie(texture);

            }
            // The first player decides the new zombie's initial action state.
            zombie.ActionState = players[0].SetZombieActionState(zombie);


            // Counts the spawn under the zombie's texture. The dictionary must already hold that
            // texture as a key, or the indexer throws.
            numberZombiesToSpawnDictionary[zombie.AnimatedSprite.Texture]++;


            // SpawnPosition adjusts the requested point using the collision layer, the sprite size
            // and the zombie's blocked tiles. The zombie then joins flockList[1], the zombie
            // flock, and the zombie and render lists.
            zombie.AnimatedSprite.Position = GameObject.SpawnPosition(position, tileMap.CollisionLayer, zombie.AnimatedSprite.Width, zombie.AnimatedSprite.Height, zombie.BlockedInts);
            flockList[1].Members.Add(zombie);
            zombie.flock = flockList[1];
            zombieList.Add(zombie);
            renderList.Add(zombie);
        }

        /// <summary>
        /// Removal mirrors how objects are added. Any allegiance other than humans or zombies is
        /// treated as neutral. Remove returns false rather than throwing when the object is absent,
        /// so deleting something that was never listed is harmless.
        /// </summary>
        private void DeleteSoldier(GameObject go)
        {
            if (go.allegiance == "humans")
                humanList.Remove(go);
            else if (go.allegiance == "zombies")
                zombieList.Remove(go);
            else
                neutralList.Remove(go);

            renderList.Remove(go);

            // Boss and MiniBoss flags decide which extra list the object is removed from.
            if (go.Boss == true)
                bosses.Remove(go);

            if (go.MiniBoss == true)
                miniBosses.Remove(go);
        }


        private void DeleteAttackObject(AttackObject ao)
        {
            attackObjectList.Remove(ao);
        }


        private void LoopSound(SoundEffect soundEffect)
        {
            // The instance is kept in a field, so the looping sound can be stopped later. Calling
            // this again replaces the field's reference with the new instance.
            instance = soundEffect.CreateInstance();
            instance.IsLooped = true;
            instance.Play();
        }

        /// <summary>
        /// The caller must already have begun spriteBatch, because this draws without calling
        /// Begin.
        /// </summary>
        private void DrawStartButton()
        {
            SpriteFont perticleFont = Content.Load<SpriteFont>(@"Fonts\Perticles");
            Rectangle safeArea = GraphicsDevice.Viewport.TitleSafeArea;

            // The Start icon is drawn at half the Y button's size in the safe area's lower-left
            // corner. The label sits half an icon width further right.
            spriteBatch.Draw(controllerStart, new Rectangle(safeArea.Left, safeArea.Bottom - controllerStart.Height, controllerY.Width / 2, controllerY.Height / 2), Color.White);
            spriteBatch.DrawString(perticleFont, "Connect Storage", new Vector2(safeArea.Left + controllerStart.Width / 2, safeArea.Bottom - controllerStart.Height), unselectedTextColor);
        }

        /// <summary>
        /// Draws a translucent lime rectangle with alpha 192 of 255 behind button text, sized to
        /// the measured string.
        /// </summary>
        private void DrawBackgroundForButtons(Vector2 stringLength, Vector2 position)
        {
            Texture2D texture = new Texture2D(GraphicsDevice, 1, 1, false, SurfaceFormat.Color);
            Color c = Color.LimeGreen;
            c.A = 192;
            texture.SetData(new[] { c });
            Rectangle rect = new Rectangle((int)position.X, (int)position.Y, (int)stringLength.X, (int)stringLength.Y);
            // Ends the caller's batch so the rectangle draws immediately with alpha blending.
            // Afterwards Begin is called with default settings, so any sort or blend settings the
            // caller used are not restored.
            spriteBatch.End();
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
            spriteBatch.Draw(texture, rect, Color.White);
            spriteBatch.End();
            // The texture is disposed only after End, once the batch has finished using it.
            texture.Dispose();
            spriteBatch.Begin();
        }

        /// <summary>
        /// Draws a translucent royal-blue panel across the full safe-area width. It starts at y 275
        /// and is half the safe area's height tall.
        /// </summary>
        private void DrawBackgroundForCredits(Rectangle safeArea)
        {
            Texture2D texture = new Texture2D(GraphicsDevice, 1, 1, false, SurfaceFormat.Color);
            Color c = Color.RoyalBlue;
            c.A = 192;
            texture.SetData(new[] { c });
            Rectangle rect = new Rectangle(safeArea.X,275, safeArea.Width, safeArea.Height / 2);
            spriteBatch.End();
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
            spriteBatch.Draw(texture, rect, Color.White);
            spriteBatch.End();
            texture.Dispose();
            spriteBatch.Begin();
        }

        /// <summary>
        /// Selected text gets a lime background; other text gets royal blue. Both use alpha 192.
        /// </summary>
        private void DrawBackgroundForText(Vector2 stringLength, Vector2 position, bool selectedText)
        {
            Texture2D texture = new Texture2D(GraphicsDevice, 1, 1, false, SurfaceFormat.Color);
            Color c = new Color();

            Rectangle rect;
            if (selectedText)
                c = Color.LimeGreen;
            else
                c = Color.RoyalBlue;

            c.A = 192;
            texture.SetData(new[] { c });
            // The background is always 40 tall and at least 350 wide. For example, a 200-wide
            // string gets 350 and a 420-wide string gets 420.
            if (stringLength.X < 350)
            {
                rect = new Rectangle((int)position.X, (int)position.Y, 350, 40);

            }
            else
            {
                rect = new Rectangle((int)position.X, (int)position.Y, (int)stringLength.X, 40);
            }
            spriteBatch.End();
            // BackToFront sorting defers drawing until End, so the texture must stay alive until
            // after End is called.
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);
            if (selectedText)
                spriteBatch.Draw(texture, rect, c);
            else
                spriteBatch.Draw(texture, rect, c);
            spriteBatch.End();
            texture.Dispose();
            spriteBatch.Begin();
        }

        /// <summary>
        /// Begins and ends its own batch, so it must be called outside an open sprite batch. Labels
        /// and half-size icons stack up from the safe area's bottom-right corner: B, A, X, Y.
        /// </summary>
        private void DrawAandBButtons(bool drawA, bool drawB, bool drawX, bool drawY)
        {

            spriteBatch.Begin();
            SpriteFont perticleFont = Content.Load<SpriteFont>(@"Fonts\Perticles");
            Rectangle safeArea = GraphicsDevice.Viewport.TitleSafeArea;

            if (drawY == true)
            {
                string Y = "Delete";
                Vector2 XLength = perticleFont.MeasureString(Y);
                // Each row sits half a button height above the previous one. If the button
                // textures were 64 pixels tall, the labels would sit at Bottom-60 for B, -92 for
                // A, -124 for X and -156 for Y.
                Vector2 positionOfButton = new Vector2(safeArea.Right - XLength.X - controllerA.Width, safeArea.Bottom - controllerA.Height / 2 - controllerA.Height / 2 + 4 - controllerA.Height / 2 - controllerA.Height / 2 - controllerA.Height / 2);
                // Each label's background restarts the batch with default Begin settings before
                // the label is drawn over it.
                DrawBackgroundForButtons(perticleFont.MeasureString(Y), positionOfButton);
                spriteBatch.DrawString(perticleFont, Y, positionOfButton, unselectedTextColor);
            }


            if (drawX == true)
            {
                string Y = "Switch Users";
                Vector2 XLength = perticleFont.MeasureString(Y);
                Vector2 positionOfButton = new Vector2(safeArea.Right - XLength.X - controllerA.Width, safeArea.Bottom - controllerA.Height / 2 - controllerA.Height / 2 + 4 - controllerA.Height / 2 - controllerA.Height / 2);
                DrawBackgroundForButtons(perticleFont.MeasureString(Y), positionOfButton);
                spriteBatch.DrawString(perticleFont, Y, positionOfButton, unselectedTextColor);
            }
            if (drawA == true)
            {
                string Back = "Accept";
                Vector2 backLength = perticleFont.MeasureString(Back);
                Vector2 positionOfButton = new Vector2(safeArea.Right - backLength.X - controllerA.Width, safeArea.Bottom - controllerA.Height / 2 - controllerA.Height / 2 + 4 - controllerA.Height / 2);
                DrawBackgroundForButtons(perticleFont.MeasureString(Back), positionOfButton);
                spriteBatch.DrawString(perticleFont, Back, positionOfButton, unselectedTextColor);
            }

            if (drawB == true)
            {
                string Back = "Back";
                Vector2 backLength = perticleFont.MeasureString(Back);
                Vector2 positionOfButton = new Vector2(safeArea.Right - backLength.X - controllerB.Width, safeArea.Bottom - controllerB.Height / 2 + 4 - controllerB.Height / 2);
                DrawBackgroundForButtons(perticleFont.MeasureString(Back), positionOfButton);
                spriteBatch.DrawString(perticleFont, Back, positionOfButton, unselectedTextColor);
            }

            // Icons are drawn after all labels, so they sit on top of the label backgrounds. Each
            // icon's left edge is at Right minus one full texture width, which is where the labels
            // end.
            if (drawY == true)
                spriteBatch.Draw(controllerY, new Rectangle(safeArea.Right - controllerY.Width / 2 - controllerY.Width / 2, safeArea.Bottom - controllerY.Height / 2 - controllerY.Height / 2 - controllerY.Height / 2 - controllerY.Height / 2 - controllerY.Height / 2, controllerY.Width / 2, controllerY.Height / 2), Color.White);
            if (drawX == true)
                spriteBatch.Draw(controllerX, new Rectangle(safeArea.Right - controllerY.Width / 2 - controllerY.Width / 2, safeArea.Bottom - controllerY.Height / 2 - controllerY.Height / 2 - controllerY.Height / 2 - controllerY.Height / 2 , controllerY.Width / 2, controllerY.Height / 2), Color.White);        
            if (drawA == true)
                spriteBatch.Draw(controllerA, new Rectangle(safeArea.Right - controllerA.Width / 2 - controllerA.Width / 2, safeArea.Bottom - controllerA.Height / 2 - controllerA.Height / 2 - controllerA.Height / 2, controllerA.Width / 2, controllerA.Height / 2), Color.White);
            if (drawB == true)
                spriteBatch.Draw(controllerB, new Rectangle(safeArea.Right - controllerB.Width / 2 - controllerB.Width / 2, safeArea.Bottom - controllerB.Height / 2 - controllerB.Height / 2, controllerB.Width / 2, controllerB.Height / 2), Color.White);
            // Closes the batch this method opened.
            spriteBatch.End();

        }
    }
}
