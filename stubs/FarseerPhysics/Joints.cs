// Stand-in for FarseerPhysics' joints: each wraps the Aether.Physics2D joint of the same kind.
using Microsoft.Xna.Framework;
using Aether = nkast.Aether.Physics2D.Dynamics.Joints;

namespace FarseerPhysics.Dynamics.Joints
{
    public abstract class Joint
    {
        internal Aether.Joint Inner;
    }

    public class RevoluteJoint : Joint
    {
        private readonly Aether.RevoluteJoint revolute;

        public RevoluteJoint(Body bodyA, Body bodyB, Vector2 anchor)
        {
            Inner = revolute = new Aether.RevoluteJoint(bodyA.Inner, bodyB.Inner, anchor.ToAether());
        }

        public Vector2 LocalAnchorA { set { revolute.LocalAnchorA = value.ToAether(); } }

        public Vector2 LocalAnchorB { set { revolute.LocalAnchorB = value.ToAether(); } }

        /// <summary>
        /// These can only be set here; Farseer's RevoluteJoint also lets them be read.
        /// </summary>
        public float MotorSpeed { set { revolute.MotorSpeed = value; } }

        public float MaxMotorTorque { set { revolute.MaxMotorTorque = value; } }

        public bool MotorEnabled { set { revolute.MotorEnabled = value; } }
    }

    public class WeldJoint : Joint
    {
        private readonly Aether.WeldJoint weld;

        public WeldJoint(Body bodyA, Body bodyB, Vector2 anchorA, Vector2 anchorB)
        {
            Inner = weld = new Aether.WeldJoint(bodyA.Inner, bodyB.Inner, anchorA.ToAether(), anchorB.ToAether());
        }

        public Vector2 LocalAnchorA { set { weld.LocalAnchorA = value.ToAether(); } }

        public Vector2 LocalAnchorB { set { weld.LocalAnchorB = value.ToAether(); } }
    }
}
