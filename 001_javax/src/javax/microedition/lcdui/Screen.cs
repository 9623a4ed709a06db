/*
 * Abstract Displayable base that Form extends, adding only a protected constructor.
 */
namespace javax.microedition.lcdui
{
    public abstract class Screen : Displayable
    {
        protected Screen() {
        }
    }
}
