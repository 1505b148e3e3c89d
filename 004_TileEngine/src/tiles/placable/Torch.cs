/*
 * Animated torch tile. It emits light, lets things pass through (isObstacle is false), always
 * reports a visible wall, and has light absorption 1. breakTile defers to the base class, which
 * returns false without changing the map, and rightClick calls breakTile.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.items.tiles.ores;

namespace TileEngine.tiles.placable
{
    class Torch : DefaultTile
    {
        /// <summary>
        /// Per-instance counter advanced on each draw call rather than by elapsed time.
        /// </summary>
        int frame = 0;
        public Torch()
        {
        }


        public Torch(int x, int y)
        {

            this.x = x;
            this.y = y;
        }


        public override Texture2D getTexture()
        {
            return Textures.torchItem;
        }
        public override void draw(SpriteBatch spriteBatch, Microsoft.Xna.Framework.Point destinationPoint, Microsoft.Xna.Framework.Color tint)
        {
            // Cycles 0 to 19; frame / 5 selects one of four 20-pixel frames, each held for five
            // draws. Frame 13 gives 13 / 5 = 2, so the source x is 40.
            frame = (frame + 1) % 20;
            spriteBatch.Draw(Textures.torch, new Rectangle(destinationPoint.X, destinationPoint.Y, Global.tileSize.X, Global.tileSize.Y), new Rectangle(frame/5*20, 0, 20, 20), tint, 0, new Vector2(0,0), SpriteEffects.None, 0);
        }


        public override bool breakTile()
        {
            return base.breakTile();
        }

       
        public override Color getLight()
        {
            return new Color(200, 200, 200);
        }


        public override bool isObstacle()
        {
            return false;
        }

        /// <summary>
        /// True regardless of neighbours, unlike the base test.
        /// </summary>
        public override bool isWallvisible()
        {
            return true;
        }

        public override void rightClick()
        {
            this.breakTile();
        }

        public override double getLightAbsorption()
        {
            return 1;
        }

    }
}
