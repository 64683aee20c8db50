/*
 * Holds one stored file: its raw bytes, a metadata string, and the id and type string of the
 * record that owns it, plus an enum of file kinds.
 */
namespace fenmeRen.Model
{
    using System.Runtime.CompilerServices;

    public class YFileAsset
    {
        public YFileAsset()
        {
        }

        public int Id { get; set; }

        public int OwnerId { get; set; }

        public string OwnerType { get; set; }

        public byte[] BinaryData { get; set; }

        public string Metadata { get; set; }
    }

    /// <summary>
    /// What a stored file holds.
    /// </summary>
    public enum FileAssetType
    {
        ImageFile
    }
}
