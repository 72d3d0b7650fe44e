/*
 * Contract with a single call that closes the running application.
 */
using System.Reactive.Linq;
using Xamarin.Forms;

namespace Save_n_carry.Interfaces
{
    public interface ICloseApplication
    {
        void closeApplication();
    }
}
