/*
 * Simulates flowing water on the world's tile grid. Each update walks the dynamicLiquids cell
 * list. A cell pours its whole amount into the empty tile below when that tile holds under 10;
 * otherwise it levels with its left neighbour and then its right one. Cells are created as
 * zero-amount Water when needed, and are dropped from the list, with their tile's liquid cleared,
 * once they nearly run dry.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace TileEngine.liquids
{
    internal class LiquidEngine
    {
        private World parentWorld;
        /// <summary>
        /// Grid coordinates of the cells still being simulated, stored as Vector2 and truncated
        /// back to ints in update.
        /// </summary>
        public List<Vector2> dynamicLiquids=new List<Vector2>();

        public LiquidEngine(World parent)
        {
            parentWorld = parent;
        }

        public void update()
        {
            // Walks backwards so that RemoveAt does not shift entries not yet visited; cells
            // appended by createLiquid during the pass land above the starting index and wait for
            // the next update.
            for (int i = dynamicLiquids.Count-1; i >-1; i--)
            {
                int x = (int)dynamicLiquids[i].X;
                int y = (int)dynamicLiquids[i].Y;
                if (getLiquid(x,y).getParticle()<=0.01f)
                {
                    dynamicLiquids.RemoveAt(i);
                    parentWorld.tiles[x,y].liquid=null;
                    continue;
                }
                if (checkDown(x,y))
                {
                    if (getLiquid(x, y).getParticle() <= 0.01f)
                    {
                        dynamicLiquids.RemoveAt(i);
                        parentWorld.tiles[x, y].liquid = null;
                        continue;
                    }
                }
                else
                {
                    checkLeft(x,y);
                    checkRight(x, y);
                    if (getLiquid(x, y).getParticle() <= 0.00f)
                    {
                        dynamicLiquids.RemoveAt(i);
                        parentWorld.tiles[x, y].liquid = null;
                        continue;
                    }
                }
            }
        }
        private bool checkDown(int x,int y)
        {
            if (!isEmpty(x,y+1))return false;
            if (!isLiquid(x, y + 1))createLiquid(x,y+1);

            // A cell below holding 10 or more blocks the fall; otherwise the whole amount moves
            // down even if that lifts the lower cell past 10, e.g. 9 plus 5 gives 14.
            if (getLiquid(x, y + 1).getParticle() >= 10) return false;

            getLiquid(x,y+1).addParticle( getLiquid(x,y).getParticle());
            getLiquid(x, y).setParticle(0);
            
            return true;
        }
        private bool checkRight(int x,int y)
        {
            if (getLiquid(x, y).getParticle() < 1) return false;
            if (!isEmpty(x + 1, y)) return false;
            if (!isLiquid(x+1, y)) createLiquid(x+1,y);

            if (getLiquid(x + 1, y).getParticle() > getLiquid(x, y).getParticle()) return false;

            // Half the difference evens out both cells: 6 beside 2 pushes 2, leaving 4 and 4. Left
            // runs first, so from 8 with two dry neighbours the left gets 4, then the right gets
            // 2.
            float push = (getLiquid(x, y).getParticle()-getLiquid(x+1,y).getParticle())/2;
            if (push < 0) return false;

            
            getLiquid(x, y).addParticle(-push);
            getLiquid(x+1, y).addParticle(push);

            return true;
        }
        private bool checkLeft(int x,int y)
        {
            if (getLiquid(x, y).getParticle() < 1) return false;

            if (!isEmpty(x - 1, y)) return false;
            if (!isLiquid(x - 1, y)) createLiquid(x - 1, y);

            if (getLiquid(x - 1, y).getParticle() > getLiquid(x, y).getParticle()) return false;


            float push = (getLiquid(x, y).getParticle() - getLiquid(x - 1, y).getParticle()) / 2;
            if (push < 0) return false;

            getLiquid(x, y).addParticle(-push);
            getLiquid(x - 1, y).addParticle(push);
            
            return true;
        }
        private Iliquid getLiquid(int x,int y)
        {
            return parentWorld.tiles[x, y].liquid;
        }
        private bool isEmpty(int x, int y)
        {
            if(parentWorld.tiles[x,y].tile.GetType()==typeof(tiles.Empty))return true;
            return false;
        }
        private bool isLiquid(int x,int y)
        {
            if(parentWorld.tiles[x,y].liquid!=null)return true;
            return false;
        }
        private void createLiquid(int x,int y)
        {
            Water water = new Water();
            water.setParticle(0);
            parentWorld.tiles[x, y].liquid = water;
            dynamicLiquids.Add(new Vector2(x, y));
        }
    }
}
