// Stand-in for Farseer Physics 2 (FarseerGames.FarseerPhysics), which no registry serves:
// only the members GameLib calls. The simulator records the bodies and geometries made for it;
// it does not simulate.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;

namespace FarseerGames.FarseerPhysics
{
    public class PhysicsSimulator
    {
        public Vector2 Gravity;
        public readonly List<Body> BodyList = new List<Body>();
        public readonly List<Geom> GeomList = new List<Geom>();

        public PhysicsSimulator(Vector2 gravity)
        {
            Gravity = gravity;
        }
    }
}

namespace FarseerGames.FarseerPhysics.Dynamics
{
    public class Body
    {
        public Vector2 Position;
        public float Rotation;
        public bool IsStatic;
        public float Mass;
    }
}

namespace FarseerGames.FarseerPhysics.Collisions
{
    public class Geom
    {
        public Body Body;
        public float Width, Height;
    }
}

namespace FarseerGames.FarseerPhysics.Factories
{
    public class BodyFactory
    {
        public static readonly BodyFactory Instance = new BodyFactory();

        /// <summary>
        /// Width and height are ignored here, unlike Farseer, which derives the body's moment of
        /// inertia from them.
        /// </summary>
        public Body CreateRectangleBody(PhysicsSimulator physicsSimulator, float width, float height, float mass)
        {
            Body body = new Body { Mass = mass };
            physicsSimulator.BodyList.Add(body);
            return body;
        }
    }

    public class GeomFactory
    {
        public static readonly GeomFactory Instance = new GeomFactory();

        public Geom CreateRectangleGeom(PhysicsSimulator physicsSimulator, Body body, float width, float height)
        {
            Geom geom = new Geom { Body = body, Width = width, Height = height };
            physicsSimulator.GeomList.Add(geom);
            return geom;
        }
    }
}
