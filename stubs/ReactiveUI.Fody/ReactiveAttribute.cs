// Stand-in for ReactiveUI.Fody in this build: a marker only. The app's [Reactive] properties
// raise their own change notifications, so nothing has to be woven in.
using System;

namespace ReactiveUI.Fody.Helpers
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ReactiveAttribute : Attribute
    {
    }
}
