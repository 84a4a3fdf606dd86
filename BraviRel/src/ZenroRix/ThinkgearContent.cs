/*
 * Marker interface with no members, so implementers need no methods.
 */
namespace ZenroRix
{
    public interface ThinkgearContent
    {
    }
}
