/*
 * Same single ClickButton contract as ButtonInterface, but a separate type.
 */
namespace BraviRel
{
    public interface MenuInterface
    {
        void ClickButton();
    }
}
