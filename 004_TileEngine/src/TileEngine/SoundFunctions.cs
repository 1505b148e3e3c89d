/*
 * Maps a sound path to a fixed slot in a preloaded list: "Sounds/smack" to index 0,
 * "Sounds/gunfire" to index 1 and anything else to null. The list must be filled in that order,
 * and a list too short for the matched index throws ArgumentOutOfRangeException.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace TileEngine
{
    public class SoundFunctions
    {
        public static SoundEffect ReturnSoundEffect(List<SoundEffect> soundEffects, string soundString)
        {
            if (soundString == "Sounds/smack")
                return soundEffects[0];
            else if (soundString == "Sounds/gunfire")
                return soundEffects[1];
            else
                return null;
        }
    }
}
