/*
 * Membership contract: log in with ID and password, or sign up from an InputList.
 */
namespace ZenroRix
{
    public interface MemberContent
    {
        void Login(string id, string pw);
        void SignUp(InputList inputList);
    }
}
