using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace TileEngine
{
    /// <summary>
    /// What an attack releases into the world (a bullet, a slash, a grenade, ...): a sprite
    /// with an owner and damage that the game runs every update until its state says it is done.
    /// </summary>
    public class AttackObject : AnimatedSprite
    {
        /// <summary>
        /// The game reads some states under other names than the attack objects set them:
        /// Destroyed is Done, Explosion a Bomb, FlameLine a Line, LongFlameLine a FireBeam,
        /// SmallEffect a HitSomething, Shockwaves a HitSomethingBig, SpinningBullets Spinning,
        /// Slash a SlashAttack, SoundWaveLine SoundWaves, Teleport TransportToCursor and
        /// ReleaseBullet a GemFire.
        /// </summary>
        public enum State
        {
            Normal,
            Done,
            Destroyed = Done,
            Bomb,
            Explosion = Bomb,
            Line,
            FlameLine = Line,
            FireBeam,
            LongFlameLine = FireBeam,
            Arrow,
            ShortArrow,
            HitSomething,
            SmallEffect = HitSomething,
            HitSomethingBig,
            Shockwaves = HitSomethingBig,
            Shock,
            Shotgun,
            Spinning,
            SpinningBullets = Spinning,
            SlashAttack,
            Slash = SlashAttack,
            SoundWaves,
            SoundWaveLine = SoundWaves,
            TransportToCursor,
            Teleport = TransportToCursor,
            GemFire,
            ReleaseBullet = GemFire,
            MultiSlash
        };

        public GameObject owner;
        public State currentState = State.Normal;
        public string DEFAULT_FILE;
        public string DEFAULT_SOUND;

        private string name = "";
        private string description = "";
        private int damage = 0;
        private int level = 1;
        private float distanceToTravel = 0f;
        private float radius = 0f;
        private bool changeToExplode = false;
        private int numberObjectToCreate = 0;
        private string objectToCreate = "";
        private List<GameObject> hitObjects = new List<GameObject>();

        public AttackObject()
        {
        }

        #region Properties

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public int Damage
        {
            get { return damage; }
            set { damage = value; }
        }

        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        public float DistanceToTravel
        {
            get { return distanceToTravel; }
            set { distanceToTravel = value; }
        }

        public float Radius
        {
            get { return radius; }
            set { radius = value; }
        }

        public bool ChangeToExplode
        {
            get { return changeToExplode; }
            set { changeToExplode = value; }
        }

        public int NumberObjectToCreate
        {
            get { return numberObjectToCreate; }
            set { numberObjectToCreate = value; }
        }

        public string ObjectToCreate
        {
            get { return objectToCreate; }
            set { objectToCreate = value; }
        }

        /// <summary>
        /// What this attack object hit in its last run, for the game's hit effects.
        /// </summary>
        public List<GameObject> HitObjects
        {
            get { return hitObjects; }
        }

        #endregion

        public virtual string GetFileName()
        {
            return DEFAULT_FILE;
        }

        public virtual void LevelUp(int level)
        {
            Level = level;
        }

        public virtual string LevelUpQuote(int level)
        {
            return "";
        }

        /// <summary>
        /// Runs one update of the attack against the enemies, the neutral objects and the players;
        /// returns 1 when it hit something. An attack object that does nothing else is done at once.
        /// </summary>
        public virtual int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList,
            CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            currentState = State.Destroyed;
            return 0;
        }

        #region Creating Attack Objects

        /// <summary>
        /// Releases its objects to create in a fan around the owner's facing.
        /// </summary>
        public void CreateShotgun(List<AttackObject> attackObjectsToCreate, AttackObject ao)
        {
            CreateObjects(attackObjectsToCreate, ao, MathHelper.ToRadians(15));
        }

        /// <summary>
        /// Releases its objects to create evenly all around the owner.
        /// </summary>
        public void CreateSpinning(List<AttackObject> attackObjectsToCreate, AttackObject ao)
        {
            CreateObjects(attackObjectsToCreate, ao, MathHelper.TwoPi / Math.Max(ao.NumberObjectToCreate, 1));
        }

        /// <summary>
        /// Releases its slashes in a fan around the owner's facing.
        /// </summary>
        public void CreateMultiSlash(List<AttackObject> attackObjectsToCreate, AttackObject ao)
        {
            CreateObjects(attackObjectsToCreate, ao, MathHelper.ToRadians(30));
        }

        /// <summary>
        /// Releases one object to create the way the owner faces.
        /// </summary>
        public void CreateNewBullet(List<AttackObject> attackObjectsToCreate, AttackObject ao)
        {
            attackObjectsToCreate.Add(CreateObject(ao, ao.owner.AnimatedSprite.Rotation));
        }

        private void CreateObjects(List<AttackObject> attackObjectsToCreate, AttackObject ao, float angleBetween)
        {
            float firstAngle = ao.owner.AnimatedSprite.Rotation - angleBetween * (ao.NumberObjectToCreate - 1) / 2f;
            for (int i = 0; i < ao.NumberObjectToCreate; i++)
                attackObjectsToCreate.Add(CreateObject(ao, firstAngle + angleBetween * i));
            ao.NumberObjectToCreate = 0;
        }

        // the object to create aims where its owner faces, so the owner is turned to the angle while it is made
        private static AttackObject CreateObject(AttackObject ao, float angle)
        {
            float ownerRotation = ao.owner.AnimatedSprite.Rotation;
            ao.owner.AnimatedSprite.Rotation = angle;
            AttackObject created = ListOfAttackObjects.SetUpAttackObject(
                ListOfAttackObjects.SetUpAttackObject(ao.ObjectToCreate), ao.owner, ao.Texture, ao.Damage);
            ao.owner.AnimatedSprite.Rotation = ownerRotation;
            return created;
        }

        #endregion
    }
}
