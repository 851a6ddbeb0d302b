/*
 * Three input kinds: string, number or money value.
 */
namespace MeldaZa.Views.Widgets
{
    public enum InputTypes
    {
        StringValue,
        NumberValue,
        MoneyValue
    }
}
