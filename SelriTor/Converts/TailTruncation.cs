/*
 * Declares an empty class with only a parameterless constructor, holding no state or behavior.
 */
namespace SelriTor.Converts
{
    class TailTruncation
    {
        public TailTruncation()
        {
        }
    }
}
