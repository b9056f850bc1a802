/*
 * Describes one body-part gene: whether it is a sensor or an actuator and, through its "Joint"
 * attribute, where it attaches.
 */
using NeuralNetworks;
using System;
using System.Collections.Generic;

namespace EvolutionCreature.Creature
{
    public class DNAElement
    {
        //Actuator moves parts
        //Sensor allows us to perceive the world around us
        public enum ElementType { ACTUATOR, SENSOR }

        public ElementType Type;
        public Dictionary<string, int> Attributes;

        public DNAElement()
        {
            Attributes = new Dictionary<string, int>();
        }

        //Random DNA Element.
        public static DNAElement GetRandom(int maxJoints)
        {
            var elem = new DNAElement();

            // Each type has even odds. The joint is 0 to maxJoints-1, so 8 gives 0 to 7 and joint
            // 8 never appears.
            if (RandomProvider.random.NextDouble() < .5)
            {
                elem.Type = ElementType.SENSOR;
                elem.Attributes["Joint"] = RandomProvider.random.Next(maxJoints);
            }
            else
            {
                elem.Type = ElementType.ACTUATOR;
                elem.Attributes["Joint"] = RandomProvider.random.Next(maxJoints);
            }
            return elem;
        }
    }
}
