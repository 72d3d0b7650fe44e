/*
 * Wraps a single ZyklusStruct that starts as new ZyklusStruct(true, 1, 1, false), so a fresh
 * instance already holds a cycle value.
 */
using static Plugin.Clocks.ClockPosMethods;
using static Save_n_carry.Models.Project.Optionen;

namespace Save_n_carry.Models.BaseClasses.Properties
{
    public class Cycle_Props
    {
        public ZyklusStruct Cycle { get; set; } = new ZyklusStruct(true, 1, 1, false);
    }
}
