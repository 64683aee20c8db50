/*
 * Declares an empty class with only a no-argument constructor and no state.
 */
namespace fenmeRen
{
    public class MyClass
    {
        public MyClass()
        {
        }
    }
}
