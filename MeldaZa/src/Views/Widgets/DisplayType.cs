/*
 * Two ways a value is shown: as text or as an object.
 */
namespace MeldaZa.Views.Widgets
{
    public enum DisplayType { Text, Object }
}
