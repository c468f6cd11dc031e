/*
 * Callback signature that passes a message text along with its MessageEnum flags.
 */
namespace ObbeNor
{
    public delegate void SetMessageDelegate(MessageEnum type, string message);
}
