/*
 * Callback taking a signal string, its chat message and the sender's user id.
 */
using System;
using fenmeRen.Model;

namespace fenmeRen
{
    public interface ISignalrMessageListener
    {
        void processSignals(String signal, YChatLogMessage message, int fromuserid);
    }
}
