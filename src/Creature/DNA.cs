/*
 * Holds a creature's genome: a list of sensor and actuator elements plus the data of its neural
 * network. The first constructor builds a random network and a random element list. The second
 * builds a child from a parent, rebuilding its elements as new objects and then applying one
 * random mutation when asked.
 */
using NeuralNetworks;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvolutionCreature.Creature
{
    public class DNA
    {
        public List<DNAElement> DNAElements { get; set; }
        public NetworkData NetworkData { get; set; }

        public DNA(int numJoints)
        {
            // The network gets one input and one output per joint, matching the slots Creature
            // reads and writes.
            NetworkData = new BackPropogationNetwork(numJoints, numJoints, 1, 1).GetNetworkData();
            DNAElements = GetRandomDNAElements(numJoints);
        }

        //This constructor allows us to tansfer the DNA from one generation to another.  Mutation allows for evolution. 
        public DNA(DNA dna, int numJoints, bool mutate)
        {
            // Each element is rebuilt, so mutating the child's elements never alters the parent's
            // list. Only the Joint attribute is carried over.
            DNAElements = new List<DNAElement>();
            foreach (var element in dna.DNAElements)
            {
                var newDnaElem = new DNAElement();
                newDnaElem.Attributes["Joint"] = element.Attributes["Joint"];
                newDnaElem.Type = element.Type;
                DNAElements.Add(newDnaElem);
            }

            NetworkData = new BackPropogationNetwork(dna.NetworkData).GetNetworkData();
            if (mutate)
            {
                Mutate(numJoints);
            }
        }

        public void MutateNetwork()
        {
            // One connection is picked at random and its weight replaced outright by a value in
            // (-10, 10), with either sign at even odds.
            var index = RandomProvider.random.Next(NetworkData.Connections.Count);
            if(RandomProvider.random.NextDouble() > .5)
            NetworkData.Connections[index].Weight = RandomProvider.random.NextDouble() * 10;
            else NetworkData.Connections[index].Weight = -RandomProvider.random.NextDouble() * 10;
        }

        public void Mutate(int maxJoints)
        {
            // Next(0,5) returns 0 to 4, so adding, reweighting and removing each have a 1 in 5
            // chance, and flipping a type has 2 in 5.
            switch (RandomProvider.random.Next(0,5))
            {
                case 0:
                    MutateAddElement(maxJoints);
                    break;
                case 1:
                    MutateNetwork();
                    break;
                case 2:
                    MutateRemoveElement();
                    break;
                case 3:
                case 4:
                    MutateExistingType();
                    break;
            }
        }

        public void MutateRemoveElement()
        {
            // On an empty list this mutation does nothing, so that child inherits the parent's
            // elements unchanged.
            if (DNAElements.Count > 0)
            {
                var index = RandomProvider.random.Next(DNAElements.Count);
                DNAElements.RemoveAt(index);
            }
        }

        public void MutateAddElement(int maxJoints)
        {
            DNAElements.Add(DNAElement.GetRandom(maxJoints));
        }

        public void MutateExistingType()
        {
            if (DNAElements.Count > 0)
            {
                var index = RandomProvider.random.Next(DNAElements.Count);
                if (DNAElements[index].Type == DNAElement.ElementType.ACTUATOR) DNAElements[index].Type = DNAElement.ElementType.SENSOR;
                else DNAElements[index].Type = DNAElement.ElementType.ACTUATOR;
            }
        }

        public List<DNAElement> GetRandomDNAElements(int numJoints)
        {
            List<DNAElement> elements = new List<DNAElement>();
            // Next(numJoints) returns 0 to numJoints-1, so with 8 joints a new genome has 0 to 7
            // parts, which may share joints.
            int count = RandomProvider.random.Next(numJoints);
            for (int i = 0; i < count; i++)
            {
                elements.Add(DNAElement.GetRandom(numJoints));
            }
            return elements;
        }
    }
}
