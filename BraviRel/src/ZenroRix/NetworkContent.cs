/*
 * Network contract that reports a network name and whether it is joined.
 */
namespace ZenroRix
{
    public interface NetworkContent
    {
        string GetNetworkName();
        bool IsJoin();
    }
}
