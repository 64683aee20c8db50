/*
 * Asynchronous contract for questions and answers: several paged question feeds per user, tag
 * search, creating and reading questions and answers, and like or dislike votes.
 */
using System;
using System.Collections.Generic;
using fenmeRen.Model;
using System.Threading.Tasks;

namespace fenmeRen.Dao
{
    public interface IQuestionDao
    {
        /// <summary>
        /// The feeds share the same shape: a user id, then ifrom and isize to page the list.
        /// </summary>
        Task<List<YQuestion>> GetHotQuestions(int userId, int ifrom, int isize);
        Task<List<YQuestion>> GetRecommendedQuestions(int userId, int ifrom, int isize);
        Task<List<YQuestion>> GetLatestQuestions(int userId, int ifrom, int isize);
        Task<List<YQuestion>> GetMyQuestions(int userid, int ifrom, int isize);
        Task<List<YQuestion>> GetPaidQuestions(int userId, int ifrom, int isize);
        Task<List<YQuestion>> SearchQuestions(int userId, String tag, int ifrom, int isize);

        Task<YQuestion> CreateQuestion(YQuestion qc);
        Task<YAnswer> CreateAnswer(YAnswer answer);
        Task<List<YAnswer>> GetMyAnswers(int meid, int ifrom, int isize);
        Task<YQuestion> GetQuestion(int id);
        /// <summary>
        /// Answers are read for a given user as well as for the question id.
        /// </summary>
        Task<List<YAnswer>> GetAnswers4Question(int userId, int id);

        /// <summary>
        /// Each vote method takes the voting user's id and then the target id, and returns no
        /// result.
        /// </summary>
        Task ILikeQuestion(int userid, int id);
        Task ILikeAnswer(int userid, int id);
        Task IDisLikeQuestion(int userid, int id);
        Task IDisLikeAnswer(int userid, int id);
    }
}
