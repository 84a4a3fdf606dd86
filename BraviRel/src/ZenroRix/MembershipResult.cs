namespace ZenroRix
{
    /// <summary>
    /// 회원가입 결과
    /// </summary>
    public enum MembershipResult
    {
        Success = 0,
        InputInfo,
        DuplicateID,
        TimeOver
    }
}
