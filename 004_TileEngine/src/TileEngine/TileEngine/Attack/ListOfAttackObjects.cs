/*
 * Maps attack kinds to new attack objects for a tile engine built on XNA. A class name given as a
 * string is turned into a bare default instance through reflection. An existing instance, or the
 * one held by a game object's current attack, is turned into a fully built object of the same
 * class that carries a texture, an owner and a damage value. Each of the three static overloads is
 * a long chain of exact runtime-type comparisons that ends in a plain AttackObject when nothing
 * matches, so a new attack kind has to be added to every chain that should know it.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TileEngine
{
    /// <summary>
    /// Holds one default-constructed object per attack kind plus a public list, and hosts the
    /// static factory overloads; being static, none of the factories can read the instance fields
    /// here.
    /// </summary>
    public class ListOfAttackObjects
    {
        /// <summary>
        /// Base attack kinds, one object each, created in the constructor through parameterless
        /// constructors, so no owner, texture or damage is passed to them from this class.
        /// </summary>
        BiteMark biteMark;
        BlowUp blowUp;
        Bullet bullet;
        Glob glob;
        Grenade grenade;
        Leap leap;
        ShockWaves shockWaves;
        Slash slash;
        Shell shell;
        SpinningBullets spinningBullets;
        Lightning lightning;
        FlameThrower flameThrower;
        Shotgun shotgun;
        SoundWave soundWave;
        LongSlash longSlash;
        SpinningSlash spinningSlash;
        StrongSlash strongSlash;
        Charge charge;
        Wand wand;
        TeleportFire teleportFire;
        TeleportLightning teleportLightning;

        //upgraded attacks
        ExplodingBullet explodingBullet;
        /// <summary>
        /// Upgraded attack kinds, handled the same way as the base kinds above and also recognised
        /// by the factory chains below.
        /// </summary>
        StrongBullet strongBullet;
        PiercingBullet piercingBullet;
        SmallFlame smallFlame;
        SmallShock smallShock;
        ChainLightning chainLightning;
        StaticCharge staticCharge;
        SonicShot sonicShot;
        SteadyRampage steadyRampage;
        RapidShot rapidShot;
        Taunt taunt;
        LifeLeech lifeLeech;
        InvulnerabilityAttack invulnerabilityAttack;
        ReflectDamage reflectDamage;
        Stomp stomp;
        MagicBomb magicBomb;
        InvisibilityAttack invisibilityAttack;
        PushEnemiesBack pushEnemiesBack;
        Bubble bubble;
        TeleportVampire teleportVampire;
        Mortar mortar;
        MultipleSlash multiSlash;
        Fireball fireball;
        SpinningGrenade spinningGrenade;
        LongFlameThrower longFlameThrower;

        /// <summary>
        /// Public and created empty with each instance; the class offers no methods for it, so code
        /// that fills or reads it works on this field directly.
        /// </summary>
        public List<AttackObject> listAttackObjects = new List<AttackObject>();

        /// <summary>
        /// Builds the fields eagerly with each type's parameterless constructor, so whatever those
        /// constructors do runs here; SonicShot's, for example, sets its sprite path, name and a
        /// damage of 5.
        /// </summary>
        public ListOfAttackObjects()
        {
            biteMark = new BiteMark();
            blowUp = new BlowUp();
            bullet = new Bullet();
            glob = new Glob();
            grenade = new Grenade();
            leap = new Leap();
            shockWaves = new ShockWaves();
            slash = new Slash();
            shell = new Shell();
            spinningBullets = new SpinningBullets();
            lightning = new Lightning();
            flameThrower = new FlameThrower();
            shotgun = new Shotgun();
            soundWave = new SoundWave();
            longSlash = new LongSlash();
            strongSlash = new StrongSlash();
            charge = new Charge();
            teleportLightning = new TeleportLightning();
            teleportFire = new TeleportFire();
            wand = new Wand();
            //upgrades below
            explodingBullet = new ExplodingBullet();
            // Upgrade instances are built the same way; the static factories never hand these
            // objects out and create new ones on every call instead.
            strongBullet = new StrongBullet();
            piercingBullet = new PiercingBullet();
            smallFlame = new SmallFlame();
            smallShock = new SmallShock();
            chainLightning = new ChainLightning();
            staticCharge = new StaticCharge();
            sonicShot = new SonicShot();
            steadyRampage = new SteadyRampage();
            rapidShot = new RapidShot();
            taunt = new Taunt();
            lifeLeech = new LifeLeech();
            invulnerabilityAttack = new InvulnerabilityAttack();
            reflectDamage = new ReflectDamage();
            stomp = new Stomp();
            magicBomb = new MagicBomb();
            invisibilityAttack = new InvisibilityAttack();
            pushEnemiesBack = new PushEnemiesBack();
            bubble = new Bubble();
            teleportVampire = new TeleportVampire();
            mortar = new Mortar();
            multiSlash = new MultipleSlash();
            fireball = new Fireball();
            spinningGrenade = new SpinningGrenade();
            longFlameThrower = new LongFlameThrower();
        }

        //used for level editor, when we're loading in attacks for objects
        public static AttackObject SetUpAttackObject(string type) {
            // Qualifies the bare class name with the namespace so reflection can find it, e.g.
            // "Bullet" becomes "TileEngine.Bullet". Type.GetType with a name that has no assembly
            // part looks only in the calling assembly and the core library, matches
            // case-sensitively, and returns null rather than throwing when no such type is found.
            type = "TileEngine." + type;
            // Each branch resolves the name again and compares Type objects for identity, so only
            // the exact class matches; the null from an unknown name equals no typeof and drops
            // through every branch.
            if (Type.GetType(type) == typeof(BiteMark)) {
                // Branches return new default-constructed objects, not the instance fields, so
                // every call yields an independent object with no owner or texture set from here.
                return new BiteMark();
            }
            else if (Type.GetType(type) == typeof(BlowUp)) {
                return new BlowUp();
            }
            else if (Type.GetType(type) == typeof(Bullet)) {
                // "Bullet" ends up here; a name for a class outside the TileEngine namespace never
                // matches, because the prefix is always added.
                return new Bullet();
            }
            else if (Type.GetType(type) == typeof(Glob)) {
                return new Glob();
            }
            else if (Type.GetType(type) == typeof(Grenade)) {
                return new Grenade();
            }
            else if (Type.GetType(type) == typeof(Leap)) {
                return new Leap();
            }
            else if (Type.GetType(type) == typeof(ShockWaves)) {
                return new ShockWaves();
            }
            else if (Type.GetType(type) == typeof(Slash)) {
                return new Slash();
            }
            else if (Type.GetType(type) == typeof(Shell)) {
                return new Shell();
            }
            else if (Type.GetType(type) == typeof(SpinningBullets)) {
                return new SpinningBullets();
            }
            else if (Type.GetType(type) == typeof(Lightning)) {
                return new Lightning();
            }
            else if (Type.GetType(type) == typeof(FlameThrower)) {
                return new FlameThrower();
            }
            else if (Type.GetType(type) == typeof(Shotgun)) {
                return new Shotgun();
            }
            else if (Type.GetType(type) == typeof(SoundWave)) {
                return new SoundWave();
            }
            else if (Type.GetType(type) == typeof(LongSlash))
            {
                // Branch order carries no meaning: the listed types are distinct, so at most one
                // of them can equal the resolved type.
                return new LongSlash();
            }
            else if (Type.GetType(type) == typeof(SpinningSlash))
            {
                return new SpinningSlash();
            }
            else if (Type.GetType(type) == typeof(Charge)) {
                return new Charge();
            }
            else if (Type.GetType(type) == typeof(StrongSlash))
            {
                return new StrongSlash();
            }
            else if (Type.GetType(type) == typeof(Wand))
            {
                return new Wand();
            }
            else if (Type.GetType(type) == typeof(TeleportLightning))
            {
                return new TeleportLightning();
            }
            else if (Type.GetType(type) == typeof(TeleportFire))
            {
                return new TeleportFire();
            }
            else if (Type.GetType(type) == typeof(ExplodingBullet))
            {
                // Upgrade names resolve the same way, e.g. "ExplodingBullet" yields a new
                // ExplodingBullet; the resolved type must be exactly that class, whatever class it
                // derives from.
                return new ExplodingBullet();
            }
            else if (Type.GetType(type) == typeof(StrongBullet))
            {
                return new StrongBullet();
            }
            else if (Type.GetType(type) == typeof(PiercingBullet))
            {
                return new PiercingBullet();
            }
            else if (Type.GetType(type) == typeof(SmallShock))
            {
                return new SmallShock();
            }
            else if (Type.GetType(type) == typeof(SmallFlame))
            {
                return new SmallFlame();
            }
            else if (Type.GetType(type) == typeof(ChainLightning))
            {
                return new ChainLightning();
            }
            else if (Type.GetType(type) == typeof(StaticCharge))
            {
                return new StaticCharge();
            }
            else if (Type.GetType(type) == typeof(SonicShot))
            {
                // "SonicShot" lands here; its parameterless constructor sets its name, sprite path
                // and a damage of 5, but does not set an owner, texture or position itself.
                return new SonicShot();
            }
            else if (Type.GetType(type) == typeof(SteadyRampage))
            {
                return new SteadyRampage();
            }
            else if (Type.GetType(type) == typeof(RapidShot))
            {
                return new RapidShot();
            }
            else if (Type.GetType(type) == typeof(Taunt))
            {
                return new Taunt();
            }
            else if (Type.GetType(type) == typeof(LifeLeech))
            {
                return new LifeLeech();
            }
            else if (Type.GetType(type) == typeof(InvulnerabilityAttack))
            {
                return new InvulnerabilityAttack();
            }
            else if (Type.GetType(type) == typeof(ReflectDamage))
            {
                return new ReflectDamage();
            }
            else if (Type.GetType(type) == typeof(Stomp))
            {
                return new Stomp();
            }
            else if (Type.GetType(type) == typeof(MagicBomb))
            {
                return new MagicBomb();
            }
            else if (Type.GetType(type) == typeof(InvisibilityAttack))
            {
                return new InvisibilityAttack();
            }
            else if (Type.GetType(type) == typeof(PushEnemiesBack))
            {
                return new PushEnemiesBack();
            }
            else if (Type.GetType(type) == typeof(Bubble))
            {
                return new Bubble();
            }
            else if (Type.GetType(type) == typeof(TeleportVampire))
            {
                return new TeleportVampire();
            }
            else if (Type.GetType(type) == typeof(Mortar))
            {
                return new Mortar();
            }
            else if (Type.GetType(type) == typeof(MultipleSlash))
            {
                return new MultipleSlash();
            }
            else if (Type.GetType(type) == typeof(Fireball))
            {
                return new Fireball();
            }
            else if (Type.GetType(type) == typeof(SpinningGrenade))
            {
                return new SpinningGrenade();
            }
            else if (Type.GetType(type) == typeof(LongFlameThrower))
            {
                // After the last branch, any unmatched name, including a misspelled or differently
                // cased one, produces a plain AttackObject rather than null, so callers must check
                // the runtime type to notice a failed lookup.
                return new LongFlameThrower();
            }
            else return new AttackObject();
        }

        /// <summary>
        /// Rebuilds an attack of the same runtime class as ao by passing tex, gameObject and damage
        /// to that class's three-argument constructor, whose order is texture, owner, damage. Only
        /// ao's type is read, so a default object from the string overload is enough; a null ao
        /// throws NullReferenceException at the first GetType call.
        /// </summary>
        public static AttackObject SetUpAttackObject(AttackObject ao, GameObject gameObject, Texture2D tex, int damage) {
            // GetType returns the exact runtime class, so a subclass of a listed attack matches
            // only if it has its own branch; otherwise it falls through to the plain AttackObject.
            if (ao.GetType() == typeof(BiteMark))
            {
                // For example, a BiteMark passed as ao, with a texture, an owner and 20, gives new
                // BiteMark(tex, gameObject, 20); ao itself is neither changed nor returned.
                return new BiteMark(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(BlowUp))
            {
                return new BlowUp(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(Bullet))
            {
                // The damage argument replaces whatever damage ao carried, since only ao's type is
                // used.
                return new Bullet(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(Glob))
            {
                return new Glob(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(Grenade))
            {
                return new Grenade(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(Leap))
            {
                return new Leap(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(ShockWaves))
            {
                return new ShockWaves(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(Slash))
            {
                return new Slash(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(Shell))
            {
                return new Shell(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(SpinningBullets))
            {
                return new SpinningBullets(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(Lightning))
            {
                return new Lightning(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(FlameThrower))
            {
                return new FlameThrower(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(Shotgun))
            {
                return new Shotgun(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(SoundWave))
            {
                return new SoundWave(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(LongSlash))
            {
                return new LongSlash(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(SpinningSlash))
            {
                return new SpinningSlash(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(Charge))
            {
                return new Charge(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(StrongSlash))
            {
                return new StrongSlash(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(TeleportFire))
            {
                return new TeleportFire(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(TeleportLightning))
            {
                return new TeleportLightning(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(Wand))
            {
                return new Wand(tex, gameObject, damage);
            }
            //upgrades
            else if (ao.GetType() == typeof(ExplodingBullet))
            {
                // Upgrade kinds are matched after the base kinds; each again needs an exact type
                // match and a constructor taking texture, owner and damage.
                return new ExplodingBullet(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(StrongBullet))
            {
                return new StrongBullet(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(PiercingBullet))
            {
                return new PiercingBullet(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(SmallFlame))
            {
                return new SmallFlame(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(SmallShock))
            {
                return new SmallShock(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(ChainLightning))
            {
                return new ChainLightning(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(StaticCharge))
            {
                return new StaticCharge(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(SteadyRampage))
            {
                return new SteadyRampage(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(SonicShot))
            {
                // A SonicShot passed as ao becomes a new SonicShot whose constructor records
                // gameObject as owner, starts it at the centre of the owner's sprite, stores an
                // aim taken from the sprite's rotation, and overwrites the default damage of 5
                // with damage.
                return new SonicShot(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(RapidShot))
            {
                return new RapidShot(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(Taunt))
            {
                return new Taunt(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(LifeLeech))
            {
                return new LifeLeech(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(InvulnerabilityAttack))
            {
                return new InvulnerabilityAttack(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(ReflectDamage))
            {
                return new ReflectDamage(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(Stomp))
            {
                return new Stomp(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(MagicBomb))
            {
                return new MagicBomb(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(InvisibilityAttack))
            {
                return new InvisibilityAttack(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(PushEnemiesBack))
            {
                return new PushEnemiesBack(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(Bubble))
            {
                return new Bubble(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(TeleportVampire))
            {
                return new TeleportVampire(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(Mortar))
            {
                return new Mortar(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(MultipleSlash))
            {
                return new MultipleSlash(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(Fireball))
            {
                return new Fireball(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(SpinningGrenade))
            {
                return new SpinningGrenade(tex, gameObject, damage);
            }
            else if (ao.GetType() == typeof(LongFlameThrower))
            {
                // LongFlameThrower is the last kind in this chain; an attack class with no branch
                // here reaches the fallback below.
                return new LongFlameThrower(tex, gameObject, damage);
            }
            else
            {
                // The unmatched case ignores tex, gameObject and damage and returns a plain
                // AttackObject, the same fallback as the string overload.
                return new AttackObject();
            }
        }

        /// <summary>
        /// Same dispatch as the overload above, but the type is taken from the attackObject of
        /// gameObject's CurrentAttack, and gameObject also becomes the owner of the new object.
        /// Each condition walks gameObject.CurrentAttack.attackObject again, so a null gameObject,
        /// or a null at either step of that path, throws NullReferenceException at the first test.
        /// </summary>
        public static AttackObject SetUpAttackObject(GameObject gameObject, Texture2D tex, int damage) {
            // The class produced depends on whatever CurrentAttack holds at call time; nothing
            // here writes the new object back into CurrentAttack.
            if (gameObject.CurrentAttack.attackObject.GetType() == typeof(BiteMark))
            {
                return new BiteMark(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(BlowUp))
            {
                return new BlowUp(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(Bullet))
            {
                // The new Bullet gets the texture passed in, not one taken from the current attack
                // object, which is read only for its type.
                return new Bullet(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(Glob))
            {
                return new Glob(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(Grenade))
            {
                return new Grenade(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(Leap))
            {
                return new Leap(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(ShockWaves))
            {
                return new ShockWaves(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(Slash))
            {
                return new Slash(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(Shell))
            {
                return new Shell(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(SpinningBullets))
            {
                return new SpinningBullets(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(Lightning))
            {
                return new Lightning(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(FlameThrower))
            {
                return new FlameThrower(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(Shotgun))
            {
                return new Shotgun(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(SoundWave))
            {
                return new SoundWave(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(LongSlash))
            {
                return new LongSlash(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(SpinningSlash))
            {
                return new SpinningSlash(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(Charge))
            {
                return new Charge(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(StrongSlash))
            {
                return new StrongSlash(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(TeleportLightning))
            {
                return new TeleportLightning(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(TeleportFire))
            {
                return new TeleportFire(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(Wand))
            {
                return new Wand(tex, gameObject, damage);
            }
            //upgrades
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(ExplodingBullet))
            {
                return new ExplodingBullet(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(StrongBullet))
            {
                return new StrongBullet(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(PiercingBullet))
            {
                return new PiercingBullet(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(SmallShock))
            {
                return new SmallShock(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(SmallFlame))
            {
                return new SmallFlame(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(ChainLightning))
            {
                return new ChainLightning(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(StaticCharge))
            {
                return new StaticCharge(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(SonicShot))
            {
                // A current SonicShot yields a new SonicShot whose stored direction comes from the
                // owner's sprite rotation at the moment of this call, since its constructor reads
                // the rotation once.
                return new SonicShot(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(SteadyRampage))
            {
                return new SteadyRampage(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(RapidShot))
            {
                return new RapidShot(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(Taunt))
            {
                return new Taunt(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(LifeLeech))
            {
                return new LifeLeech(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(InvulnerabilityAttack))
            {
                return new InvulnerabilityAttack(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(ReflectDamage))
            {
                return new ReflectDamage(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(Stomp))
            {
                return new Stomp(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(MagicBomb))
            {
                return new MagicBomb(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(SpeedBurst))
            {
                // SpeedBurst is matched only in this overload; the string and ao overloads have no
                // SpeedBurst branch and would return a plain AttackObject for it.
                return new SpeedBurst(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(InvisibilityAttack))
            {
                return new InvisibilityAttack(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(PushEnemiesBack))
            {
                return new PushEnemiesBack(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(Bubble))
            {
                return new Bubble(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(TeleportVampire))
            {
                return new TeleportVampire(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(Mortar))
            {
                return new Mortar(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(MultipleSlash))
            {
                return new MultipleSlash(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(Fireball))
            {
                return new Fireball(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(SpinningGrenade))
            {
                return new SpinningGrenade(tex, gameObject, damage);
            }
            else if (gameObject.CurrentAttack.attackObject.GetType() == typeof(LongFlameThrower))
            {
                // LongFlameThrower is the last kind listed before the fallback.
                return new LongFlameThrower(tex, gameObject, damage);
            }
            else
            {
                // An unrecognised current attack type yields a plain AttackObject, with none of
                // gameObject, tex or damage applied.
                return new AttackObject();
            }
        }
    }
}
