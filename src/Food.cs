/*
 * Wraps a static green box that a creature can eat. EvolutionInstance places it and attaches its
 * collision handling.
 */
using EvolutionCreature.Bodies;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using System.Linq;
using System.Windows.Media;

namespace EvolutionCreature
{
    public class Food
    {
        public PhysicsBox FoodBox { get; set; }


        //Physical Food Item that are consumed by the creature
        public Food(World world, float posX = 0, float posY = 0)
        {
            FoodBox = new PhysicsBox(world, ConvertUnits.ToDisplayUnits(10), ConvertUnits.ToDisplayUnits(10), .01f, posX, posY);

            // Being static, the food stays where it was placed instead of being pushed by
            // creatures.
            FoodBox.Body.IsStatic = true;
            FoodBox.Body.FixtureList.First().CollisionGroup = 1;
            // Cat3 touches the floor and creature parts but not the death floor.
            FoodBox.Body.FixtureList.First().CollisionCategories = Category.Cat3;
            FoodBox.Body.FixtureList.First().CollidesWith = Category.Cat1 | Category.Cat2;
            FoodBox.SetColor(Colors.Green);
        }
    }
}
