/*
 * Keeps a group of game objects that move together and does the per-member math for that movement.
 * PushAndPullDirection sums push-away vectors from crowding flockmates, CheckFlockCollision tests
 * whether a proposed position lands near another member, and AdjustFlockSpeed lets the shared
 * speed only rise. All three read the same Members list, which callers can replace through its
 * property.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

namespace TileEngine
{
    public class Flock
    {
	static float WAIT_TIME_AI = 1.0f;
	static float WAIT_TIME_ATTACK = 1.0f;
	private float speed;
	private int id;
	private List<GameObject> members = new List<GameObject>();
	private float detectionDistance;
	private float separationDistance;
	private int pull_power;
	private int push_power;
	private float perMemberWeight;
	private Vector2 position = Vector2.Zero;
	private float timeSinceAI = 0.0f;
	private float timeSinceATTACK = 0.0f;
	private bool spottedTarget = false;

	public Flock()
	{
	    id = -1;
	    detectionDistance = 0.0f;
	    separationDistance = 0.0f;
	    perMemberWeight = 0.0f;
	    speed = 0.0f;
	}

	/// <summary>
	/// Speed is not set here, so it stays 0 until Speed or AdjustFlockSpeed changes it.
	/// </summary>
	public Flock(int ids, float detectionDist, float separationDist, float memberWeight)
	{
	    id = ids;
	    detectionDistance = detectionDist;
	    separationDistance = separationDist;
	    perMemberWeight = memberWeight;
	}

	#region Properties

	public int Id { get { return id; } set { id = value; } }

	public float DetectionDistance { get { return detectionDistance; } set { detectionDistance = value; } }

	public float SeparationDistance { get { return separationDistance; } set { separationDistance = value; } }

	public float PerMemberWeight { get { return perMemberWeight; } set { perMemberWeight = value; } }

	public List<GameObject> Members { get { return members; } set { members = value; } }

	public float Speed { get { return speed; } set { speed = value; } }

	public Vector2 Position { get { return position; } set { position = value; } }

	public bool SpottedTarget { get { return spottedTarget; } set { spottedTarget = value; } }
	#endregion

        /// <summary>
        /// Sums one separation vector for each other living member whose first attack range is at
        /// most obj's, so both objects need a first entry in Attacks. A member closer than half
        /// their two widths added pushes obj away with weight PerMemberWeight + 2/distance, so
        /// closer members push harder.
        /// </summary>
        public Vector2 PushAndPullDirection(GameObject obj)
        {
            Vector2 returnVector = Vector2.Zero;
            foreach (GameObject member in members)
            {
                if (member == obj)
                    continue;

                if (!member.Alive)
                    continue;

                if (member.Attacks[0].Range > obj.Attacks[0].Range)
                    continue;
                Vector2 moveVector = Vector2.Zero;
                Vector2 separationDirection = Vector2.Zero;
                Vector2 alignmentDirection = Vector2.Zero;
                float distance = Vector2.Distance(obj.AnimatedSprite.Position, member.AnimatedSprite.Position);

                // Example: PerMemberWeight 1 and distance 8 give a weight of 1 + 0.25 = 1.25. With
                // widths of 32 and 32 the overlap limit is 32, so the unit vector pointing away
                // from the member is scaled to length 1.25.
                float weight = PerMemberWeight + (2.0f / distance);

                float separationVariance = (member.AnimatedSprite.Width / 2) + (obj.AnimatedSprite.Width / 2);
                if (distance < separationVariance)
                {
                    separationDirection = obj.AnimatedSprite.Position - member.AnimatedSprite.Position;
                    separationDirection.Normalize();
                    separationDirection *= weight;
                }

		//Situaional
                if (distance == 0)
                {
                    Random rnd = new Random(); ;

                    separationDirection = new Vector2(rnd.Next(0, 2), rnd.Next(0, 2));
                    separationDirection *= PerMemberWeight;
                }

                moveVector = alignmentDirection + separationDirection;

                returnVector += moveVector;
            }
            return returnVector;
        }

        /// <summary>
        /// Returns true as soon as newPosition is within 20 units of any other member's sprite
        /// position plus Center. Members count whether they are alive or dead.
        /// </summary>
        public bool CheckFlockCollision(GameObject obj, Vector2 newPosition)
        {
            foreach (GameObject member in members)
            {
                if (member == obj)
                {
                    continue;
                }
                float distance = Vector2.Distance(newPosition, member.AnimatedSprite.Position + member.AnimatedSprite.Center);      
                if (distance < 20)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Speed only rises. With Speed 2, a call with 1.5 leaves it at 2, and a call with 3 sets
        /// it to 3.
        /// </summary>
        public void AdjustFlockSpeed(float newSpeed)
        {
            if (newSpeed > Speed)
                Speed = newSpeed;
        } 
    }
}
