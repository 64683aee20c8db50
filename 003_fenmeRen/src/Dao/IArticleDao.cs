/*
 * Contract for paged article lists, tag search and favorites, and for pulling an article image as
 * raw bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using fenmeRen.Model;

namespace fenmeRen.Dao
{
    public interface IArticleDao
    {
        List<YArticle> GetArticles(int from, int size);
        List<YArticle> QueryArticle(String tag, int from, int size);
        List<YArticle> GetMyFavoriteArticles(int from, int size);
        /// <summary>
        /// The flag selects the full-size image or a smaller one.
        /// </summary>
        byte[] PullArticleImage(String articleId, String imageUrl, bool isFullSize);

    }
}
