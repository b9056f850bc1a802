using System.Collections.Generic;

namespace NeuralNetworks
{
    /// <summary>
    /// All that a network is built again from: the size of each layer, inputs first, and its connections.
    /// </summary>
    public class NetworkData
    {
        public List<int> LayerSizes { get; set; }
        public List<Connection> Connections { get; set; }
    }

    /// <summary>
    /// A weighted link into neuron To from neuron From, or from a constant 1 where From is -1, which
    /// makes it To's bias. Neurons are numbered across all layers, inputs first.
    /// </summary>
    public class Connection
    {
        public int From { get; set; }
        public int To { get; set; }
        public double Weight { get; set; }

        public Connection(int from, int to, double weight)
        {
            From = from;
            To = to;
            Weight = weight;
        }
    }
}
