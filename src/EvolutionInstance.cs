/*
 * Runs one creature in the shared world with its own food and counts what it eats. The constructor
 * builds the creature, puts its parts on the canvas and places the first food, and each Run lets
 * the creature react to that food. A food collision counts a meal and places new food on the other
 * side. Die strips the creature and its food from both the physics world and the canvas.
 */
using EvolutionCreature.Bodies;
using EvolutionCreature.Creature;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using System;
using System.Collections.Generic;

namespace EvolutionCreature
{
    public class EvolutionInstance
    {
        public Creature.Creature Creature;
        public List<Food> Food;
        /// <summary>
        /// The score EvolutionWorld uses to choose the DNA for the next generation.
        /// </summary>
        public int NumFoodConsumed;
        public bool Died;
        EvolutionWorld World;
        /// <summary>
        /// Selects which of the two fixed spots the next food uses.
        /// </summary>
        bool FoodLocation;

        public EvolutionInstance(EvolutionWorld world, DNA dna)
        {
            Creature = new Creature.Creature(world.World, dna);
            Food = new List<Food>();
            NumFoodConsumed = 0;
            World = world;
            Died = false;
            FoodLocation = false;
            AddItemsToCanvas();
            GenerateFood();
        }

        public void AddItemsToCanvas()
        {
            World.Canvas.Children.Add(Creature.MainBody);
           
            Creature.Sensors.ForEach(r => World.Canvas.Children.Add(r.SensorBox));
            Creature.Actuators.ForEach(r => World.Canvas.Children.Add(r.Wheel));
        }

        public void Run()
        {
            Creature.UpdateSensors(Food);
        }

        public void GenerateFood()
        {
            float x ;
            float y ;
            // The flag starts false, so the first food goes to x 390, the next to 60, then 390
            // again, and a creature must travel back and forth to keep eating.
            if (FoodLocation)
            {
               x = ConvertUnits.ToDisplayUnits(60);
               y = ConvertUnits.ToDisplayUnits(243);
            }
            else
            {
                x = ConvertUnits.ToDisplayUnits(390);
                y = ConvertUnits.ToDisplayUnits(243);
            }
            FoodLocation = !FoodLocation;

            var food = new Food(World.World, x, y);
            SetupCollisons(food);
            Food.Add(food);
            World.Canvas.Children.Add(food.FoodBox);
        }


        public void SetupCollisons(Food food)
        {
            // Only this instance's food gets this handler, so each food reacts only to its own
            // creature.
            food.FoodBox.Body.OnCollision += Body_OnCollision;
        }

        private void RemoveFood(Food f)
        {
            World.World.RemoveBody(f.FoodBox.Body);
            World.Canvas.Children.Remove(f.FoodBox);
            Food.Remove(f);
        }

        public void Die()
        {
            Died = true;
            RemoveCreature(Creature);
            foreach(var food in Food)
            {
                World.World.RemoveBody(food.FoodBox.Body);
                World.Canvas.Children.Remove(food.FoodBox);
            }
            Food.Clear();
        }

        public void RemoveCreature(Creature.Creature creature)
        {
            foreach (var shape in creature.Shapes)
            {
                World.World.RemoveBody(shape.Body);
                if (shape is PhysicsBox) World.Canvas.Children.Remove(shape as PhysicsBox);
                else if (shape is PhysicsWheel) World.Canvas.Children.Remove(shape as PhysicsWheel);
            }
            foreach (var sensor in creature.Sensors)
            {
                World.World.RemoveJoint(sensor.Joint);
            }
            foreach (var actuator in creature.Actuators)
            {
                World.World.RemoveJoint(actuator.Joint);
            }
            creature.Sensors.Clear();
            creature.Actuators.Clear();
        }


        bool Body_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            // fixtureB is taken to be the other body. Only this instance's own main body eats. Its
            // sensors, its wheels and other creatures fall through to false, which makes Farseer
            // cancel the contact so they pass through the food.
            if (Creature.MainBody.Body.FixtureList.Contains(fixtureB))
            {
                var food = Food.Find(r => r.FoodBox.Body.FixtureList.Contains(fixtureA));
                // When no listed food owns fixtureA, nothing is counted, but the contact is still
                // kept.
                if (food != null)
                {
                    NumFoodConsumed++;
                    RemoveFood(food);
                    GenerateFood();
                }
                return true;
            }

            // Returning true for the floor keeps the food resting on it.
            if(World.floor.Body.FixtureList.Contains(fixtureB))
            {
                return true;
            }
            return false;
        }
    }
}
