/*
 * Builds the evolution world on the window's canvas and makes it the data context, so bindings can
 * read its properties.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvolutionCreature
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            var world = new EvolutionWorld(canvas);
            this.DataContext = world;
        }
    }
}
