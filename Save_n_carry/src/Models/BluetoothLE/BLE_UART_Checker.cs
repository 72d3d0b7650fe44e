/*
 * Builds, by reflection, a catalogue of byte-valued targets and the byte-valued commands each one
 * supports, and exposes it as a single enumerated row. The constructor calls GetAllTargets, which
 * reads every public static field of Target. It maps each known value to its command class and
 * reads that class's fields through the same GetPropsFromClass helper. Targets whose value has no
 * mapped class are left out.
 */
using BLE_Commands.BLE_UART_Commands;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Save_n_carry.Models.BluetoothLE
{
    public class BLE_UART_Checker : IEnumerable<object[]>
    {
        public List<TargetPropInfoClass> Targets { get; set; } = new List<TargetPropInfoClass>();

        public BLE_UART_Checker()
        {
            Targets = GetAllTargets();
        }

        public IEnumerator<object[]> GetEnumerator()
        {
            // Yields exactly one row whose single element is the whole Targets list, so a consumer
            // gets all targets at once rather than one per row.
            yield return new object[] { Targets };
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private List<TargetPropInfoClass> GetAllTargets()
        {
            List<TargetPropInfoClass> tempList = new List<TargetPropInfoClass>();

            List<PropInfoClass> availableTargets = GetPropsFromClass(typeof(Target));
            Type usedClass = null;
            
            foreach (PropInfoClass prop in availableTargets)
            {
                // A value with no matching case leaves usedClass null, so that target is dropped
                // from the result.
                switch (prop.Value)
                {
                    case Target.System: usedClass = typeof(System_Commands); break;
                    case Target.SWT: usedClass = typeof(SWT_Commands); break;
                    case Target.Bluetooth: usedClass = typeof(Bluetooth_Commands); break;
                    case Target.Bluetooh_Central: usedClass = typeof(Bluetooh_Central_Commands); break;
                    case Target.Display: usedClass = typeof(Display_Commands); break;
                    case Target.Input: usedClass = typeof(Input_Commands); break;
                    case Target.Language: usedClass = typeof(Language_Commands); break;
                    case Target.Position: usedClass = typeof(Position_Commands); break;
                    case Target.Remote: usedClass = typeof(Remote_Commands); break;
                }

                if (usedClass != null)
                { 
                    tempList.Add(new TargetPropInfoClass()
                    {
                        AvailableCommands = GetPropsFromClass(usedClass),
                        Value = prop.Value,
                        Name = prop.Name
                    });
                }

                // Reset for the next iteration; without it, an unmatched target would reuse the
                // previous target's command class.
                usedClass = null;
            }
            return tempList;
        }
        private static List<PropInfoClass> GetPropsFromClass(Type type)
        {
            List<PropInfoClass> tempList = new List<PropInfoClass>();
            foreach (System.Reflection.FieldInfo fieldInfo in type.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            {
                // The byte cast unboxes the value, so it throws InvalidCastException for any
                // public static field whose type is not exactly byte; every such field on a
                // scanned class must be a byte.
                byte fieldByte = (byte)(fieldInfo.GetValue(null));
                string name = fieldInfo.Name;
                tempList.Add(new PropInfoClass()
                {
                    Value = fieldByte,
                    Name = name
                });
            }
            return tempList;
        }
        public class TargetPropInfoClass : PropInfoClass
        {
            public List<PropInfoClass> AvailableCommands { get; set; } = new List<PropInfoClass>();
        }
        public class PropInfoClass
        {
            public byte Value { get; set; }
            public string Name { get; set; }
        }
    }
}
