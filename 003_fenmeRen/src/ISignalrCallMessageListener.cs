/*
 * Callback taking a call signal string, its chat message and the sender's user id.
 */
using System;
using fenmeRen.Model;

namespace fenmeRen
{
    public interface ISignalrCallMessageListener
    {
        void processCallSignals(String signal, YChatLogMessage message, int fromuserid);
    }
}
