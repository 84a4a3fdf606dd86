namespace MindType
{
    /// <summary>
    ///  실패메시지 패킷
    /// </summary>
    public class FailMessage
    {
    }
}
