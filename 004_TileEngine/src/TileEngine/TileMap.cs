/*
 * Holds one level, either generated or described by a map file: a list of tile layers plus
 * collision, game-object, event and helper layers, with start and end points stored in pixels at
 * 64 pixels per cell. The properties constructor creates one layer. It then keeps rebuilding the
 * collision, object and event layers and calling BuildLevel until AStar finds a clear path from
 * start to end; battle maps are accepted on the first pass. BuildLevel chooses one of four
 * builders by normalHallLong, and each builder paints Layers[0] by texture index, picks start and
 * end points, blocks cells and places events. SetUpLevel and ResetLevel re-arm events on an
 * existing map, the file helpers scan a map file line by line for single tags, and the draw
 * methods render the layers and a translucent overlay.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
using CommonCollisionCS;
using System.IO;


namespace TileEngine
{
	/// <summary>
	/// Positions kept on the map, startingPoint and endingPoint, are in pixels. Cell coordinates
	/// are turned into pixels by multiplying by 64 and back by dividing by 64 throughout this
	/// class.
	/// </summary>
	public class TileMap
	{
		/// <summary>
		/// Built from Layers[0] by the builders. PaintWalls reads it back, treating an index of -1
		/// as a blocked cell.
		/// </summary>
		public CollisionLayer CollisionLayer;
		public GameObjectLayer GameObjectLayer;
		public SmallHelperMap SmallHelperMap;
		/// <summary>
		/// Events are kept in eventsDict, keyed by int; SetUpEvents walks that dictionary to find
		/// the ChangeLevel and BossFight entries.
		/// </summary>
		public EventLayer eventLayer;
		
		/// <summary>
		/// Every builder and PaintWalls write only to Layers[0]. DrawBottomLayers draws at most the
		/// first four entries.
		/// </summary>
		public List<TileLayer> Layers = new List<TileLayer>();
		public Vector2 startingPoint = Vector2.Zero;
		/// <summary>
		/// SetUpEvents treats Vector2.Zero here as "no ending point found" and then computes a
		/// fallback.
		/// </summary>
		public Vector2 endingPoint = Vector2.Zero;
		public int numStart;
		public Tileset tileset = new Tileset();
		/// <summary>
		/// Chooses the builder: 0 normal, 1 hall, 2 long, 3 battle map; any other value builds
		/// nothing. A value of 1 also triggers PaintWalls, and 3 skips the path check in the
		/// constructor.
		/// </summary>
		public int normalHallLong = 0;

		public string MapName = "";
		public bool QuoteAtEnd = false;
		public int NumberOfAllies = 0;
		public int NumberOfEnemies = 0;
		/// <summary>
		/// Only BuildBattleMapLevel reads it, and it dereferences type, numberOfLanes and the extra
		/// border fields, so it has to be set whenever normalHallLong is 3.
		/// </summary>
		public BattleSettings BattleSetting = null;
		public PreLevelEffects PreLevelEffect = null;
		public bool ReachedBoss = false;
		public bool HasBoss = false;
		public int NumberOfGroupSpawns = 0;
		public int NumberOfMiniBosses = 0;



		//Specific to Normal, LongLava, and WorldMap levels
		private string typeOfLevel;
		private string specialMapAttributes;

		//Specific to Normal map levels
		private int backgroundTileX;
		/// <summary>
		/// Each X/Y pair is a tile position in the tileset image. The builders multiply both parts
		/// by 64 to get a 64x64 source rectangle, so X 3, Y 1 becomes Rectangle(192, 64, 64, 64).
		/// </summary>
		private int backgroundTileY;
		/// <summary>
		/// The border tile also anchors PaintWalls, which takes all of its wall pieces at fixed
		/// offsets from this position.
		/// </summary>
		private int borderTileX;
		private int borderTileY;
		private int randomTileX;
		private int randomTileY;
		/// <summary>
		/// Used to paint the start and end cells, and the battle lanes, after the collision pass
		/// has run.
		/// </summary>
		private int beginTileX;
		private int beginTileY;

		/// <summary>
		/// Leaves Layers empty, so GetWidth and GetHeight return -10000 until layers are added.
		/// </summary>
		public TileMap()
		{
			
		}

		/// <summary>
		/// Generates a fresh level from the properties. The tileset and the tile coordinates are
		/// copied first because BuildLevel reads them on every attempt of the loop below.
		/// </summary>
		public TileMap(TileMapProperties tileMapProperties)
		{
			// All generation writes to this single layer, so its size fixes the size of the
			// collision, object and event layers built in the loop.
			Layers.Add(new TileLayer(tileMapProperties.widthInCells, tileMapProperties.heightInCells));
			normalHallLong = tileMapProperties.normalHallLong;
			tileset = tileMapProperties.tileSet;
			backgroundTileX = tileMapProperties.backgroundTileX;
			backgroundTileY = tileMapProperties.backgroundTileY;
			borderTileX = tileMapProperties.borderTileX;
			borderTileY = tileMapProperties.borderTileY;
			randomTileX = tileMapProperties.randomTileX;
			randomTileY = tileMapProperties.randomTileY;
			beginTileX = tileMapProperties.beginTileX;
			beginTileY = tileMapProperties.beginTileY;
			PreLevelEffect = tileMapProperties.PreLevelEffect;
			ReachedBoss = false;
			HasBoss = false;
			NumberOfGroupSpawns = 0;
			NumberOfMiniBosses = 0;
			QuoteAtEnd = tileMapProperties.QuoteAtEnd;
			// Set to "HumanLevel" whatever the properties contain.
			typeOfLevel = "HumanLevel";
			this.SpecialMapAttributes = tileMapProperties.specialMapAttributes;
			MapName = tileMapProperties.mapName;

			bool pathIsClear = true;
			List<int> openList = new List<int>();
			openList.Add(-1);
			BattleSetting = tileMapProperties.BattleSetting;
			// Each pass replaces the collision, object and event layers, so blocked cells and
			// events from a rejected attempt do not carry over. Layers[0] is reused rather than
			// recreated.
			while (pathIsClear)
			{
				CollisionLayer = new CollisionLayer(tileMapProperties.widthInCells, tileMapProperties.heightInCells);
				GameObjectLayer = new GameObjectLayer(tileMapProperties.widthInCells, tileMapProperties.heightInCells);
				eventLayer = new EventLayer(tileMapProperties.widthInCells, tileMapProperties.heightInCells);
				BuildLevel(tileMapProperties.density, tileMapProperties.numberOfStops, tileMapProperties.bossname, tileMapProperties.finalLevel, false, tileMapProperties.numberOfHalls);
				// The start is shifted by half a tile (32, 32) so the search begins at the centre
				// of the start cell; the 64, 64 arguments are the tile size. For modes other than
				// 3, the loop repeats until a path is found.
				if (AStar.PathIsClear(startingPoint + new Vector2(32, 32), endingPoint, CollisionLayer, 64, 64, openList) || normalHallLong == 3)
					pathIsClear = false;
			}
			// PaintWalls reads the final collision layer to choose wall tiles, so it must run
			// after the loop has settled on a layout.
			if (normalHallLong == 1)
			{
				PaintWalls();
			}
			SmallHelperMap = new SmallHelperMap(tileMapProperties.widthInCells, tileMapProperties.heightInCells);

		}

		/// <summary>
		/// Prepares a map whose layers already exist, without regenerating tiles. It resets the
		/// boss counters, copies settings, and calls SetUpEvents with resetLevel false, which takes
		/// endingPoint from the map's ChangeLevel event. ReachedBoss is not touched here.
		/// </summary>
		public void SetUpLevel(TileMapProperties tileMapProperties)
		{
			HasBoss = false;
			NumberOfGroupSpawns = 0;
			NumberOfMiniBosses = 0;
			SpecialMapAttributes = tileMapProperties.specialMapAttributes;
			MapName = tileMapProperties.mapName;
			normalHallLong = tileMapProperties.normalHallLong;
			BattleSetting = tileMapProperties.BattleSetting;
			SetUpEvents(tileMapProperties.numberOfStops, false);
			// Needs Layers[0] to exist; the helper map is sized to match it.
			SmallHelperMap = new SmallHelperMap(Layers[0].Width, Layers[0].Height);
			QuoteAtEnd = tileMapProperties.QuoteAtEnd;
			
		}

		/// <summary>
		/// Replays the current layout. SetUpEvents either re-places the stops or, once ReachedBoss
		/// is set, only re-arms the boss fights.
		/// </summary>
		public void ResetLevel(TileMapProperties tileMapProperties)
		{
			SetUpEvents(tileMapProperties.numberOfStops, true);
		}

		public String TypeOfLevel
		{
			get { return typeOfLevel; }
			set { typeOfLevel = value; }
		}

		public string SpecialMapAttributes
		{
			get { return specialMapAttributes; }
			set { specialMapAttributes = value; }
		}

		/// <summary>
		/// Resets the layers, startingPoint and tileset. endingPoint, SmallHelperMap, the counters
		/// and the flags keep their values.
		/// </summary>
		public void Clear()
		{
			Layers = new List<TileLayer>();
			CollisionLayer = new CollisionLayer();
			GameObjectLayer = new GameObjectLayer();
			startingPoint = Vector2.Zero;
			tileset = new Tileset();
			eventLayer = new EventLayer();
		}

		/// <summary>
		/// Returns the widest layer in cells; for example, widths 40 and 60 give 60. With no layers
		/// the -10000 seed is returned unchanged.
		/// </summary>
		public int GetWidth()
		{
			int width = -10000;
			foreach (TileLayer layer in Layers)
				width = Math.Max(width, layer.Width);
			return width;			
		}

		public int GetHeight()
		{
			int height = -10000;
			foreach (TileLayer layer in Layers)
				height = Math.Max(height, layer.Height);
			return height;
		}

		/// <summary>
		/// Cells times the fixed 64-pixel tile size, so 50 cells gives 3200 pixels.
		/// </summary>
		public int GetWidthInPixels()
		{
			return GetWidth() * 64;
		}

		public int GetHeightInPixels()
		{
			return GetHeight() * 64;
		}
		/// <summary>
		/// Scans every line and keeps the text between the first '&gt;' and the following '&lt;'.
		/// For example, "&lt;CollisionLayer&gt;walls&lt;/CollisionLayer&gt;" gives "walls". The tag
		/// and its value must sit on one line; the last match wins, and an empty string is returned
		/// when none is found.
		/// </summary>
		public string GetCollisionLayerName(string filename)
		{
			string layerName="";
			using (StreamReader reader = new StreamReader(filename))
			{       // While not at the end of the file, read lines from the file
				while (!reader.EndOfStream)
				{
					string line = reader.ReadLine().Trim();
					if (line.Contains("<CollisionLayer>"))
					{
						string[] one = line.Split('>');
						string[] two = one[1].Split('<');
						layerName = two[0];
					}
				}
			}
			return layerName;
		}
		/// <summary>
		/// Counts lines containing "&lt;TileLayer&gt;" from zero and returns the value of the i-th
		/// one at once. If there are fewer than i + 1 such lines, an empty string is returned.
		/// </summary>
		public string GetTileLayerName(string filename, int i)
		{
			string layerName = "";
			int count = 0;
			using (StreamReader reader = new StreamReader(filename))
			{       // While not at the end of the file, read lines from the file
				while (!reader.EndOfStream)
				{
					string line = reader.ReadLine().Trim();
					if (line.Contains("<TileLayer>"))
					{
						if (count == i)
						{
							string[] one = line.Split('>');
							string[] two = one[1].Split('<');
							layerName = two[0];
							return layerName;
						}
						count++;
					}
				}
			}
			return layerName;
		}
		/// <summary>
		/// Same single-line scan as the collision layer name; the last matching line wins.
		/// </summary>
		public string GetGameObjectLayerName(string filename)
		{
			string layerName = "";
			using (StreamReader reader = new StreamReader(filename))
			{       // While not at the end of the file, read lines from the file
				while (!reader.EndOfStream)
				{
					string line = reader.ReadLine().Trim();
					if (line.Contains("<GameObjectLayer>"))
					{
						string[] one = line.Split('>');
						string[] two = one[1].Split('<');
						layerName = two[0];
					}
				}
			}
			return layerName;
		}
		/// <summary>
		/// Splits the line on double quotes, so attribute values land at indexes 1 and 3. For
		/// example, &lt;StartingPoint X="5" Y="7" /&gt; yields 5 and 7. The values are stored as
		/// read, with no scaling by 64, and int.Parse throws if either value is not an integer.
		/// </summary>
		public void GetStartingPointFromFile(string filename)
		{
			using (StreamReader reader = new StreamReader(filename))
			{       // While not at the end of the file, read lines from the file
				while (!reader.EndOfStream)
				{
					string line = reader.ReadLine().Trim();
					if (line.Contains("<StartingPoint"))
					{
						string[] startingTags = line.Split('"');
						startingPoint.X = int.Parse(startingTags[1]);
						startingPoint.Y = int.Parse(startingTags[3]);
					}
				}
			}
		}

		/// <summary>
		/// Matching on the prefix "&lt;Tileset" lets the tag carry attributes, because the value is
		/// still read between the first '&gt;' and the next '&lt;'. The last matching line wins.
		/// </summary>
		public void GetTilesetFromFile(string filename)
		{
			using (StreamReader reader = new StreamReader(filename))
			{       // While not at the end of the file, read lines from the file
				while (!reader.EndOfStream)
				{
					string line = reader.ReadLine().Trim();
					if (line.Contains("<Tileset"))
					{
						string[] one = line.Split('>');
						string[] two = one[1].Split('<');
						tileset.Filename = two[0];
					}
				}
			}
		}

		/// <summary>
		/// Writes through the TypeOfLevel property; the field keeps its previous value if no line
		/// matches.
		/// </summary>
		public void GetTypeOfLevelFromFile(string filename)
		{
			using (StreamReader reader = new StreamReader(filename))
			{       // While not at the end of the file, read lines from the file
				while (!reader.EndOfStream)
				{
					string line = reader.ReadLine().Trim();
					if (line.Contains("<TypeOfLevel"))
					{
						string[] one = line.Split('>');
						string[] two = one[1].Split('<');
						TypeOfLevel = two[0];
					}
				}
			}
		}

		/// <summary>
		/// Same prefix match and split as the tileset reader; the last matching line wins.
		/// </summary>
		public void GetSpecialMapAttributesFromFile(string filename)
		{
			using (StreamReader reader = new StreamReader(filename))
			{       // While not at the end of the file, read lines from the file
				while (!reader.EndOfStream)
				{
					string line = reader.ReadLine().Trim();
					if (line.Contains("<SpecialMapAttributes"))
					{
						string[] one = line.Split('>');
						string[] two = one[1].Split('<');
						SpecialMapAttributes = two[0];
					}
				}
			}
		}
		/// <summary>
		/// Returns an empty string when the file has no "&lt;EventsLayer&gt;" line.
		/// </summary>
		public string GetEventsLayerName(string filename)
		{
			string eventTileLayer = "";
			using (StreamReader reader = new StreamReader(filename))
			{       // While not at the end of the file, read lines from the file
				while (!reader.EndOfStream)
				{
					string line = reader.ReadLine().Trim();
					if (line.Contains("<EventsLayer>"))
					{
						string[] one = line.Split('>');
						string[] two = one[1].Split('<');
						eventTileLayer = two[0];
					}
				}
			}
			return eventTileLayer;
		}

		/// <summary>
		/// Counts the same "&lt;TileLayer&gt;" lines that GetTileLayerName indexes, so valid
		/// indexes there run from 0 to this count minus 1.
		/// </summary>
		public int GetNumberOfLayersFromFile(string filename)
		{
			int layerNum = 0;
			using (StreamReader reader = new StreamReader(filename))
			{       // While not at the end of the file, read lines from the file
				while (!reader.EndOfStream)
				{
					string line = reader.ReadLine().Trim();
					if (line.Contains("<TileLayer>"))
					{
						layerNum++;
					}
				}
			}
			return layerNum;
			
		}

		/// <summary>
		/// Draws the layers of the tile map from back to front
		/// </summary>
		/// <param name="spriteBatch"></param>
		/// <param name="camera"></param>
		public void DrawBottomLayers(SpriteBatch spriteBatch, Camera camera)
		{
			// Without a tileset there is nothing to sample textures from, so nothing is drawn.
			if (tileset == null)
				return;
			// Limits drawing to visible cells. The far corner adds one tile in each direction so
			// tiles only partly on screen at the right and bottom edges are included.
			Point cellMin = Engine.ConvertPositionToCell(camera.Position);
			Point cellMax = Engine.ConvertPositionToCell(camera.Position + new Vector2(spriteBatch.GraphicsDevice.Viewport.Width + Engine.TileWidth, spriteBatch.GraphicsDevice.Viewport.Height + Engine.TileHeight));
			int numLayers = 0;
			// Layers are drawn in list order, so earlier layers end up behind later ones, and any
			// layer after the fourth is skipped.
			int numLayersMax=4;
			Color color;
			foreach (TileLayer layer in Layers)
			{
				if (numLayers >= numLayersMax)
				{
					break;
				}
				// Opaque white, so each layer is drawn without a tint.
				color = new Color(255, 255, 255, 1.0f);
				layer.Draw(spriteBatch, camera, tileset, cellMin, cellMax, color );
				numLayers++;
			}

		}

		/// <summary>
		/// Draws the texture tiled translucently over the given rectangle
		/// </summary>
		/// <param name="spriteBatch"></param>
		/// <param name="rect"></param>
		/// <param name="tex"></param>
		public void DrawTopLayers(SpriteBatch spriteBatch, Rectangle rect, Texture2D tex)
		{
			// Opens and closes its own batch, so callers must not already be between Begin and End
			// on this SpriteBatch.
			spriteBatch.Begin();
			// Tiles start at screen position (0, 0) whatever rect.X and rect.Y are. Integer
			// division drops partial tiles, so a 200x130 rect draws 3 by 2, which is 6 copies, at
			// alpha 0.3.
			for (int i = 0; i < rect.Width / 64; i++)
				for (int j = 0; j < rect.Height / 64; j++)
				{
					spriteBatch.Draw(tex,
						new Vector2(i * 64, j * 64),
							  new Color(Color.White.R,Color.White.G,Color.White.B,.3f));
				}
			spriteBatch.End();
		}

		/// <summary>
		/// gets starting position for levels after the first level.
		/// </summary>
		/// <param name="layer"></param>
		/// <param name="pastMapSize"></param>
		public void GetStartingPosition(TileLayer layer, Vector2 pastMapSize, int number)
		{
			Vector2 position=Vector2.Zero;

			// Puts the start at the first of number evenly spaced columns, on row 3. With width 40
			// and 3 lanes that is column 10, which becomes pixel (640, 192) below.
			position = new Vector2((float)layer.Width / (number+1), 3);

			startingPoint = new Vector2((float)(position.X * 64), (float)(position.Y * 64));

		}

		/// <summary>
		/// gets starting position for levels after the first level.
		/// </summary>
		/// <param name="pastEndingPoint"></param>
		/// <param name="layer"></param>
		/// <param name="pastMapSize"></param>
		public void GetStartingPosition(Vector2 pastEndingPoint, TileLayer layer, Vector2 pastMapSize)
		{

			//***********************
			// Constructing Map ====> Starting Point
			//***********************
		
			Vector2 position = Vector2.Zero;

			// The builders pass (-1, -1) to ask for a first-level start: a random column on row 3.
			if (pastEndingPoint == new Vector2(-1, -1))//This is for the first level ************
			{
				//The AI of the AStar doesn't work well if the starting or ending
				//points are in the "corners" of the level, so I adjust their 
				//positions so they are off
				int beginPoint = RandomFunctions.RandomInt(5, layer.Width - 6);
				position = new Vector2(beginPoint, 3);
				
			}
			else // This is for all the levels after the first level
			{
				// pastEndingPoint is compared in cells. The new start goes to the side opposite
				// the previous exit: an exit near the left edge gives column Width - 5 on the same
				// row, so exit (4, 20) on a width-50 layer gives cell (45, 20). The branches are
				// checked in order, so left wins over top.
				if (pastEndingPoint.X < 10)
				{
					position = new Vector2(layer.Width - 5, pastEndingPoint.Y);
				}
				else if (pastEndingPoint.Y < 10)
				{
					position = new Vector2(pastEndingPoint.X, layer.Height - 3);
				}
				else if (pastMapSize.X - pastEndingPoint.X < 10)
				{
					position = new Vector2(5, pastEndingPoint.Y);
				}
				else
				{
					position = new Vector2(pastEndingPoint.X, 3);
				}
			}
			// Converts the chosen cell to pixels.
			startingPoint = new Vector2((float)(position.X * 64), (float)(position.Y * 64));
		}

		/// <summary>
		/// This method gets the ending position of the map
		/// </summary>
		/// <param name="currentLayer"></param>
		public void GetEndingPosition(TileLayer currentLayer)
		{
			Vector2 position = Vector2.Zero;
			// Chooses between two candidate edges within the quadrant branch below; the else
			// branches take any value other than 0.
			int i = RandomFunctions.RandomInt(0, 2);
			int rand = -1;
			//Here I try to find the best random variable for the end position
			//based on where the starting position is
			if ((startingPoint.X / 64) <= currentLayer.Width / 2 && (startingPoint.Y / 64) <= currentLayer.Height / 2)
			{
				if (i == 0)
				{
					rand = RandomFunctions.RandomInt(currentLayer.Height / 2, currentLayer.Height - 5);
					position = new Vector2((currentLayer.Width - 3) * 64, rand * 64);
				}
				else
				{
					rand = RandomFunctions.RandomInt(currentLayer.Width / 2, currentLayer.Width - 5);
					position = new Vector2(rand * 64, (currentLayer.Height - 5) * 64);
				}
			}
			else if ((startingPoint.X / 64) <= currentLayer.Width / 2 && (startingPoint.Y / 64) >= currentLayer.Height / 2)
			{
				if (i == 0)
				{
					rand = RandomFunctions.RandomInt(5, currentLayer.Height / 2);
					position = new Vector2((currentLayer.Width - 3) * 64, rand * 64);
				}
				else
				{
					rand = RandomFunctions.RandomInt(currentLayer.Width / 2, currentLayer.Width - 5);
					position = new Vector2(rand * 64, (currentLayer.Height - 5) * 64);
				}
			}
			else if ((startingPoint.X / 64) >= currentLayer.Width / 2 && (startingPoint.Y / 64) <= currentLayer.Height / 2)
			{
				if (i == 0)
				{
					rand = RandomFunctions.RandomInt(currentLayer.Height / 2, currentLayer.Height - 5);
					position = new Vector2(5 * 64, rand * 64);
				}
				else
				{
					rand = RandomFunctions.RandomInt(5, currentLayer.Width / 2);
					position = new Vector2(rand * 64, (currentLayer.Height - 5) * 64);
				}
			}
			else
			{
				if (i == 0)
				{
					rand = RandomFunctions.RandomInt(3, currentLayer.Height / 2);
					position = new Vector2(5 * 64, rand * 64);
				}
				else
				{
					rand = RandomFunctions.RandomInt(5, currentLayer.Width / 2);
					position = new Vector2(rand * 64, 3 * 64);
				}
			}
			// Already in pixels, since every branch multiplied by 64.
			endingPoint = position;
		}
		/// <summary>
		/// This method gets the ending position of the map
		/// </summary>
		/// <param name="currentLayer"></param>
		public void GetEndingPositionOppositeFromStart(TileLayer currentLayer, int number)
		{
			Vector2 position = Vector2.Zero;

			// Keeps the start column and moves to row Height - 3. With start (640, 192) and height
			// 30 the end becomes (640, 1728).
			position = new Vector2((float)startingPoint.X/ (float)64, (float)(currentLayer.Height - 3));
			
			endingPoint = new Vector2((float)(position.X * 64), (float)(position.Y * 64));
		}

		/// <summary>
		/// This method gets the ending position of the map
		/// </summary>
		/// <param name="currentLayer"></param>
		public void GetEndingPositionAnywhere(TileLayer currentLayer, int levelWidth)
		{
			Vector2 position = Vector2.Zero;
			float distance = 0;

			int i = RandomFunctions.RandomInt(0, 0);
			int rand = -1;
			//Here I try to find the best random variable for the end position
			//based on where the starting position is
			bool ByLoopIsNoGood = true;
			// Draws from the same eight edge regions that GetEndingPosition uses. A candidate is
			// accepted only if its straight-line distance from the start, in cells, is greater
			// than levelWidth / 1.5; with levelWidth 60 it must be more than 40 cells away. The
			// loop ends only when a candidate passes.
			while (ByLoopIsNoGood)
			{
				i = RandomFunctions.RandomInt(0, 8);
				if (i == 0)
				{
					rand = RandomFunctions.RandomInt(currentLayer.Height / 2, currentLayer.Height - 5);
					position = new Vector2((currentLayer.Width - 3) * 64, rand * 64);
				}
				else if (i == 1)
				{
					rand = RandomFunctions.RandomInt(currentLayer.Width / 2, currentLayer.Width - 5);
					position = new Vector2(rand * 64, (currentLayer.Height - 5) * 64);
				}
				else if (i == 2)
				{
					rand = RandomFunctions.RandomInt(5, currentLayer.Height / 2);
					position = new Vector2((currentLayer.Width - 3) * 64, rand * 64);
				}
				else if (i == 3)
				{
					rand = RandomFunctions.RandomInt(currentLayer.Width / 2, currentLayer.Width - 5);
					position = new Vector2(rand * 64, (currentLayer.Height - 5) * 64);
				}
				else if (i == 4)
				{
					rand = RandomFunctions.RandomInt(currentLayer.Height / 2, currentLayer.Height - 5);
					position = new Vector2(5 * 64, rand * 64);
				}
				else if (i == 5)
				{
					rand = RandomFunctions.RandomInt(5, currentLayer.Width / 2);
					position = new Vector2(rand * 64, (currentLayer.Height - 5) * 64);
				}
				else if (i == 6)
				{
					rand = RandomFunctions.RandomInt(3, currentLayer.Height / 2);
					position = new Vector2(5 * 64, rand * 64);
				}
				else
				{
					rand = RandomFunctions.RandomInt(5, currentLayer.Width / 2);
					position = new Vector2(rand * 64, 3 * 64);
				}
				// Both points are divided by 64, so the distance is measured in cells rather than
				// pixels.
				distance = Vector2.Distance(new Vector2(startingPoint.X / 64, startingPoint.Y / 64), new Vector2(position.X / 64, position.Y / 64));
				if (distance > levelWidth / 1.5)
					ByLoopIsNoGood = false;
			}
			endingPoint = position;
		}

		public void GetStartingPositionForLongLevel(TileLayer layer)
		{
			
			// Column 5 on the middle row; with height 20 that is cell (5, 10), pixel (320, 640).
			startingPoint = new Vector2(5 * 64, (float)((layer.Height/2) * 64));

		}

		public void GetEndingPositionForLongLevel(TileLayer layer)
		{

			// Same middle row as the start, column Width - 5; with width 100 that is pixel (6080,
			// 640).
			endingPoint = new Vector2((float)((layer.Width-5) * 64), (float)((layer.Height / 2) * 64));
		}

		/// <summary>
		/// This method builds the map for the NormalMapLevels.  The map's starting and
		/// ending points are set then the events with the GameObjects in them are set
		/// </summary>
		public void BuildLevel(int density, int numberOfStops, string bossname, bool finalLevel, bool resetLevel, int numberOfHalls)
		{
			// With resetLevel true, the normal, hall and long builders only rebuild events and
			// keep the existing tiles and points. The battle map builder takes no arguments and
			// always repaints.
			if (normalHallLong == 0)
				BuildNormalLevel(density, numberOfStops,  bossname, resetLevel);
			else if (normalHallLong == 1)
				BuildHallLevel(density, numberOfStops,  bossname, finalLevel, resetLevel, numberOfHalls);
			else if (normalHallLong == 2)
				BuildLongLevel(density, numberOfStops, bossname, resetLevel);
			else if(normalHallLong == 3)
			{
				BuildBattleMapLevel();
			}
		}

		public void SetUpEvents(int numberOfStops, bool resetLevel)
		{
			// On a replay before the boss, the stops are laid out again between the current start
			// and end points.
			if (resetLevel && !ReachedBoss)
			{
				eventLayer.SetUpStops(startingPoint, endingPoint, numberOfStops);
			}
			else if (resetLevel && ReachedBoss)
			{
				// Once the boss has been reached, only BossFight events are re-armed by clearing
				// Triggered; the stops are left as they are.
				foreach (KeyValuePair<int, Event> item in eventLayer.eventsDict)
				{
					KeyValuePair<int, Event> theEvent = item;
					// An exact type comparison, so a subclass of BossFight would not match here.
					if (theEvent.Value.GetType() == typeof(BossFight))
					{
						theEvent.Value.Triggered = false;
					}
				}
			}				
			else
			{
				// To read through a Dictionary, I need to use the below code
				foreach (KeyValuePair<int, Event> item in eventLayer.eventsDict)
				{
					KeyValuePair<int, Event> theEvent = item;
					// If several ChangeLevel events exist, the one visited last in dictionary
					// order sets endingPoint.
					if (theEvent.Value.GetType() == typeof(ChangeLevel))
					{
						// Ending Point is in cells, not pixels, so I have
						// multiplied it by the size of the tiles
						endingPoint = theEvent.Value.Position * 64;
					}
					if (theEvent.Value.GetType() == typeof(BossFight))
					{
						((BossFight)theEvent.Value).SetUpBossFightForSetObject(theEvent.Value.Name);
					}
				}
				// endingPoint is not cleared before the scan, so this fallback runs only when it
				// was already zero and no ChangeLevel event was found. It uses the start column on
				// row Height - 4; with start (640, 192) and height 30 the end becomes (640, 1664).
				if (endingPoint == Vector2.Zero)
				{
					Vector2 position = Vector2.Zero;
					position = new Vector2((float)startingPoint.X / 64, Layers[0].Height - 4);
					endingPoint = new Vector2((float)(position.X * 64), (float)(position.Y * 64));
				}
				eventLayer.SetUpStops(startingPoint, endingPoint, numberOfStops);
			}
		}

		public void BuildNormalLevel(int density, int numberOfStops, string bossname, bool resetLevel)
		{
			// The reset branch below reuses the existing tiles and points and only rebuilds the
			// events.
			if (!resetLevel)
			{
				Rectangle backgroundRect = new Rectangle(backgroundTileX * 64, backgroundTileY * 64, 64, 64);
				Rectangle borderRect = new Rectangle(borderTileX * 64, borderTileY * 64, 64, 64);
				Rectangle randomRect = new Rectangle(randomTileX * 64, randomTileY * 64, 64, 64);
				Rectangle beginRect = new Rectangle(beginTileX * 64, beginTileY * 64, 64, 64);

				// A value of -1 means the rectangle is not yet registered on the layer. The
				// pattern is: add it, then look it up again to get the new index.
				int texIndex = Layers[0].IsUsingTexture(backgroundRect);
				if (texIndex == -1)
				{
					Layers[0].AddTexture(backgroundRect);
					texIndex = Layers[0].IsUsingTexture(backgroundRect);
				}
				// Fills everything with background, scatters the random tile over background cells
				// according to density, then draws the border.
				Layers[0].FillBackgroundWithTexture(texIndex);

				texIndex = Layers[0].IsUsingTexture(randomRect);
				if (texIndex == -1)
				{
					Layers[0].AddTexture(randomRect);
					texIndex = Layers[0].IsUsingTexture(randomRect);
				}
				Layers[0].PopulateWithRandomTexture(texIndex, Layers[0].IsUsingTexture(backgroundRect), density);

				texIndex = Layers[0].IsUsingTexture(borderRect);
				if (texIndex == -1)
				{
					Layers[0].AddTexture(borderRect);
					texIndex = Layers[0].IsUsingTexture(borderRect);
				}
				Layers[0].FillInBordersWithTextures(texIndex);

				// Clean-up passes on the random layout, run before any collision cell is set.
				Layers[0].EliminateCornerProblem(Layers[0].IsUsingTexture(backgroundRect), Layers[0].IsUsingTexture(randomRect));
				Layers[0].FillInGaps(Layers[0].IsUsingTexture(backgroundRect), Layers[0].IsUsingTexture(randomRect), Layers[0].IsUsingTexture(borderRect));
				Layers[0].EliminateSinglePathProblem(Layers[0].IsUsingTexture(backgroundRect), Layers[0].IsUsingTexture(randomRect));

				// Every cell whose texture is not the background index is blocked.
				this.CollisionLayer.SetNonBackgroundCellsToBlocked(Layers[0], Layers[0].IsUsingTexture(backgroundRect));

				// The begin texture is only registered here. It is painted at the end, once the
				// start and end points exist.
				texIndex = Layers[0].IsUsingTexture(beginRect);
				if (texIndex == -1)
				{
					Layers[0].AddTexture(beginRect);
					texIndex = Layers[0].IsUsingTexture(beginRect);
				}

				GetStartingPosition(new Vector2(-1, -1), Layers[0], Vector2.Zero);
				GetEndingPositionAnywhere(Layers[0], Layers[0].Width);
				// When there is a boss, the end area is refilled with background and the blocking
				// pass runs again over the changed tiles.
				if (bossname != "")
				{
					Layers[0].FillInEndArea(Layers[0].IsUsingTexture(backgroundRect), endingPoint);
					eventLayer.SetEndBoss(bossname, endingPoint);
					this.CollisionLayer.SetNonBackgroundCellsToBlocked(Layers[0], Layers[0].IsUsingTexture(backgroundRect));
				}
				eventLayer.SetUpStops(startingPoint, endingPoint, numberOfStops);

				// Begin and end are painted with a non-background texture after the last blocking
				// pass and then unblocked explicitly; otherwise those cells would be blocked.
				Layers[0].FillInBeginAndEndWithTextures(texIndex, startingPoint, endingPoint);
				this.CollisionLayer.SetBeginAndEndToNonBlocked(startingPoint, endingPoint);
				eventLayer.SetEndingPointToChangeLevel(endingPoint);
			}
			else
			{
				// On reset, the stored startingPoint and endingPoint from the earlier build are
				// reused.
				if (bossname != "")
				{
					eventLayer.SetEndBoss(bossname, endingPoint);
				}
				eventLayer.SetUpStops(startingPoint, endingPoint, numberOfStops);
				eventLayer.SetEndingPointToChangeLevel(endingPoint);
			}
		}

		public void BuildHallLevel(int density, int numberOfStops, string bossname, bool finalLevel, bool resetLevel, int numberOfHalls)
		{
			Rectangle backgroundRect = new Rectangle(backgroundTileX * 64, backgroundTileY * 64, 64, 64);
			Rectangle borderRect = new Rectangle(borderTileX * 64, borderTileY * 64, 64, 64);
			Rectangle randomRect = new Rectangle(randomTileX * 64, randomTileY * 64, 64, 64);
			Rectangle beginRect = new Rectangle(beginTileX * 64, beginTileY * 64, 64, 64);
			if (!resetLevel)
			{
				// Starts solid: the whole layer is filled with the border texture, and the halls
				// are carved out of it with the background texture below.
				int texIndex = Layers[0].IsUsingTexture(borderRect);
				if (texIndex == -1)
				{
					Layers[0].AddTexture(borderRect);
					texIndex = Layers[0].IsUsingTexture(borderRect);
				}
				Layers[0].FillBackgroundWithTexture(texIndex);

				GetStartingPosition(new Vector2(-1, -1), Layers[0], Vector2.Zero);
				GetEndingPositionAnywhere(Layers[0], Layers[0].Width);

				texIndex = Layers[0].IsUsingTexture(beginRect);
				if (texIndex == -1)
				{
					Layers[0].AddTexture(beginRect);
					texIndex = Layers[0].IsUsingTexture(beginRect);
				}
				// Begin and end are painted before the halls are carved, and the level exit is
				// tied to the end cell.
				Layers[0].FillInBeginAndEndWithTextures(texIndex, startingPoint, endingPoint);
				eventLayer.SetEndingPointToChangeLevel(endingPoint);


				texIndex = Layers[0].IsUsingTexture(backgroundRect);
				if (texIndex == -1)
				{
					Layers[0].AddTexture(backgroundRect);
					texIndex = Layers[0].IsUsingTexture(backgroundRect);
				}
				// Carves numberOfHalls paths between start and end, then opens the middle, all
				// with the background texture.
				Layers[0].FillInPaths(texIndex, startingPoint, endingPoint, numberOfHalls);
				Layers[0].FillInMiddle(texIndex);

				// A random spawn is placed in the middle; the reset branch draws a new one each
				// time.
				eventLayer.SetMiddleSpawn(RandomSpawns.SpawnRandomGameObject(0, 1, false, true, 3));

				if (bossname != "")
				{
					Layers[0].FillInEndArea(texIndex, endingPoint);
					// On the final level the end event is set up with a new Villager instead of a
					// plain end boss.
					if (finalLevel)
					{
						Villager theBoss = new Villager();
						eventLayer.SetUpFinalLevelEvent(bossname, endingPoint, theBoss);
					}
					else
						eventLayer.SetEndBoss(bossname, endingPoint);
				}

				eventLayer.SetUpStops(startingPoint, endingPoint, numberOfStops);
				// Collision is derived only after all carving, then start and end are unblocked
				// because their begin texture is not background.
				this.CollisionLayer.SetNonBackgroundCellsToBlocked(Layers[0], Layers[0].IsUsingTexture(backgroundRect));
				this.CollisionLayer.SetBeginAndEndToNonBlocked(startingPoint, endingPoint);
			}
			else
			{
				// Reset reuses the stored points and rebuilds the exit, the middle spawn, the boss
				// and the stops.
				eventLayer.SetEndingPointToChangeLevel(endingPoint);
				eventLayer.SetMiddleSpawn(RandomSpawns.SpawnRandomGameObject(0, 1, false, true, 3));

				if (bossname != "")
				{
					if (finalLevel)
					{
						Villager theBoss = new Villager();
						eventLayer.SetUpFinalLevelEvent(bossname, endingPoint, theBoss);
					}
					else
						eventLayer.SetEndBoss(bossname, endingPoint);
				}
				eventLayer.SetUpStops(startingPoint, endingPoint, numberOfStops);
			}
		}

		public void BuildLongLevel(int density, int numberOfStops, string bossname, bool resetLevel)
		{
			Rectangle backgroundRect = new Rectangle(backgroundTileX * 64, backgroundTileY * 64, 64, 64);
			Rectangle borderRect = new Rectangle(borderTileX * 64, borderTileY * 64, 64, 64);
			Rectangle randomRect = new Rectangle(randomTileX * 64, randomTileY * 64, 64, 64);
			Rectangle beginRect = new Rectangle(beginTileX * 64, beginTileY * 64, 64, 64);

			if (!resetLevel)
			{
				int texIndex = Layers[0].IsUsingTexture(backgroundRect);
				if (texIndex == -1)
				{
					Layers[0].AddTexture(backgroundRect);
					texIndex = Layers[0].IsUsingTexture(backgroundRect);
				}
				Layers[0].FillBackgroundWithTexture(texIndex);

				texIndex = Layers[0].IsUsingTexture(borderRect);
				if (texIndex == -1)
				{
					Layers[0].AddTexture(borderRect);
					texIndex = Layers[0].IsUsingTexture(borderRect);
				}
				Layers[0].FillInBordersWithTextures(texIndex);

				// The random tile is the one PopulateWithLongLevel spreads across the layer.
				int texRandomWhole = Layers[0].IsUsingTexture(randomRect);
				if (texRandomWhole == -1)
				{
					Layers[0].AddTexture(randomRect);
					texRandomWhole = Layers[0].IsUsingTexture(randomRect);
				}
				Layers[0].PopulateWithLongLevel(texRandomWhole);
				// Blocks every non-background cell before the start and end are chosen.
				this.CollisionLayer.SetNonBackgroundCellsToBlocked(Layers[0], Layers[0].IsUsingTexture(backgroundRect));

				texIndex = Layers[0].IsUsingTexture(beginRect);
				if (texIndex == -1)
				{
					Layers[0].AddTexture(beginRect);
					texIndex = Layers[0].IsUsingTexture(beginRect);
				}
				GetStartingPositionForLongLevel(Layers[0]);
				GetEndingPositionForLongLevel(Layers[0]);
				if (bossname != "")
				{
					// Here texIndex holds the begin texture, so the end area is filled with it
					// rather than with background.
					Layers[0].FillInEndArea(texIndex, endingPoint);
					eventLayer.SetEndBoss(bossname, endingPoint);
				}
				eventLayer.SetUpStops(startingPoint, endingPoint, numberOfStops);

				// Begin and end are painted and unblocked last, so the earlier blocking pass does
				// not cover them.
				Layers[0].FillInBeginAndEndWithTextures(texIndex, startingPoint, endingPoint);
				this.CollisionLayer.SetBeginAndEndToNonBlocked(startingPoint, endingPoint);
				eventLayer.SetEndingPointToChangeLevel(endingPoint);
			}
			else
			{
				if (bossname != "")
				{
					eventLayer.SetEndBoss(bossname, endingPoint);
				}
				eventLayer.SetUpStops(startingPoint, endingPoint, numberOfStops);
				eventLayer.SetEndingPointToChangeLevel(endingPoint);
			}
		}

		private void BuildBattleMapLevel()
		{
			Rectangle backgroundRect = new Rectangle(backgroundTileX * 64, backgroundTileY * 64, 64, 64);
			Rectangle borderRect = new Rectangle(borderTileX * 64, borderTileY * 64, 64, 64);
			Rectangle randomRect = new Rectangle(randomTileX * 64, randomTileY * 64, 64, 64);
			Rectangle beginRect = new Rectangle(beginTileX * 64, beginTileY * 64, 64, 64);
			
			int texIndex = Layers[0].IsUsingTexture(backgroundRect);
			if (texIndex == -1)
			{
				Layers[0].AddTexture(backgroundRect);
				texIndex = Layers[0].IsUsingTexture(backgroundRect);
			}
			Layers[0].FillBackgroundWithTexture(texIndex);

			// Registers the random texture so later IsUsingTexture(randomRect) calls find it, even
			// though texIndex is reused for the border right after.
			texIndex = Layers[0].IsUsingTexture(randomRect);
			if (texIndex == -1)
			{
				Layers[0].AddTexture(randomRect);
				texIndex = Layers[0].IsUsingTexture(randomRect);
			}

			texIndex = Layers[0].IsUsingTexture(borderRect);
			if (texIndex == -1)
			{
				Layers[0].AddTexture(borderRect);
				texIndex = Layers[0].IsUsingTexture(borderRect);
			}
			// "Normal" gets a plain border. Either castle type adds a second border texture taken
			// from BattleSetting and walls between the lanes; any other type gets no border fill.
			if (BattleSetting.type == "Normal")
				Layers[0].FillInBordersWithTextures(texIndex);
			else if (BattleSetting.type == "Human Castle" || BattleSetting.type == "Zombie Castle")
			{
				Rectangle extraBorder = new Rectangle(BattleSetting.ExtraBorderX * 64, BattleSetting.ExtraBorderY * 64, 64, 64);
				int texIndex2 = Layers[0].IsUsingTexture(extraBorder);
				if (texIndex2 == -1)
				{
					Layers[0].AddTexture(extraBorder);
					texIndex2 = Layers[0].IsUsingTexture(extraBorder);
				}
				Layers[0].FillInBordersWithTextures(texIndex, texIndex2);
				Layers[0].FillInCastleWalls(texIndex2, BattleSetting.numberOfLanes, Layers[0].IsUsingTexture(randomRect));
			}

			Layers[0].EliminateCornerProblem(Layers[0].IsUsingTexture(backgroundRect), Layers[0].IsUsingTexture(randomRect));
			Layers[0].FillInGaps(Layers[0].IsUsingTexture(backgroundRect), Layers[0].IsUsingTexture(randomRect), Layers[0].IsUsingTexture(borderRect));
			Layers[0].EliminateSinglePathProblem(Layers[0].IsUsingTexture(backgroundRect), Layers[0].IsUsingTexture(randomRect));

			// This overload also receives the random texture index alongside the background index.
			this.CollisionLayer.SetNonBackgroundCellsToBlocked(Layers[0], Layers[0].IsUsingTexture(backgroundRect), Layers[0].IsUsingTexture(randomRect));

			texIndex = Layers[0].IsUsingTexture(beginRect);
			if (texIndex == -1)
			{
				Layers[0].AddTexture(beginRect);
				texIndex = Layers[0].IsUsingTexture(beginRect);
			}

			// The start sits on the first lane's column at row 3, and the end in the same column
			// at row Height - 3.
			GetStartingPosition(Layers[0], Vector2.Zero, BattleSetting.numberOfLanes);
			GetEndingPositionOppositeFromStart(Layers[0], BattleSetting.numberOfLanes);

			// Integer lane spacing: width 40 with 3 lanes gives 10, so lanes run at columns 10, 20
			// and 30, which are pixel x 640, 1280 and 1920.
			int startEvenPosition = Layers[0].Width / (BattleSetting.numberOfLanes + 1);
			// Each lane is painted from the start row to the end row and unblocked in the
			// collision layer.
			for(int i = 1; i <= BattleSetting.numberOfLanes; i++)
			{
				if(BattleSetting.type == "Normal")
					Layers[0].FillInBeginAndEndWithTextures(texIndex, new Vector2((startEvenPosition * i) * 64, startingPoint.Y), new Vector2((startEvenPosition * i) * 64, endingPoint.Y));
				else
					Layers[0].FillInBeginAndEndWithTextures(texIndex, Layers[0].IsUsingTexture(randomRect), new Vector2((startEvenPosition * i) * 64, startingPoint.Y), new Vector2((startEvenPosition * i) * 64, endingPoint.Y));
				this.CollisionLayer.SetBeginAndEndToNonBlocked(new Vector2((startEvenPosition * i) * 64, startingPoint.Y), new Vector2((startEvenPosition * i) * 64, endingPoint.Y));
			}
		}

		public void PaintWalls()
		{
			// Every wall piece is taken at a fixed offset from the border tile: columns
			// borderTileX + 2 to + 14 in steps of two, on row borderTileY or borderTileY + 2.
			Rectangle borderHorz = new Rectangle((borderTileX + 2) * 64, borderTileY * 64, 64, 64);
			Rectangle randomRect = new Rectangle((borderTileX + 14) * 64, borderTileY * 64, 64, 64);
			Rectangle borderVert = new Rectangle((borderTileX + 2) * 64, (borderTileY + 2) * 64, 64, 64);
			Rectangle borderCornerSW = new Rectangle((borderTileX + 4) * 64, borderTileY * 64, 64, 64);
			Rectangle borderVertSW = new Rectangle((borderTileX + 4) * 64, (borderTileY + 2) * 64, 64, 64);
			Rectangle borderCornerNW = new Rectangle((borderTileX + 6) * 64, borderTileY * 64, 64, 64);
			Rectangle borderVertNW = new Rectangle((borderTileX + 6) * 64, (borderTileY + 2) * 64, 64, 64);
			Rectangle borderCornerNE = new Rectangle((borderTileX + 8) * 64, borderTileY * 64, 64, 64);
			Rectangle borderVertNE = new Rectangle((borderTileX + 8) * 64, (borderTileY + 2) * 64, 64, 64);
			Rectangle borderCornerSE = new Rectangle((borderTileX + 10) * 64, borderTileY * 64, 64, 64);
			Rectangle borderVertSE = new Rectangle((borderTileX + 10) * 64, (borderTileY + 2) * 64, 64, 64);
			Rectangle cornerSWSpace = new Rectangle((borderTileX + 12) * 64, borderTileY * 64, 64, 64);
			Rectangle cornerSWSpaceNoFloor = new Rectangle((borderTileX + 12) * 64, (borderTileY + 2) * 64, 64, 64);


			// Each piece is registered on Layers[0] if missing, so the indexes below are valid for
			// SetCellIndex.
			int texRandom = Layers[0].IsUsingTexture(randomRect);
			if (texRandom == -1)
			{
				Layers[0].AddTexture(randomRect);
				texRandom = Layers[0].IsUsingTexture(randomRect);
			}
			int texBorderHorz = Layers[0].IsUsingTexture(borderHorz);
			if (texBorderHorz == -1)
			{
				Layers[0].AddTexture(borderHorz);
				texBorderHorz = Layers[0].IsUsingTexture(borderHorz);
			}

			int texBorderVert = Layers[0].IsUsingTexture(borderVert);
			if (texBorderVert == -1)
			{
				Layers[0].AddTexture(borderVert);
				texBorderVert = Layers[0].IsUsingTexture(borderVert);
			}

			int texBorderCornerSW = Layers[0].IsUsingTexture(borderCornerSW);
			if (texBorderCornerSW == -1)
			{
				Layers[0].AddTexture(borderCornerSW);
				texBorderCornerSW = Layers[0].IsUsingTexture(borderCornerSW);
			}

			int texBorderVertSW = Layers[0].IsUsingTexture(borderVertSW);
			if (texBorderVertSW == -1)
			{
				Layers[0].AddTexture(borderVertSW);
				texBorderVertSW = Layers[0].IsUsingTexture(borderVertSW);
			}

			int texBorderCornerSE = Layers[0].IsUsingTexture(borderCornerSE);
			if (texBorderCornerSE == -1)
			{
				Layers[0].AddTexture(borderCornerSE);
				texBorderCornerSE = Layers[0].IsUsingTexture(borderCornerSE);
			}

			int texBorderVertSE = Layers[0].IsUsingTexture(borderVertSE);
			if (texBorderVertSE == -1)
			{
				Layers[0].AddTexture(borderVertSE);
				texBorderVertSE = Layers[0].IsUsingTexture(borderVertSE);
			}

			int texCornerSWSpace = Layers[0].IsUsingTexture(cornerSWSpace);
			if (texCornerSWSpace == -1)
			{
				Layers[0].AddTexture(cornerSWSpace);
				texCornerSWSpace = Layers[0].IsUsingTexture(cornerSWSpace);
			}

			int texCornerSWSpaceNoFloor = Layers[0].IsUsingTexture(cornerSWSpaceNoFloor);
			if (texCornerSWSpaceNoFloor == -1)
			{
				Layers[0].AddTexture(cornerSWSpaceNoFloor);
				texCornerSWSpaceNoFloor = Layers[0].IsUsingTexture(cornerSWSpaceNoFloor);
			}

			int texBorderCornerNW = Layers[0].IsUsingTexture(borderCornerNW);
			if (texBorderCornerNW == -1)
			{
				Layers[0].AddTexture(borderCornerNW);
				texBorderCornerNW = Layers[0].IsUsingTexture(borderCornerNW);
			}

			int texBorderVertNW = Layers[0].IsUsingTexture(borderVertNW);
			if (texBorderVertNW == -1)
			{
				Layers[0].AddTexture(borderVertNW);
				texBorderVertNW = Layers[0].IsUsingTexture(borderVertNW);
			}

			int texBorderCornerNE = Layers[0].IsUsingTexture(borderCornerNE);
			if (texBorderCornerNE == -1)
			{
				Layers[0].AddTexture(borderCornerNE);
				texBorderCornerNE = Layers[0].IsUsingTexture(borderCornerNE);
			}

			int texBorderVertNE = Layers[0].IsUsingTexture(borderVertNE);
			if (texBorderVertNE == -1)
			{
				Layers[0].AddTexture(borderVertNE);
				texBorderVertNE = Layers[0].IsUsingTexture(borderVertNE);
			}

			// Only interior cells are visited, so the i ± 1 and j ± 1 neighbour lookups stay
			// inside the grid.
			for (int i = 1; i < CollisionLayer.Width - 1; i++)
				for (int j = 1; j < CollisionLayer.Height - 1; j++)
				{
					// blocked
					if (CollisionLayer.GetCellIndex(i, j) == -1)
					{
						// A blocked cell with open cells on both sides, horizontally or
						// vertically, gets the random tile. The cases below form one chain where
						// the first match wins, and a blocked cell matching none keeps its
						// existing tile.
						if ((CollisionLayer.GetCellIndex(i + 1, j) != -1 && CollisionLayer.GetCellIndex(i - 1, j) != -1)
							|| (CollisionLayer.GetCellIndex(i, j + 1) != -1 && CollisionLayer.GetCellIndex(i, j - 1) != -1))
						{
							Layers[0].SetCellIndex(i, j, texRandom);
						}
						//if(the wall is at the top)
						else if(CollisionLayer.GetCellIndex(i + 1, j) == -1 && CollisionLayer.GetCellIndex(i - 1, j) == -1 && CollisionLayer.GetCellIndex(i, j + 1) != -1)
						{
							// Blocked to the left and right and open below.
							Layers[0].SetCellIndex(i, j, texBorderVertSW);
						}
						else if (CollisionLayer.GetCellIndex(i + 1, j) == -1 && CollisionLayer.GetCellIndex(i - 1, j) == -1 && CollisionLayer.GetCellIndex(i, j - 1) != -1)
						{
							// Blocked to the left and right and open above.
							Layers[0].SetCellIndex(i, j, texBorderCornerSW);
						}
						else if (CollisionLayer.GetCellIndex(i, j + 1) == -1 && CollisionLayer.GetCellIndex(i, j - 1) == -1 && CollisionLayer.GetCellIndex(i + 1, j) != -1)
						{
							// Blocked above and below and open to the right.
							Layers[0].SetCellIndex(i, j, texBorderHorz);
						}
						else if (CollisionLayer.GetCellIndex(i, j + 1) == -1 && CollisionLayer.GetCellIndex(i, j - 1) == -1 && CollisionLayer.GetCellIndex(i - 1, j) != -1)
						{
							// Blocked above and below and open to the left.
							Layers[0].SetCellIndex(i, j, texBorderVert);
						}
						//if (the wall is at the bottom)
						else if (CollisionLayer.GetCellIndex(i, j - 1) == -1 && CollisionLayer.GetCellIndex(i - 1, j) == -1 && CollisionLayer.GetCellIndex(i - 1, j - 1) != -1)
						{
							// The diagonal cases look at one diagonal neighbour once the two
							// straight neighbours are blocked. This one is blocked above and left
							// with the up-left diagonal open.
							Layers[0].SetCellIndex(i, j, texBorderVertSE);
						}
						else if (CollisionLayer.GetCellIndex(i, j - 1) == -1 && CollisionLayer.GetCellIndex(i - 1, j) == -1 && CollisionLayer.GetCellIndex(i + 1, j + 1) != -1 && CollisionLayer.GetCellIndex(i, j + 1) != -1 && CollisionLayer.GetCellIndex(i + 1, j) != -1)
						{
							// Blocked above and left, with the cells right, below and down-right
							// all open.
							Layers[0].SetCellIndex(i, j, texBorderCornerSE);
						}
						else if (CollisionLayer.GetCellIndex(i, j + 1) == -1 && CollisionLayer.GetCellIndex(i - 1, j) == -1 && CollisionLayer.GetCellIndex(i - 1, j + 1) != -1)
						{
							// Blocked below and left, with the down-left diagonal open.
							Layers[0].SetCellIndex(i, j, texCornerSWSpaceNoFloor);
						}
						else if (CollisionLayer.GetCellIndex(i, j + 1) == -1 && CollisionLayer.GetCellIndex(i - 1, j) == -1 && CollisionLayer.GetCellIndex(i + 1, j - 1) != -1 && CollisionLayer.GetCellIndex(i, j - 1) != -1 && CollisionLayer.GetCellIndex(i + 1, j) != -1)
						{
							Layers[0].SetCellIndex(i, j, texCornerSWSpace);
						}
						//if (the wall is at the right)
						else if (CollisionLayer.GetCellIndex(i, j + 1) == -1 && CollisionLayer.GetCellIndex(i + 1, j) == -1 && CollisionLayer.GetCellIndex(i + 1, j + 1) != -1)
						{
							// Blocked below and right, with the down-right diagonal open.
							Layers[0].SetCellIndex(i, j, texBorderVertNE);
						}
						else if (CollisionLayer.GetCellIndex(i, j + 1) == -1 && CollisionLayer.GetCellIndex(i + 1, j) == -1 && CollisionLayer.GetCellIndex(i - 1, j - 1) != -1 && CollisionLayer.GetCellIndex(i - 1, j) != -1 && CollisionLayer.GetCellIndex(i, j - 1) != -1)
						{
							Layers[0].SetCellIndex(i, j, texBorderCornerNE);
						}
						else if (CollisionLayer.GetCellIndex(i, j - 1) == -1 && CollisionLayer.GetCellIndex(i + 1, j) == -1 && CollisionLayer.GetCellIndex(i + 1, j - 1) != -1)
						{
							// Blocked above and right, with the up-right diagonal open.
							Layers[0].SetCellIndex(i, j, texBorderVertNW);
						}
						else if (CollisionLayer.GetCellIndex(i, j - 1) == -1 && CollisionLayer.GetCellIndex(i + 1, j) == -1 && CollisionLayer.GetCellIndex(i - 1, j + 1) != -1 && CollisionLayer.GetCellIndex(i, j + 1) != -1 && CollisionLayer.GetCellIndex(i - 1, j) != -1)
						{
							Layers[0].SetCellIndex(i, j, texBorderCornerNW);
						}
					}
				}
		}
	}
}
