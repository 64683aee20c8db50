/*
 * Describes one node of a tag tree: its children are held in Leaftags, and each child can point
 * back to its parent through Parenttag.
 */
using System.Collections.Generic;

namespace fenmeRen.Model
{
    public class YTag
    {
        public YTag()
        {
        }


        public int Id { get; set; }

        //名称
        public string Name { get; set; }

        //描述
        public string Description { get; set; }

        //分类
        public int TagCategoryId { get; set; }
        public List<YTag> Leaftags { get; set; }
        public YTag Parenttag { get; set; }
    }
}
