/*
 * Builds one creature from its DNA and, on each update, feeds its sensor readings through its
 * neural network into its wheels. The constructor makes the main body, then a sensor or actuator
 * for each DNA element. Those constructors put themselves in Sensors or Actuators, while this
 * class adds their bodies to Shapes so they can be removed later. Joint numbers tie everything
 * together: one number picks the attach point, the network input slot and the network output slot.
 */
using EvolutionCreature.Bodies;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using NeuralNetworks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EvolutionCreature.Creature
{
    public class Creature
    {
        public PhysicsBox MainBody;
        public List<Sensor> Sensors;
        public List<Actuator> Actuators;
        public List<IUpdatable> Shapes;
        public DNA DNA;
        public BackPropogationNetwork NeuralNetwork;
        /// <summary>
        /// Static, so one brush is loaded once and shared by the main body of every creature.
        /// </summary>
        public static ImageBrush Brain = new ImageBrush( new BitmapImage( new Uri("pack://application:,,,/EvolutionCreature;component/Creature/body.png")));

        /// <summary>
        /// One network input per joint. The array is reused across updates, so it must be cleared
        /// each time.
        /// </summary>
        double[] inputs = new double[8];

        public Creature(World world, DNA dna)
        {
            Shapes = new List<IUpdatable>();
            Sensors = new List<Sensor>();
            Actuators = new List<Actuator>();
            DNA = dna;
            NeuralNetwork = new BackPropogationNetwork(dna.NetworkData);
            MainBody = new PhysicsBox(world, ConvertUnits.ToDisplayUnits(50), ConvertUnits.ToDisplayUnits(40), .05f, ConvertUnits.ToDisplayUnits(225), ConvertUnits.ToDisplayUnits(220));
            MainBody.rectangle.Fill = Brain;
            MainBody.Body.Friction = 0f;
            // Group -1 with category Cat2 keeps the main body off its own wheels and off other
            // creatures, while it still touches the floor (Cat1), food (Cat3) and death floor
            // (Cat4).
            MainBody.Body.FixtureList.First().CollisionGroup = -1;
            MainBody.Body.FixtureList.First().CollisionCategories = Category.Cat2;
            MainBody.Body.FixtureList.First().CollidesWith = Category.Cat4 | Category.Cat3 | Category.Cat1;
            Shapes.Add(MainBody);
            CreateParts(world);
        }

        public void UpdateSensors(List<Food> Food)
        {
            Sensors.ForEach(r => r.DetectFood(Food));
            ApplySensorsToNetwork();
        }

        public void ApplySensorsToNetwork()
        {
            // Joints that have no sensor keep 0, halfway between the two sensor readings.
            for(int i = 0; i < 8; i ++)
            {
                inputs[i] = 0;
            }
            // An activated sensor writes 100, any other sensor -100. If two sensors share a joint,
            // the later one in the list wins. Joint numbers must be 0 to 7 to fit the array.
            Sensors.ForEach(r => inputs[r.JointNum] = r.Activated ? 100 : -100);
            NeuralNetwork.ApplyInput(inputs);
            NeuralNetwork.CalculateOutput();
            UpdateActuators(NeuralNetwork.ReadOutput());
        }

        public void UpdateActuators(double[] outputs)
        {
            foreach (var actuator in Actuators)
            {
                // An output below 0.5 gives motor speed +1, otherwise -1. Actuators on the same
                // joint read the same output, so they always turn the same way.
                if (outputs[actuator.JointNum] < .5) actuator.RotateClockwise();
                else actuator.RotateAntiClockwise();
            }
        }

        //Generate parts based on DNA elements
        public void CreateParts(World world)
        {
            foreach (var element in DNA.DNAElements)
            {
                if (element.Type == DNAElement.ElementType.SENSOR)
                {
                    // The element's Joint attribute picks both the attach point and the network
                    // slot the part uses.
                    var sensor = new Sensor(world, this, element.Attributes["Joint"]);
                    Shapes.Add(sensor.SensorBox);
                }
                else if (element.Type == DNAElement.ElementType.ACTUATOR)
                {
                    var actuator = new Actuator(world, this, element.Attributes["Joint"]);
                    Shapes.Add(actuator.Wheel);
                }
            }
        }


        public static Vector2 JointToVector(int joint)
        {
            // Joints 0 to 8 map to the centre and eight points around it; for example, joint 4
            // gives (50, -40). Any other number falls through to the centre.
            switch (joint)
            {
                //center
                case 0:
                    return new Vector2(0, 0);
                //left
                case 1:
                    return new Vector2(-50f, 0 );
                //bottom left
                case 2:
                    return new Vector2(-50f, -40f);
                //bottom
                case 3:
                    return new Vector2(0, -40f );
                //bottom right
                case 4:
                    return new Vector2(50f, -40f);
                //right
                case 5:
                    return new Vector2(50f , 0);
                //top right
                case 6:
                    return new Vector2(50f, 40f );
                //top
                case 7:
                    return new Vector2(0, 40f );
                //top left
                case 8:
                    return new Vector2(-50f, 40f );
            }
            return new Vector2(0, 0);
        }
    }
}
