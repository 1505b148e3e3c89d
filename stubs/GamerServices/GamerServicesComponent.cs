// Stand-in for XNA 4's Microsoft.Xna.Framework.GamerServices.GamerServicesComponent, which
// pumped the Xbox LIVE services each frame; there are none here, so it does nothing.
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }
}
