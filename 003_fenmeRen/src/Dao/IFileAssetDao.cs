/*
 * Asynchronous contract to save a file asset, load one by id, and list assets by owner type and
 * owner id.
 */
using System;
using System.Collections.Generic;
using fenmeRen.Model;
using System.Threading.Tasks;

namespace fenmeRen.Dao
{
    public interface IFileAssetDao
    {
        /// <summary>
        /// Returns an int instead of the saved asset.
        /// </summary>
        Task<int> SaveFileAsset(YFileAsset fa);
        Task<YFileAsset> GetFileAsset(int id);
        Task<List<YFileAsset>> GetFilesByOwner(String ownertype, int ownerid);
    }
}
