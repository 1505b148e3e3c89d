using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage ;

namespace TileEngine
{
    /// <summary>
    /// A basic AttackObject using the bullet sprite and gunfire sound
    /// </summary>
    public class FasterAttack : AttackObject
    {
        #region Constants and Fields
        #endregion

        #region Initialization
        /// <summary>
        /// Sets up a default faster attack object.
        /// </summary>

        public FasterAttack() : base()
        {

            // The base constructor runs before these lines, so it sees its own default paths. Only
            // assets, damage and name differ here; everything else comes from AttackObject.
            DEFAULT_FILE = "Sprites/bullet";
            Damage = 1;
            Name = "Faster Attack";
            DEFAULT_SOUND = "Sounds/gunfire";
        }
        #endregion
        #region Destruction

        #endregion
        #region Allegiances

        #endregion

        #region Conversions

        #endregion

        #region Update
        #endregion

        #region Input
        #endregion
    }
}
