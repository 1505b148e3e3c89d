/*
 * Static helpers for sprite geometry and for tile-grid collision against a CollisionLayer. The
 * geometry methods work from a sprite's Position plus its Center offset, optionally pushed out
 * along its Rotation. The collision methods sample the four corners of a GameObject's
 * AnimatedSprite box (Position, plus Width and/or Height). Each corner is turned into a cell with
 * Engine.ConvertPositionToCell, and the cell's CollisionLayer.GetCellIndex is compared against a
 * list of blocked indices. CheckCollisionWithCollisionLayer is the shared corner test that the
 * movement methods call to see whether a one-axis step is clear. The movement methods only return
 * a new position; none of them assigns it to the sprite, so the caller must do that.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace TileEngine
{
    /// <summary>
    /// Has no fields and every method is static, working only on its arguments, so calls need no
    /// particular order.
    /// </summary>
    public class CollisionFunctions
    {
        #region CollisionFunctions
        /// <summary>
        /// Measures between the two sprites' centre points (Position + Center) and ignores
        /// Rotation; e.g. Position (0,0) and (30,40), both with Center (16,16), give centres
        /// (16,16) and (46,56), so the distance is sqrt(30²+40²) = 50.
        /// </summary>
        public static float CalculateDistanceBtwRotating(AnimatedSprite aniSprite1, AnimatedSprite aniSprite2)
        {
            return Vector2.Distance(aniSprite1.Position + aniSprite1.Center, aniSprite2.Position + aniSprite2.Center);
        }

        /// <summary>
        /// Returns a point on the ellipse around the sprite's centre whose half-axes are Center.X
        /// and Center.Y. At Rotation 0, sin is 0 and cos is 1, so the offset is (0, -Center.Y) and
        /// the result is Position + (Center.X, 0), the top middle of the sprite. At Rotation π/2
        /// the offset is (Center.X, 0), giving Position + (2·Center.X, Center.Y), the right middle.
        /// With screen Y growing downward, a larger Rotation moves the point clockwise.
        /// </summary>
        public static Vector2 CalculatePositionWithRotation(AnimatedSprite aniSprite)
        {
            float horizontalOffset = aniSprite.Center.X * (float)Math.Sin(aniSprite.Rotation);
            float verticalOffset = aniSprite.Center.Y * (float)Math.Cos(aniSprite.Rotation);
            // The vertical part is negated so that a Rotation of 0 lands above the centre, because
            // screen Y grows downward.
            Vector2 Offset = new Vector2(horizontalOffset, -verticalOffset);


            return aniSprite.Position + aniSprite.Center + Offset;
        }

        /// <summary>
        /// The same centre point that CalculateDistanceBtwRotating measures from.
        /// </summary>
        public static Vector2 CalculationCenterPosition(AnimatedSprite aniSprite)
        {
            return aniSprite.Position + aniSprite.Center;
        }

        /// <summary>
        /// This is the X term that CalculatePositionWithRotation adds to the centre.
        /// </summary>
        public static float CalculateHorizontalOffset(AnimatedSprite aniSprite)
        {
            return aniSprite.Center.X * (float)Math.Sin(aniSprite.Rotation);
        }

        /// <summary>
        /// This is returned without the negation that CalculatePositionWithRotation applies, so a
        /// caller must subtract it from the centre's Y to reach the same point.
        /// </summary>
        public static float CalculateVerticalOffset(AnimatedSprite aniSprite)
        {
            return aniSprite.Center.Y * (float)Math.Cos(aniSprite.Rotation);
        }
        #endregion

        #region deprecated
        /// <summary>
        /// Returns true when the box placed at newPosition is clear, and false as soon as any of
        /// its four corner cells holds an index in blockedInts. An empty list always yields true.
        /// Only the four corners are tested.
        /// </summary>
        public static bool CheckCollisionWithCollisionLayer(GameObject go, Vector2 newPosition, CollisionLayer collisionLayer, List<int> blockedInts)
        {


            // Point1 is the top-left corner, Point2 the top-right, Point3 the bottom-left and
            // Point4 the bottom-right, with Y growing downward; the right and bottom corners lie
            // at X + Width and Y + Height.
            Vector2 Point1 = newPosition;
            Vector2 Point2 = new Vector2(Point1.X+go.AnimatedSprite.Width, Point1.Y);
            Vector2 Point3 = new Vector2(Point1.X, Point1.Y + go.AnimatedSprite.Height);
            Vector2 Point4 = new Vector2(Point1.X + go.AnimatedSprite.Width, Point1.Y + go.AnimatedSprite.Height);

            Point CheckPoint1 = Engine.ConvertPositionToCell(Point1);
            Point CheckPoint2 = Engine.ConvertPositionToCell(Point2);
            Point CheckPoint3 = Engine.ConvertPositionToCell(Point3);
            Point CheckPoint4 = Engine.ConvertPositionToCell(Point4);

            // The method returns on the first match, so the order of blockedInts affects only how
            // soon it stops, not the result.
            foreach (int i in blockedInts)
            {
                if (collisionLayer.GetCellIndex(CheckPoint1) == i)
                {
                    return false;
                }

                if (collisionLayer.GetCellIndex(CheckPoint2) == i)
                {
                    return false;
                }

                if (collisionLayer.GetCellIndex(CheckPoint3) == i)
                {
                    return false;
                }

                if (collisionLayer.GetCellIndex(CheckPoint4) == i)
                {
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Looks at the box after a full step. For the first blocked corner it finds, it tries a
        /// one-axis step forward, then a one-axis step back, and returns the first candidate
        /// position whose matching corner is not in the same blocked index. If nothing applies, it
        /// returns the current position.
        /// </summary>
        public static Vector2 SlideOffOfCollision(GameObject go, CollisionLayer collisionLayer, List<int> blockedInts)
        {
            // The predicted position uses the whole Direction vector; e.g. Direction (1,1) with
            // Speed 2 looks 2 pixels ahead on both axes.
            Vector2 newPosition = go.AnimatedSprite.Position + go.Direction * go.AnimatedSprite.Speed;
            Vector2 movement = Vector2.Zero;

            Vector2 directionX = Vector2.Zero;
            Vector2 directionY = Vector2.Zero;

            // The axis steps have length Speed whatever the length of Direction; e.g. Direction
            // (0.7,-0.7) with Speed 3 gives directionX (3,0) and directionY (0,-3). A zero
            // component leaves that step at zero.
            if (go.Direction.X > 0)
                directionX.X = go.AnimatedSprite.Speed;
            else if (go.Direction.X < 0)
                directionX.X = -go.AnimatedSprite.Speed;

            if (go.Direction.Y > 0)
                directionY.Y = go.AnimatedSprite.Speed;
            else if (go.Direction.Y < 0)
                directionY.Y = -go.AnimatedSprite.Speed;

            // These are the corners of the box at the predicted position, not at the current one.
            Vector2 Point1 = new Vector2(newPosition.X, newPosition.Y);
            Vector2 Point2 = new Vector2(newPosition.X + go.AnimatedSprite.Width, newPosition.Y);
            Vector2 Point3 = new Vector2(newPosition.X, newPosition.Y + go.AnimatedSprite.Height);
            Vector2 Point4 = new Vector2(newPosition.X + go.AnimatedSprite.Width, newPosition.Y + go.AnimatedSprite.Height);

            Point CheckPoint1 = Engine.ConvertPositionToCell(Point1);
            Point CheckPoint2 = Engine.ConvertPositionToCell(Point2);
            Point CheckPoint3 = Engine.ConvertPositionToCell(Point3);
            Point CheckPoint4 = Engine.ConvertPositionToCell(Point4);

            int test;

            // Each pass handles only cells whose index equals i. Candidate steps are checked
            // against that same i alone, so a chosen step can land on a cell holding a different
            // blocked index.
            foreach (int i in blockedInts)
            {
                test = 0;

                test = collisionLayer.GetCellIndex(CheckPoint1);
                // The top-left corner hit: first try sliding along X alone, then along Y alone,
                // each time testing only the top-left corner at the candidate spot.
                if (collisionLayer.GetCellIndex(CheckPoint1) == i)
                {
                    Vector2 Check1 = go.AnimatedSprite.Position + directionX; 
                    if(collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Check1)) != i)
                        return go.AnimatedSprite.Position + directionX;

                    Vector2 Check2 = go.AnimatedSprite.Position + directionY;
                    if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Check2)) != i)
                        return go.AnimatedSprite.Position + directionY;

                    // Both top corners are blocked, which means the top edge hit, so back off
                    // along Y. For example, with directionY (0,-2) the result is Position + (0,2).
                    if (collisionLayer.GetCellIndex(CheckPoint2) == i)
                    {
                        return go.AnimatedSprite.Position - directionY;
                    }
                    else if (collisionLayer.GetCellIndex(CheckPoint3) == i)
                    {
                        // The top-left and bottom-left corners are blocked, which means the left
                        // edge hit, so back off along X.
                        return go.AnimatedSprite.Position - directionX;
                    }
                    else if (collisionLayer.GetCellIndex(CheckPoint1) == i)
                    {
                        // Otherwise retreat along X, then along Y, again testing only the top-left
                        // corner at each retreated spot. If both are blocked, control falls
                        // through to the next corner.
                        Vector2 Check3 = go.AnimatedSprite.Position - directionX;
                        if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Check3)) != i)
                            return go.AnimatedSprite.Position - directionX;

                        Vector2 Check4 = go.AnimatedSprite.Position - directionY;
                        if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Check4)) != i)
                            return go.AnimatedSprite.Position - directionY;
                    }


                }

                test = collisionLayer.GetCellIndex(CheckPoint2);
                // Same pattern for the top-right corner. The candidates are shifted by Width so
                // that the top-right corner is the one tested, but the returned position is still
                // the unshifted top-left.
                if (collisionLayer.GetCellIndex(CheckPoint2) == i)
                {
                    Vector2 Check1 = go.AnimatedSprite.Position + directionX + new Vector2(go.AnimatedSprite.Width, 0);
                    if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Check1)) != i)
                        return go.AnimatedSprite.Position + directionX;

                    Vector2 Check2 = go.AnimatedSprite.Position + directionY + new Vector2(go.AnimatedSprite.Width, 0);
                    if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Check2)) != i)
                        return go.AnimatedSprite.Position + directionY;

                    // Both top corners are blocked (top edge), so back off along Y; if the right
                    // edge is blocked (corners 2 and 4), back off along X.
                    if (collisionLayer.GetCellIndex(CheckPoint1) == i)
                    {
                        return go.AnimatedSprite.Position - directionY;
                    }
                    else if (collisionLayer.GetCellIndex(CheckPoint4) == i)
                    {
                        return go.AnimatedSprite.Position - directionX;
                    }
                    else if (collisionLayer.GetCellIndex(CheckPoint2) == i)
                    {
                        Vector2 Check3 = go.AnimatedSprite.Position - directionX + new Vector2(go.AnimatedSprite.Width, 0);
                        if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Check3)) != i)
                            return go.AnimatedSprite.Position - directionX;

                        Vector2 Check4 = go.AnimatedSprite.Position - directionY + new Vector2(go.AnimatedSprite.Width, 0);
                        if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Check4)) != i)
                            return go.AnimatedSprite.Position - directionY;
                    }
                }


                test = collisionLayer.GetCellIndex(CheckPoint3);
                // Same pattern for the bottom-left corner, with candidates shifted down by Height.
                if (collisionLayer.GetCellIndex(CheckPoint3) == i)
                {
                    Vector2 Check1 = go.AnimatedSprite.Position + directionX + new Vector2(0, go.AnimatedSprite.Height);
                    if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Check1)) != i)
                        return go.AnimatedSprite.Position + directionX;

                    Vector2 Check2 = go.AnimatedSprite.Position + directionY + new Vector2(0, go.AnimatedSprite.Height);
                    if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Check2)) != i)
                        return go.AnimatedSprite.Position + directionY;

                    // Both bottom corners are blocked (bottom edge), so back off along Y; if the
                    // left edge is blocked (corners 1 and 3), back off along X.
                    if (collisionLayer.GetCellIndex(CheckPoint4) == i)
                    {
                        return go.AnimatedSprite.Position - directionY;
                    }
                    else if (collisionLayer.GetCellIndex(CheckPoint1) == i)
                    {
                        return go.AnimatedSprite.Position - directionX;
                    }
                    else if (collisionLayer.GetCellIndex(CheckPoint3) == i)
                    {
                        Vector2 Check3 = go.AnimatedSprite.Position - directionX + new Vector2(0, go.AnimatedSprite.Height);
                        if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Check3)) != i)
                            return go.AnimatedSprite.Position - directionX;

                        Vector2 Check4 = go.AnimatedSprite.Position - directionY + new Vector2(0, go.AnimatedSprite.Height);
                        if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Check4)) != i)
                            return go.AnimatedSprite.Position - directionY;
                    }

                }


                test = collisionLayer.GetCellIndex(CheckPoint4);
                // Same pattern for the bottom-right corner, with candidates shifted by (Width,
                // Height).
                if (collisionLayer.GetCellIndex(CheckPoint4) == i)
                {
                    Vector2 Check1 = go.AnimatedSprite.Position + directionX + new Vector2(go.AnimatedSprite.Width, go.AnimatedSprite.Height);
                    if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Check1)) != i)
                        return go.AnimatedSprite.Position + directionX;

                    Vector2 Check2 = go.AnimatedSprite.Position + directionY + new Vector2(go.AnimatedSprite.Width, go.AnimatedSprite.Height);
                    if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Check2)) != i)
                        return go.AnimatedSprite.Position + directionY;

                    // Both bottom corners are blocked (bottom edge), so back off along Y; if the
                    // right edge is blocked (corners 2 and 4), back off along X.
                    if (collisionLayer.GetCellIndex(CheckPoint3) == i)
                    {
                        return go.AnimatedSprite.Position - directionY;
                    }
                    else if (collisionLayer.GetCellIndex(CheckPoint2) == i)
                    {
                        return go.AnimatedSprite.Position - directionX;
                    }
                    else if (collisionLayer.GetCellIndex(CheckPoint4) == i)
                    {
                        Vector2 Check3 = go.AnimatedSprite.Position - directionX + new Vector2(go.AnimatedSprite.Width, go.AnimatedSprite.Height);
                        if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Check3)) != i)
                            return go.AnimatedSprite.Position - directionX;

                        Vector2 Check4 = go.AnimatedSprite.Position - directionY + new Vector2(go.AnimatedSprite.Width, go.AnimatedSprite.Height);
                        if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Check4)) != i)
                            return go.AnimatedSprite.Position - directionY;
                    }
                }

            }

                // Reached when no predicted corner matched any blocked index, when no candidate
                // cleared, or when blockedInts is empty. In every one of these cases the sprite
                // keeps its current position, so this method never returns the full predicted
                // step.
                return go.AnimatedSprite.Position;

        }

        /// <summary>
        /// When the predicted box touches a blocked cell, this tries to keep moving along X alone,
        /// then along Y alone, using the full four-corner test. If the predicted box is clear, it
        /// returns the full step.
        /// </summary>
        public static Vector2 ChangeMovementBasedOnCollisions(GameObject go, CollisionLayer collisionLayer, List<int> blockedInts)
        {
            Vector2 newPosition = go.AnimatedSprite.Position + go.Direction * go.AnimatedSprite.Speed;
            Vector2 movement = Vector2.Zero;

            Vector2 directionX = Vector2.Zero;
            Vector2 directionY = Vector2.Zero;

            if (go.Direction.X > 0)
                directionX.X = go.AnimatedSprite.Speed;
            else if (go.Direction.X < 0)
                directionX.X = -go.AnimatedSprite.Speed;

            if (go.Direction.Y > 0)
                directionY.Y = go.AnimatedSprite.Speed;
            else if (go.Direction.Y < 0)
                directionY.Y = -go.AnimatedSprite.Speed;

            Vector2 Point1 = new Vector2(newPosition.X, newPosition.Y);
            Vector2 Point2 = new Vector2(newPosition.X + go.AnimatedSprite.Width, newPosition.Y);
            Vector2 Point3 = new Vector2(newPosition.X, newPosition.Y + go.AnimatedSprite.Height);
            Vector2 Point4 = new Vector2(newPosition.X + go.AnimatedSprite.Width, newPosition.Y + go.AnimatedSprite.Height);

            Point CheckPoint1 = Engine.ConvertPositionToCell(Point1);
            Point CheckPoint2 = Engine.ConvertPositionToCell(Point2);
            Point CheckPoint3 = Engine.ConvertPositionToCell(Point3);
            Point CheckPoint4 = Engine.ConvertPositionToCell(Point4);

            

            // Each branch below returns, so at most one branch runs per call. The first blocked
            // index that matches any predicted corner decides the outcome, and corners are tried
            // in the order 1 to 4.
            foreach (int i in blockedInts) // Check all points to see if they are blocked by any blocked index
            {
                


                if (collisionLayer.GetCellIndex(CheckPoint1) == i)
                {
                    // The full box is tested with the whole blockedInts list, and X is preferred
                    // over Y. If Direction.X is 0, directionX is zero and this tests the current
                    // spot. When that spot is clear, movement.X is set to 0, Y is never tried, and
                    // the object stays put.
                    if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionX, collisionLayer, blockedInts))
                    {
                        movement.X = directionX.X;
                    }
                    else if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionY, collisionLayer, blockedInts))
                    {
                        movement.Y = directionY.Y;
                    }
                    // Neither axis step is clear, so the current position is kept; returning here
                    // also keeps Normalize from being called on a zero vector.
                    if (movement == Vector2.Zero) return go.AnimatedSprite.Position;
                    // Only one axis is non-zero, so Normalize gives ±1 on that axis. For example,
                    // (-3,0) becomes (-1,0), and the result is Position + (-Speed, 0), the same as
                    // adding directionX or directionY.
                    movement.Normalize();
                    return go.AnimatedSprite.Position + movement * go.AnimatedSprite.Speed;
                }
                else if (collisionLayer.GetCellIndex(CheckPoint2) == i)
                {
                    // The top-right corner hit is handled with the same steps as the top-left, so
                    // which corner matched does not change the result.
                    if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionX, collisionLayer, blockedInts))
                    {
                        movement.X = directionX.X;
                    }
                    else if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionY, collisionLayer, blockedInts))
                    {
                        movement.Y = directionY.Y;
                    }
                    if (movement == Vector2.Zero) return go.AnimatedSprite.Position;
                    movement.Normalize();
                    return go.AnimatedSprite.Position + movement * go.AnimatedSprite.Speed;
                }
                else if (collisionLayer.GetCellIndex(CheckPoint3) == i)
                {
                    // The bottom-left corner hit is handled with the same steps and result as the
                    // branches above.
                    if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionX, collisionLayer, blockedInts))
                    {
                        movement.X = directionX.X;
                    }
                    else if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionY, collisionLayer, blockedInts))
                    {
                        movement.Y = directionY.Y;
                    }
                    if (movement == Vector2.Zero) return go.AnimatedSprite.Position;
                    movement.Normalize();
                    return go.AnimatedSprite.Position + movement * go.AnimatedSprite.Speed;
                }
                else if (collisionLayer.GetCellIndex(CheckPoint4) == i)
                {
                    // The bottom-right corner hit is handled with the same steps and result as the
                    // branches above.
                    if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionX, collisionLayer, blockedInts))
                    {
                        movement.X = directionX.X;
                    }
                    else if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionY, collisionLayer, blockedInts))
                    {
                        movement.Y = directionY.Y;
                    }
                    if (movement == Vector2.Zero) return go.AnimatedSprite.Position;
                    movement.Normalize();
                    return go.AnimatedSprite.Position + movement * go.AnimatedSprite.Speed;
                }

            }

            // No predicted corner is blocked, so the full step is taken; this equals newPosition.
            return go.AnimatedSprite.Position + go.Direction * go.AnimatedSprite.Speed;
        }

        /// <summary>
        /// Steps a point through a fixed cycle of the nine offsets of a 3×3 neighbourhood: (0,0),
        /// (1,0), (0,1), (-1,0), (0,-1), (1,1), (1,-1), (-1,1), (-1,-1), then back to (0,0).
        /// Starting at (0,0), nine calls return to (0,0). Any other point is returned unchanged.
        /// Point is a struct, so only the returned copy changes, not the caller's variable.
        /// </summary>
        public static Point RotatePoints(Point point)
        {
            if (point.X == 0 && point.Y == 0)
            {
                point.X = 1;
                point.Y = 0;
            }
            else if (point.X == 1 && point.Y == 0)
            {
                point.X = 0;
                point.Y = 1;
            }
            else if (point.X == 0 && point.Y == 1)
            {
                point.X = -1;
                point.Y = 0;
            }
            else if (point.X == -1 && point.Y == 0)
            {
                point.X = 0;
                point.Y = -1;
            }
            
            else if (point.X == 0 && point.Y == -1)
            {
                point.X = 1;
                point.Y = 1;
            }
            else if (point.X == 1 && point.Y == 1)
            {
                point.X = 1;
                point.Y = -1;
            }
            else if (point.X == 1 && point.Y == -1)
            {
                point.X = -1;
                point.Y = 1;
            }
            else if (point.X == -1 && point.Y == 1)
            {
                point.X = -1;
                point.Y = -1;
            }
            else if (point.X == -1 && point.Y == -1)
            {
                point.X = 0;
                point.Y = 0;
            }
            return point;
        }

        /// <summary>
        /// Uses the same steps and produces the same results as ChangeMovementBasedOnCollisions; a
        /// change to one is not carried over to the other.
        /// </summary>
        public static Vector2 ChangePlayerMovementBasedOnCollisions(GameObject go, CollisionLayer collisionLayer, List<int> blockedInts)
        {
            Vector2 newPosition = go.AnimatedSprite.Position + go.Direction * go.AnimatedSprite.Speed;
            Vector2 movement = Vector2.Zero;

            Vector2 directionX = Vector2.Zero;
            Vector2 directionY = Vector2.Zero;

            if (go.Direction.X > 0)
                directionX.X = go.AnimatedSprite.Speed;
            else if (go.Direction.X < 0)
                directionX.X = -go.AnimatedSprite.Speed;

            if (go.Direction.Y > 0)
                directionY.Y = go.AnimatedSprite.Speed;
            else if (go.Direction.Y < 0)
                directionY.Y = -go.AnimatedSprite.Speed;

            Vector2 Point1 = new Vector2(newPosition.X, newPosition.Y);
            Vector2 Point2 = new Vector2(newPosition.X + go.AnimatedSprite.Width, newPosition.Y);
            Vector2 Point3 = new Vector2(newPosition.X, newPosition.Y + go.AnimatedSprite.Height);
            Vector2 Point4 = new Vector2(newPosition.X + go.AnimatedSprite.Width, newPosition.Y + go.AnimatedSprite.Height);

            Point CheckPoint1 = Engine.ConvertPositionToCell(Point1);
            Point CheckPoint2 = Engine.ConvertPositionToCell(Point2);
            Point CheckPoint3 = Engine.ConvertPositionToCell(Point3);
            Point CheckPoint4 = Engine.ConvertPositionToCell(Point4);


            foreach (int i in blockedInts) // Check all points to see if they are blocked by any blocked index
            {



                if (collisionLayer.GetCellIndex(CheckPoint1) == i)
                {
                    if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionX, collisionLayer, blockedInts))
                    {
                        movement.X = directionX.X;
                    }
                    else if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionY, collisionLayer, blockedInts))
                    {
                        movement.Y = directionY.Y;
                    }
                    if (movement == Vector2.Zero) return go.AnimatedSprite.Position;
                    movement.Normalize();
                    return go.AnimatedSprite.Position + movement * go.AnimatedSprite.Speed;
                }
                else if (collisionLayer.GetCellIndex(CheckPoint2) == i)
                {
                    if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionX, collisionLayer, blockedInts))
                    {
                        movement.X = directionX.X;
                    }
                    else if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionY, collisionLayer, blockedInts))
                    {
                        movement.Y = directionY.Y;
                    }
                    if (movement == Vector2.Zero) return go.AnimatedSprite.Position;
                    movement.Normalize();
                    return go.AnimatedSprite.Position + movement * go.AnimatedSprite.Speed;
                }
                else if (collisionLayer.GetCellIndex(CheckPoint3) == i)
                {
                    if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionX, collisionLayer, blockedInts))
                    {
                        movement.X = directionX.X;
                    }
                    else if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionY, collisionLayer, blockedInts))
                    {
                        movement.Y = directionY.Y;
                    }
                    if (movement == Vector2.Zero) return go.AnimatedSprite.Position;
                    movement.Normalize();
                    return go.AnimatedSprite.Position + movement * go.AnimatedSprite.Speed;
                }
                else if (collisionLayer.GetCellIndex(CheckPoint4) == i)
                {
                    if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionX, collisionLayer, blockedInts))
                    {
                        movement.X = directionX.X;
                    }
                    else if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionY, collisionLayer, blockedInts))
                    {
                        movement.Y = directionY.Y;
                    }
                    if (movement == Vector2.Zero) return go.AnimatedSprite.Position;
                    movement.Normalize();
                    return go.AnimatedSprite.Position + movement * go.AnimatedSprite.Speed;
                }

            }

            return go.AnimatedSprite.Position + go.Direction * go.AnimatedSprite.Speed;
        }

        /// <summary>
        /// Works from the current box rather than a predicted one. Each corner that is not in a
        /// blocked cell adds a unit diagonal pointing out through that corner, and the sum, scaled
        /// by Speed, is the move that pushes the sprite away from the blocked side.
        /// </summary>
        public static Vector2 MoveOutOfBlockedArea(GameObject go, CollisionLayer collisionLayer)
        {
            // No Direction step is applied here, because the sprite may already be overlapping a
            // blocked cell.
            Vector2 position = go.AnimatedSprite.Position;
            Vector2 movement = Vector2.Zero;

            Vector2 directionX = Vector2.Zero;
            Vector2 directionY = Vector2.Zero;

            if (go.Direction.X > 0)
                directionX.X = go.AnimatedSprite.Speed;
            else if (go.Direction.X < 0)
                directionX.X = -go.AnimatedSprite.Speed;

            if (go.Direction.Y > 0)
                directionY.Y = go.AnimatedSprite.Speed;
            else if (go.Direction.Y < 0)
                directionY.Y = -go.AnimatedSprite.Speed;

            Vector2 Point1 = new Vector2(position.X, position.Y);
            Vector2 Point2 = new Vector2(position.X + go.AnimatedSprite.Width, position.Y);
            Vector2 Point3 = new Vector2(position.X, position.Y + go.AnimatedSprite.Height);
            Vector2 Point4 = new Vector2(position.X + go.AnimatedSprite.Width, position.Y + go.AnimatedSprite.Height);

            Point CheckPoint1 = Engine.ConvertPositionToCell(Point1);
            Point CheckPoint2 = Engine.ConvertPositionToCell(Point2);
            Point CheckPoint3 = Engine.ConvertPositionToCell(Point3);
            Point CheckPoint4 = Engine.ConvertPositionToCell(Point4);

            // This method uses its own list of cell indices, -1 and -2, and no caller list is
            // taken.
            List<int> blockedInts = new List<int>();
            blockedInts.Add(-1);
            blockedInts.Add(-2);

            // The movement vector accumulates over all four corners within a pass. For example, if
            // only the top-left corner is blocked, the other three add (1,-1) + (-1,1) + (1,1) =
            // (1,1), and the sprite moves Speed pixels right and down. If the top edge is blocked,
            // corners 3 and 4 add (-1,1) + (1,1) = (0,2), a move of 2·Speed downward.
            foreach (int i in blockedInts) // Check all points to see if they are blocked by any blocked index
            {

                // Check if points indicate that player is stuck in a blocked area
                // and move it out of a blocked area
                if (collisionLayer.GetCellIndex(CheckPoint1) == i)
                {
                    // Both tests sample the current box, where this corner has already been found
                    // blocked, so they report a collision and this corner adds nothing.
                    if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position, collisionLayer, blockedInts))
                    {
                        movement.X = movement.X - 1;
                    }
                    else if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position, collisionLayer, blockedInts))
                    {
                        movement.Y = movement.Y - 1; 
                    }
                }
                else
                {
                    // The top-left corner is clear, so it adds (-1,-1), pointing out through the
                    // top-left corner.
                    movement.X = movement.X - 1; 
                    movement.Y = movement.Y - 1;
                }

                if (collisionLayer.GetCellIndex(CheckPoint2) == i)
                {
                    // As with the top-left corner, testing the unchanged box reports a collision,
                    // so nothing is added.
                    if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position, collisionLayer, blockedInts))
                    {
                        movement.X = movement.X + 1;
                    }
                    else if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position, collisionLayer, blockedInts))
                    {
                        movement.Y = movement.Y - 1;
                    }
                }
                else
                {
                    // The top-right corner is clear, so it adds (1,-1).
                    movement.X = movement.X + 1;
                    movement.Y = movement.Y - 1;
                }

                if (collisionLayer.GetCellIndex(CheckPoint3) == i)
                {
                    // The bottom corners test the box shifted by one axis step. If the X step is
                    // clear, X is changed; otherwise, if the Y step is clear, Y is changed. A zero
                    // step re-tests the current box, which is blocked here.
                    if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionX, collisionLayer, blockedInts))
                    {
                        movement.X = movement.X - 1;
                    }
                    else if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionY, collisionLayer, blockedInts))
                    {
                        movement.Y = movement.Y + 1;
                    }
                }
                else
                {
                    // The bottom-left corner is clear, so it adds (-1,1).
                    movement.X = movement.X - 1;
                    movement.Y = movement.Y + 1;
                }

                if (collisionLayer.GetCellIndex(CheckPoint4) == i)
                {
                    if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionX, collisionLayer, blockedInts))
                    {
                        movement.X = movement.X + 1;
                    }
                    else if (CheckCollisionWithCollisionLayer(go, go.AnimatedSprite.Position + directionY, collisionLayer, blockedInts))
                    {
                        movement.Y = movement.Y + 1;
                    }
                }
                else
                {
                    // The bottom-right corner is clear, so it adds (1,1).
                    movement.X = movement.X + 1;
                    movement.Y = movement.Y + 1;
                }


                // The method returns as soon as a pass gives a non-zero sum. When no corner is
                // blocked, the four diagonals cancel to zero and the next index is tried.
                if (movement != Vector2.Zero)
                {
                    return go.AnimatedSprite.Position + movement * go.AnimatedSprite.Speed;
                }
            }

            // Every pass summed to zero here, so this returns the current position unchanged.
            return go.AnimatedSprite.Position + movement * go.AnimatedSprite.Speed;
        }
        #endregion delprecated
    }
}
