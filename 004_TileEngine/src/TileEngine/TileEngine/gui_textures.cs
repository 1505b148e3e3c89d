/*
 * Static texture and font slots that the engine draws from. Each field stays null until
 * Global.loadTextures fills it, so nothing may draw before that runs.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class Textures
    {
        public static Texture2D intro;
        public static SpriteFont font1;
        public static SpriteFont font8;
        public static SpriteFont font10;
        public static SpriteFont font14;
        public static SpriteFont font20;
        public static SpriteFont font10Bold;

        /// <summary>
        /// Starts as an empty list so loading can Add to it; after loading it holds 3 liquid
        /// textures.
        /// </summary>
        public static List<Texture2D> liquid=new List<Texture2D>();

        #region 'tile' library
        /// <summary>
        /// Starts empty and is filled with 15 cloud textures at load time.
        /// </summary>
        public static List<Texture2D> cloud = new List<Texture2D>() ;
        public static Texture2D stone;
        public static Texture2D dirt;
        public static Texture2D empty;
        public static Texture2D grass;
        /// <summary>
        /// Tree trunk and tree top are kept as separate textures.
        /// </summary>
        public static Texture2D tree;
        public static Texture2D woodItem;
        public static Texture2D treeTop;
        /// <summary>
        /// Torch has one texture for the placed tile and one for the dropped item.
        /// </summary>
        public static Texture2D torch, torchItem;
        #region ores and wholes
        /// <summary>
        /// Tile sheets for each ore. Draw code picks 20-pixel cells from them by neighbour index.
        /// </summary>
        public static Texture2D adamentine;
        public static Texture2D boron;
        public static Texture2D coal;
        public static Texture2D cobalt;
        public static Texture2D copper;
        public static Texture2D crome;
        public static Texture2D firestone;
        public static Texture2D godstone;
        public static Texture2D gold;
        public static Texture2D iron;
        public static Texture2D meteorite;
        public static Texture2D mithril;
        public static Texture2D nikel;
        public static Texture2D obsidian;
        public static Texture2D phosphor;
        public static Texture2D platinum;
        public static Texture2D silver;
        public static Texture2D titanium;
        public static Texture2D toxicant;
        public static Texture2D uranium;
        public static Texture2D xstone;
        #endregion

        /// <summary>
        /// Item textures for the ores. Not every ore tile above has a matching entry here.
        /// </summary>
        public static Texture2D goldItem;
        public static Texture2D silverItem;
        public static Texture2D ironItem;
        public static Texture2D copperItem;
        public static Texture2D boronItem;
        public static Texture2D coalItem;
        public static Texture2D cromeItem;
        public static Texture2D nikelItem;
        public static Texture2D phosphorItem;
        public static Texture2D cobaltItem;
        public static Texture2D adamentineItem;
        public static Texture2D mithrilItem;
        public static Texture2D titaniumItem;
        public static Texture2D platinumItem;
        #endregion

        #region 'walls' library
        /// <summary>
        /// The only wall texture.
        /// </summary>
        public static Texture2D dirtWall;
        #endregion

        /// <summary>
        /// Interface art for the stat bars and panels.
        /// </summary>
        public static Texture2D bar;
        public static Texture2D healthBar;
        public static Texture2D manaBar;
        public static Texture2D xpBar;
        public static Texture2D addStat;
        public static Texture2D back;
        public static Texture2D itemHolder;
        /// <summary>
        /// Sun and moon sprites drawn by Background.draw on the same path across the sky.
        /// </summary>
        public static Texture2D sun, moon;
        public static Texture2D pickaxe, dirtItem, stoneItem;
        public static Texture2D player;
    }
}
