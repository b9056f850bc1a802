/*
 * Checks DNA construction, copying and each mutation, reseeding the shared RandomProvider.random
 * so every run draws the same numbers. Parent builds a fixed eight-joint DNA with one added
 * element. Children made by new DNA(parent, 8, false) are compared against it through Elements and
 * Weights, two flattened views of its elements and connection weights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvolutionCreature.Creature;
using NeuralNetworks;
using Xunit;

namespace EvolutionCreature.Tests
{
    /// <summary>
    /// Joins the collection defined in NetworkTests.cs, which runs no test in parallel, so no other
    /// test reseeds the generator mid-run.
    /// </summary>
    [Collection(nameof(RandomProvider))]
    public class DNATests
    {
        /// <summary>
        /// Each element becomes its type and Joint attribute joined by @, so Assert.Equal compares
        /// two DNAs element by element in order.
        /// </summary>
        static List<string> Elements(DNA dna) => dna.DNAElements.Select(r => r.Type + "@" + r.Attributes["Joint"]).ToList();

        static List<double> Weights(DNA dna) => dna.NetworkData.Connections.Select(r => r.Weight).ToList();

        /// <summary>
        /// Reseeding with 3 first makes each call build the same parent from the same draws.
        /// </summary>
        static DNA Parent()
        {
            RandomProvider.random = new Random(3);
            var parent = new DNA(8);
            parent.MutateAddElement(8);
            return parent;
        }

        [Fact]
        public void RandomDNAHoldsFewerThanEightElementsOnJointsZeroToSeven()
        {
            RandomProvider.random = new Random(4);
            // Fifty DNAs drawn from one seeded generator cover many random starts, not just one.
            for (int i = 0; i < 50; i++)
            {
                var dna = new DNA(8);
                Assert.True(dna.DNAElements.Count < 8);
                Assert.All(dna.DNAElements, r => Assert.InRange(r.Attributes["Joint"], 0, 7));
            }
        }

        [Fact]
        public void CopyWithoutMutationMatchesItsParent()
        {
            var parent = Parent();

            var child = new DNA(parent, 8, false);

            Assert.Equal(Elements(parent), Elements(child));
            Assert.Equal(Weights(parent), Weights(child));
        }

        [Fact]
        public void EachMutationChangesTheChildAloneAsItsNameSays()
        {
            var parent = Parent();
            var elements = Elements(parent);
            var weights = Weights(parent);

            var added = new DNA(parent, 8, false);
            added.MutateAddElement(8);
            // Take checks only the parent's length, so the new element must follow the parent's
            // elements without replacing or shifting them.
            Assert.Equal(elements, Elements(added).Take(elements.Count));
            Assert.Equal(elements.Count + 1, added.DNAElements.Count);

            var removed = new DNA(parent, 8, false);
            removed.MutateRemoveElement();
            Assert.Equal(elements.Count - 1, removed.DNAElements.Count);

            var flipped = new DNA(parent, 8, false);
            flipped.MutateExistingType();
            // Exactly one position may differ, and the next assert checks that its Type changed
            // there.
            var changed = Enumerable.Range(0, elements.Count).Where(i => Elements(flipped)[i] != elements[i]).ToList();
            Assert.Single(changed);
            Assert.NotEqual(parent.DNAElements[changed[0]].Type, flipped.DNAElements[changed[0]].Type);

            var rewired = new DNA(parent, 8, false);
            rewired.MutateNetwork();
            // The index pairs each weight with the parent's, so the connection count must stay the
            // same and just one weight may differ.
            var newWeights = Weights(rewired).Where((r, i) => r != weights[i]).ToList();
            Assert.Single(newWeights);
            Assert.InRange(newWeights[0], -10, 10);

            // The parent is checked after all four mutations, so no copy may share its element
            // list or connections.
            Assert.Equal(elements, Elements(parent));
            Assert.Equal(weights, Weights(parent));
        }

        [Fact]
        public void RemoveAndFlipOnEmptyDNADoNothing()
        {
            var dna = Parent();
            dna.DNAElements.Clear();

            dna.MutateRemoveElement();
            dna.MutateExistingType();

            Assert.Empty(dna.DNAElements);
        }
    }
}
