/*
 * Holds one article with its author, body, creation time, tags, image links, source link, and
 * favorite and share counts.
 */
using System;
using System.Collections.Generic;

namespace fenmeRen.Model
{
    public class YArticle
    {
        public YArticle()
        {
        }

        public int Id
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        public int AuthorUserId
        {
            get;
            set;
        }

        public string Content
        {
            get;
            set;
        }

        public DateTime CreatedDtUtc
        {
            get;
            set;
        }

        /// <summary>
        /// Tags and ImageUrls have no initializer, unlike YChatLog.Items, so they stay null until
        /// assigned; check them before adding or iterating.
        /// </summary>
        public List<string> Tags
        {
            get;
            set;
        }

        public List<string> ImageUrls
        {
            get;
            set;
        }

        public string SourceUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Stored counts; nothing here computes them from other data.
        /// </summary>
        public int FavoriteCount
        {
            get;
            set;
        }

        public int SharedCount
        {
            get;
            set;
        }
    }
}
