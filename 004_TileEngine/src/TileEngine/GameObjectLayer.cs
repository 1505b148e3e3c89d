using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.IO;
using System.Xml.Linq;

namespace TileEngine
{
    /// <summary>
    /// A layer of map cells
    /// </summary>
    public class GameObjectLayer
    {
        #region Fields
        //2D array of the cell indexs at each cell coordinate
        private int[,] map;
        #endregion

        #region Properties
        /// <summary>
        /// number of columns in the map
        /// </summary>
        public int Width
        {
            // map is indexed [row, column], so dimension 1 counts columns. It stays null after the
            // parameterless constructor, so a layer must be sized before Width, Height or the cell
            // methods are used.
            get { return map.GetLength(1); }
        }
        /// <summary>
        /// number of rows in the map
        /// </summary>
        public int Height
        {
            get { return map.GetLength(0); }
        }
        #endregion //Properties

        List<GameObject> gameobjects = new List<GameObject>();

        #region Constructors and Initializers
        /// <summary>
        /// Create a new, empty map layer
        /// </summary>
        public GameObjectLayer()
        {
          
            gameobjects = new List<GameObject>();
        }

        /// <summary>
        /// Create a new, default map layer
        /// </summary>
        /// <param name="width">columns of the map</param>
        /// <param name="height">rows of the map</param>
        public GameObjectLayer(int width, int height)
            : this()
        {
            // Cells start at -1, which Draw and LoadAnimatedSpriteLayer treat as empty.
            map = new int[height, width];

            //initialize the map
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                    map[y, x] = -1;
        }
       
        #endregion Constructors and Initializers
        #region Methods
        /// <summary>
        /// Retrieve the cell index at specific coordinates
        /// </summary>
        /// <param name="x">x-coordinate of the cell</param>
        /// <param name="y">y-coordinate of the cell</param>
        /// <returns>The cell index</returns>
        public int GetCellIndex(int x, int y)
        {
            return map[y,x];
        }

        /// <summary>
        /// Retrieve the cell index at a map coordinate
        /// </summary>
        /// <param name="point">map coordinate</param>
        /// <returns>the cell index</returns>
        public int GetCellIndex(Point point)
        {
            return map[point.Y,point.X];
        }

        /// <summary>
        /// Set the cell index at the specified coordinates
        /// </summary>
        /// <param name="x">column of the map</param>
        /// <param name="y">row of the map</param>
        /// <param name="cellIndex">cell index to set</param>
        public void SetCellIndex(int x, int y, int cellIndex)
        {
            map[y,x] = cellIndex;
        }

        /// <summary>
        /// Set the cell at a map coordinate
        /// </summary>
        /// <param name="point">map coordinates</param>
        /// <param name="cellIndex">the cell index to set at the coordinates</param>
        public void SetCellIndex(Point point, int cellIndex)
        {
            map[point.Y,point.X] = cellIndex;
        }

        /// <summary>
        /// Resizes the map
        /// </summary>
        /// <param name="newWidth">number of columns to make the map</param>
        /// <param name="newHeight">number of rows to make the map</param>
        public void AdjustSize(int newWidth, int newHeight)
        {
            // Create a temporary array to hold the new layout.
            int[,] temp = new int[newHeight, newWidth];

            // Copy previous array data into the temporary one.
            for (int y = 0; y < temp.GetLength(0); y++)
            {
                // Keeps the overlapping top-left block and fills new cells with -1; shrinking
                // drops the rest. Growing 3x2 to 4x4 copies the six old cells.
                for (int x = 0; x < temp.GetLength(1); x++)
                {
                    if ((x < this.Width) && (y < this.Height))
                        temp[y, x] = map[y, x];
                    else
                        temp[y, x] = -1;
                }
            }

            // Save the temporary array.
            map = temp;
        }

        /// <summary>
        /// Adds a game object to the list of game objects used in this layer.
        /// </summary>
        /// <param name="gameobject">Game object to add</param>
        public void AddAnimatedSprite(GameObject gameobject)
        {

            gameobjects.Add(gameobject);
        }


