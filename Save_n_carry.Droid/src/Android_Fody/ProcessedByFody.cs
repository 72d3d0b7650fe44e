/*
 * Holds two internal string constants recording tool and library version numbers.
 */
using Xamarin.Forms;

namespace Save_n_carry.Android_Fody
{
    internal class ProcessedByFody
    {
        internal const string FodyVersion = "6.0.8.0";
        internal const string ReactiveUI = "11.1.23.54342";
    }
}
