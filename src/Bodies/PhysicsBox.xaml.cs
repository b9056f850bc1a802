/*
 * Shows a physics rectangle body on a WPF Canvas, the twin of PhysicsWheel. The constructor creates
 * the body and sizes the control and its rectangle to the body's full width and height. SetColor
 * fills the rectangle, and Update copies the body's position and rotation as PhysicsWheel's does.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;

using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;

namespace EvolutionCreature.Bodies
{
    /// <summary>
    /// Interaction logic for PhysicsBox.xaml
    /// </summary>
    public partial class PhysicsBox : UserControl, IUpdatable
    {
        public Body Body { get; set; }
        /// <summary>
        /// Last position and rotation written to the control, used to skip unchanged updates.
        /// </summary>
        private float X;
        private float Y;

        private float rotation;

        public PhysicsBox(World world, float width, float height, float mass, float posX = 0, float posY = 0)
        {
            InitializeComponent();
            Body = CreateRectangleBody(world, width, height, mass, posX, posY);

            Width = width;
            rectangle.Width = width;
            Height = height;
            rectangle.Height = height;
            // Shifting back by half centers the rectangle on its Canvas point, and the rotation
            // turns about that same center.
            this.translateTransform.X = -width / 2;
            this.translateTransform.Y = -height / 2;
            this.rotateTransform.CenterX = width / 2;
            this.rotateTransform.CenterY = height / 2;
        }

        private Body CreateRectangleBody(World world, float width, float height, float mass, float posX, float posY)
        {
            // Density is mass over rectangle area so the fixture's mass matches.
            Body body = BodyFactory.CreateRectangle(world, width, height, mass / (width * height));

            body.BodyType = BodyType.Dynamic;

            body.Position = new Vector2(posX, posY);

            return body;
        }

        public void SetColor(Color color)
        {
            rectangle.Fill = new SolidColorBrush(color);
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
    }
}
