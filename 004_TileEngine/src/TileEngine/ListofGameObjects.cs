/*
 * Lists every concrete game-object kind and maps between the ways the engine identifies them. The
 * constructor builds one prototype of each kind, and Initialize then adds those prototypes to
 * listGameObjects, so the list stays empty until Initialize runs. The static helpers map a
 * type-name string to a new instance (CheckType), an instance to its DEFAULT_FILE
 * (FileNameForGameObject), a texture's name to an instance built around that texture
 * (GetGameObjectFromTexture), and a Name to a prototype (CheckName). Input that matches no kind
 * yields a plain GameObject, or an empty string from the file lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace TileEngine
{
    /// <summary>
    /// Contains a List of Instances of all GameObjects
    /// To add a new object add the name of the object in the constructor and expand the CheckType method with a new object.
    /// </summary>
    public class ListofGameObjects
    {
        /// <summary>
        /// Filled only by Initialize, in the order of its Add calls, and that order decides which
        /// entry CheckName returns when two Names are equal. The list is public and mutable, so
        /// callers can add or remove entries.
        /// </summary>
        public List<GameObject> listGameObjects = new List<GameObject>();//Stores all GameObjects
        #region Instances
        /// <summary>
        /// Holds one prototype per kind. The constructor builds each one, and Initialize puts the
        /// same object, by reference, into listGameObjects. A change made through the list is
        /// therefore seen through these fields too.
        /// </summary>
        CommonZombie commonZombie;
        HandGun handGun;
        CommonSoldier commonSoldier;
        FirstBoss firstBoss;
        ZombieDog zombieDog;
        ZombieFatGuy zombieFatGuy;
        SoldierFatGuy soldierFatGuy;
        SoldierDog soldierDog;
        HumanBaby humanBaby;
        SoldierGrenadier soldierGrenadier;
        ZombieBaby zombieBaby;
        ZombieGrenadier zombieGrenadier;
        SoldierMelee soldierMelee;
        SoldierFlameThrower soldierFlameThrower;
        BabyBoss babyBoss;
        BossTank bossTank;
        BossRobot bossRobot;
        Door door;
        //Powerups
        Invulnerability invulnerability;
        SpeedBonus speedBonus;
        SpinningBites spinningBites;
        RandomPowerUp randomPowerUp;
        Ammo ammo;
        StrongZombie strongZombie;
        FastZombie fastZombie;
        BatBoss batBoss;
        ZombieBat zombieBat;
        Villager villager;
        CommonVampire commonVampire;
        MortarVampire mortarVampire;
        Knight knight;
        Longbowman longbowman;
        Queen queen;
        Commander commander;
        SoldierMeleeMiniBoss soldierMeleeMiniBoss;
        CommonSoldierMiniBoss commonSoldierMiniBoss;
        SoldierDogMiniBoss soldierDogMiniBoss;
        CommonVampireMiniBoss commonVampireMiniBoss;
        SoldierGrenadierMiniBoss soldierGrenadierMiniBoss;
        SoldierFlameThrowerMiniBoss soldierFlameThrowerMiniBoss;
        ZombieBatMiniBoss zombieBatMiniBoss;
        MortarVampireMiniBoss mortarVampireMiniBoss;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates an instance of every GameObject
        /// </summary>
        public ListofGameObjects()
        {
            // Only constructs the prototypes. A new kind needs a field, a line here, an Add in
            // Initialize and a branch in each static lookup below. Any lookup that lacks the
            // branch falls back to its default for that kind.
            commonZombie = new CommonZombie();
            handGun = new HandGun();
            commonSoldier = new CommonSoldier();
            firstBoss = new FirstBoss();
            zombieDog = new ZombieDog();
            zombieFatGuy = new ZombieFatGuy();
            soldierFatGuy = new SoldierFatGuy();
            soldierDog = new SoldierDog();
            humanBaby = new HumanBaby();
            soldierGrenadier = new SoldierGrenadier();
            zombieBaby = new ZombieBaby();
            zombieGrenadier = new ZombieGrenadier();
            soldierFlameThrower = new SoldierFlameThrower();
            soldierMelee = new SoldierMelee();
            babyBoss = new BabyBoss();
            bossTank = new BossTank();
            bossRobot = new BossRobot();
            // Door and the power-up kinds that follow sit in the same catalog as the characters,
            // so every lookup here treats them the same way.
            door = new Door();
            invulnerability = new Invulnerability();
            speedBonus = new SpeedBonus();
            spinningBites = new SpinningBites();
            randomPowerUp = new RandomPowerUp();
            ammo = new Ammo();
            strongZombie = new StrongZombie();
            fastZombie = new FastZombie();
            batBoss = new BatBoss();
            zombieBat = new ZombieBat();
            villager = new Villager();
            commonVampire = new CommonVampire();
            mortarVampire = new MortarVampire();
            knight = new Knight();
            longbowman = new Longbowman();
            queen = new Queen();
            commander = new Commander();
            soldierMeleeMiniBoss = new SoldierMeleeMiniBoss();
            commonSoldierMiniBoss = new CommonSoldierMiniBoss();
            soldierDogMiniBoss = new SoldierDogMiniBoss();
            commonVampireMiniBoss = new CommonVampireMiniBoss();
            soldierGrenadierMiniBoss = new SoldierGrenadierMiniBoss();
            soldierFlameThrowerMiniBoss = new SoldierFlameThrowerMiniBoss();
            zombieBatMiniBoss = new ZombieBatMiniBoss();
            mortarVampireMiniBoss = new MortarVampireMiniBoss();
        }
        #endregion

        #region Method
        /// <summary>
        /// Initializes all GameObjects in List
        /// </summary>
        public void Initialize()
        {
            // Appends every prototype without clearing the list first, so a second call adds each
            // object again and the list then holds duplicates. The Add order differs slightly from
            // the field order (bossRobot before bossTank, queen before knight). That difference
            // only matters for CheckName's first-match search.
            listGameObjects.Add(commonZombie);
            listGameObjects.Add(handGun);
            listGameObjects.Add(commonSoldier);
            listGameObjects.Add(firstBoss);
            listGameObjects.Add(zombieDog);
            listGameObjects.Add(zombieFatGuy);
            listGameObjects.Add(soldierFatGuy);
            listGameObjects.Add(soldierDog);
            listGameObjects.Add(humanBaby);
            listGameObjects.Add(soldierGrenadier);
            listGameObjects.Add(zombieBaby);
            listGameObjects.Add(zombieGrenadier);
            listGameObjects.Add(soldierMelee);
            listGameObjects.Add(soldierFlameThrower);
            listGameObjects.Add(babyBoss);
            listGameObjects.Add(bossRobot);
            listGameObjects.Add(bossTank);
            listGameObjects.Add(door);
            listGameObjects.Add(invulnerability);
            listGameObjects.Add(speedBonus);
            listGameObjects.Add(spinningBites);
            listGameObjects.Add(randomPowerUp);
            listGameObjects.Add(ammo);
            listGameObjects.Add(strongZombie);
            listGameObjects.Add(fastZombie);
            listGameObjects.Add(batBoss);
            listGameObjects.Add(zombieBat);
            listGameObjects.Add(villager);
            listGameObjects.Add(commonVampire);
            listGameObjects.Add(mortarVampire);
            listGameObjects.Add(queen);
            listGameObjects.Add(knight);
            listGameObjects.Add(longbowman);
            listGameObjects.Add(commander);
            listGameObjects.Add(soldierMeleeMiniBoss);
            listGameObjects.Add(commonSoldierMiniBoss);
            listGameObjects.Add(soldierDogMiniBoss);
            listGameObjects.Add(commonVampireMiniBoss);
            listGameObjects.Add(soldierGrenadierMiniBoss);
            listGameObjects.Add(soldierFlameThrowerMiniBoss);
            listGameObjects.Add(zombieBatMiniBoss);
            listGameObjects.Add(mortarVampireMiniBoss);
        }

        /// <summary>
        /// Initializes all GameObjects in List
        /// </summary>
        public void Initialize(GraphicsDevice graphicsDevice, string contentpath)
        {
        }

        /// <summary>
        /// Creates GameObject of correct type
        /// </summary>
        /// <param name="type">String of type</param>
        public static GameObject CheckType(string type)
        {
            // Type.GetType resolves a namespace-qualified name only in the calling assembly and
            // the core library; otherwise it needs an assembly-qualified name. A name it cannot
            // resolve gives null, which equals no typeof here, so the method ends at the plain
            // GameObject fallback. A null argument makes Type.GetType throw. Matching is on the
            // exact type, and each hit calls that kind's parameterless constructor.
            if (Type.GetType(type) == typeof(CommonZombie))
            {
                // Each successful branch creates a fresh object, so repeated calls with the same
                // name never share an instance.
                return new CommonZombie();
            }
            else if (Type.GetType(type) == typeof(HandGun))
            {
                return new HandGun();
            }
            else if (Type.GetType(type) == typeof(CommonSoldier))
            {
                return new CommonSoldier();
            }
            else if (Type.GetType(type) == typeof(FirstBoss))
            {
                return new FirstBoss();
            }
            else if (Type.GetType(type) == typeof(ZombieDog))
            {
                return new ZombieDog();
            }
            else if (Type.GetType(type) == typeof(ZombieFatGuy))
            {
                return new ZombieFatGuy();
            }
            else if (Type.GetType(type) == typeof(SoldierFatGuy))
            {
                return new SoldierFatGuy();
            }
            else if (Type.GetType(type) == typeof(SoldierDog))
            {
                return new SoldierDog();
            }
            else if (Type.GetType(type) == typeof(HumanBaby))
            {
                return new HumanBaby();
            }
            else if (Type.GetType(type) == typeof(SoldierGrenadier))
            {
                return new SoldierGrenadier();
            }
            else if (Type.GetType(type) == typeof(ZombieBaby))
            {
                return new ZombieBaby();
            }
            else if (Type.GetType(type) == typeof(ZombieGrenadier))
            {
                return new ZombieGrenadier();
            }
            else if (Type.GetType(type) == typeof(SoldierFlameThrower))
            {
                return new SoldierFlameThrower();
            }
            else if (Type.GetType(type) == typeof(SoldierMelee))
            {
                return new SoldierMelee();
            }
            else if (Type.GetType(type) == typeof(BabyBoss))
            {
                return new BabyBoss();
            }
            else if (Type.GetType(type) == typeof(BossTank))
            {
                return new BossTank();
            }
            else if (Type.GetType(type) == typeof(BossRobot))
            {
                return new BossRobot();
            }
            else if (Type.GetType(type) == typeof(Door))
            {
                return new Door();
            }
            else if (Type.GetType(type) == typeof(Invulnerability))
            {
                return new Invulnerability();
            }
            else if (Type.GetType(type) == typeof(SpeedBonus))
            {
                return new SpeedBonus();
            }
            else if (Type.GetType(type) == typeof(SpinningBites))
            {
                return new SpinningBites();
            }
            else if (Type.GetType(type) == typeof(RandomPowerUp))
            {
                return new RandomPowerUp();
            }
            else if (Type.GetType(type) == typeof(Ammo))
            {
                return new Ammo();
            }
            else if (Type.GetType(type) == typeof(StrongZombie))
            {
                return new StrongZombie();
            }
            else if (Type.GetType(type) == typeof(FastZombie))
            {
                return new FastZombie();
            }
            else if (Type.GetType(type) == typeof(BatBoss))
            {
                return new BatBoss();
            }
            else if (Type.GetType(type) == typeof(ZombieBat))
            {
                return new ZombieBat();
            }
            else if (Type.GetType(type) == typeof(Villager))
            {
                return new Villager();
            }
            else if (Type.GetType(type) == typeof(CommonVampire))
            {
                return new CommonVampire();
            }
            else if (Type.GetType(type) == typeof(MortarVampire))
            {
                return new MortarVampire();
            }
            else if (Type.GetType(type) == typeof(Knight))
            {
                return new Knight();
            }
            else if (Type.GetType(type) == typeof(Longbowman))
            {
                return new Longbowman();
            }
            else if (Type.GetType(type) == typeof(Queen))
            {
                return new Queen();
            }
            else if (Type.GetType(type) == typeof(Commander))
            {
                return new Commander();
            }
            else if (Type.GetType(type) == typeof(SoldierMeleeMiniBoss))
            {
                // The mini-boss kinds are compared as their own types. A mini-boss name therefore
                // never matches its base kind's branch above, even if one type derives from the
                // other.
                return new SoldierMeleeMiniBoss();
            }
            else if (Type.GetType(type) == typeof(CommonSoldierMiniBoss))
            {
                return new CommonSoldierMiniBoss();
            }
            else if (Type.GetType(type) == typeof(SoldierDogMiniBoss))
            {
                return new SoldierDogMiniBoss();
            }
            else if (Type.GetType(type) == typeof(CommonVampireMiniBoss))
            {
                return new CommonVampireMiniBoss();
            }
            else if (Type.GetType(type) == typeof(SoldierGrenadierMiniBoss))
            {
                return new SoldierGrenadierMiniBoss();
            }
            else if (Type.GetType(type) == typeof(SoldierFlameThrowerMiniBoss))
            {
                return new SoldierFlameThrowerMiniBoss();
            }
            else if (Type.GetType(type) == typeof(ZombieBatMiniBoss))
            {
                return new ZombieBatMiniBoss();
            }
            else if (Type.GetType(type) == typeof(MortarVampireMiniBoss))
            {
                return new MortarVampireMiniBoss();
            }
            else
                return new GameObject();
        }

        /// <summary>
        /// Maps an object's exact runtime type to that type's DEFAULT_FILE constant. A plain
        /// GameObject, or a subclass of a listed type, matches no branch and gets an empty string.
        /// A null gameObject throws at the first GetType call.
        /// </summary>
        public static string FileNameForGameObject(GameObject gameObject)
        {
            string file;
            // Comparing Type values with == keeps the match exact. With an is test, an object of a
            // derived kind would take the first branch its base type satisfies.
            if (gameObject.GetType() == typeof(CommonZombie))
            {
                // DEFAULT_FILE is the same constant GetGameObjectFromTexture looks for inside
                // texture names, so the two lookups tie an object to its texture file.
                file = CommonZombie.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(HandGun))
            {
                file = HandGun.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(CommonSoldier))
            {
                file = CommonSoldier.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(FirstBoss))
            {
                file = FirstBoss.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(ZombieDog))
            {
                file = ZombieDog.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(ZombieFatGuy))
            {
                file = ZombieFatGuy.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(SoldierFatGuy))
            {
                file = SoldierFatGuy.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(SoldierDog))
            {
                file = SoldierDog.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(HumanBaby))
            {
                file = HumanBaby.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(SoldierGrenadier))
            {
                file = SoldierGrenadier.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(ZombieBaby))
            {
                file = ZombieBaby.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(ZombieGrenadier))
            {
                file = ZombieGrenadier.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(SoldierFlameThrower))
            {
                file = SoldierFlameThrower.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(SoldierMelee))
            {
                file = SoldierMelee.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(BabyBoss))
            {
                file = BabyBoss.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(BossTank))
            {
                file = BossTank.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(BossRobot))
            {
                file = BossRobot.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(Door))
            {
                file = Door.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(Invulnerability))
            {
                file = Invulnerability.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(SpeedBonus))
            {
                file = SpeedBonus.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(SpinningBites))
            {
                file = SpinningBites.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(RandomPowerUp))
            {
                file = RandomPowerUp.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(Ammo))
            {
                file = Ammo.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(StrongZombie))
            {
                file = StrongZombie.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(FastZombie))
            {
                file = FastZombie.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(BatBoss))
            {
                file = BatBoss.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(ZombieBat))
            {
                file = ZombieBat.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(Villager))
            {
                file = Villager.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(CommonVampire))
            {
                file = CommonVampire.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(MortarVampire))
            {
                file = MortarVampire.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(Knight))
            {
                file = Knight.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(Longbowman))
            {
                file = Longbowman.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(Queen))
            {
                file = Queen.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(Commander))
            {
                file = Commander.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(SoldierMeleeMiniBoss))
            {
                file = SoldierMeleeMiniBoss.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(CommonSoldierMiniBoss))
            {
                file = CommonSoldierMiniBoss.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(SoldierDogMiniBoss))
            {
                file = SoldierDogMiniBoss.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(CommonVampireMiniBoss))
            {
                file = CommonVampireMiniBoss.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(SoldierGrenadierMiniBoss))
            {
                file = SoldierGrenadierMiniBoss.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(SoldierFlameThrowerMiniBoss))
            {
                file = SoldierFlameThrowerMiniBoss.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(ZombieBatMiniBoss))
            {
                file = ZombieBatMiniBoss.DEFAULT_FILE;
            }
            else if (gameObject.GetType() == typeof(MortarVampireMiniBoss))
            {
                file = MortarVampireMiniBoss.DEFAULT_FILE;
            }
            else
                file = "";

            // The empty string is the only result that does not come from a type's DEFAULT_FILE,
            // so callers can check for it to detect an unlisted kind.
            return file;
        }

        /// <summary>
        /// Finishes setting up the GameObject
        /// </summary>
        /// <param name="gameObject">GameObject to finish setting up</param>
        public static GameObject SetUpGameObject(GameObject gameObject, GraphicsDevice graphicsDevice)
        {
            return new GameObject();
        }

        /// <summary>
        /// Checks the name of the texture to determine the type of object
        /// </summary>
        /// <param name="texture">Texture of the GameObject being created</param>
        /// <returns>GameObject from texture</returns>
        public static GameObject GetGameObjectFromTexture(Texture2D texture)
        {
            // Each branch tests texture.Name with a substring Contains, so a name that includes a
            // kind's DEFAULT_FILE anywhere, for example after a folder prefix, still matches. The
            // first branch whose file name occurs wins. texture and its Name must be non-null, or
            // this first check throws.
            if (texture.Name.Contains(CommonZombie.DEFAULT_FILE))
            {
                // Each branch passes the texture into the kind's constructor, unlike CheckType,
                // which uses the parameterless constructors.
                CommonZombie commonZombie = new CommonZombie(texture);
                return commonZombie;
            }
            else if (texture.Name.Contains(HandGun.DEFAULT_FILE))
            {
                HandGun handGun = new HandGun(texture);
                return handGun;
            }
            else if (texture.Name.Contains(CommonSoldier.DEFAULT_FILE))
            {
                CommonSoldier commonSoldier = new CommonSoldier(texture);
                return commonSoldier;
            }
            else if (texture.Name.Contains(FirstBoss.DEFAULT_FILE))
            {
                FirstBoss firstBoss = new FirstBoss(texture);
                return firstBoss;
            }
            else if (texture.Name.Contains(ZombieDog.DEFAULT_FILE))
            {
                ZombieDog dog = new ZombieDog(texture);
                return dog;
            }
            else if (texture.Name.Contains(SoldierFatGuy.DEFAULT_FILE))
            {
                SoldierFatGuy fatGuy = new SoldierFatGuy(texture);
                return fatGuy;
            }
            else if (texture.Name.Contains(SoldierDog.DEFAULT_FILE))
            {
                SoldierDog soldierDog = new SoldierDog(texture);
                return soldierDog;
            }
            else if (texture.Name.Contains(HumanBaby.DEFAULT_FILE))
            {
                HumanBaby baby = new HumanBaby(texture);
                return baby;
            }
            else if (texture.Name.Contains(SoldierGrenadier.DEFAULT_FILE))
            {
                SoldierGrenadier grenadier = new SoldierGrenadier(texture);
                return grenadier;
            }
            else if (texture.Name.Contains(ZombieBaby.DEFAULT_FILE))
            {
                ZombieBaby zombieBaby = new ZombieBaby(texture);
                return zombieBaby;
            }
            else if (texture.Name.Contains(SoldierFlameThrower.DEFAULT_FILE))
            {
                SoldierFlameThrower flamethrower = new SoldierFlameThrower(texture);
                return flamethrower;
            }
            else if (texture.Name.Contains(SoldierMelee.DEFAULT_FILE))
            {
                SoldierMelee melee = new SoldierMelee(texture);
                return melee;
            }
            else if (texture.Name.Contains(BabyBoss.DEFAULT_FILE))
            {
                BabyBoss babyBoss = new BabyBoss(texture);
                return babyBoss;
            }
            else if (texture.Name.Contains(BossTank.DEFAULT_FILE))
            {
                BossTank bossTank = new BossTank(texture);
                return bossTank;
            }
            else if (texture.Name.Contains(BossRobot.DEFAULT_FILE))
            {
                BossRobot bossrobot = new BossRobot(texture);
                return bossrobot;
            }
            else if (texture.Name.Contains(Door.DEFAULT_FILE))
            {
                Door door = new Door(texture);
                return door;
            }
            else if (texture.Name.Contains(Invulnerability.DEFAULT_FILE))
            {
                Invulnerability invulnerability = new Invulnerability(texture);
                return invulnerability;
            }
            else if (texture.Name.Contains(SpeedBonus.DEFAULT_FILE))
            {
                SpeedBonus speedBonus = new SpeedBonus(texture);
                return speedBonus;
            }
            else if (texture.Name.Contains(SpinningBites.DEFAULT_FILE))
            {
                SpinningBites spinningBites = new SpinningBites(texture);
                return spinningBites;
            }
            else if (texture.Name.Contains(RandomPowerUp.DEFAULT_FILE))
            {
                RandomPowerUp randomPowerUp = new RandomPowerUp(texture);
                return randomPowerUp;
            }
            else if (texture.Name.Contains(Ammo.DEFAULT_FILE))
            {
                Ammo ammo = new Ammo(texture);
                return ammo;
            }
            else if (texture.Name.Contains(StrongZombie.DEFAULT_FILE))
            {
                StrongZombie strongZombie = new StrongZombie(texture);
                return strongZombie;
            }
            else if (texture.Name.Contains(FastZombie.DEFAULT_FILE))
            {
                FastZombie speedingZombie = new FastZombie(texture);
                return speedingZombie;
            }
            else if (texture.Name.Contains(BatBoss.DEFAULT_FILE))
            {
                BatBoss batBoss = new BatBoss(texture);
                return batBoss;
            }
            else if (texture.Name.Contains(ZombieBat.DEFAULT_FILE))
            {
                ZombieBat zombieBat = new ZombieBat(texture);
                return zombieBat;
            }
            else if (texture.Name.Contains(Villager.DEFAULT_FILE))
            {
                Villager villager = new Villager(texture);
                return villager;
            }
            else if (texture.Name.Contains(CommonVampire.DEFAULT_FILE))
            {
                CommonVampire commonVampire = new CommonVampire(texture);
                return commonVampire;
            }
            else if (texture.Name.Contains(MortarVampire.DEFAULT_FILE))
            {
                MortarVampire mortarVampire = new MortarVampire(texture);
                return mortarVampire;
            }
            else if (texture.Name.Contains(Knight.DEFAULT_FILE))
            {
                Knight knight = new Knight(texture);
                return knight;
            }
            else if (texture.Name.Contains(Longbowman.DEFAULT_FILE))
            {
                Longbowman longbowman = new Longbowman(texture);
                return longbowman;
            }
            else if (texture.Name.Contains(Queen.DEFAULT_FILE))
            {
                Queen queen = new Queen(texture);
                return queen;
            }
            else if (texture.Name.Contains(Commander.DEFAULT_FILE))
            {
                Commander commander = new Commander(texture);
                return commander;
            }
            else if (texture.Name.Contains(SoldierMeleeMiniBoss.DEFAULT_FILE))
            {
                // Matching is by substring and the first hit wins. If a base kind's DEFAULT_FILE
                // appears inside a mini-boss's texture name, the base branch above takes it first.
                // A new kind whose file name contains another kind's file name must be checked
                // before that other kind.
                SoldierMeleeMiniBoss soldierMeleeMiniBoss = new SoldierMeleeMiniBoss(texture);
                return soldierMeleeMiniBoss;
            }
            else if (texture.Name.Contains(CommonSoldierMiniBoss.DEFAULT_FILE))
            {
                CommonSoldierMiniBoss commonSoldierMiniBoss = new CommonSoldierMiniBoss(texture);
                return commonSoldierMiniBoss;
            }
            else if (texture.Name.Contains(SoldierDogMiniBoss.DEFAULT_FILE))
            {
                SoldierDogMiniBoss soldierDogMiniBoss = new SoldierDogMiniBoss(texture);
                return soldierDogMiniBoss;
            }
            else if (texture.Name.Contains(CommonVampireMiniBoss.DEFAULT_FILE))
            {
                CommonVampireMiniBoss commonVampireMiniBoss = new CommonVampireMiniBoss(texture);
                return commonVampireMiniBoss;
            }
            else if (texture.Name.Contains(SoldierGrenadierMiniBoss.DEFAULT_FILE))
            {
                SoldierGrenadierMiniBoss soldierGrenadierMiniBoss = new SoldierGrenadierMiniBoss(texture);
                return soldierGrenadierMiniBoss;
            }
            else if (texture.Name.Contains(SoldierFlameThrowerMiniBoss.DEFAULT_FILE))
            {
                SoldierFlameThrowerMiniBoss soldierFlameThrowerMiniBoss = new SoldierFlameThrowerMiniBoss(texture);
                return soldierFlameThrowerMiniBoss;
            }
            else if (texture.Name.Contains(ZombieBatMiniBoss.DEFAULT_FILE))
            {
                ZombieBatMiniBoss zombieBatMiniBoss = new ZombieBatMiniBoss(texture);
                return zombieBatMiniBoss;
            }
            else if (texture.Name.Contains(MortarVampireMiniBoss.DEFAULT_FILE))
            {
                MortarVampireMiniBoss mortarVampireMiniBoss = new MortarVampireMiniBoss(texture);
                return mortarVampireMiniBoss;
            }
            else return new GameObject();
        }

        /// <summary>
        /// Creates GameObject based on its name
        /// </summary>
        /// <param name="item">Name of GameObject being created</param>
        /// <returns>GameObject specified</returns>
        public static GameObject CheckName(string item)
        {
            // Builds and fills a fresh catalog on every call. Each call therefore constructs one
            // object of every kind, and the object returned belongs to no other caller's list.
            ListofGameObjects list = new ListofGameObjects();
            list.Initialize();
            foreach (GameObject i in list.listGameObjects)
            {
                // String == is ordinal and case-sensitive. The first entry in Initialize's Add
                // order with an equal Name is returned.
                if (i.Name == item)
                    return i;
            }
            // An unknown name gives a new plain GameObject, never null.
            return new GameObject();
        }
        #endregion
    }
}
