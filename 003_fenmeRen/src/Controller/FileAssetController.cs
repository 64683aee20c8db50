/*
 * Gives callers file asset operations through GetInstance, which returns one static controller
 * created when the type loads. Each controller owns its own DummyFileAssetDao, and every method
 * awaits the matching dao call and passes on its result, so failures raised while sending or
 * checking a request reach the caller unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using fenmeRen.Model;
using fenmeRen.Utils;
using fenmeRen.Config;
using PortableRest;
using System.Net.Http;
using fenmeRen.Dummy;
namespace fenmeRen.Controller
{
    public class FileAssetController
    {
        private static FileAssetController instance = new FileAssetController();
        private DummyFileAssetDao dao = new DummyFileAssetDao();
        public FileAssetController()
        {

        }
       
        public static FileAssetController GetInstance()
        {
            return instance;
        }

        //----------save file-----------
        public async Task<int> SaveFileAsset(YFileAsset fa)
        {
            return await dao.SaveFileAsset(fa);
        }
        //------------get file by id---------
        public async Task<YFileAsset> GetFileAsset(int id)
        {
            return await dao.GetFileAsset(id);
        }

        public async Task<List<YFileAsset>> GetFilesByOwner(string ownertype, int ownerid)
        {
            return await dao.GetFilesByOwner(ownertype, ownerid);
        }
    }
}
