/*
 * Platform check that returns a Boolean for an untyped context object.
 */
using System;
using System.Reactive.Linq;
using Xamarin.Forms;

namespace Save_n_carry.Interfaces
{
    public interface ICheckLocationServices
    {
        Boolean CheckLocationServices(Object Context);
    }
}