        /// <summary>
        /// Removes a game object from the list of available game objects
        /// </summary>
        /// <param name="gameObject"></param>
        public void RemoveTexture(GameObject gameObject)
        {            
            int index = gameobjects.IndexOf(gameObject);
            if (index == -1)
                return;
            // Cells are renumbered before the object leaves the list. The list shifts later
            // objects down by one, and RemoveIndex shifts cell values to match. Only the first
            // occurrence of a duplicated object is handled.
            RemoveIndex(index);

            gameobjects.Remove(gameObject);
        }

        /// <summary>
        /// Scan the cell map adjusting any index over the existing one down
        /// one, effectively removing a game object from the palette
        /// </summary>
        /// <param name="existingIndex">Index to remove</param>
        public void RemoveIndex(int existingIndex)
        {
            //Update the cell map so that indexes over the one removed
            //get decremented to compensate
            for (int x = 0; x < this.Width; x++)
            {
                for (int y = 0; y < this.Height; y++)
                {
                    // Removing index 2 turns cells holding 2 into -1 and cells holding 3 and 5
                    // into 2 and 4. Cells holding 0 and 1 are untouched.
                    if (map[y, x] == existingIndex)
                        map[y, x] = -1;
                    else if (map[y, x] > existingIndex)
                        map[y, x]--;
                }
            }



        }


        /// <summary>
        /// Returns the list position that cells use to refer to the object, or -1.
        /// </summary>
        public int IsUsingGameObject(GameObject gameObject)
        {
            if (gameobjects.Contains(gameObject))
                return gameobjects.IndexOf(gameObject);
            else
                return -1;
        }

        /// <summary>
        /// Draws the layer
        /// </summary>
        /// <param name="batch">sprite batch to draw with</param>
        /// <param name="camera">camera supplying the transform</param>
        /// <param name="zoomMultiplier">zoom multiplier</param>
        /// <param name="zoomDivider">zoom divider</param>
        public void Draw(SpriteBatch batch, Camera camera, int zoomMultiplier, int zoomDivider)
        {
            
            //Loop through the cells
            batch.Begin(SpriteSortMode.Texture, null, null, null, null, null, camera.TransformMatrix);

            for (int x = 0; x < this.Width; x++)
            {
              

                
                for (int y = 0; y < this.Height; y++)
                {
                    
                    int cellIndex = map[y, x];
                    

                  
                    // Any other value must be a valid index into gameobjects, or the lookup below
                    // throws.
                    if (cellIndex == -1)
                    {
                     
                        continue;
                    }

           
                    //Retrieve the cell

                    GameObject go = gameobjects[cellIndex];


                    go.AnimatedSprite.Draw(batch, x, y, zoomMultiplier, zoomDivider);
                   
                }
            }
            batch.End();
        }

        public static GameObjectLayer FromFile(string filename)
        {
            
            
            GameObjectLayer gameObLayer;

            List<string> layout = new List<string>();

            gameObLayer = ProcessFile(filename);

            return gameObLayer;
        }

