/*
 * Callback that receives a LogoutEvent through its single Logedout method.
 */
using fenmeRen.Event;

namespace fenmeRen.Event
{
    public interface LogoutEventListener
    {
        void Logedout(LogoutEvent e);
    }
}
