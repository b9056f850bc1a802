// Stand-in for FarseerPhysics' Body, Fixture, Contact and their types: each member hands its work
// to the Aether.Physics2D body, fixture or contact that it wraps.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics.Contacts;
using Aether = nkast.Aether.Physics2D.Dynamics;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// Only four categories exist here, while Farseer's Category also has Cat5 to Cat31, None and
    /// All.
    /// </summary>
    [Flags]
    public enum Category { Cat1 = 1, Cat2 = 2, Cat3 = 4, Cat4 = 8 }

    /// <summary>
    /// No Kinematic member here, unlike Farseer's BodyType.
    /// </summary>
    public enum BodyType { Static = Aether.BodyType.Static, Dynamic = Aether.BodyType.Dynamic }

    /// <summary>
    /// Called with a fixture of the body that holds the handler first; false cancels the contact.
    /// </summary>
    public delegate bool OnCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contact contact);

    public class Body
    {
        internal readonly Aether.Body Inner;

        public List<Fixture> FixtureList { get; } = new List<Fixture>();

        public event OnCollisionEventHandler OnCollision;

        internal Body(Aether.Body inner)
        {
            Inner = inner;
        }

        public Vector2 Position
        {
            get { return new Vector2(Inner.Position.X, Inner.Position.Y); }
            set { Inner.Position = value.ToAether(); }
        }

        public float Rotation
        {
            get { return Inner.Rotation; }
            set { Inner.Rotation = value; }
        }

        /// <summary>
        /// Mass and Inertia can only be set here, while Farseer's Body also returns them.
        /// </summary>
        public float Mass { set { Inner.Mass = value; } }

        public float Inertia { set { Inner.Inertia = value; } }

        public BodyType BodyType { set { Inner.BodyType = (Aether.BodyType)value; } }

        public bool IsStatic { set { BodyType = value ? BodyType.Static : BodyType.Dynamic; } }

        public float Friction
        {
            set
            {
                foreach (var fixture in FixtureList)
                    fixture.Inner.Friction = value;
            }
        }

        internal void Add(Aether.Fixture inner)
        {
            FixtureList.Add(new Fixture(inner));
        }

        internal bool Collide(Aether.Fixture own, Aether.Fixture other, Aether.Contacts.Contact contact)
        {
            return OnCollision == null || OnCollision((Fixture)own.Tag, (Fixture)other.Tag, new Contact(contact));
        }
    }

    public class Fixture
    {
        internal readonly Aether.Fixture Inner;

        internal Fixture(Aether.Fixture inner)
        {
            Inner = inner;
            inner.Tag = this;
        }

        public Category CollisionCategories { set { Inner.CollisionCategories = (Aether.Category)value; } }

        public Category CollidesWith { set { Inner.CollidesWith = (Aether.Category)value; } }

        public short CollisionGroup { set { Inner.CollisionGroup = value; } }
    }
}

namespace FarseerPhysics.Dynamics.Contacts
{
    public class Contact
    {
        internal readonly Aether.Contacts.Contact Inner;

        internal Contact(Aether.Contacts.Contact inner)
        {
            Inner = inner;
        }
    }
}
