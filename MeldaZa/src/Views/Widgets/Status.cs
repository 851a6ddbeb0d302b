/*
 * Three presence states: online, away or offline.
 */
namespace MeldaZa.Views.Widgets
{
    public enum Status { Online, Away, Offline }
}
