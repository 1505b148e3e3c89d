/*
 * Runs one frame of play while no menu is open: tutorial progress, player input and attacks, AI
 * for humans and zombies, pickups, attack-object effects, spawning, map events, camera, timers,
 * and win or loss checks. Objects to remove or add that are found while walking a list go first
 * into deferred lists (deleteGameObjectList, deleteAttackObjectList, deleteParticles,
 * attackObjectToCreateList). These are applied after the loops and then cleared, because a List
 * cannot change while a foreach walks it. Spawned objects are filed into flockList, renderList and
 * humanList, zombieList or neutralList according to their allegiance string. Several steps switch
 * menuState to DialogueMenu or PauseMenu, but the method never returns early, so the rest of the
 * frame's update still runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using TileEngine;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace TileGame
{
    public partial class ZombieGame
    {

        /// <summary>
        /// Takes the frame's GameTime, and every timer below moves by
        /// gameTime.ElapsedGameTime.TotalSeconds. At 60 frames per second that is about 0.0167
        /// seconds per call. The sections run in a fixed order: tutorial, players, humans and
        /// zombies, neutrals, attack objects, deferred changes, spawning, events, messages, camera,
        /// deaths, and then the remaining timers.
        /// </summary>
        private void UpdateNoMenu(GameTime gameTime)
        {
            // The tutorial checks in priority order. Queued dialogue comes first. Next, a finished
            // task whose delay has run out shows its texts. A finished task still waiting only
            // advances tut's timer. Only when none of these apply is the current task tested for
            // completion.
            if (tutorial)
            {
                if (dialogue.Talks.Count > 0)
                {
                    // Talks already waiting open the dialogue menu before the tutorial advances,
                    // so no task is tested while text is still queued.
                    menuState = Menus.DialogueMenu;
                    dialogue.Enabled = true;
                    dialogue.Visible = true;
                }
                else if (tut.NextOne && tut.timeLeft < 0)
                {
                    // Queues the completion text of the task just finished (index CurrentItem-1),
                    // then the text of the new current task. For example, with CurrentItem 2 this
                    // adds CompletedTasks[1] and then Tasks[2]. Resetting NextOne makes this pair
                    // be queued once only.
                    dialogue.Talks.Add(tut.CompletedTasks[tut.CurrentItem-1]);
                    dialogue.Talks.Add(tut.Tasks[tut.CurrentItem]);
                    menuState = Menus.DialogueMenu;
                    dialogue.Enabled = true;
                    dialogue.Visible = true;
                    tut.NextOne = false;
                }
                else if (tut.NextOne)
                {
                    // While NextOne is set, tut's timer keeps running until timeLeft drops below
                    // zero, which delays the next task's dialogue.
                    tut.UpdateTime(gameTime);
                }
                else
                {
                    // The completion test receives the first player, the current level, the zombie
                    // count and the gameOver flag. Passing it sets NextOne, so the timed branch
                    // above takes over on following frames.
                    if (tut.CheckIfTaskIsCompleted(players[0], currentLevel, zombieList.Count, gameOver))
                    {
                        tut.NextOne = true; 


                        
                        // When the passing check leaves CurrentItem at 3, one SoldierMelee is
                        // built from its texture in oneOfEachZombieList and placed near the first
                        // player.
                        if (tut.CurrentItem == 3)
                        {   
                            
                            // throw in a soldier
                            GameObject temp = ListofGameObjects.GetGameObjectFromTexture(oneOfEachZombieList["SoldierMelee"]);
                            // FindPlaceToSpawn searches around the given player position using the
                            // collision layer, the camera and the viewport size. Everywhere in
                            // this method a result of Vector2.Zero is treated as no spot found.
                            Vector2 SpawnPlace =
                                GameObject.FindPlaceToSpawn(
                                    tileMap.CollisionLayer,
                                    camera,
                                    graphics.GraphicsDevice.Viewport.Width,
                                    graphics.GraphicsDevice.Viewport.Height,
                                    players[0].AnimatedSprite.Position);

                            temp.AnimatedSprite.Position = SpawnPlace;
                            // A new object is set to Moving at once so that its AI starts acting
                            // on the next update.
                            temp.ActionState = GameObject.State.Moving;

                            // Only an object with a non-zero position joins a flock and the render
                            // list. The allegiance list below is filled even without a spot, so
                            // such an object takes part in game logic but is not drawn.
                            if (temp.AnimatedSprite.Position != Vector2.Zero)
                            {
            
                                // set what flock the new zombie is in.
                                if (temp.allegiance == "humans")
                                {
                                    // flockList index 0 holds humans, 1 holds zombies and 2 holds
                                    // neutrals. The object keeps a back reference in flock, which
                                    // the deletion step later uses to take it out of that flock.
                                    flockList[0].Members.Add(temp);
                                    temp.flock = flockList[0];
                                }
                                else if (temp.allegiance == "zombies")
                                {
                                    flockList[1].Members.Add(temp);
                                    temp.flock = flockList[1];
                                }
                                else if (temp.allegiance == "neutrals")
                                {
                                    flockList[2].Members.Add(temp);
                                    temp.flock = flockList[2];
                                }
                                renderList.Add(temp);
            
                            }

                            // Any allegiance other than humans or zombies is placed in
                            // neutralList.
                            if (temp.allegiance == "humans")
                                humanList.Add(temp);
                            else if (temp.allegiance == "zombies")
                                zombieList.Add(temp);
                            else
                                neutralList.Add(temp);
                        }



                    }
                }




                // At item 5, texts for two steps are queued at once: completion of item 4, task 5,
                // completion of 5, then task 6. This needs Tasks to have at least CurrentItem+2
                // entries, seven in this case.
                if (tut.CurrentItem == 5)
                {
                    dialogue.Talks.Add(tut.CompletedTasks[tut.CurrentItem-1]);
                    dialogue.Talks.Add(tut.Tasks[tut.CurrentItem]);
                    dialogue.Talks.Add(tut.CompletedTasks[tut.CurrentItem]);
                    dialogue.Talks.Add(tut.Tasks[tut.CurrentItem + 1]);
                    menuState = Menus.DialogueMenu;
                    dialogue.Enabled = true;
                    dialogue.Visible = true;
                }
            }



            // Per-player input, attacks and movement. A dead player has AttackedTarget cleared,
            // and the rest of its update, including the pause check and animation, is skipped for
            // that player.
            foreach (MainCharacter p in players)
            {
                if (!p.Alive)
                {
                    p.AttackedTarget = null;
                    continue;
                }

                // restrict player to inside of game.
                p.CursorClampToArea(
                     GraphicsDevice.Viewport.Width,
                     GraphicsDevice.Viewport.Height);
               

                // Levels of type ZombieLevel use left-stick direction, power-up pickups and attack
                // textures loaded through Content. Every other level type uses the battle controls
                // in the else branch.
                if (tileMap.TypeOfLevel == "ZombieLevel")
                {
                    // Poll GamePad for buttons and thumbsticks
                    p.UpdateGamePad();

                    // Manage mouse settings.
                    p.DirectionalVector = p.GetDirectionFromLeftStick();

                    // The cursor is updated after the direction is taken from the left stick and
                    // before movement reads the input.
                    p.UpdateCursor();

                    // update the attack state back to normal state
                    p.ReturnToDefault(gameTime);

                    // Move player based on key presses.
                    p.Movement(
                        tileMap.CollisionLayer,
                        freezeCamera,
                        camera,
                        tileMap.GetWidthInPixels(),
                        tileMap.GetHeightInPixels(),
                        GraphicsDevice.Viewport.TitleSafeArea,
                        gameTime);

                    // A picked-up power-up is only queued in deleteGameObjectList. It leaves
                    // neutralList in the deletion step later in this frame, after the neutral loop
                    // has finished walking that list.
                    GameObject powerUpPickedUp = p.CheckPowerUpPickUp(neutralList);

                    if (powerUpPickedUp != null)
                        deleteGameObjectList.Add(powerUpPickedUp);

                   

                    // An active effect counts down through RunEffect. When it reports true, the
                    // tracking particle stored under players[0] is removed, whichever player p is.
                    if (p.PositiveEffect.SecondsLeft > 0.0f)
                    {
                        if (p.RunEffect(gameTime))
                            trackingParticles.Remove(players[0]);
                    }

                    bool usePowerUp = p.CheckPowerUpUse();

                    p.CheckGrabbing(humanList);

                    AttackObject temp = null;

                    // FastAttack selects which attack check runs. The result is null when no
                    // attack happens this frame.
                    if (!p.PositiveEffect.FastAttack)
                        temp = p.CheckAttack();
                    else
                        temp = p.CheckFastAttack();
                    
                    if (temp != null)
                    {
                        // sets the current attack to the one of interest.
                        Texture2D texture = Content.Load<Texture2D>(p.CurrentAttack.attackObject.DEFAULT_FILE);
                        // The returned object only signals that an attack happened. The object
                        // actually added is built fresh from the player, the texture named by the
                        // current attack's DEFAULT_FILE, and the current attack's Damage.
                        AttackObject ao = ListOfAttackObjects.SetUpAttackObject(p, texture, p.CurrentAttack.Damage);
                        attackObjectList.Add(ao);
                    }
                
                }
                else
                {

                    #region battle mode based


                    p.UpdateGamePad();


                    // Direction comes from the right stick first. It is replaced by
                    // GetDirectionFromGamePad only when that result is non-zero, so the gamepad
                    // direction wins whenever one is given.
                    p.DirectionalVector = p.GetDirectionFromRightStick();
                    Vector2 temp = p.GetDirectionFromGamePad();

                    if (temp != Vector2.Zero)
                        p.DirectionalVector = temp;

                    // With AutoTarget on, the current target is kept while the attack button is
                    // held and the target's HitPoints are above zero. In every other case a new
                    // closest acceptable target is sought among zombieList, with the collision
                    // layer passed for the search.
                    if (p.AutoTarget)
                    {
                        if (p.HoldingAttackDown() &&
                            p.AttackedTarget != null && 
                            p.AttackedTarget.HitPoints > 0)
                        {
                        }
                        else
                            p.FindClosestAcceptableTarget(zombieList, tileMap.CollisionLayer);
                    }


                    // update the attack state back to normal state
                    p.ReturnToDefault(gameTime);
                    // poll attack state to see if attack is wanted and can be done
                    p.InputAttack.Update(gameTime);


                    // While the player sprints, no new attack is read from input.
                    if(!p.Sprinting())
                            p.CheckHumanAttack();

                    // Every attack queued in CurrentAttacks this frame becomes its own attack
                    // object. The texture key is the second dot-separated part of the attack
                    // object's ToString() text; for example, text A.B gives key B.
                    foreach (Attack a in p.CurrentAttacks)
                    {
                        AttackObject ao = a.attackObject;
                        if (ao != null)
                        {
                            string[] line = ao.ToString().Split('.');
                            Texture2D texture = oneOfEachAttackObjectList[line[1]];
                            // CurrentAttack is pointed at a before the player is passed to
                            // SetUpAttackObject. LevelUp then raises the new object to the
                            // attack's Level.
                            p.CurrentAttack = a;

                            AttackObject temp2 = ListOfAttackObjects.SetUpAttackObject(p, texture, a.Damage);
                            temp2.LevelUp(a.Level);
                            attackObjectList.Add(temp2);
                        }
                    }

                    // Clearing the queue makes each queued attack produce one object only, instead
                    // of a new one on every frame.
                    p.CurrentAttacks.Clear();

                    // update the amount of time until special attacks are able to be used again
                    p.CharClass.UpdateCooldowns(gameTime);

                    // Move player based on key presses.
                    p.Movement(
                        tileMap.CollisionLayer,
                        freezeCamera,
                        camera,
                        tileMap.GetWidthInPixels(),
                        tileMap.GetHeightInPixels(),
                        GraphicsDevice.Viewport.TitleSafeArea,
                        gameTime);

                    // if the main character and the neutral or human hit each other don't let them through.
                    p.CheckCollisionWithGameObjects(
                              humanList,
                              zombieList);

                    // check buffs and power ups.
                    if (p.PositiveEffect.SecondsLeft > 0.0f)
                    {
                        bool effectWoreOff = p.RunEffect(gameTime);

                    }
                    #endregion
                }

                // A player who opens the menu switches menuState to PauseMenu, and their
                // PlayersIndex is stored in playerIndex. If two players do this in one frame, the
                // later one in the list is the one stored.
                p.CheckLoadMenu();

                if (p.MenuLoaded)
                {
                    menuState = Menus.PauseMenu;
                    playerIndex = p.PlayersIndex;
                }

                // Update the player animations
                if (p.AnimatedSprite.IsAnimating)
                    p.AnimatedSprite.Update(gameTime);
            }

            // Human and zombie AI, attack release and death queuing only run once displayLevel has
            // counted down to zero or below. Until then these objects are not updated at all.
            if (displayLevel <= 0.0f)
            {
                foreach (GameObject h in humanList)
                {
                    // RunSequence receives the opposing list (zombieList for humans), all players,
                    // the collision layer, the TitleSafeArea, the camera position, and the battle
                    // type. It receives an empty string when the map has no BattleSetting.
                    if (tileMap.BattleSetting == null)
                        h.RunSequence(zombieList, gameTime, players, tileMap.CollisionLayer, GraphicsDevice.Viewport.TitleSafeArea, camera.Position, "");
                    else
                        h.RunSequence(zombieList, gameTime, players, tileMap.CollisionLayer, GraphicsDevice.Viewport.TitleSafeArea, camera.Position, tileMap.BattleSetting.type);


                    // A dead object gets HitPoints -1, the negative value that marks dead.
                    if (!h.Alive)
                        h.HitPoints = -1;

                    if (h.ReleaseAttackObject && h.Alive)
                    {
                        // The texture key is the second dot-separated part of the current attack
                        // object's ToString(). It must exist in oneOfEachAttackObjectList.
                        string[] line = h.CurrentAttack.attackObject.ToString().Split('.');
                        Texture2D texture = oneOfEachAttackObjectList[line[1]];
                        attackObjectList.Add(ListOfAttackObjects.SetUpAttackObject(h, texture, h.CurrentAttack.Damage));
                        // Resetting the flag makes one release create exactly one attack object.
                        h.ReleaseAttackObject = false;
                        // A ZombieFatGuy is queued for deletion in the same step that releases its
                        // attack, so releasing the attack also removes it.
                        if(h.GetType()==typeof(ZombieFatGuy))
                            deleteGameObjectList.Add(h);
                    }
                    if (!h.Alive)
                    {
                        // A dead object with DeathAttack first spawns its current attack, with the
                        // texture loaded by DEFAULT_FILE. Every dead object is then queued for
                        // deletion.
                        if (h.DeathAttack)
                        {
                            // spawn deathattackobject
                            // create new texture
                            Texture2D texture = Content.Load<Texture2D>(h.CurrentAttack.attackObject.DEFAULT_FILE);
                            attackObjectList.Add(ListOfAttackObjects.SetUpAttackObject(h, texture, h.CurrentAttack.Damage));
                        }
                        deleteGameObjectList.Add(h);
                    }
                }


                foreach (GameObject z in zombieList)
                {
                    if (tileMap.BattleSetting == null)
                        z.RunSequence(humanList,
                                  gameTime,
                                  players,
                                  tileMap.CollisionLayer,
                                  GraphicsDevice.Viewport.TitleSafeArea,
                                  camera.Position,
                                  "");
                    else
                        z.RunSequence(humanList,
                                  gameTime,
                                  players,
                                  tileMap.CollisionLayer,
                                  GraphicsDevice.Viewport.TitleSafeArea,
                                  camera.Position,
                                  tileMap.BattleSetting.type);


                    // Determine if zombie is alive.
                    if (!z.Alive)
                        z.HitPoints = -1;

                    // Unlike humans, zombies release their attack object without an Alive check.
                    if (z.ReleaseAttackObject)
                    {
                        string[] line = z.CurrentAttack.attackObject.ToString().Split('.');
                        Texture2D texture = oneOfEachAttackObjectList[line[1]];
                        attackObjectList.Add(ListOfAttackObjects.SetUpAttackObject(z, texture, z.CurrentAttack.Damage));
                        z.ReleaseAttackObject = false;

                        if (z.GetType() == typeof(ZombieFatGuy))
                            deleteGameObjectList.Add(z);
                    }

                    // Boss phases depend on remaining hit points, using integer division. With
                    // StartHitPoints 200, level 2 starts below 100 and level 3 below 50. Each step
                    // multiplies TimeBetweenAttacks of the first two attacks by 0.75, so after
                    // both steps the gap is 0.5625 of the original. Both steps can happen in one
                    // frame, because the second test is a separate if that sees the new level 2.
                    // Attacks needs at least two entries.
                    if (z.Boss)
                    {
                        if (z.Level == 1 && z.HitPoints < (z.StartHitPoints / 2))
                        {

                            z.Level = 2;
                            // 25% faster than normal use of attacks.
                            z.Attacks[0].TimeBetweenAttacks *= .75f;
                            z.Attacks[1].TimeBetweenAttacks *= .75f;

                        }
                        if (z.Level == 2 && z.HitPoints < (z.StartHitPoints / 4))
                        {
                            z.Level = 3;
                            // 25% faster than normal use of attacks.
                            z.Attacks[0].TimeBetweenAttacks *= .75f;
                            z.Attacks[1].TimeBetweenAttacks *= .75f;
                        }
                    }
                    else if (!z.AlreadyFleed && z.HitPoints <= (z.StartHitPoints / 2))
                    {
                        z.Flee();
                    }


                    // positive = alive, zero = knocked out, negative = dead
                    if (!z.Alive)
                    {
                        if (z.DeathAttack)
                        {
                            // spawn deathattackobject
                            // create new texture
                            Texture2D texture = Content.Load<Texture2D>(z.CurrentAttack.attackObject.DEFAULT_FILE);
                            attackObjectList.Add(ListOfAttackObjects.SetUpAttackObject(z, texture, z.CurrentAttack.Damage));

                        }
                        deleteGameObjectList.Add(z);
                    }
                }
            }

            #region neutrals


            // Update neutral sprites.
            foreach (GameObject n in neutralList)
            {
                // check to see if the zombie is dead yet, if not update it
                if (!n.Alive)
                {
                    // A dead neutral is queued for deletion, and the collision cell under its
                    // sprite position is set to index 0. This clears the cell it occupied.
                    deleteGameObjectList.Add(n);

                    // also have to remove them from the collision, because they are no longer on the level
                    tileMap.CollisionLayer.SetCellIndex(Engine.ConvertPositionToCell(n.AnimatedSprite.Position), 0);
                }
                else
                {
                    // if it is a health pack, check to see if the player has reached it
                    // if so add to the players health
                    if (n.GetType() == typeof(HealthPack))
                    {
                        foreach (MainCharacter p in players)
                        {
                            // Health pack pickup requires the distance between sprite centres to
                            // be less than the player's sprite width. For example, a 64-pixel-wide
                            // player collects it when the centres are under 64 pixels apart. Each
                            // player in range gets 10 health and a +10 message at the pack.
                            if (Vector2.Distance(
                                  n.AnimatedSprite.Position + n.AnimatedSprite.Center,
                                  p.AnimatedSprite.Position + p.AnimatedSprite.Center) <
                                  (float)p.AnimatedSprite.Width)
                            {
                                int health = 10;
                                p.AddHealthToChar(health);
                                string message = "+" + health.ToString();
                                onScreenMessages.Add(new OnScreenMessage(n.AnimatedSprite.Position, message));
                                deleteGameObjectList.Add(n);
                            }
                        }
                    }
                    else if (n.GetType() == typeof(Ammo))
                    {
                        foreach (MainCharacter p in players)
                        {
                            // make sure it is in the same place.
                            if (
                                Engine.ConvertPositionToCell(n.AnimatedSprite.Position + n.AnimatedSprite.Center) ==
                                Engine.ConvertPositionToCell(p.AnimatedSprite.Position + p.AnimatedSprite.Center))
                            {
                                p.AddEnergyToChar(5);
                                string message = "+5";
                                onScreenMessages.Add(new OnScreenMessage(n.AnimatedSprite.Position, message));
                                deleteGameObjectList.Add(n);
                            }
                        }

                    }
                }
            }
            #endregion

            #region attacking
            // Update Attacks.
            foreach (AttackObject ao in attackObjectList)
            {
                // The owner's allegiance picks the target list. Humans and any other allegiance
                // hit zombieList, while zombies hit humanList. neutralList is always passed as
                // well. A return value of 1 means the object hit something this frame.
                int retVal = 0;

                if (ao.owner.allegiance == "humans")
                    retVal = ao.RunAttackObjectSequence(zombieList, neutralList, tileMap.CollisionLayer, players, gameTime);
                else if (ao.owner.allegiance == "zombies")
                    retVal = ao.RunAttackObjectSequence(humanList, neutralList, tileMap.CollisionLayer, players, gameTime);
                else
                    retVal = ao.RunAttackObjectSequence(zombieList, neutralList, tileMap.CollisionLayer, players, gameTime);


                // attack object has hit something
                if (retVal == 1)
                {

                    // For each hit object, a tracking particle system with count 1 is created at
                    // its position and stored under that object. Any existing entry is removed
                    // first, because Dictionary.Add throws on a duplicate key. Bomb, Line and
                    // FireBeam hits use the explosion texture and then clear HitObjects.
                    if (AttackObject.State.Bomb == ao.currentState
                         || AttackObject.State.Line == ao.currentState
                         || AttackObject.State.FireBeam == ao.currentState)
                    {
                        foreach (GameObject g in ao.HitObjects)
                        {
                            Texture2D damagePopUpTexture = explosion;

                            TrackingParticleSystem p = new TrackingParticleSystem(
                                1,
                                g.AnimatedSprite.Position,
                                damagePopUpTexture);
                            

                            if (trackingParticles.ContainsKey(g))
                                trackingParticles.Remove(g);
                            trackingParticles.Add(g, p);
                        }
                        ao.HitObjects.Clear();

                    }
                    else if (AttackObject.State.Arrow == ao.currentState || AttackObject.State.ShortArrow == ao.currentState)
                    {
                        // Arrow and ShortArrow hits also show the explosion texture on each hit
                        // object and then clear HitObjects.
                        foreach (GameObject g in ao.HitObjects)
                        {
                            Texture2D damagePopUpTexture = explosion;

                            TrackingParticleSystem p = new TrackingParticleSystem(
                                1,
                                g.AnimatedSprite.Position,
                                damagePopUpTexture);


                            if (trackingParticles.ContainsKey(g))
                                trackingParticles.Remove(g);
                            trackingParticles.Add(g, p);
                        }
                        ao.HitObjects.Clear();
                    }
                    else
                    {
                        // All other attack states show bloodTexture instead of an explosion on
                        // each hit object.
                        foreach (GameObject g in ao.HitObjects)
                        {

                            
                            // add tracking system.
                            Texture2D damagePopUpTexture = bloodTexture;

                            TrackingParticleSystem p = new TrackingParticleSystem(
                                1,
                                g.AnimatedSprite.Position,
                                damagePopUpTexture);

                            

                            if (trackingParticles.ContainsKey(g))
                                trackingParticles.Remove(g);

                            trackingParticles.Add(g, p);
                        }
                    }

                    // remove the attack if it has been used up or if it has hit something.
                }

                // The state after RunAttackObjectSequence decides the effect and whether the
                // object is removed. Done, HitSomething, Line, Shotgun, Spinning, SlashAttack,
                // SoundWaves, FireBeam, TransportToCursor and MultiSlash queue the object for
                // deletion. HitSomethingBig, Bomb and GemFire leave it in attackObjectList.
                if (ao.currentState == AttackObject.State.Done)
                    deleteAttackObjectList.Add(ao);
                else if (ao.currentState == AttackObject.State.HitSomething)
                {
                    string[] line = ao.ToString().Split('.');
                    Texture2D texture = explosion;
                    // add particle system here

                    SmallEffectParticleSystem p =
                                new SmallEffectParticleSystem(
                                    1,
                                    ao.Position + ao.Center,
                                    texture);
                      // The small effect is centred at the attack object's Position plus Center.
                      particles.Add(p);

                    deleteAttackObjectList.Add(ao);
                    
              
                }
                else if (ao.currentState == AttackObject.State.ShortArrow)
                {
                    // A ShortArrow object stays in the list and gets no extra effect this frame.
                    continue;
                }
                else if (ao.currentState == AttackObject.State.HitSomethingBig)
                {
                    // Circle effects are centred on the middle of the current frame rectangle.
                    // ShockWaves use a fixed radius argument of 100, and Stomp uses its own
                    // Radius. All other types use Radius with a last argument of 0 instead of 50.
                    Texture2D texture = explosion;


                    // creates the effect that shows the area that the attack will cover.  
                    if (ao.GetType() == typeof(ShockWaves))
                    {
                        ExplosionCircleParticleSystem p =
                                new ExplosionCircleParticleSystem(
                                    ao.Position + new Vector2((ao.CurrentFrameSequence.CurrentRect.Width / 2), (ao.CurrentFrameSequence.CurrentRect.Height / 2)),
                                    texture,
                                    100, 50);
                        particles.Add(p);
                    }
                    else if (ao.GetType() == typeof(Stomp))
                    {
                        ExplosionCircleParticleSystem p =
                                new ExplosionCircleParticleSystem(
                                    ao.Position + new Vector2((ao.CurrentFrameSequence.CurrentRect.Width / 2), (ao.CurrentFrameSequence.CurrentRect.Height / 2)),
                                    texture,
                                    (int)ao.Radius, 50);
                        particles.Add(p);
                    }
                    else
                    {
                        ExplosionCircleParticleSystem p =
                                new ExplosionCircleParticleSystem(
                                    ao.Position + new Vector2((ao.CurrentFrameSequence.CurrentRect.Width / 2), (ao.CurrentFrameSequence.CurrentRect.Height / 2)),
                                    texture,
                                    (int)ao.Radius, 0);
                        particles.Add(p);
                    }
                }
                else if (ao.currentState == AttackObject.State.Bomb)
                {
                    Texture2D texture = explosion;

                    // The object is not queued for deletion here, so an explosion is added on
                    // every frame it remains in the Bomb state.
                    ExplosionParticleSystem p =
                                new ExplosionParticleSystem(
                                    2,
                                    ao.Position + new Vector2((ao.CurrentFrameSequence.CurrentRect.Width / 2), (ao.CurrentFrameSequence.CurrentRect.Height / 2)),
                                    texture);
                    particles.Add(p);

                }
                else if (ao.currentState == AttackObject.State.Line)
                {
                    Texture2D texture = explosion;


                    // The line effect takes the fixed argument 100 and the owner's sprite
                    // rotation, not the attack object's own rotation.
                    ExplosionLineParticleSystem p =
                                new ExplosionLineParticleSystem(
                                    ao.Position,
                                    texture,
                                    100,
                                    ao.owner.AnimatedSprite.Rotation);
                    particles.Add(p);
                    deleteAttackObjectList.Add(ao);
                }
                else if (ao.currentState == AttackObject.State.Shotgun)
                {
                    // Shotgun, Spinning and MultiSlash put new objects into
                    // attackObjectToCreateList and remove the original. Adding straight to
                    // attackObjectList inside this foreach would throw InvalidOperationException.
                    ao.CreateShotgun(attackObjectToCreateList, ao);
                    deleteAttackObjectList.Add(ao);
                }
                else if (ao.currentState == AttackObject.State.Spinning)
                {
                    ao.CreateSpinning(attackObjectToCreateList, ao);
                    deleteAttackObjectList.Add(ao);
                }
                else if (ao.currentState == AttackObject.State.SlashAttack)
                {
                    Texture2D texture = slashEffect;


                    SlashParticleSystem p =
                                new SlashParticleSystem(
                                    1,
                                    ao.Position,
                                    texture);
                    particles.Add(p);
                    deleteAttackObjectList.Add(ao);
                }
                else if (ao.currentState == AttackObject.State.SoundWaves)
                {
                    Texture2D texture = soundWaveEffect;


                    // Sound waves are sized by DistanceToTravel and turned by the owner's sprite
                    // rotation.
                    SoundWaveParticleSystem p =
                                new SoundWaveParticleSystem(
                                    ao.Position,
                                    texture,
                                    (int)ao.DistanceToTravel,
                                    ao.owner.AnimatedSprite.Rotation);
                    particles.Add(p);
                    deleteAttackObjectList.Add(ao);
                }
                else if (ao.currentState == AttackObject.State.FireBeam)
                {
                    Texture2D texture = explosion;


                    // FireBeam uses the attack object's own Radius and Rotation.
                    LongExplosionLineParticleSystem p =
                                new LongExplosionLineParticleSystem(
                                    ao.Position,
                                    texture,
                                    (int)ao.Radius,
                                    ao.Rotation);
                    particles.Add(p);
                    deleteAttackObjectList.Add(ao);
                }
                else if (ao.currentState == AttackObject.State.TransportToCursor)
                {

                    // Only the player who owns the object is moved to its cursor, with the
                    // collision layer passed to the move.
                    foreach(MainCharacter p in players)
                    {
                        if (p == ao.owner)
                        {
                            p.TransportPlayerToCursor(tileMap.CollisionLayer); 
                        }
                    }
                    deleteAttackObjectList.Add(ao);
                }
                else if (ao.currentState == AttackObject.State.GemFire)
                {
                    

                    // GemFire adds a new bullet on every frame it stays in this state, and only
                    // when its owner is one of the players. The original object is kept.
                    foreach (MainCharacter p in players)
                    {
                        if (p == ao.owner)
                        {
                            ao.CreateNewBullet(attackObjectToCreateList, ao); 
                        }
                    }
                }
                else if (ao.currentState == AttackObject.State.MultiSlash)
                {
                    ao.CreateMultiSlash(attackObjectToCreateList, ao);
                    deleteAttackObjectList.Add(ao);
                }

            }
            #endregion

            foreach(AttackObject temp in attackObjectToCreateList)
            {
                // New attack objects join attackObjectList only here, after the loop, so they
                // first run on the next frame.
                attackObjectList.Add(temp);
            }





            // Update Particle Systems.
            foreach (KeyValuePair<GameObject, TrackingParticleSystem> p in trackingParticles)
            {
                // Tracking particles are updated but not removed here. An entry is replaced when
                // its object is hit again, or removed when the first player's effect ends.
                p.Value.Update(gameTime);
            }


            // Finished systems are collected in deleteParticles and removed after the loop.
            // Unfinished ones are updated.
            foreach (ParticleSystem p in particles)
            {
                // remove particle engine if done parrticle
                if (p.Done)
                    deleteParticles.Add(p);
                else
                    p.Update(gameTime);
            }


            #region delete game object


            // delete game object
            foreach (GameObject g in deleteGameObjectList)
            {
                // Deferred deletion runs in this order: RemoveFromList, then saving the last
                // position for zombie spawning, then leaving the flock through the flock back
                // reference. That reference must be set for every queued object.
                Vector2 lastPlace = new Vector2();

                RemoveFromList(g);

                lastPlace = g.AnimatedSprite.Position;

                // remove from flock list
                g.flock.Members.Remove(g);


                DeleteSoldier(g); // soldier responsibilities have to be dealth with.

                foreach (MainCharacter p in players)
                {
                    // Kills by any player raise one shared numberOfKills, except on battle maps
                    // where normalHallLong is 3. The message reads "1 kill", or for example "3
                    // kills", at the victim's position.
                    if (g.Killer == p && tileMap.normalHallLong != 3)
                    {
                        numberOfKills++;
                        // print text mentioning how many kills he has.

                        string message;
                        if (numberOfKills > 1)
                            message = numberOfKills.ToString() + " kills";
                        else
                            message = numberOfKills.ToString() + " kill";
                        onScreenMessages.Add(new OnScreenMessage(g.AnimatedSprite.Position, message));
                    }

                }



 





                // if it is a human character spawn in zombies 
                // it it is a zombie spawn a health pack
                if (g.allegiance == "humans" && g.ChangeToZombie)
                    SpawnZombies(lastPlace, g.spawnInto);
                else if (g.allegiance == "zombies")
                {
                    // A human flagged ChangeToZombie spawns zombies of its spawnInto kind at
                    // lastPlace in the branch above. A dead zombie drops a health pack only when
                    // RandomInt(1, 21) returns 11. The pack joins neutralList and renderList but
                    // no flock.
                    int key = RandomFunctions.RandomInt(1, 21);

                    if (key == 11)
                    {
                        HealthPack h = new HealthPack(healthpackTexture);
                        h.AnimatedSprite.Position = g.AnimatedSprite.Position;
                        neutralList.Add(h);
                        renderList.Add(h);
                    }
                }



            }
            #endregion


            #region delete attackobject
            // delete attack object
            foreach (AttackObject a in deleteAttackObjectList)
            {
                // Each queued attack object is handed to DeleteAttackObject after the attack loop,
                // so attackObjectList is not changed while it is being walked.
                DeleteAttackObject(a);
            }

            #endregion

            #region delete attack system
            // delete attack system
            foreach (ParticleSystem p in deleteParticles)
            {
                // Finished particle systems leave particles only here, after the update loop.
                particles.Remove(p);
            }
            #endregion



            // empty out attack object to create new bullets.
            attackObjectToCreateList.Clear();
            // empty out the delete game object list.
            deleteGameObjectList.Clear();
            // empty out the attackobjects to delete
            deleteAttackObjectList.Clear();
            // empty out the particle systems.
            deleteParticles.Clear();

            #region spawn Level
            // spawn new zombies as long as the boss isn't showing up
            if (tileMap.NumberOfGroupSpawns > 0 && !freezeCamera && displayLevel <= 0.0f && bosses.Count == 0 && tileMap.normalHallLong != 3 && !tutorial && !mazeRace && !raceToEnd)
            {
                // Group spawns require all of the following: a group remaining on the map, a
                // moving camera, no level title showing, no boss, a non-battle map, no tutorial or
                // race mode, and fewer than 15 zombies.
                if (zombieList.Count < 15)
                {

                    // The draw must equal exactly 50, in a range whose upper end is 1500 plus
                    // NumberOfIncreasedChanceofGroupSpawn(). With an extra of 0, that is one value
                    // out of about 1500 on each frame.
                    int number = RandomFunctions.RandomInt(1, 1500 + NumberOfIncreasedChanceofGroupSpawn());

                    if (number == 50)
                    {

                        Vector2 placeToSpawnNew = Vector2.Zero;
                        Vector2 newPosition = Vector2.Zero;

                        // The loop body runs once, and break only leaves it early. newPosition
                        // starts at zero, so when FindPlaceToSpawn also returns zero the else-if
                        // sees two equal zeros and breaks. That skips the group and leaves
                        // NumberOfGroupSpawns unchanged.
                        for (int d = 0; d < 1; d++)
                        {
                            // Spawn spots are sought around the first player, or around the second
                            // player when the first is dead. The dead-first-player case needs a
                            // second entry in players.
                            if (players[0].Alive == false)
                            {
                                placeToSpawnNew = GameObject.FindPlaceToSpawn(
                                    tileMap.CollisionLayer,
                                    camera,
                                    graphics.GraphicsDevice.Viewport.Width,
                                    graphics.GraphicsDevice.Viewport.Height,
                                    players[1].AnimatedSprite.Position);
                            }
                            else
                            {
                                placeToSpawnNew = GameObject.FindPlaceToSpawn(
                                    tileMap.CollisionLayer,
                                    camera,
                                    graphics.GraphicsDevice.Viewport.Width,
                                    graphics.GraphicsDevice.Viewport.Height,
                                    players[0].AnimatedSprite.Position);
                            }

                            if (newPosition == Vector2.Zero && placeToSpawnNew != Vector2.Zero)
                                newPosition = placeToSpawnNew;
                            else if (newPosition == placeToSpawnNew)
                                break;

                            // Each group spawns NumberOfSpawnsForLevel() objects at the same spot.
                            // RandomSpawns only chooses the kind: the second dot-separated part of
                            // its type name selects a texture in oneOfEachZombieList, and a fresh
                            // object is built from that texture.
                            for (int i = 0; i < NumberOfSpawnsForLevel(); i++)
                            {
                                // assign the new zombie a position.
                                GameObject temp = RandomSpawns.SpawnRandomGameObject(
                                                        currentLevel, 
                                                        players.Count,
                                                        freezeCamera,
                                                        true,
                                                        zombieList.Count);

                                if (placeToSpawnNew != Vector2.Zero)
                                {
                                    // need to create a new type because it is a different object
                                    string[] line = temp.GetType().ToString().Split('.');

                                    temp = ListofGameObjects.GetGameObjectFromTexture(oneOfEachZombieList[line[1]]);
                                    temp.AnimatedSprite.Position = placeToSpawnNew;
                                    temp.ActionState = GameObject.State.Moving;

                                    if (temp.AnimatedSprite.Position != Vector2.Zero)
                                    {
                                        // set what flock the new zombie is in.
                                        if (temp.allegiance == "humans")
                                        {
                                            flockList[0].Members.Add(temp);
                                            temp.flock = flockList[0];
                                        }
                                        else if (temp.allegiance == "zombies")
                                        {
                                            flockList[1].Members.Add(temp);
                                            temp.flock = flockList[1];
                                        }
                                        else if (temp.allegiance == "neutrals")
                                        {
                                            flockList[2].Members.Add(temp);
                                            temp.flock = flockList[2];
                                        }
                                        renderList.Add(temp);

                                    }


                                    if (temp.allegiance == "humans")
                                        humanList.Add(temp);
                                    else if (temp.allegiance == "zombies")
                                        zombieList.Add(temp);
                                    else
                                        neutralList.Add(temp);
                                }
                            }
                            // One group is used up for each pass that reaches this point.
                            tileMap.NumberOfGroupSpawns -= 1;
                        }
                    }
                }
            }

            // Mini bosses spawn only while the camera is frozen, with no boss, no level title and
            // not on a battle map. At most one spawns per freeze, because spawnedMiniBoss is set
            // on spawn and cleared once the camera unfreezes. A second mini boss may join an
            // existing one only after level 8.
            if (tileMap.NumberOfMiniBosses > 0 &&
                freezeCamera && 
                displayLevel <= 0.0f && bosses.Count == 0 &&
               (miniBosses.Count == 0 || 
               (miniBosses.Count == 1 && (currentLevel > 8))) &&
               tileMap.normalHallLong != 3 &&
                !spawnedMiniBoss)
            {
               
                // The mini boss kind is chosen with the spawn flag false, unlike group spawns,
                // which pass true.
                GameObject m = RandomSpawns.SpawnRandomMiniBoss(
                                       currentLevel,
                                       players.Count,
                                       freezeCamera,
                                       false,
                                       zombieList.Count);

                if (m != null)
                {
                    // assign the new zombie a position.


                    Vector2 placeToSpawnNew = Vector2.Zero;

                    for (int d = 0; d < 1; d++)
                    {
                        if (players[0].Alive == false)
                        {
                            placeToSpawnNew = GameObject.FindPlaceToSpawn(
                                tileMap.CollisionLayer,
                                camera,
                                graphics.GraphicsDevice.Viewport.Width,
                                graphics.GraphicsDevice.Viewport.Height,
                                players[1].AnimatedSprite.Position);
                        }
                        else
                        {
                            placeToSpawnNew = GameObject.FindPlaceToSpawn(
                                tileMap.CollisionLayer,
                                camera,
                                graphics.GraphicsDevice.Viewport.Width,
                                graphics.GraphicsDevice.Viewport.Height,
                                players[0].AnimatedSprite.Position);
                        }

                        if (placeToSpawnNew != Vector2.Zero)
                        {
                            // need to create a new type because it is a different object
                            string[] line = m.GetType().ToString().Split('.');

                            GameObject temp = ListofGameObjects.GetGameObjectFromTexture(oneOfEachZombieList[line[1]]);
                            temp.AnimatedSprite.Position = placeToSpawnNew;
                            temp.ActionState = GameObject.State.Moving;
                            // MiniBoss marks the fresh object. Adding it to miniBosses is what the
                            // miniBosses.Count test above uses to limit further spawns.
                            temp.MiniBoss = true;

                            if (temp.AnimatedSprite.Position != Vector2.Zero)
                            {
                                // set what flock the new zombie is in.
                                if (temp.allegiance == "humans")
                                {
                                    flockList[0].Members.Add(temp);
                                    temp.flock = flockList[0];
                                }
                                else if (temp.allegiance == "zombies")
                                {
                                    flockList[1].Members.Add(temp);
                                    temp.flock = flockList[1];
                                }
                                else if (temp.allegiance == "neutrals")
                                {
                                    flockList[2].Members.Add(temp);
                                    temp.flock = flockList[2];
                                }
                                renderList.Add(temp);

                            }


                            if (temp.allegiance == "humans")
                                humanList.Add(temp);
                            else if (temp.allegiance == "zombies")
                                zombieList.Add(temp);
                            else
                                neutralList.Add(temp);


                            // add the miniboss to it's proper spot.
                            miniBosses.Add(temp);
                            // These counters change only when a spot was found. After a failed
                            // placement the next frame tries again.
                            tileMap.NumberOfMiniBosses -= 1;
                            spawnedMiniBoss = true;

                        }
                    }
                }
               

            }

            // Steady spawning makes one attempt per frame while fewer than 20 zombies exist,
            // outside battle maps, the tutorial and race modes. Unlike group spawns, it runs even
            // while the camera is frozen.
            if (
                zombieList.Count < 20 && displayLevel <= 0.0f && bosses.Count == 0 && 
                tileMap.normalHallLong != 3 && !tutorial && !mazeRace && !raceToEnd)
            {
                GameObject temp;
                // Quick play spawns as if at level 100 instead of the current level.
                if (!quickPlay)
                    temp = RandomSpawns.SpawnRandomGameObject(
                                            currentLevel,
                                            players.Count,
                                            freezeCamera,
                                            false,
                                            zombieList.Count);
                else
                    temp = RandomSpawns.SpawnRandomGameObject(
                                            100,
                                            players.Count,
                                            freezeCamera,
                                            false,
                                            zombieList.Count);

                // SpawnRandomGameObject may return null, in which case nothing spawns this frame.
                if (temp != null)
                {
                    // assign the new zombie a position.


                    Vector2 placeToSpawnNew = Vector2.Zero;


                    if (players[0].Alive == false)
                    {
                        placeToSpawnNew = GameObject.FindPlaceToSpawn(
                            tileMap.CollisionLayer,
                            camera,
                            graphics.GraphicsDevice.Viewport.Width,
                            graphics.GraphicsDevice.Viewport.Height,
                            players[1].AnimatedSprite.Position);
                    }
                    else
                    {
                        placeToSpawnNew = GameObject.FindPlaceToSpawn(
                            tileMap.CollisionLayer,
                            camera,
                            graphics.GraphicsDevice.Viewport.Width,
                            graphics.GraphicsDevice.Viewport.Height,
                            players[0].AnimatedSprite.Position);
                    }

                    if (placeToSpawnNew != Vector2.Zero)
                    {
                        // need to create a new type because it is a different object
                        string[] line = temp.GetType().ToString().Split('.');

                        temp = ListofGameObjects.GetGameObjectFromTexture(oneOfEachZombieList[line[1]]);
                        temp.AnimatedSprite.Position = placeToSpawnNew;
                        temp.ActionState = GameObject.State.Moving;

                        if (temp.AnimatedSprite.Position != Vector2.Zero)
                        {
                            // set what flock the new zombie is in.
                            if (temp.allegiance == "humans")
                            {
                                flockList[0].Members.Add(temp);
                                temp.flock = flockList[0];
                            }
                            else if (temp.allegiance == "zombies")
                            {
                                flockList[1].Members.Add(temp);
                                temp.flock = flockList[1];
                            }
                            else if (temp.allegiance == "neutrals")
                            {
                                flockList[2].Members.Add(temp);
                                temp.flock = flockList[2];
                            }
                            renderList.Add(temp);

                        }


                        if (temp.allegiance == "humans")
                            humanList.Add(temp);
                        else if (temp.allegiance == "zombies")
                            zombieList.Add(temp);
                        else
                            neutralList.Add(temp);
                    }
                }



            }

            // spawning behaviors for battle mode
            else if (tileMap.normalHallLong == 3)
            {
                // Battle maps fill both sides up to their at-once limits within a single frame.
                // The loop repeats while allies remain and humans are below allowedAtOnceAllies,
                // or enemies remain and zombies are below allowedAtOnceEnemies. Allies are filled
                // first.
                while ((tileMap.NumberOfAllies > 0 &&
                    humanList.Count < tileMap.BattleSetting.allowedAtOnceAllies) ||
                    (tileMap.NumberOfEnemies > 0 &&
                    zombieList.Count < tileMap.BattleSetting.allowedAtOnceEnemies))
                {
                    GameObject temp;
                    if (tileMap.NumberOfAllies > 0 &&
                        humanList.Count < tileMap.BattleSetting.allowedAtOnceAllies)
                    {
                        temp = RandomSpawns.SpawnBattleGameObject(
                                            currentLevel,
                                            players.Count,
                                            freezeCamera,
                                            false,
                                            zombieList.Count,
                                            "humans");
                    }
                    else
                        temp = RandomSpawns.SpawnBattleGameObject(
                                            currentLevel,
                                            players.Count,
                                            freezeCamera,
                                            false,
                                            zombieList.Count,
                                            "zombies");


                    if (temp != null)
                    {
                        string[] line = temp.GetType().ToString().Split('.');
                        // The chosen kind is rebuilt from its texture. Its allegiance is then
                        // overwritten by the same ally-first test, and each spawn uses up one ally
                        // or one enemy from the map's counts.
                        GameObject t = ListofGameObjects.GetGameObjectFromTexture(oneOfEachZombieList[line[1]]);

                        // set is an ally or enemy.
                        if (tileMap.NumberOfAllies > 0 &&
                            humanList.Count < tileMap.BattleSetting.allowedAtOnceAllies)
                        {

                            t.allegiance = "humans";
                            tileMap.NumberOfAllies -= 1;
                        }
                        else
                        {
                            t.allegiance = "zombies";
                            tileMap.NumberOfEnemies -= 1;
                        }

                        // Battle units get 1.5 times their hit points, truncated to an integer;
                        // for example, 45 becomes 67.
                        t.StartHitPoints = (int)(t.StartHitPoints*1.5f);
                        t.HitPoints =(int)(t.HitPoints*1.5f);

                        Vector2 placeToSpawnNew;
                        // if it is zombie castle don't spawn zombies on top of humans
                        if (
                            ((tileMap.BattleSetting.type == "Zombie Castle") && t.allegiance == ("zombies")) ||
                            t.allegiance == ("humans") && (tileMap.BattleSetting.type != "Zombie Castle") )
                        {
                            // spawn lane wise at the human side.
                            if (t.allegiance == "zombies")
                            {
                                // Lane x position is number / (numberOfLanes + 1) × first layer
                                // width × 64. For example, 3 lanes, number 2 and width 40 give 2/4
                                // × 40 × 64 = 1280. On Zombie Castle, zombies start at y 256 and
                                // humans at endingPoint.Y. Elsewhere, humans start at
                                // startingPoint.Y and zombies at endingPoint.Y.
                                int number = RandomFunctions.RandomInt(1, tileMap.BattleSetting.numberOfLanes + 1);
                                placeToSpawnNew = new Vector2(((float)number / ((float)tileMap.BattleSetting.numberOfLanes + 1))
                                                                                * tileMap.Layers[0].Width * 64.0f, 256.0f);
                            }
                                // spawn lane wise at the human side.
                            else
                            {
                                int number = RandomFunctions.RandomInt(1, tileMap.BattleSetting.numberOfLanes + 1);
                                placeToSpawnNew = new Vector2(((float)number / ((float)tileMap.BattleSetting.numberOfLanes + 1))
                                                                                * tileMap.Layers[0].Width * 64.0f, tileMap.startingPoint.Y);
                            }
                        }
                        else
                        {
                            // spawn lane wise at the enemy side.
                            int number = RandomFunctions.RandomInt(1, tileMap.BattleSetting.numberOfLanes + 1);
                            placeToSpawnNew = new Vector2(((float)number / ((float)tileMap.BattleSetting.numberOfLanes + 1))
                                                                            * tileMap.Layers[0].Width * 64.0f, tileMap.endingPoint.Y);
                        }

                        // assign the new soldier a position.
                        t.AnimatedSprite.Position = placeToSpawnNew;
                        // Battle units start Moving immediately, at a position that is never zero
                        // unless the lane x and y both come out as zero.
                        t.ActionState = GameObject.State.Moving;

                        // add to proper lists.
                        if (t.AnimatedSprite.Position != Vector2.Zero)
                        {
                            // set what flock the new zombie is in.
                            if (t.allegiance == "humans")
                            {
                                flockList[0].Members.Add(t);
                                t.flock = flockList[0];
                            }
                            else if (t.allegiance == "zombies")
                            {
                                flockList[1].Members.Add(t);
                                t.flock = flockList[1];
                            }
                            else if (t.allegiance == "neutrals")
                            {
                                flockList[2].Members.Add(t);
                                t.flock = flockList[2];
                            }
                            renderList.Add(t);

                        }


                        if (t.allegiance == "humans")
                            humanList.Add(t);
                        else if (t.allegiance == "zombies")
                            zombieList.Add(t);
                        else
                            neutralList.Add(t);
                    }
                }
            }

            // spawning for the fighting part of the tutorial.
            else if (tutorial && currentLevel == 1 && tut.CurrentItem == 4)
            {
                // During the tutorial fight (level 1, item 4), one spawn is attempted per frame
                // with no zombie cap. This branch is only reached because the tutorial flag shuts
                // the first spawning branch.
                GameObject temp;
                if (!quickPlay)
                    temp = RandomSpawns.SpawnRandomGameObject(
                                            currentLevel,
                                            players.Count,
                                            freezeCamera,
                                            false,
                                            zombieList.Count);
                else
                    temp = RandomSpawns.SpawnRandomGameObject(
                                            100,
                                            players.Count,
                                            freezeCamera,
                                            false,
                                            zombieList.Count);

                if (temp != null)
                {
                    Vector2 placeToSpawnNew = Vector2.Zero;

                    if (players[0].Alive == false)
                    {
                        placeToSpawnNew = GameObject.FindPlaceToSpawn(
                            tileMap.CollisionLayer,
                            camera,
                            graphics.GraphicsDevice.Viewport.Width,
                            graphics.GraphicsDevice.Viewport.Height,
                            players[1].AnimatedSprite.Position);
                    }
                    else
                    {
                        placeToSpawnNew = GameObject.FindPlaceToSpawn(
                            tileMap.CollisionLayer,
                            camera,
                            graphics.GraphicsDevice.Viewport.Width,
                            graphics.GraphicsDevice.Viewport.Height,
                            players[0].AnimatedSprite.Position);
                    }

                    if (placeToSpawnNew != Vector2.Zero)
                    {
                        // need to create a new type because it is a different object
                        string[] line = temp.GetType().ToString().Split('.');

                        temp = ListofGameObjects.GetGameObjectFromTexture(oneOfEachZombieList[line[1]]);
                        temp.AnimatedSprite.Position = placeToSpawnNew;
                        temp.ActionState = GameObject.State.Moving;

                        if (temp.AnimatedSprite.Position != Vector2.Zero)
                        {
                            // set what flock the new zombie is in.
                            if (temp.allegiance == "humans")
                            {
                                flockList[0].Members.Add(temp);
                                temp.flock = flockList[0];
                            }
                            else if (temp.allegiance == "zombies")
                            {
                                flockList[1].Members.Add(temp);
                                temp.flock = flockList[1];
                            }
                            else if (temp.allegiance == "neutrals")
                            {
                                flockList[2].Members.Add(temp);
                                temp.flock = flockList[2];
                            }
                            renderList.Add(temp);
                        }

                        if (temp.allegiance == "humans")
                            humanList.Add(temp);
                        else if (temp.allegiance == "zombies")
                            zombieList.Add(temp);
                        else
                            neutralList.Add(temp);
                    }
                }
            }
            #endregion



            foreach (MainCharacter p in players)
            {
                // loop through every char checking for events instead of the control object.
                int index = tileMap.eventLayer.GetCellIndex(Engine.ConvertPositionToCell(p.AnimatedSprite.Position + p.AnimatedSprite.Center));

                // The event layer cell under each player's sprite centre gives an event key, or -1
                // for none. Outside the tutorial an untriggered event fires. In the tutorial only
                // items 2 and 4 fire, even if the event has already triggered, and item 4 also
                // sets gameOver.
                if (index != -1)
                       
                {
                    // Event has not been tiggered yet
                    if (!tileMap.eventLayer.eventsDict[index].Triggered && !tutorial)
                    {
                        TriggerEvent(index);
                    }
                    else
                    {
                        if (tutorial && (tut.CurrentItem == 2 || tut.CurrentItem == 4))
                        {

                            if (tut.CurrentItem == 4)
                                gameOver = true;
                            TriggerEvent(index);
                        }
                    }
                }
            }


            // tempCameraFreeze records whether any triggered event still wants the camera held. It
            // replaces freezeCamera after this loop.
            bool tempCameraFreeze = false;

            // get next event over here also so that scripted event could start when other events end.
            int eventUsed = 0;

            foreach (KeyValuePair<int, Event> temp in tileMap.eventLayer.eventsDict)
            {
                // Event has not been tiggered yet
                if ((temp.Value.TriggerByTime &&
                    //hasn't already made something triggered
                    (!temp.Value.Triggered ||
                    // can trigger again
                    (temp.Value.RepeatTrigger) ||
                    // trigger again after some delay
                    (temp.Value.DelayedTrigger && temp.Value.Triggered))))
                {
                    // A time-based event is checked while untriggered, while repeating, or when it
                    // is delayed and already triggered. A delayed event is only marked Triggered
                    // here, while an undelayed one fires through TriggerEvent.
                    bool trigger = temp.Value.CheckForTriggerByTime(gameTime);

                    if (trigger && !temp.Value.DelayedTrigger)
                        TriggerEvent(temp.Key);

                    else if (trigger)
                        temp.Value.Triggered = true;

                }

                // Event has not been tiggered yet
                if (temp.Value.TriggerByDistanceToGoal)
                {


                    // A distance event is checked every frame, whether or not it has triggered.
                    // The check gets the players, the camera position, half the viewport size and
                    // the map's endingPoint.
                    bool trigger = temp.Value.CheckForTriggerByDistance(
                        gameTime,
                        players,
                        camera.Position,
                        new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, graphics.GraphicsDevice.Viewport.Height / 2),
                        tileMap.endingPoint);

                    if (trigger && !temp.Value.DelayedTrigger)
                        TriggerEvent(temp.Key);

                    else if (trigger)
                        temp.Value.Triggered = true;

                }
                // the event will be in a repeat and turn off pattern until the
                // correct number of zombies are in play
                if (temp.Value.TriggerByZombieNumber)
                {
                    // create new event.
                    bool trigger = temp.Value.CheckForTriggerByZombieNumber(zombieList.Count);

                    // if there is the right amount of zombies trigger the event
                    if (trigger)
                        TriggerEvent(temp.Key);

                }



                // if the current event has ended and it has an end event trigger, change the state of the game to that event
                if (temp.Value.RepeatTrigger && temp.Value.Triggered && temp.Value.EndEventTrigger && temp.Value.Talks.Count <= 0)
                {
                    // A repeating event that has triggered, has an end-event trigger and has no
                    // talks left stops repeating once the event keyed by EndEventRepeating has
                    // triggered. A key of -1 means there is no such event.
                    if (temp.Value.EndEventRepeating != -1)
                    {
                        // After this, CheckForTriggeredEvent may return another event's key, or -1
                        // for none. That event fires, or is only marked Triggered when it is
                        // delayed.
                        if (tileMap.eventLayer.eventsDict[temp.Value.EndEventRepeating].Triggered)
                            temp.Value.RepeatTrigger = false;
                    }

                }

                // temp is the repeating event and EndEventRepeating is the key to the current latest event, this should trigger the other repeating events.
                eventUsed = temp.Value.CheckForTriggeredEvent(
                    gameTime,
                    freezeCameraUntilDeadGameObjects.Count,
                    bosses);

                // if the repeating event ends trigger the second event.
                if (eventUsed != -1 && !tileMap.eventLayer.eventsDict[eventUsed].DelayedTrigger)
                    TriggerEvent(eventUsed);
                else if (eventUsed != -1)
                {
                    // make sure you can only have one at a time.
                    tileMap.eventLayer.eventsDict[eventUsed].Triggered = true;
                }



                // check everone of the events to see if they are triggered and if there is anyone triggered that 
                // needs to make it so the camera won't move during the event, then don't move the camera.
                if (temp.Value.Triggered && !tempCameraFreeze)
                {
                    // Once one triggered event reports a camera freeze, later events are not asked
                    // this frame, because the guard skips the call.
                    tempCameraFreeze = temp.Value.CheckEventCameraFreeze(gameTime, freezeCameraUntilDeadGameObjects.Count);

                }
                    
            }



            // Each message's Duration falls by the frame's seconds. Only the last expired message
            // found is removed per frame, so two messages expiring together disappear over two
            // frames.
            OnScreenMessage tempMessage = null;

            // Update message
            foreach (OnScreenMessage m in onScreenMessages)
            {
                m.Duration -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (m.Duration < 0.0f)
                    tempMessage = m;

            }

            if(tempMessage!=null)
            {
                onScreenMessages.Remove(tempMessage);
            }

            // check for transitioning camera
            if (freezeCamera && !tempCameraFreeze)
                camera.TransitionCamera = true;

            // stop the song at the end of the boss battle
            if(freezeCamera && !tempCameraFreeze)
                MediaPlayer.Stop();

            // The two checks above read the old freezeCamera before it is overwritten here. When
            // the camera was frozen and no event holds it any more, the camera starts its
            // transition and MediaPlayer stops the music.
            freezeCamera = tempCameraFreeze;

            // since the camera was unfrozen set the mini bosses to be false
            if (!freezeCamera)
                spawnedMiniBoss = false;

            // game timer control
            if (mazeRace && menuState == Menus.NoMenu)
            {
                // mazeRace counts the timer up. raceToEnd counts it down and ends the race when
                // time drops below zero. A TimeLimit map stops its timer at zero.
                timer.IncreaseTimer(gameTime);
            }
            else if (raceToEnd && menuState == Menus.NoMenu)
            {
                timer.DecreaseTimer(gameTime);
                if (timer.TimeBelowZero())
                    raceToEnd = false;
            }
            else if (tileMap.SpecialMapAttributes == "TimeLimit")
            {
                timer.UpdateTimer(gameTime);
                if (timer.TimeBelowZero())
                    timer.SetTimerToZero();
            }

                 // if possible race to the end of the map.
            if (!tileMap.HasBoss &&
                (tileMap.normalHallLong == 0 || tileMap.normalHallLong == 1) &&
                !raceTriggered && !quickPlay && !tutorial && !mazeRace)
            {
                // race only possible in an on going wave, with no boss
                bool possibleRaceToEnd = true;
                // A race to the exit is offered only when every SpawnZombies event has triggered
                // and none has a positive TimeForFreezingCamera. A map with no such events passes
                // at once.
                foreach (KeyValuePair<int, Event> temp in tileMap.eventLayer.eventsDict)
                {
                    if (temp.Value.GetType()==typeof(SpawnZombies))
                    {
                        if (!(temp.Value.Triggered && !(temp.Value.TimeForFreezingCamera > 0.0f)))
                            possibleRaceToEnd = false;
                    }
                }

                if (possibleRaceToEnd)
                {
                    raceToEnd = true;
                    // raceTriggered makes this offer happen only once per level, with a fresh talk
                    // list and a 30-second countdown.
                    raceTriggered = true;
                    dialogue.Enabled = true;
                    dialogue.Visible = true;
                    dialogue.Talks = new List<Talk>();
                    continueLeveling = true;
                    dialogue.Talks.Add(new Talk("Watcher", "Quick, there is an opening. Get yourself to the exit before more come!"));
                    menuState = Menus.DialogueMenu;
                    timer.SetTimer(30);
                }
                
            }

            int width = GraphicsDevice.Viewport.Width;
            int height = GraphicsDevice.Viewport.Height;

            // Scrolling maps move the camera on their own. Living players are clamped to the view,
            // and a player pressed into a wall by the scroll is tested by CheckPlayerSquashing.
            if (tileMap.SpecialMapAttributes == "Scrolling")
            {
                camera.ScrollToEnd(width, height);


                foreach (MainCharacter p in players)
                {
                    if (p.Alive)
                    {
                        // Clamp players to camera boundaries before drawing.
                        p.ClampPlayerToCamera(camera,
                                               width,
                                               height);

                        // check to see if the player is being squashed into a wall, if so kill the player.
                        p.CheckPlayerSquashing(tileMap.CollisionLayer);
                    }
                }
            }
            else
            {
                // A moving camera adds up scroll from each living player. isFirst stays true until
                // the first living player is handled, because dead players skip the line that
                // clears it. A dead first player therefore leaves the second treated as first.
                if (!freezeCamera)
                {
                    // move the camera relative to each player relative to the each players movement.
                    Vector2 change = Vector2.Zero;

                    // determines whether or not to get the mid point between the 2 players POSITION or just do to one player or other.
                    bool isFirst = true;

                    foreach (MainCharacter p in players)
                    {
                        if (!p.Alive)
                        {
                            continue;
                        }
                        else
                            change = camera.CheckForCameraScroll(p, GraphicsDevice.Viewport.TitleSafeArea, change, isFirst);

                        isFirst = false;

                    }


                    // ControlCameraSpeed runs only on a non-zero change. A frozen camera centres
                    // on its destination instead.
                    if (change != Vector2.Zero)
                        change = camera.ControlCameraSpeed(change);


                    camera.Position += change;
                }
                else
                    camera.CenterOnDestination();
            }

            // The camera is clamped to the map size minus the viewport. For example, a 3200×2400
            // map with a 1280×720 view allows x up to 1920 and y up to 1680.
            camera.ClampToArea(
             tileMap.GetWidthInPixels() - width,
             tileMap.GetHeightInPixels() - height);
            bool playersDead = true;

            // A player at zero hit points or below is marked dead and given the dead animation. If
            // no player has positive hit points, which includes an empty players list, GameOver()
            // runs.
            foreach (MainCharacter p in players)
            {
                if (p.HitPoints <= 0)
                {

                    p.Alive = false;
                    p.AnimatedSprite.CurrentFrameSequenceName = "dead";
                }
                else
                    playersDead = false;
            }


            if (playersDead)
            {
                GameOver();
            }

            // check to see if battle has been won.
            if (battleMode &&
                zombieList.Count==0)
            {
                // Battle mode ends in a win for player 1 once zombieList is empty. In two-player
                // PvP, player 2 wins once humanList is empty. The zombie test comes first, so if
                // both lists empty in one frame, player 1 wins.
                dialogue.Enabled = true;
                dialogue.Visible = true;
                gameOver = true;
                dialogue.Talks = new List<Talk>();
                dialogue.Talks.Add(new Talk("Player 1 Wins", "Congratulations, you have led your troops to another successful victory"));
                menuState = Menus.DialogueMenu;
            }
            else if (battleMode && battleSettings.twoPlayer && battleSettings.pvpMode && humanList.Count == 0)
            {
                dialogue.Enabled = true;
                dialogue.Visible = true;
                gameOver = true;
                dialogue.Talks = new List<Talk>();
                dialogue.Talks.Add(new Talk("Player 2 Wins", "Congratulations, you have led your troops to another successful victory"));
                menuState = Menus.DialogueMenu;
            }
            else if (tileMap.normalHallLong == 3 && zombieList.Count == 0)
            {
                // Battle maps (normalHallLong 3) end with end-of-level quotes once no zombies
                // remain. victory is set only at the last level; for example, with 10 entries in
                // tileMapProperties, when currentLevel is 9 or more.
                victory = false;
                dialogue.Enabled = true;
                dialogue.Visible = true;
                dialogue.Talks = Quotes.GetEndQuotes(currentLevel, players[0].Name);
                if (currentLevel >= tileMapProperties.Count - 1)
                    victory = true;
                menuState = Menus.DialogueMenu;
            }

          
            // empty the freezeCameraUntilDeadGameObjectLists
            foreach (GameObject h in humanList)
            {
                // Objects reaching zero hit points are marked dead once here. TargetHit is called
                // and they leave freezeCameraUntilDeadGameObjects, whose count the event checks
                // read. The Alive flag set here is what the human and zombie loops read on a later
                // frame to queue deletion.
                if (h.HitPoints <= 0 && h.ActionState != GameObject.State.Dead)
                {
                    h.TargetHit();
                    h.Alive = false;
                    h.ActionState = GameObject.State.Dead;
                    freezeCameraUntilDeadGameObjects.Remove(h);
                }
                // if the target of the zombie is dead stop attacking them.
            }
            foreach (GameObject z in zombieList)
            {
                if (z.HitPoints <= 0 && z.ActionState != GameObject.State.Dead)
                {
                    z.TargetHit();
                    z.Alive = false;
                    z.ActionState = GameObject.State.Dead;
                    freezeCameraUntilDeadGameObjects.Remove(z);
                }
                // if the target of the zombie is dead stop attacking them.
            }
            foreach (GameObject n in neutralList)
            {
                if (n.HitPoints <= 0 && n.ActionState != GameObject.State.Dead)
                {
                    // Neutrals at zero hit points only get TargetHit. Their Alive flag and state
                    // are left unchanged here.
                    n.TargetHit();
                }
                // if the target of the zombie is dead stop attacking them.
            }

          

            // Spawn fireworks : based on number of kills
            int numberOfFireworks = fireworks.GetNumberOfFireworks(numberOfKills);


            // The fireworks count comes from the kill total. Each star system goes at a random
            // screen point shifted by camera.Position into map coordinates.
            if (numberOfFireworks > 0)
            {
                for (int i = 0; i < numberOfFireworks; i++)
                {

                    float tempX = RandomFunctions.RandomBetween(0, graphics.GraphicsDevice.Viewport.Width);
                    float tempY = RandomFunctions.RandomBetween(0, graphics.GraphicsDevice.Viewport.Height);

                    StarParticleSystem p = new StarParticleSystem(1, new Vector2(tempX, tempY) + camera.Position, stars);
                    particles.Add(p);
                }
            }

            // displayLevel counts down the level title time, and the AI and spawn gates above wait
            // for it to reach zero.
            if (displayLevel > 0.0f)
                displayLevel -= (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (displayIncomingMsg)
            {
                // The incoming message's time falls by the frame's seconds. displayIncomingSize
                // grows by 0.01 on each frame until the time drops below zero.
                displayIncomingMessageTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (displayIncomingMessageTime < 0)
                    displayIncomingMsg = false;
                else
                {
                    displayIncomingSize += .01f;
                }
            }

            // Talks queued this frame while the dialogue is hidden open the dialogue menu and set
            // continueLeveling.
            if (dialogue.Talks.Count > 0 && !dialogue.Visible)
            {
                dialogue.Visible = true;
                dialogue.Enabled = true;
      
                continueLeveling = true;
                menuState = Menus.DialogueMenu;
            }

            // The small helper map refreshes once its counter passes one second, and then the
            // counter restarts. The counter is increased after this check, so the refresh happens
            // on the frame after it crosses 1.0.
            if (updateHelperMapCounter > 1.0f)
            {
                updateHelperMapCounter = 0.0f;
                tileMap.SmallHelperMap.Update(tileMap, GraphicsDevice.Viewport, camera);
            }
            // newSongCounter keeps adding elapsed seconds on every frame.
            newSongCounter += (float)gameTime.ElapsedGameTime.TotalSeconds;
            updateHelperMapCounter += (float) gameTime.ElapsedGameTime.TotalSeconds;
        }
    }
}
