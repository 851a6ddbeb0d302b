/*
 * Seven message states: sending through read, plus error, none and custom.
 */
namespace MeldaZa.Views.Widgets
{
    public enum MessageStatus { Sending, Sent, Delivered, Read, Error, None, Custom }
}
