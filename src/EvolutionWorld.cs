/*
 * Owns the single physics world, the floor, the death floor and 25 creature instances, and runs
 * the generational loop. A timer steps the physics and every living instance, and a creature
 * touching the death floor dies. After more than UpperLimit ticks, or once every instance has
 * died, the instance that ate most supplies the DNA. A fresh world with 25 mutated children is
 * then built from it. Counter and Generation raise PropertyChanged so bindings can show progress.
 */
using EvolutionCreature.Bodies;
using EvolutionCreature.Creature;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace EvolutionCreature
{
    public class EvolutionWorld : INotifyPropertyChanged
    {
        public World World;
        public Canvas Canvas;
        DispatcherTimer WorldTimer;
        public PhysicsBox floor;
        PhysicsBox deathFloor;
        List<EvolutionInstance> Instances;
        /// <summary>
        /// Population size, used both at start-up and on every respawn.
        /// </summary>
        int NumInstances = 25;
        int counter;

        public int Counter
        {
            get
            {
                return counter;
            }
            set
            {
                counter = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Counter"));
                }
            }
        }
        public int UpperLimit { get; set; }

        int generation = 1;
        public int Generation
        {
            get
            {
                return generation;
            }
            set
            {
                generation = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Generation"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public EvolutionWorld(Canvas canvas)
        {
            // Must run before any body is built, since every ConvertUnits call here and in the
            // creature and food code depends on this ratio of 2.
            ConvertUnits.SetDisplayUnitToSimUnitRatio(2f);

            Instances = new List<EvolutionInstance>();
            Canvas = canvas;
            CreateWorld();

            for (int i = 0; i < NumInstances; i++)
            {
                var instance = new EvolutionInstance(this, new DNA(8));
                Instances.Add(instance);
            }

           
            WorldTimer = new DispatcherTimer();
            // Ticks are requested every millisecond, but each tick advances the simulation a fixed
            // 33 ms, so simulated time follows the tick count rather than wall time.
            WorldTimer.Interval = TimeSpan.FromMilliseconds(1);
            WorldTimer.IsEnabled = true;
            WorldTimer.Tick += WorldTimer_Tick;

            // 4000 ticks of 33 ms each give about 132 simulated seconds per generation.
            UpperLimit = 4000;
        }

        public void CreateWorld()
        {
            // Positive y pulls bodies down the screen, matching the canvas, whose y grows
            // downward.
            World = new World(new Vector2(0, 9.82f));
            CreateFloor();
            CreateDeathMat();
        }

        private void CreateFloor()
        {
            floor = new PhysicsBox(World, 800, 10, 0f, ConvertUnits.ToDisplayUnits(225), ConvertUnits.ToDisplayUnits(250));
            floor.Body.BodyType = BodyType.Static;
            floor.Body.Friction = 1f;
            floor.Body.FixtureList.First().CollisionGroup = 1;
            floor.Body.FixtureList.First().CollisionCategories = Category.Cat1;
            // The floor (Cat1) touches creature parts (Cat2) and food (Cat3).
            floor.Body.FixtureList.First().CollidesWith = Category.Cat2 | Category.Cat3;
            floor.SetColor(Colors.Black);
            Canvas.Children.Add(floor);
            floor.Update();
        }

        private void CreateDeathMat()
        {
            // Wider and lower than the floor, so a creature that rolls off either edge of the
            // floor lands on it.
            deathFloor = new PhysicsBox(World, 3000, 10, 0f, ConvertUnits.ToDisplayUnits(225), ConvertUnits.ToDisplayUnits(340));
            deathFloor.Body.BodyType = BodyType.Static;
            deathFloor.Body.Friction = 1f;
            deathFloor.Body.FixtureList.First().CollisionGroup = 3;
            deathFloor.Body.FixtureList.First().CollisionCategories = Category.Cat4;
            // Only creature parts (Cat2) reach it, so food never triggers a death.
            deathFloor.Body.FixtureList.First().CollidesWith = Category.Cat2;
            Canvas.Children.Add(deathFloor);
            deathFloor.Update();
            deathFloor.Body.OnCollision += DeathFloor_OnCollision;
        }

        private bool DeathFloor_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            // Among living instances only, the owner is found by matching fixtureB against its
            // main body, sensor boxes and wheels.
            var evolutionInstance = Instances.Find(r => (!r.Died && ( r.Creature.MainBody.Body.FixtureList.Contains(fixtureB) || r.Creature.Sensors.Exists(y => y.SensorBox.Body.FixtureList.Contains(fixtureB)) || r.Creature.Actuators.Exists(z => z.Wheel.Body.FixtureList.Contains(fixtureB)))));
            if(evolutionInstance != null)
            {
                evolutionInstance.Die();
            }
            return true;
        }

        //This method allows you to create a new world and use a new set of DNA after a death.
        private void ReSpawn(DNA topDNA)
        {
            Instances.ForEach(r => r.Die());
            Instances.Clear();
            Canvas.Children.Remove(floor);
            Canvas.Children.Remove(deathFloor);
            // A new World replaces the old one, so nothing from the previous generation stays in
            // the simulation.
            CreateWorld();
            for (int i = 0; i < NumInstances; i++)
            {
                // Every child is a mutated copy, so the winning DNA itself does not run again
                // unchanged.
                var instance = new EvolutionInstance(this, new DNA(topDNA, 8, true));
                Instances.Add(instance);
            }
        }

        private void TimeOut()
        {
            // OrderBy keeps ties in list order, so among equal top scores the last instance wins;
            // with counts 0, 3, 3 the third instance is chosen.
            var top = Instances.OrderBy(r => r.NumFoodConsumed).Last();
            ReSpawn(top.Creature.DNA);
        }


        //33 Ms
        private void WorldTimer_Tick(object sender, EventArgs e)
        {
            World.Step(33 * .001f);
            foreach (var instance in Instances)
            {
                if (!instance.Died)
                {
                    instance.Run();
                    instance.Food.ForEach(r => r.FoodBox.Update());
                    instance.Creature.MainBody.Update();
                    instance.Creature.Sensors.ForEach(r => r.SensorBox.Update());
                    instance.Creature.Actuators.ForEach(r => r.Wheel.Update());
                   
                }
            }

            Counter++;
            // Counter must pass UpperLimit, so a generation runs 4001 ticks unless every creature
            // dies sooner.
            if (Counter > UpperLimit || Instances.Where(r=>!r.Died).Count() == 0)
            {
                Generation++;
                Counter = 0;
                TimeOut();
            }
        }
    }
}
