using System;

namespace NeuralNetworks
{
    /// <summary>
    /// The one random source that the networks and the creatures' DNA draw from.
    /// </summary>
    public static class RandomProvider
    {
        public static Random random = new Random();
    }
}
