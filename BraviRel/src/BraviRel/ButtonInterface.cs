/*
 * Contract with one parameterless ClickButton method for implementers.
 */
namespace BraviRel
{
    public interface ButtonInterface
    {
        void ClickButton();
    }
}
