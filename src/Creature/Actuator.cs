/*
 * Attaches a motorised wheel to a creature at one of its joint positions and lets the creature
 * drive it. The constructor builds the wheel body, pins it to the main body with a revolute joint,
 * and registers both the joint with the world and itself in the creature's Actuators list. The
 * rotate and brake methods only change that joint's motor settings.
 */
using EvolutionCreature.Bodies;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using System.Linq;

namespace EvolutionCreature.Creature
{
    public class Actuator
    {
        public PhysicsWheel Wheel;
        public Joint Joint;
        public int JointNum;

        public Actuator(World world, Creature creature, int jointNum)
        {
            var point = Creature.JointToVector(jointNum);

            // The wheel starts at the main body's current position plus the joint offset, which is
            // where the joint anchor will hold it.
            Wheel = new PhysicsWheel(world, ConvertUnits.ToDisplayUnits(10), .001f, creature.MainBody.Body.Position.X + point.X, creature.MainBody.Body.Position.Y +  point.Y);

            Wheel.Body.Friction = 1f;
            Wheel.Body.FixtureList.First().CollisionCategories = Category.Cat2;
            Wheel.Body.FixtureList.First().CollidesWith = Category.Cat4 | Category.Cat3 | Category.Cat1;
            // Group -1 matches the main body's group, so under Farseer's group filter wheels never
            // touch a main body or another wheel, of this or any other creature.
            Wheel.Body.FixtureList.First().CollisionGroup = -1;
            JointNum = jointNum;

            var joint = new RevoluteJoint(creature.MainBody.Body, Wheel.Body, creature.MainBody.Body.Position);
            // Anchor A is the joint offset on the main body and anchor B the wheel's centre, so
            // the wheel spins about its own axle at that point.
            joint.LocalAnchorA = point;
            joint.LocalAnchorB = new Vector2(0, 0);
            joint.MotorSpeed = 1f;
            // A new wheel already turns at speed 1 before the network sets it. 25 caps the torque
            // the motor may use to reach that speed.
            joint.MaxMotorTorque = 25f;
            joint.MotorEnabled = true;
            Joint = joint;
            world.AddJoint(Joint);
            creature.Actuators.Add(this);
        }

        public void RotateClockwise()
        {
            (Joint as RevoluteJoint).MotorEnabled = true;
            (Joint as RevoluteJoint).MotorSpeed = 1f;
        }

        public void RotateAntiClockwise()
        {
            (Joint as RevoluteJoint).MotorEnabled = true;
            (Joint as RevoluteJoint).MotorSpeed = -1f;
        }

        /// <summary>
        /// With the motor off, the wheel spins freely instead of being held still.
        /// </summary>
        public void Brake()
        {
            (Joint as RevoluteJoint).MotorEnabled = false;
            (Joint as RevoluteJoint).MotorSpeed = 0f;
        }
    }
}
