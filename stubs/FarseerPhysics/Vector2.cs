// Stand-in for XNA's Vector2: the two floats that the physics stand-in hands on to Aether.Physics2D.
namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        internal nkast.Aether.Physics2D.Common.Vector2 ToAether()
        {
            return new nkast.Aether.Physics2D.Common.Vector2(X, Y);
        }
    }
}
