/*
 * Callback that receives a LoginEvent through its single Logedin method.
 */
using fenmeRen.Event;

namespace fenmeRen.Event
{
    public interface LoginEventListener
    {
        void Logedin(LoginEvent e);
    }
}
