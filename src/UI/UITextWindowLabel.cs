/*
 * A text label with no behavior beyond the shared option base.
 */
using UI.TextWindowExtention.Option;

namespace UI
{
    public class UITextWindowLabel : UITextWindowOption
    {
    }
}
