namespace TileEngine
{
    //Ends the level and makes you go to the next level
    public class ChangeLevel :Event
    {

        public ChangeLevel()
        {
        }
        /// <summary>
        /// Stores the name of the level to go to next.
        /// </summary>
        public ChangeLevel(string next)
        {
            NextLevel = next;
        }
    }
}
