using System;
using System.Collections.Generic;
using System.Linq;

namespace NeuralNetworks
{
    /// <summary>
    /// A fully connected feed-forward network with a sigmoid on every neuron past the inputs.
    /// </summary>
    public class BackPropogationNetwork
    {
        private readonly NetworkData data;
        // The inputs as applied, then each other neuron's weighted sum before its sigmoid.
        private readonly double[] neurons;

        public BackPropogationNetwork(int inputs, int outputs, int hiddenLayers, int neuronsPerHiddenLayer)
            : this(RandomData(inputs, outputs, hiddenLayers, neuronsPerHiddenLayer))
        {
        }

        public BackPropogationNetwork(NetworkData data)
        {
            this.data = data;
            neurons = new double[data.LayerSizes.Sum()];
        }

        // Every neuron past the inputs gets a bias and a link from each neuron of the layer before,
        // layer by layer, all weights drawn from -1 to 1.
        private static NetworkData RandomData(int inputs, int outputs, int hiddenLayers, int neuronsPerHiddenLayer)
        {
            var sizes = new List<int> { inputs };
            sizes.AddRange(Enumerable.Repeat(neuronsPerHiddenLayer, hiddenLayers));
            sizes.Add(outputs);
            var connections = new List<Connection>();
            int layerStart = 0;
            for (int layer = 1; layer < sizes.Count; layer++)
            {
                int nextStart = layerStart + sizes[layer - 1];
                for (int to = nextStart; to < nextStart + sizes[layer]; to++)
                {
                    for (int from = -1; from < sizes[layer - 1]; from++)
                    {
                        connections.Add(new Connection(from < 0 ? -1 : layerStart + from, to, RandomProvider.random.NextDouble() * 2 - 1));
                    }
                }
                layerStart = nextStart;
            }
            return new NetworkData { LayerSizes = sizes, Connections = connections };
        }

        /// <summary>
        /// A copy of the network's data that shares no connection with it.
        /// </summary>
        public NetworkData GetNetworkData()
        {
            return new NetworkData
            {
                LayerSizes = new List<int>(data.LayerSizes),
                Connections = data.Connections.Select(r => new Connection(r.From, r.To, r.Weight)).ToList()
            };
        }

        public void ApplyInput(double[] inputs)
        {
            Array.Copy(inputs, neurons, data.LayerSizes[0]);
        }

        // Connections are kept layer by layer, so each neuron's sum is complete before it is read.
        public void CalculateOutput()
        {
            int inputs = data.LayerSizes[0];
            Array.Clear(neurons, inputs, neurons.Length - inputs);
            foreach (var connection in data.Connections)
            {
                neurons[connection.To] += connection.Weight * (connection.From < 0 ? 1 : Value(connection.From));
            }
        }

        public double[] ReadOutput()
        {
            int outputs = data.LayerSizes.Last();
            return Enumerable.Range(neurons.Length - outputs, outputs).Select(Value).ToArray();
        }

        private double Value(int neuron)
        {
            if (neuron < data.LayerSizes[0])
                return neurons[neuron];
            return 1 / (1 + Math.Exp(-neurons[neuron]));
        }
    }
}
