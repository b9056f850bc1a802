// Stand-in for FarseerPhysics' BodyFactory: a body in the world with one Aether.Physics2D fixture of
// that shape, centred on the body's point.
using FarseerPhysics.Dynamics;

namespace FarseerPhysics.Factories
{
    public static class BodyFactory
    {
        public static Body CreateCircle(World world, float radius, float density)
        {
            var body = world.CreateBody();
            body.Add(body.Inner.CreateCircle(radius, density));
            return body;
        }

        public static Body CreateRectangle(World world, float width, float height, float density)
        {
            var body = world.CreateBody();
            body.Add(body.Inner.CreateRectangle(width, height, density, nkast.Aether.Physics2D.Common.Vector2.Zero));
            return body;
        }
    }
}
