/*
 * Supplies a fixed in-memory tag tree. The constructor builds two root tags, each with child tags
 * linked back through Parenttag, and the lookup methods read that list. Lookup by id checks only
 * roots and their direct children, while name search walks children recursively at any depth. None
 * of the methods await anything, so each returned task completes synchronously.
 */
using System;
using System.Collections.Generic;
using fenmeRen.Dao;
using fenmeRen.Model;
using System.Threading.Tasks;

namespace fenmeRen.Dummy
{
    public class DummyTagDao : ITagDao
    {
        private List<YTag> tagtrees = new List<YTag>();
        public DummyTagDao()
        {
            // The shared counter hands out consecutive ids in creation order: University gets 400,
            // its five children 401 to 405, Major 406, and its three children 407 to 409.
            int i = 0;
            YTag university = new YTag { Id = 400 + i++, Name = "University", Leaftags = new List<YTag>() };
            tagtrees.Add(university);
            university.Leaftags.Add(new YTag { Id = 400 + i++, Name = "PKU university", Parenttag = university });
            university.Leaftags.Add(new YTag { Id = 400 + i++, Name = "Qinghua university", Parenttag = university });
            university.Leaftags.Add(new YTag { Id = 400 + i++, Name = "Zhongshan university", Parenttag = university });
            university.Leaftags.Add(new YTag { Id = 400 + i++, Name = "Harvard university", Parenttag = university });
            university.Leaftags.Add(new YTag { Id = 400 + i++, Name = "Yale university", Parenttag = university });

            YTag major = new YTag { Id = 400 + i++, Name = "Major", Leaftags = new List<YTag>() };
            tagtrees.Add(major);
            major.Leaftags.Add(new YTag { Id = 400 + i++, Name = "Management maojor", Parenttag = major });
            major.Leaftags.Add(new YTag { Id = 400 + i++, Name = "Finance maojor", Parenttag = major });
            major.Leaftags.Add(new YTag { Id = 400 + i++, Name = "Computer maojor", Parenttag = major });
        }

        /// <summary>
        /// Returns the same list the constructor filled, so any change a caller makes to it is seen
        /// by later lookups.
        /// </summary>
        public async Task<List<YTag>> GetRootTags()
        {
            return tagtrees;
        }

        public async Task<YTag> GetTagById(int id)
        {
            foreach (var child in tagtrees)
            {
                if (child.Id == id)
                {
                    return child;
                }

                if (child.Leaftags != null)
                {
                    foreach (var leaftag in child.Leaftags)
                    {
                        if (leaftag.Id == id)
                        {
                            return leaftag;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Matching is case-sensitive prefix matching with StartsWith. Roots are tested here and
        /// every descendant through searchTagsWithName, so each tag is added at most once, in tree
        /// order. For example, "Ha" yields only the tag with id 404.
        /// </summary>
        public async Task<List<YTag>> GetTagsStartswithName(string name)
        {
            List<YTag> matches = new List<YTag>();
            foreach (var tag in tagtrees)
            {
                if (tag.Name.StartsWith(name))
                {
                    matches.Add(tag);
                }


                if (tag.Leaftags != null)
                {
                    foreach (var leaftag in tag.Leaftags)
                    {
                        searchTagsWithName(leaftag, name, matches);
                    }
                }



            }

            return matches;
        }

        private void searchTagsWithName(YTag tag, string name, List<YTag> matches)
        {

            if(tag.Name.StartsWith(name))
            {
                matches.Add(tag);
            }

            if(tag.Leaftags != null)
            {
                foreach(var leaftag in tag.Leaftags)
                {
                    searchTagsWithName(leaftag, name, matches);
                }
            }
        }
    }
}
