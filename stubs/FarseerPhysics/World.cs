// Stand-in for FarseerPhysics' World: hands each call to an Aether.Physics2D world. Aether refuses
// changes while it steps, so bodies made inside a collision handler wait in a second world, and
// every add or remove asked for then is carried out once the step is over.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics.Joints;
using Aether = nkast.Aether.Physics2D.Dynamics;

namespace FarseerPhysics.Dynamics
{
    public class World
    {
        internal readonly Aether.World Inner;
        private readonly Aether.World waiting = new Aether.World();
        private readonly List<Action> afterStep = new List<Action>();

        public World(Vector2 gravity)
        {
            Inner = new Aether.World(gravity.ToAether());
        }

        public void Step(float dt)
        {
            Inner.Step(dt);
            var actions = afterStep.ToArray();
            afterStep.Clear();
            foreach (var action in actions)
                action();
        }

        public void AddJoint(Joint joint)
        {
            WhenUnlocked(() => Inner.Add(joint.Inner));
        }

        // A body or joint that is no longer in this world is left as it is.
        public void RemoveJoint(Joint joint)
        {
            WhenUnlocked(() => { if (joint.Inner.World == Inner) Inner.Remove(joint.Inner); });
        }

        public void RemoveBody(Body body)
        {
            WhenUnlocked(() => { if (body.Inner.World == Inner) Inner.Remove(body.Inner); });
        }

        internal Body CreateBody()
        {
            var body = new Body((Inner.IsLocked ? waiting : Inner).CreateBody());
            WhenUnlocked(() =>
            {
                if (body.Inner.World == waiting)
                {
                    waiting.Remove(body.Inner);
                    Inner.Add(body.Inner);
                }
                body.Inner.OnCollision += body.Collide;
            });
            return body;
        }

        private void WhenUnlocked(Action action)
        {
            if (Inner.IsLocked) afterStep.Add(action);
            else action();
        }
    }
}
