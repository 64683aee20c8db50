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

		/// <summary>
		/// Returns size identical sample articles and ignores from; a size of zero or less gives an
		/// empty list.
		/// </summary>
		public List<YArticle> GetArticles(int from, int size)
		{
			List<YArticle> re = new List<YArticle> ();
			for(int i =0;i<size;i++)
			{
				YArticle a = new YArticle ();
				a.AuthorUserId=31;
				a.Title="To find a good job in wall street.";
				a.Content="If you think about working in wall street";
				a.CreatedDtUtc=DateTime.UtcNow;
				a.FavoriteCount=1;
				a.SourceUrl="wallstreetjourney.com";
				re.Add(a);
			}
			return re;
		}
		
	
		/// <summary>
		/// The tag is ignored, so filtering returns the same sample list.
		/// </summary>
		public List<YArticle> QueryArticle(String tag, int from, int size)
		{
			return GetArticles (from, size);
		}
		
		public List<YArticle> GetMyFavoriteArticles(int from, int size)
		{
			return GetArticles(from, size);
		} 
		
		public byte[] PullArticleImage(String articleId, String imageUrl, bool isFullSize)
		{
			return null;
		} 
	}
}
