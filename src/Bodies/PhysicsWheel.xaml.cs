/*
 * Shows a physics circle body as a black ellipse on a WPF Canvas. The constructor creates the body
 * and sizes the control to its diameter. Update copies the body's position straight into
 * Canvas.Left and Canvas.Top, and its rotation into the ellipse's rotate transform, changing a
 * property only when its value has moved.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;

namespace EvolutionCreature.Bodies
{
    /// <summary>
    /// Interaction logic for PhysicsWheel.xaml
    /// </summary>
    public partial class PhysicsWheel : UserControl, IUpdatable
    {
        public Body Body { get; set; }
        /// <summary>
        /// Last position and rotation written to the control, used to skip unchanged updates.
        /// </summary>
        private float X;
        private float Y;

        private float rotation;

        public PhysicsWheel(World world, float radius, float mass, float posX = 0, float posY = 0)
        {
            InitializeComponent();
            Body = CreateCircleBody(world, radius, mass, posX, posY);
            Size = new Vector2(radius, radius);
            
        }

        private Body CreateCircleBody(World world, float radius, float mass, float posX, float posY)
        {
            // Density is mass over circle area so the fixture's mass matches. Mass and inertia are
            // then set explicitly, with inertia as a solid disc's m·r²/2, so radius 2 and mass 10
            // give 20.
            Body body = BodyFactory.CreateCircle(world, radius, (float)(mass / (Math.PI * radius * radius)));

            body.Mass = mass;
            body.Inertia = mass * (radius * radius) / 2;
            body.BodyType = BodyType.Dynamic;

            body.Position = new Vector2(posX, posY);

            return body;
        }

        /// <summary>
        /// Updates the position and rotation of the object to the body specified.
        /// </summary>
        public void Update()
        {
            if (Body == null)
                return;

            // apply the body's position to the image's position if has been updated
            if (this.X != Body.Position.X)
            {
                this.X = Body.Position.X;
                
                SetValue(Canvas.LeftProperty, Convert.ToDouble(this.X));
            }
            if (this.Y != Body.Position.Y)
            {
                this.Y = Body.Position.Y;
                SetValue(Canvas.TopProperty, Convert.ToDouble(this.Y));
            }

            // apply the body's rotation to the image's rotation if has been updated
            if (Body.Rotation != rotation)
            {
                rotation = Body.Rotation;
                // Radians to degrees for WPF, so π/2 becomes 90.
                this.rotateTransform.Angle = rotation * 360 / (Math.PI * 2);
            }
        }

        public Vector2 Size
        {
            get
            {
                return new Vector2((float)Width, (float)Height);
            }
            set
            {
                // The control spans twice the given vector, so Size(radius, radius) yields a
                // diameter-wide circle, and the getter returns that doubled size.
                Width = value.X * 2;
                ellipse.Width = this.Width;
                // Shifting back by half centers the ellipse on its Canvas point, and the rotation
                // turns about that same center.
                this.translateTransform.X = -this.Width / 2;
                Height = value.Y * 2;
                ellipse.Height = this.Height;
                this.translateTransform.Y = -this.Height / 2;
                this.rotateTransform.CenterX = this.Width/2;
                this.rotateTransform.CenterY = this.Height / 2;
            }
        }
    }
}
