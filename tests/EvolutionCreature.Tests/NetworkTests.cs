/*
 * Tests BackPropogationNetwork through Run, which calls its three steps in the order they need.
 * One test checks the output count, the sigmoid range and that outputs change with inputs. The
 * other rebuilds a network from GetNetworkData and expects identical outputs.
 */
using System;
using System.Linq;
using NeuralNetworks;
using Xunit;

namespace EvolutionCreature.Tests
{
    // Every test here draws from the one shared RandomProvider.random, so none runs beside another.
    [CollectionDefinition(nameof(RandomProvider), DisableParallelization = true)]
    public class RandomCollection { }

    [Collection(nameof(RandomProvider))]
    public class NetworkTests
    {
        /// <summary>
        /// CalculateOutput reads what ApplyInput wrote, so the calls must come in this order.
        /// </summary>
        static double[] Run(BackPropogationNetwork network, double[] inputs)
        {
            network.ApplyInput(inputs);
            network.CalculateOutput();
            return network.ReadOutput().ToArray();
        }

        [Fact]
        public void TurnsEightInputsIntoEightOutputsThatFollowTheInputs()
        {
            RandomProvider.random = new Random(1);
            // With 8 inputs, one hidden neuron and 8 outputs, the hidden neuron gets 9 connections
            // and each output 2, so 25 weights are drawn from seed 1.
            var network = new BackPropogationNetwork(8, 8, 1, 1);

            // All outputs hang on the one hidden neuron, so its sum moving from -100 to +100 times
            // its input weights changes them.
            var unseen = Run(network, Enumerable.Repeat(-100.0, 8).ToArray());
            var seen = Run(network, Enumerable.Repeat(100.0, 8).ToArray());

            Assert.Equal(8, seen.Length);
            // Every output passes through the sigmoid in Value, which keeps it within 0 to 1.
            Assert.All(unseen.Concat(seen), r => Assert.InRange(r, 0, 1));
            Assert.NotEqual(unseen, seen);
        }

        [Fact]
        public void NetworkBuiltAgainFromItsDataGivesTheSameOutputs()
        {
            RandomProvider.random = new Random(2);
            var network = new BackPropogationNetwork(8, 8, 1, 1);
            var inputs = new double[] { 100, -100, 0, 100, 0, -100, 100, 0 };

            // GetNetworkData copies the connections, so equal outputs show the data alone fixes
            // the network's results.
            var again = new BackPropogationNetwork(network.GetNetworkData());

            Assert.Equal(Run(network, inputs), Run(again, inputs));
        }
    }
}
