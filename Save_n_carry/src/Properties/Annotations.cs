// The code-annotation attributes that ObservabelCollectionModel uses (an IDE writes this file into a project; the
// first commit lacks it). They only mark code for tools.
using System;

namespace Save_n_carry.Annotations
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
