/*
 * Mines the tile under the mouse while the left button is held, limited by a cooldown and by a
 * reach of 100 pixels from the player, and draws the swinging pickaxe and arm. The coolDown
 * counter links the two methods: mouseLeftClick fills it and resets it after each break, and
 * useDraw turns it into the swing angle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using TileEngine.tiles;

namespace TileEngine.items.pickaxes
{
    internal class DefaultPickaxe : Defaultitem
    {
        /// <summary>
        /// Milliseconds gathered toward the next break; it starts at zero, so the first 200 ms of
        /// holding the button only charge it.
        /// </summary>
        private int coolDown = 0;

        public override void mouseLeftClick(GameTime gameTime)
        {
            if (coolDown < getCoolDown())
            {
                coolDown += gameTime.ElapsedGameTime.Milliseconds;
                return;
            }

            // Screen mouse position plus Camera.Location gives world pixels, and dividing by tile
            // size gives the grid cell: with 20-pixel tiles, world point (410, 95) is cell (20,
            // 4).
            Vector2 mousePosition = new Vector2(Mouse.GetState().X + Camera.Location.X,
                                          Mouse.GetState().Y + Camera.Location.Y);
            if ((mousePosition - Global.currentWorld.player.Location).Length() < 100)
            {
                if (Global.currentWorld.tiles[(int) mousePosition.X/Global.tileSize.X, (int) mousePosition.Y/Global.tileSize.Y].tile.GetType() != typeof (Empty))
                {
                    Global.currentWorld.tiles[(int) mousePosition.X/Global.tileSize.X, (int) mousePosition.Y/Global.tileSize.Y].tile.breakTile();
                    // The counter resets only when a non-Empty tile breaks, so clicking on air
                    // keeps the pickaxe ready.
                    coolDown = 0;
                }
            }
        }

        public override void useDraw(SpriteBatch spriteBatch, Color tint)
        {
            // Rotation is ±2 × coolDown / 200 radians, sweeping from 0 to 2 radians over one
            // cooldown, with the sign set by facing; the arm below uses the same angle, so both
            // turn together.
            spriteBatch.Draw(getTexture(), new Rectangle((int) Camera.screenDimension.X/2,
                                                        (int) Camera.screenDimension.Y/2 - 3*Global.tileSize.Y/8, 30,
                                                        30), null, tint,
                             (1*((Global.currentWorld.player.isLookRight ? 1 : -1)*2))*(float) coolDown/getCoolDown(),
                             new Vector2(25, 50),
                             Global.currentWorld.player.isLookRight ? SpriteEffects.FlipHorizontally : SpriteEffects.None,
                             0);
            spriteBatch.Draw(Textures.player, new Rectangle((int) Camera.screenDimension.X/2,
                                                            (int) Camera.screenDimension.Y/2 - 3*Global.tileSize.Y/8, 7,
                                                            18),
                             new Rectangle(393, 0, 7, 21), tint,
                             (1*((Global.currentWorld.player.isLookRight ? 1 : -1)*2))*(float) coolDown/getCoolDown(),
                             new Vector2(3.5f, Global.tileSize.X), SpriteEffects.None, 0);
        }

        private int getCoolDown()
        {
            return 200;
        }
    }
}
