using FarseerPhysics.Dynamics;

namespace EvolutionCreature.Bodies
{
    /// <summary>
    /// Interface denoting objects that need to be updated manually.
    /// </summary>
    public interface IUpdatable
    {
        /// <summary>
        /// Method to update object.
        /// </summary>
        void Update();

        /// <summary>
        /// Access to Box's body.
        /// </summary>
        Body Body { get; set; }
    }
}
