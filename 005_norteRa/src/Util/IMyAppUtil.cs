/*
 * Platform utility contract: open URLs, compress images, handle logoff, ask yes/no questions and
 * read files as bytes.
 */
using System.Threading.Tasks;
using System.IO;

namespace norteRa.Util
{
    public interface IMyAppUtil
    {
        void OpenWebUrl(string url);

        byte[] CompressImage(Stream ios, int width, int height);

        Task OnUserLogoff();

        Task<bool> YesOrNo(string title, string message, string yes, string no);

        Task<byte[]> FileToByte(string path);
    }
}
