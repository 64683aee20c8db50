/*
 * A tag category is a YTag given its own integer Id.
 */
namespace fenmeRen.Model
{
    using System.Runtime.CompilerServices;

    public class YTagCategory : YTag
    {
        public YTagCategory()
        {
        }

        public int Id { get; set; }
    }
}
