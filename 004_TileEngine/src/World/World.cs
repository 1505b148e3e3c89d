/*
 * Holds the whole game state (tile map, player, background, liquid engine, dropped items and popup
 * texts) and advances and renders it each frame. The constructor assigns Global.currentWorld
 * before it builds anything else, so any code that reads that global while the map, player or
 * liquid engine is being created sees this world. update steps liquids on a 60 ms accumulator,
 * wraps the day clock, updates items, handles Tab and right-click input, then updates the player,
 * inventory and background. draw computes lighting for the visible tile window before drawing
 * anything, because every later tint is read from that result. isMovePossible is a static
 * collision test against the current world's map.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using TileEngine.items;
using TileEngine.items.pickaxes;
using TileEngine.items.tiles.material;
using System.Collections.Generic;
using TileEngine.items.tiles;
using System;
using TileEngine.liquids;


namespace TileEngine
{
    class World
    {
       /// <summary>
       /// Only the vertical component is set, in the constructor; the field is public so other
       /// objects can read it.
       /// </summary>
       public Vector2 Gravity;

        public Map tiles;
        public Player player;
        public Background background;
        public LiquidEngine liquidEngine;

        /// <summary>
        /// Day clock in milliseconds, starting at 200000; update adds elapsed time modulo
        /// Global.gameTime, so it stays in [0, Global.gameTime). It shares its name with update's
        /// GameTime parameter, which is why update writes this.gameTime.
        /// </summary>
        public int gameTime = 200000;
        public int gameTimeHold = 0;

        /// <summary>
        /// Dropped item entities with world pixel positions; capped at Global.maxItemCount by
        /// updateItems.
        /// </summary>
        public List<Iitem> items;
        public List<PopupText> PopupTexts;

        /// <summary>
        /// Milliseconds accumulated since the last liquid step.
        /// </summary>
        int liquidUpdateTime = 0;
        

        /// <summary>
        /// Edge latch so that holding Tab toggles the inventory once; it clears only when Tab is
        /// released.
        /// </summary>
        bool tabFlag = false;



      

        public World()
        {
            Global.currentWorld = this;
            
            Gravity = new Vector2(0,0.00008f);

            // Map of 1000 by 1000 tiles, filled by WorldCreator.Create before the player exists.
            tiles = new Map(1000, 1000);
            WorldCreator.Create(tiles);


            

            player = new Player(this);

            background = new Background();
            liquidEngine = new LiquidEngine(this);




            // Starter inventory: two pickaxes plus 80 of each of ten item types. addItem's result
            // is ignored, so nothing here reacts when an item does not fit.
            player.inventory.addItem((Iitem)(new Pickaxe(new Vector2(0,0))));
            player.inventory.addItem((Iitem)(new Pickaxe(new Vector2(0,0))));
            for (int c = 0; c < 80; c++)
            {
                player.inventory.addItem((Iitem)(new TorchItem(new Vector2(0, 0))));
                player.inventory.addItem((Iitem)(new DirtItem(new Vector2(0, 0))));
                player.inventory.addItem((Iitem)(new GoldItem(new Vector2(0, 0))));
                player.inventory.addItem((Iitem)(new AdamentineItem(new Vector2(0, 0))));
                player.inventory.addItem((Iitem)(new BoronItem(new Vector2(0, 0))));
                player.inventory.addItem((Iitem)(new MithrilItem(new Vector2(0, 0))));
                player.inventory.addItem((Iitem)(new StoneItem(new Vector2(0, 0))));
                player.inventory.addItem((Iitem)(new NikelItem(new Vector2(0, 0))));
                player.inventory.addItem((Iitem)(new CoalItem(new Vector2(0, 0))));
                player.inventory.addItem((Iitem)(new CromeItem(new Vector2(0, 0))));
            }


            // Both lists stay null until these last lines of the constructor run.
            items = new List<Iitem>();
            PopupTexts = new List<PopupText>();
        }



        public void draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            // Camera position in tile units, truncated to the top-left visible tile. Example with
            // 20-pixel tiles: a camera at (450, 130) gives tile (22, 6).
            Vector2 tp = new Vector2(Camera.Location.X / Global.tileSize.X, Camera.Location.Y / Global.tileSize.Y);

            int tx = (int)tp.X;
            int ty = (int)tp.Y;


            // Pixel remainder inside that tile ((10, 10) in the example above); tiles.draw
            // receives it so the grid can be shifted by the part of a tile already scrolled past.
            Vector2 pi = new Vector2(Camera.Location.X % Global.tileSize.X, Camera.Location.Y % Global.tileSize.Y);

            int ix = (int)pi.X;
            int iy = (int)pi.Y;

            // Lights are computed for the visible tile rectangle widened by LightEngine.margin on
            // every side. This has to come before drawing because every getColor call below reads
            // its result.
            LightEngine.calculateLights(new Point(tx - LightEngine.margin, ty - LightEngine.margin), new Point(tx + LightEngine.margin + (int)Camera.tilesOnScreen.X, ty + LightEngine.margin + (int)Camera.tilesOnScreen.Y));


            background.draw(spriteBatch);
            tiles.draw(spriteBatch, tx, ty, ix, iy);








            // getColor takes coordinates relative to the visible window (the item loop subtracts
            // tx and ty). The player is therefore tinted with the light at the window's central
            // tile.
            player.draw(spriteBatch, gameTime, LightEngine.getColor((int)(Camera.tilesOnScreen.X) / 2, (int)(Camera.tilesOnScreen.Y) / 2));
            player.inventory.draw(spriteBatch);


            for (int c = 0; c < items.Count; c++)
            {
                // Items are drawn only when strictly inside the camera rectangle. Their light is
                // looked up by converting the world pixel position to a tile and subtracting the
                // window origin.
                if (items[c].getLocation().X>Camera.Location.X && items[c].getLocation().Y > Camera.Location.Y && items[c].getLocation().X < Camera.Location.X + Camera.screenDimension.X && items[c].getLocation().Y <Camera.Location.Y + Camera.screenDimension.Y)
                    items[c].draw(spriteBatch, LightEngine.getColor((int)(items[c].getLocation().X / Global.tileSize.X) - tx, (int)(items[c].getLocation().Y / Global.tileSize.Y) - ty));

            }

            // Popup texts are drawn last, so they appear above everything else.
            for (int c = 0; c < PopupTexts.Count; c++)
            {
                PopupTexts[c].draw(spriteBatch);
            }

        }





        //==================================UPDATE==============================================

        public void update(GameTime gameTime, KeyboardState keys)
        {
            // Subtracting 60 instead of resetting keeps the remainder: 50 + 50 = 100 triggers one
            // step and leaves 40. At most one step runs per frame, however much time has built up.
            liquidUpdateTime += gameTime.ElapsedGameTime.Milliseconds;
            if (liquidUpdateTime >60)
            {
                liquidUpdateTime -= 60;
                liquidEngine.update();
            }

            this.gameTime = (this.gameTime + gameTime.ElapsedGameTime.Milliseconds) % Global.gameTime;

            // Dropped items update before this frame's input is handled.
            updateItems(gameTime);





            // On the press edge, the player is saved and recipes are recomputed before the
            // inventory's visibility flips.
            if (keys.IsKeyDown(Keys.Tab) && tabFlag == false)
            {
                player.save();
                player.inventory.findAvailableRecipes();
                tabFlag = true;
                player.inventory.isShown = !player.inventory.isShown;
            }
            if (keys.IsKeyUp(Keys.Tab) && tabFlag)
                tabFlag = false;

            // Right click places water only while the inventory is hidden. Mouse pixels plus
            // camera offset are divided by the tile size to get the cell. An occupied liquid cell
            // is left alone; otherwise the cell is registered with the liquid engine and then
            // given the new Water.
            if (!player.inventory.isShown)
            {
                if (Mouse.GetState().RightButton == ButtonState.Pressed)
                {
                    TileEngine.liquids.Water w = new TileEngine.liquids.Water();
                    if (tiles[(Mouse.GetState().X + (int)Camera.Location.X) / Global.tileSize.X, (Mouse.GetState().Y + (int)Camera.Location.Y) / Global.tileSize.Y].liquid == null)
                    {
                        liquidEngine.dynamicLiquids.Add(new Vector2(
                            (Mouse.GetState().X + (int)Camera.Location.X) / Global.tileSize.X,
                            (Mouse.GetState().Y + (int)Camera.Location.Y) / Global.tileSize.Y));
                        tiles[(Mouse.GetState().X + (int)Camera.Location.X) / Global.tileSize.X, (Mouse.GetState().Y + (int)Camera.Location.Y) / Global.tileSize.Y].liquid = w;
                    }

                }

            }

            // Player and inventory update after the world's own input handling in the same frame.
            player.update(gameTime, keys);
            player.inventory.update(gameTime, keys);
            background.update();


        }

        /// <summary>
        /// Every item updates first. At most one item, the oldest at index 0, is removed per call,
        /// so a list over the cap shrinks by one per frame.
        /// </summary>
        public void updateItems(GameTime gameTime)
        {
            for (int c = 0; c < items.Count; c++)
            {
                items[c].update(gameTime);
            }
            if (items.Count > Global.maxItemCount)
            {

                items.RemoveAt(0);
            }
        }




        /// <summary>
        /// Returns true only if every tile that the pixel rectangle overlaps is Empty. Ranges run
        /// from floor(edge / tile) up to but excluding ceil(edge / tile). With 20-pixel tiles, Left
        /// 25 and Right 45 scan columns 1 and 2, while Top 0 and Bottom 20 scan only row 0.
        /// </summary>
        public static bool isMovePossible(Rectangle start)
        {
            for (int i = (int)Math.Floor((float)start.Left / Global.tileSize.X); i < Math.Ceiling((float)start.Right / Global.tileSize.Y); i++)
            {

                for (int j = (int)Math.Floor((float)start.Top / Global.tileSize.Y); j < Math.Ceiling((float)start.Bottom / Global.tileSize.Y); j++)
                {
                    if (Global.currentWorld.tiles[i, j].tile.GetType() != typeof(TileEngine.tiles.Empty))
                        return false;

                }

            }
            return true;
        }

        


    }

}
