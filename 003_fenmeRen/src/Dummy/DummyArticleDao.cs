/*
 * Serves generated sample articles instead of stored ones. GetArticles builds size identical
 * articles, each stamped with the current UTC time, and the tag and favorite queries return that
 * same output.
 */
using System;
using System.Collections.Generic;
using fenmeRen.Model;
namespace fenmeRen.Dummy
{
	public class DummyArticleDao:fenmeRen.Dao.IArticleDao
	{
		public DummyArticleDao ()
		{
		}

		public List<YArticle> GetArticles(int from, int size)
		{
			List<YArticle> articles = new List<YArticle> ();
			// A size of zero or less yields an empty list.
			for(int i =0;i<size;i++)
			{
				YArticle article = new YArticle ();
				article.AuthorUserId=31;
				article.Title="To find a good job in wall street.";
				article.Content="If you think about working in wall street";
				article.CreatedDtUtc=DateTime.UtcNow;
				article.FavoriteCount=1;
				article.SourceUrl="wallstreetjourney.com";
				articles.Add(article);
			}
			return articles;
		}
		
	
		public List<YArticle> QueryArticle(String tag, int from, int size)
		{
			return GetArticles (from, size);
		}
		
		public List<YArticle> GetMyFavoriteArticles(int from, int size)
		{
			return GetArticles(from, size);
		} 
		
		/// <summary>
		/// Always null, so callers get no image bytes.
		/// </summary>
		public byte[] PullArticleImage(String articleId, String imageUrl, bool isFullSize)
		{
			return null;
		} 
	}
}
