// Stand-in for FarseerPhysics' ConvertUnits: turns simulation units into display units by one ratio.
namespace FarseerPhysics
{
    public static class ConvertUnits
    {
        private static float displayUnitsToSimUnitsRatio = 1f;

        public static void SetDisplayUnitToSimUnitRatio(float displayUnitsPerSimUnit)
        {
            displayUnitsToSimUnitsRatio = displayUnitsPerSimUnit;
        }

        public static float ToDisplayUnits(float simUnits)
        {
            return simUnits * displayUnitsToSimUnitsRatio;
        }
    }
}
