using System;

namespace TileGame
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (ZombieGame game = new ZombieGame())
            {
                GamePadStandIn.VirtualGamePad.Start(game);
                game.Run();
            }
        }
    }
}
