/*
 * Three setup outcomes: success, cancel or skip.
 */
namespace MeldaZa.Enums
{
    public enum SetupStatus { Success, Cancel, Skip }
}
