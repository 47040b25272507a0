/*
 * Declares a parameterless, void-returning delegate type for simple notifications.
 */
namespace JGeneral
{
    public delegate void JEventHandler();
}
