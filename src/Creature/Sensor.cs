/*
 * Welds a small box to a creature's main body at a joint offset, facing outward along that offset,
 * and reports whether any food lies in a cone around that facing. The constructor adds the joint
 * to the world and registers the sensor in creature.Sensors, and DetectFood sets Activated and the
 * color from a food list.
 */
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Microsoft.Xna.Framework;
using EvolutionCreature.Bodies;

namespace EvolutionCreature.Creature
{
    public class Sensor
    {
        // Half of the view angle in radians
        public static double ViewAngle = 1.5;
        public PhysicsBox SensorBox;
        public bool Activated;
        public Joint Joint;
        public int JointNum;

        public Sensor(World world, Creature creature, int jointNum)
        {
            Vector2 jointOffset = Creature.JointToVector(jointNum);
            SensorBox = new PhysicsBox(world, ConvertUnits.ToDisplayUnits(8), ConvertUnits.ToDisplayUnits(8), 0.001f, creature.MainBody.Body.Position.X + jointOffset.X, creature.MainBody.Body.Position.Y + jointOffset.Y);

            SensorBox.Body.Rotation = (float)Math.Atan2(jointOffset.Y, jointOffset.X);
            SensorBox.Body.Friction = 0;
            SensorBox.Body.FixtureList.First().CollisionCategories = Category.Cat2;
            // Fixtures that share a negative group never collide, so sensor boxes, all in group
            // -1, never hit each other; the mask below limits contact to Cat1, Cat3 and Cat4.
            SensorBox.Body.FixtureList.First().CollisionGroup = -1;
            SensorBox.Body.FixtureList.First().CollidesWith = Category.Cat1 | Category.Cat3 | Category.Cat4;
            JointNum = jointNum;

            SensorBox.SetColor(Colors.Gray);
            WeldJoint joint = new WeldJoint(creature.MainBody.Body, this.SensorBox.Body,
                creature.MainBody.Body.Position,
                jointOffset);
            // Pins the box's own origin to the joint offset on the main body.
            joint.LocalAnchorA = jointOffset;
            joint.LocalAnchorB = new Vector2(0, 0);

            Activated = false;
            world.AddJoint(joint);
            Joint = joint;
            creature.Sensors.Add(this);
        }

        public void DetectFood(List<Food> Food)
        {
            bool detected = false;
            SensorBox.SetColor(Colors.Black);
            foreach (var item in Food)
            {
                // Sensor-to-food direction in degrees plus an extra 180, matched by the 180 shift
                // in the sensor angle below. Example: rotation 0 with food straight along +X gives
                // 540 against 180, a gap of 360 that folds to 0.
                double foodAngleWRTSensor = (Math.Atan2(SensorBox.Body.Position.Y - item.FoodBox.Body.Position.Y, SensorBox.Body.Position.X - item.FoodBox.Body.Position.X) + Math.PI) * 180 / Math.PI + 180;
                double thisAngleWRTSensor = (SensorBox.Body.Rotation + Math.PI) * 180 / Math.PI;
                thisAngleWRTSensor = (thisAngleWRTSensor % 360 + 360) % 360;
                double angleSensorAndFood = Math.Abs(thisAngleWRTSensor - foodAngleWRTSensor);
                // With food along +Y instead, the angles are 270 against 180, a gap of 90.
                if (angleSensorAndFood > 180)
                {
                    angleSensorAndFood = Math.Abs(angleSensorAndFood - 360);
                }
                // 1.5 radians is about 85.9 degrees, so that 90 degree case is missed.
                if (angleSensorAndFood < ViewAngle * 180 / Math.PI)
                {
                    detected = true;
                    SensorBox.SetColor(Colors.Red);
                }
            }

            // An empty list leaves the sensor off and gray.
            if (detected)
            {
                Activated = true;
                SensorBox.SetColor(Colors.Red);
            }
            else
            {
                Activated = false;
                SensorBox.SetColor(Colors.Gray);
            }
        }

    }
}
