/*
 * Creates a game object from the given texture and places it 15 pixels ahead of the player's
 * sprite centre, along the player's facing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace TileEngine
{
    public class ReleaseZombie
    {
        public static GameObject ReleaseZombies(GameObject player, Texture2D zombieTexture)
        {
            GameObject go = new GameObject();
            go = ListofGameObjects.GetGameObjectFromTexture(zombieTexture);
            // Rotation 0 gives (0, -1), so with no rotation the object appears 15 pixels above the
            // centre.
            float cosRot = (float)Math.Sin(player.AnimatedSprite.Rotation);
            float sinRot = ((float)Math.Cos(player.AnimatedSprite.Rotation)) * -1;
            go.AnimatedSprite.Position = new Vector2(player.AnimatedSprite.Position.X + player.AnimatedSprite.Center.X + (cosRot * 15), player.AnimatedSprite.Position.Y + player.AnimatedSprite.Center.Y + (sinRot * 15));
            return go;
        }
    }
}
