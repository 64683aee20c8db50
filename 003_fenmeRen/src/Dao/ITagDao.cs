/*
 * Asynchronous contract to read root tags, one tag by id, and tags whose names start with given
 * text.
 */
using System;
using System.Collections.Generic;
using fenmeRen.Model;
using System.Threading.Tasks;

namespace fenmeRen.Dao
{
    public interface ITagDao
    {

        Task<List<YTag>> GetRootTags();
        Task<YTag> GetTagById(int id);
    
        Task<List<YTag>> GetTagsStartswithName(String tag);
    }
}
