/*
 * Serves question and answer requests by passing them to the question DAO from DaoFactory, adding
 * the current user's id from SessionController. The paging values ifrom and isize go to the DAO
 * unchanged. Calls that work without a login send id 0 when no user is signed in. The "my" lists
 * and the like and dislike calls read CurrentUser.Id directly, so they need a signed-in user.
 * Point changes are built into a YTransaction and handed to TransactionController.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using fenmeRen.Model;
using fenmeRen.Dao;

namespace fenmeRen.Controller
{
    public class QuestionController 
    {
        /// <summary>
        /// The shared instance is created when the type initialises, and GetInstance always returns
        /// it. The constructor is public, so other instances can still be made.
        /// </summary>
        static QuestionController instance = new QuestionController();
        public static QuestionController GetInstance()
        {
            return instance;
        }

        public QuestionController()
        {

        }
        public async Task<List<YQuestion>> GetHotQuestions(int ifrom, int isize)
        {
            // Id 0 is what the DAO receives when nobody is signed in. Each listing method below
            // resolves the user this way.
            int uid = 0;
            if(SessionController.GetInstance().CurrentUser!=null)
            {
                uid = SessionController.GetInstance().CurrentUser.Id;
            }
            return await DaoFactory.GetQuestionDao().GetHotQuestions(uid, ifrom, isize);
        }

        public async Task<List<YQuestion>> GetRecommendedQuestions(int ifrom, int isize)
        {
            int uid = 0;
            if (SessionController.GetInstance().CurrentUser != null)
            {
                uid = SessionController.GetInstance().CurrentUser.Id;
            }
            return await DaoFactory.GetQuestionDao().GetRecommendedQuestions(uid, ifrom, isize);
        }

        public async Task<List<YQuestion>> GetLatestQuestions(int ifrom, int isize)
        {
            int uid = 0;
            if (SessionController.GetInstance().CurrentUser != null)
            {
                uid = SessionController.GetInstance().CurrentUser.Id;
            }
            return await DaoFactory.GetQuestionDao().GetLatestQuestions(uid, ifrom, isize);
        }

        public async Task<List<YQuestion>> GetMyQuestions(int ifrom, int isize)
        {
            // This reads CurrentUser.Id without the null guard used by the other listings, so it
            // throws when no user is signed in.
            return await DaoFactory.GetQuestionDao().GetMyQuestions(SessionController.GetInstance().CurrentUser.Id, ifrom, isize);
        }

        public async Task<List<YQuestion>> GetPaidQuestions(int ifrom, int isize)
        {
            int uid = 0;
            if (SessionController.GetInstance().CurrentUser != null)
            {
                uid = SessionController.GetInstance().CurrentUser.Id;
            }
            return await DaoFactory.GetQuestionDao().GetPaidQuestions(uid, ifrom, isize);
        }

        public async Task<List<YQuestion>> SearchQuestions(string tag, int ifrom, int isize)
        {
            int uid = 0;
            if (SessionController.GetInstance().CurrentUser != null)
            {
                uid = SessionController.GetInstance().CurrentUser.Id;
            }
            return await DaoFactory.GetQuestionDao().SearchQuestions(uid, tag, ifrom, isize);
        }

        public async Task<YQuestion> CreateQuestion(YQuestion qc)
        {
            return await DaoFactory.GetQuestionDao().CreateQuestion(qc);
        }

        /// <summary>
        /// Records the points a question moved on the asker's account: pointType 0 deducts them,
        /// any other adds them.
        /// </summary>
        public Task CreatePoint(string accountId, string userName, int? anonymousType, int questionId, int point, int pointType)
        {
            // For example, questionId 7 gives the description "<userName> question 7". The amount
            // is the point value as given, and the deduct/add label carries its direction.
            YTransaction t = new YTransaction
            {
                AccountId = accountId,
                Amount = point,
                DeductAddType = pointType == 0 ? "deduct" : "add",
                Description = userName + " question " + questionId,
                TransactionDate = DateTime.UtcNow
            };
            // The transaction is applied synchronously before this returns. The returned task is
            // already complete and only wraps that call's result.
            return Task.FromResult(TransactionController.GetInstance().ApplyTransactionToMyAccount(t));
        }

        public async Task<YAnswer> CreateAnswer(YAnswer answer)
        {
            return await DaoFactory.GetQuestionDao().CreateAnswer(answer);
        }

        public async Task<List<YAnswer>> GetMyAnswers(int ifrom, int isize)
        {
            return await DaoFactory.GetQuestionDao().GetMyAnswers(SessionController.GetInstance().CurrentUser.Id, ifrom, isize);
        }

        public async Task<YQuestion> GetQuestion(int id)
        {
            return await DaoFactory.GetQuestionDao().GetQuestion(id);
        }

        public async Task<List<YAnswer>> GetAnswers4Question(int id)
        {
            // Both signed-in users and visitors can load a question's answers; visitors are sent
            // as id 0.
            int uid = 0;
            if(SessionController.GetInstance().CurrentUser!=null)
            {
                uid = SessionController.GetInstance().CurrentUser.Id;
            }
            return await DaoFactory.GetQuestionDao().GetAnswers4Question(uid, id);
        }

        public async Task ILikeQuestion(int id)
        {
            // The like and dislike calls below all record the vote under CurrentUser.Id, so each
            // one needs a signed-in user.
            await DaoFactory.GetQuestionDao().ILikeQuestion(SessionController.GetInstance().CurrentUser.Id, id);
        }

        public async Task ILikeAnswer(int id)
        {
            await DaoFactory.GetQuestionDao().ILikeAnswer(SessionController.GetInstance().CurrentUser.Id, id);

        }

        public async Task IDisLikeQuestion(int id)
        {
            await DaoFactory.GetQuestionDao().IDisLikeQuestion(SessionController.GetInstance().CurrentUser.Id, id);

        }

        public async Task IDisLikeAnswer(int id)
        {
            await DaoFactory.GetQuestionDao().IDisLikeAnswer(SessionController.GetInstance().CurrentUser.Id, id);
        }
    }
}
