/*
 * Contract for chat logs and messages: create and fetch logs, send messages, poll for messages
 * since a UTC time, and apply a transaction to a log.
 */
using System;
using System.Collections.Generic;
using fenmeRen.Model;
using System.Threading.Tasks;

namespace fenmeRen.Dao
{
    public interface IChatDao
    {
        Task<YChatLog> GetChatLogById(int id);
        List<YChatLogMessage> PollMessages(DateTime lastPollTimeUtc);
        YChatLogMessage SendChatMessage(YChatLogMessage message);
        Task<YChatLog> CreateChatLog(YChatLog chatlog);

        YTransaction ApplyTransactionOnChatLog(YChatLog chatlog, float amount);
    }
}