        private static GameObjectLayer ProcessFile(string filename)
        {
            GameObjectLayer gameObLayer;

            List<List<int>> layout = new List<List<int>>();
            List<GameObject> AnimatedSprites = new List<GameObject>();
            Dictionary<string, string> GameOb = new Dictionary<string, string>();

            XDocument doc = new XDocument();

            using (StreamReader sr = new StreamReader(filename))
            {
                bool animationLine = false;
                bool layoutLine = false;

                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine().Trim();

                    if (string.IsNullOrEmpty(line))
                        continue;

                    // Tags are found by substring on trimmed lines, not by an XML parser. The
                    // closing Layout test must stay ahead of the plain Layout test, since
                    // "</Layout>" also contains "Layout".
                    if (line.Contains("<AnimatedSprites>"))
                    {
                        animationLine = true;

                        layoutLine = false;
                    }
                    else if (line.Contains("</AnimatedSprites>"))
                    {
                        animationLine = false;
                        layoutLine = false;
                    }

                    else if (line.Contains("</Layout>"))
                    {
                        layoutLine = false;
                        animationLine = false;
                    }
                    else if (line.Contains("Layout"))
                    {
                        layoutLine = true;
                        animationLine = false;
                    }

                    else
                    {

                        // Lines inside AnimatedSprites are read but ignored; only Layout rows are
                        // kept.
                        if (animationLine)
                        {
                        }
                        else if (layoutLine)
                        {
                            List<int> idArray = new List<int>();

                            // Only spaces separate entries. Empty entries from repeated spaces are
                            // skipped, and int.Parse throws FormatException on anything that is
                            // not an integer.
                            string[] entries = line.Split(' ');

                            foreach (string item in entries)
                            {
                                if (!string.IsNullOrEmpty(item))
                                    idArray.Add(int.Parse(item));

                            }
                            layout.Add(idArray);
                        }

                    }

                }
            }

            // Width comes from the first row. An empty layout throws here, a shorter later row
            // throws below, and extra entries in a longer row are ignored. The returned layer
            // holds no game objects.
            int width = layout[0].Count;
            int height = layout.Count;

            gameObLayer = new GameObjectLayer(width, height);

            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    gameObLayer.SetCellIndex(x, y, layout[y][x]);

            return gameObLayer;
        }

        public static GameObject FromFileSpriteSize(string filename, Texture2D tex, string spriteName)
        {
            XDocument doc = new XDocument();

            using (StreamReader sr = new StreamReader(filename))
            {


                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine().Trim();

                    if (string.IsNullOrEmpty(line))
                        continue;

                    // The first line containing spriteName anywhere in it is used.
                    if (line.Contains(spriteName))
                    {

                        // Splitting on quotes puts quoted values at odd positions. In name="a"
                        // width="64" height="32" frames="4", pieces 3, 5 and 7 are 64, 32 and 4.
                        string[] pieces = line.Split('"');

                        int width = int.Parse(pieces[3]);
                        int height = int.Parse(pieces[5]);
                        int frames = int.Parse(pieces[7]);

                        return new GameObject(tex, width, height, frames);



                    }



                }

            }
            // Without a matching line the object gets only the texture.
            return new GameObject(tex);
        }

        public List<GameObject> LoadAnimatedSpriteLayer(List<Texture2D> textures)
        {
            List<GameObject> ret = new List<GameObject>();

            int count = 0;

            //run through layout to get the location of the gameobjects and to find texture
            for (int x = 0; x < this.Width; x++)
            {

               

                for (int y = 0; y < this.Height; y++)
                {
                    

                    // Here the cell value indexes textures, not gameobjects, and must be below
                    // textures.Count.
                    int cellIndex = map[y, x];
                    
                    
                    if (cellIndex == -1)
                    {
                      

                        continue;
                    }


                    //Retrieve the cell


                    

                    GameObject tempAS = new GameObject();
                    tempAS = ListofGameObjects.GetGameObjectFromTexture(textures[cellIndex]);
                    ret.Add(tempAS);

                    // ret[count] is the object just added. Cells are 64 pixels square, so cell (2,
                    // 3) lands at (128, 192). Objects come out column by column because x is the
                    // outer loop.
                    ret[count].AnimatedSprite.Position = new Vector2((float)(x * 64), (float)(y*64));
                    count++;
                    

                }
            }



            return ret;
        }

        public List<string> GetGameObjectFilesNames()
        {
            List<string> ret = new List<string>();

            // Names come in list order, so each name's position matches the cell value of its
            // object.
            foreach(GameObject go in gameobjects)
            {
              ret.Add(ListofGameObjects.FileNameForGameObject(go)); 
             
            }
            return ret;
        }
        #endregion
    }
}
