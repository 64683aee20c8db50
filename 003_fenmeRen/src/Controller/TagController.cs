/*
 * Loads the tag tree once through the REST tag service and searches it by name prefix. GetRootTags
 * keeps the category list, with leaf tags attached, in rootTags. GetTagsStartswithName awaits that
 * load, then walks each root and its leaves depth-first, collecting every matching tag in visit
 * order.
 */
using fenmeRen.Dao;
using fenmeRen.Model;
using fenmeRen.Restful;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace fenmeRen.Controller
{
    public class TagController
    {
        private static TagController instance = new TagController();
        List<YTag> rootTags;
        public TagController()
        {
        }
        public static TagController GetInstance() { return instance; }
        public async Task<List<YTag>> GetRootTags()
        {
            // Only the first call sends a request; later calls reuse the same list.
            if (rootTags == null)
            {
                rootTags = await new RestfulTagDao().GetRootTags();
            }
            return rootTags;
        }
        public async Task<List<YTag>> GetTagsStartswithName(string name)
        {
            List<YTag> matches = new List<YTag>();
            await GetRootTags();
            foreach (YTag tag in rootTags)
            {
                searchTagsWithName(tag, name,  matches);
            }
            return matches;
        }
        private void searchTagsWithName(YTag tag, string name, List<YTag> matches)
        {
            // A parent is checked before its leaves, so a matching category comes ahead of its
            // matching children.
            if (tag.Name.StartsWith(name))
            {
                matches.Add(tag);
            }
            if (tag.Leaftags != null)
            {
                foreach (YTag leaftag in tag.Leaftags)
                {
                    searchTagsWithName(leaftag, name, matches);
                }
            }
        }
    }
}
