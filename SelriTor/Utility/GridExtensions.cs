/*
 * Adds a Grid column in one call, for example (2, Star) for a column that takes two shares.
 */
using Xamarin.Forms;

namespace SelriTor.Utility
{
    public static class GridExtensions
    {
        public static void AddColumnDefinition(this Grid grid, int value, GridUnitType unit)
        {
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(value, unit) });
        }
    }
}
