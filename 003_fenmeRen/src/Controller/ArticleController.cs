/*
 * Offers article listing, tag search, favorites and image fetching through one shared instance,
 * each forwarding to the article DAO from DaoFactory.
 */
using System;
using System.Collections.Generic;
using fenmeRen.CommonUtil;
using fenmeRen.Model;
using fenmeRen.Dao;
using fenmeRen.Config;
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;
using fenmeRen.Restful;
namespace fenmeRen.Controller
{
    public class ArticleController
    {
        public ArticleController()
        {
        }

        static ArticleController instance = new ArticleController();
        public static ArticleController GetInstance()
        {
            return ArticleController.instance;
        }

        public async Task<List<YArticle>> GetArticles(int from, int size) {
            // A fresh RestfulUserDao is made on each call, and the article query starts only after
            // its web call completes; if that call throws, no articles are returned.
            await new RestfulUserDao().simulateCallWeb();
            return DaoFactory.GetArticleDao().GetArticles(from, size);
        }



        public List<YArticle> QueryArticle(String tag, int from, int size) {
            return DaoFactory.GetArticleDao().QueryArticle(tag, from, size);
        }

        public List<YArticle> GetMyFavoriteArticles(int from, int size) {
            return DaoFactory.GetArticleDao().GetMyFavoriteArticles(from, size);
        }

        /// <summary>
        /// Returns raw image bytes; isFullSize is passed through for the DAO to pick the size.
        /// </summary>
        public byte[] PullArticleImage(string articleId, string imageUrl, Boolean isFullSize) {
            return DaoFactory.GetArticleDao().PullArticleImage(articleId, imageUrl, isFullSize);
        }

    }
}
