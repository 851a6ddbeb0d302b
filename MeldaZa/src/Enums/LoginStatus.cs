/*
 * Three login outcomes: success, cancel or restart.
 */
namespace MeldaZa.Enums
{
    public enum LoginStatus { Success, Cancel, Restart }
}
