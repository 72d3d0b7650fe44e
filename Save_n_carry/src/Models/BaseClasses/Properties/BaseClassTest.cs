/*
 * Exposes a static read-only flag; with no initializer or static constructor it reads false.
 */
namespace Save_n_carry.Models.BaseClasses.Properties
{
    public static class BaseClassTest
    {
        public static bool IsBaseClassTestActive { get; }
        
    }
}
