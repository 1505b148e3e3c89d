/*
 * Holds static state that the rest of the engine shares: the active world, the full day length,
 * the tile size, a shared random source and the content manager. loadTextures fills every slot in
 * Textures from the content pipeline. content must be assigned before loadTextures is called, and
 * currentWorld before any tile or background is drawn, because those read it directly.
 */
using System;
using TileEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    class Global
    {
        /// <summary>
        /// World that tile draw and break methods and Background.draw read and change.
        /// </summary>
        public static World currentWorld;
        /// <summary>
        /// Full day-night cycle length, 1200 * 1000 = 1,200,000; Background.draw shows the sun in
        /// its first half and the moon in its second.
        /// </summary>
        public static int gameTime = 1200 * 1000;
        /// <summary>
        /// Pixel size of one tile; breakTile turns a grid (x, y) into a drop position by
        /// multiplying with it, so (3, 5) gives (60, 100).
        /// </summary>
        public static Point tileSize = new Point(20, 20);
        public static int maxItemCount = 400;
        public static ContentManager content;
        public static string playersPath;
        /// <summary>
        /// Single Random shared by callers such as Background.update, so they all draw from one
        /// sequence.
        /// </summary>
        public static Random myRandom = new Random();
        /// <summary>
        /// Asset names are relative to the content root and use backslashes as separators. A
        /// missing asset makes Load throw partway through, leaving later slots unset.
        /// </summary>
        public static void loadTextures()
        {
            // Fonts come first, so text can be drawn even if only this first part of loading has
            // run.
            Textures.intro = content.Load<Texture2D>("Textures\\intro");
            Textures.font1 = content.Load<SpriteFont>("SpriteFont1");
            Textures.font8 = content.Load<SpriteFont>("6Font");
            Textures.font10 = content.Load<SpriteFont>("Font10");
            Textures.font14 = content.Load<SpriteFont>("Font14");
            Textures.font20 = content.Load<SpriteFont>("Font20");
            Textures.font10Bold = content.Load<SpriteFont>("Font10Bold");

            // Whole tile sheets. Grass.draw cuts 20-pixel cells from its sheet using a neighbour
            // index of 0 to 15, as 4 columns by 4 rows.
            Textures.grass = content.Load<Texture2D>("Textures\\TileSets\\grass");
            Textures.dirt = content.Load<Texture2D>("Textures\\TileSets\\dirt");
            Textures.stone = content.Load<Texture2D>("Textures\\TileSets\\stone");
            Textures.empty = content.Load<Texture2D>("Textures\\TileSets\\empty");
            Textures.tree = content.Load<Texture2D>("Textures\\TileSets\\tree");
            Textures.treeTop = content.Load<Texture2D>("Textures\\TileSets\\treeTop");
            Textures.woodItem = content.Load<Texture2D>("Textures\\items\\woodItem");
            Textures.torch = content.Load<Texture2D>("Textures\\items\\torch");
            Textures.torchItem = content.Load<Texture2D>("Textures\\items\\torchItem");

            // Only one wall texture is loaded.
            Textures.dirtWall = content.Load<Texture2D>("Textures\\TileSets\\walls\\dirtWall");

            // Ore tile sheets. Platinum and Titanium cut them into 4 by 4 cells the same way as
            // grass.
            Textures.adamentine = content.Load<Texture2D>("Textures\\TileSets\\ores\\adamentine");
            Textures.boron = content.Load<Texture2D>("Textures\\TileSets\\ores\\boron");
            Textures.coal = content.Load<Texture2D>("Textures\\TileSets\\ores\\coal");
            Textures.cobalt = content.Load<Texture2D>("Textures\\TileSets\\ores\\cobalt");
            Textures.copper = content.Load<Texture2D>("Textures\\TileSets\\ores\\copper");
            Textures.crome = content.Load<Texture2D>("Textures\\TileSets\\ores\\crome");
            Textures.firestone = content.Load<Texture2D>("Textures\\TileSets\\ores\\firestone");
            Textures.godstone = content.Load<Texture2D>("Textures\\TileSets\\ores\\godstone");
            Textures.gold = content.Load<Texture2D>("Textures\\TileSets\\ores\\gold");
            Textures.iron = content.Load<Texture2D>("Textures\\TileSets\\ores\\iron");
            Textures.meteorite = content.Load<Texture2D>("Textures\\TileSets\\ores\\meteorite");
            Textures.mithril = content.Load<Texture2D>("Textures\\TileSets\\ores\\mithril");
            Textures.nikel = content.Load<Texture2D>("Textures\\TileSets\\ores\\nikel");
            Textures.obsidian = content.Load<Texture2D>("Textures\\TileSets\\ores\\obsidian");
            Textures.phosphor = content.Load<Texture2D>("Textures\\TileSets\\ores\\phosphor");
            Textures.platinum = content.Load<Texture2D>("Textures\\TileSets\\ores\\platinum");
            Textures.silver = content.Load<Texture2D>("Textures\\TileSets\\ores\\silver");
            Textures.titanium = content.Load<Texture2D>("Textures\\TileSets\\ores\\titanium");
            Textures.toxicant = content.Load<Texture2D>("Textures\\TileSets\\ores\\toxicant");
            Textures.uranium = content.Load<Texture2D>("Textures\\TileSets\\ores\\uranium");
            Textures.xstone = content.Load<Texture2D>("Textures\\TileSets\\ores\\xstone");
            

            // Textures for dropped ore items. Fewer ores get an item texture than get a tile
            // sheet.
            Textures.goldItem = content.Load<Texture2D>("Textures\\items\\ores\\goldItem");
            Textures.silverItem = content.Load<Texture2D>("Textures\\items\\ores\\silverItem");
            Textures.ironItem = content.Load<Texture2D>("Textures\\items\\ores\\ironItem");
            Textures.copperItem = content.Load<Texture2D>("Textures\\items\\ores\\copperItem");
            Textures.boronItem = content.Load<Texture2D>("Textures\\items\\ores\\boronItem");
            Textures.coalItem = content.Load<Texture2D>("Textures\\items\\ores\\coalItem");
            Textures.cromeItem = content.Load<Texture2D>("Textures\\items\\ores\\cromeItem");
            Textures.nikelItem = content.Load<Texture2D>("Textures\\items\\ores\\nikelItem");
            Textures.phosphorItem = content.Load<Texture2D>("Textures\\items\\ores\\phosphorItem");
            Textures.cobaltItem = content.Load<Texture2D>("Textures\\items\\ores\\cobaltItem");
            Textures.adamentineItem = content.Load<Texture2D>("Textures\\items\\ores\\adamentineItem");
            Textures.mithrilItem = content.Load<Texture2D>("Textures\\items\\ores\\mithrilItem");
            Textures.platinumItem = content.Load<Texture2D>("Textures\\items\\ores\\platinumItem");
            Textures.titaniumItem = content.Load<Texture2D>("Textures\\items\\ores\\titaniumItem");

            // Interface bars and panels, then the sun and moon sprites used by Background.draw.
            Textures.bar = content.Load<Texture2D>("Textures\\bar");
            Textures.healthBar = content.Load<Texture2D>("Textures\\healthBar");
            Textures.manaBar = content.Load<Texture2D>("Textures\\manaBar");
            Textures.xpBar = content.Load<Texture2D>("Textures\\xpBar");
            Textures.addStat = content.Load<Texture2D>("Textures\\addStat");
            Textures.back = content.Load<Texture2D>("Textures\\back");
            Textures.itemHolder = content.Load<Texture2D>("Textures\\itemHolder");
            Textures.sun = content.Load<Texture2D>("Textures\\background\\sun");
            Textures.moon = content.Load<Texture2D>("Textures\\background\\moon");
            Textures.pickaxe = content.Load<Texture2D>("Textures\\items\\pickaxe");
            Textures.dirtItem = content.Load<Texture2D>("Textures\\items\\dirtItem");
            Textures.stoneItem = content.Load<Texture2D>("Textures\\items\\stoneItem");
            Textures.player = content.Load<Texture2D>("Textures\\player\\defaultPlayer");
            // Appends cl0 to cl14, so Textures.cloud indices 0 to 14 match the file numbers;
            // calling loadTextures again appends a second copy.
            for (int i = 0; i < 15; i++)
            {
                Textures.cloud.Add(content.Load<Texture2D>("Textures\\background\\clouds\\cl" + i));
                
            }
            // Appends liquid0 to liquid2 in order, so Textures.liquid indices 0 to 2 match the
            // file numbers.
            for (int i = 0; i < 3; i++)
            {
                Textures.liquid.Add(content.Load<Texture2D>("Textures\\liquids\\liquid" + i));
            }
            
        }
    }
}
