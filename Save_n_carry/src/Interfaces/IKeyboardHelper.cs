/*
 * Contract with one call that hides the on-screen keyboard.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Save_n_carry.Interfaces
{
    public interface IKeyboardHelper
    {
        void HideKeyboard();
    }
}
