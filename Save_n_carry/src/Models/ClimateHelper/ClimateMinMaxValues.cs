/*
 * Defines the allowed ranges and steps for temperature, humidity and their offsets, and builds
 * from them the string lists shown in the value pickers. Each list is built on its first read,
 * cached in a static field and returned as the same instance afterwards, so changes a caller makes
 * to a list are seen by every later caller. Each loop adds the step to a double and rounds to one
 * decimal before comparing and formatting, so that float-to-double error and drift do not skip or
 * blur the end value. The lists are reversed so the highest value comes first.
 */
using System;
using System.Collections.Generic;

namespace Save_n_carry.Models.ClimateHelper
{
    public static class ClimateMinMaxValues
    {
        /// <summary>
        /// Stored as float; Math.Round widens the literal to double, rounds it to one decimal and
        /// narrows it again.
        /// </summary>
        public static float MinTemperaturValue { get; } = (float)Math.Round(10.0f, 1);
        public static float MaxTemperaturValue { get; } = (float)Math.Round(30.0f, 1);
        public static float TemperaturStep { get; } = (float)Math.Round(0.1f, 1);

        public static float MinOffsetTemperaturValue { get; } = (float)Math.Round(-9.9f, 1);
        public static float MaxOffsetTemperaturValue { get; } = (float)Math.Round(9.9f, 1);
        public static float OffsetTemperaturStep { get; } = (float)Math.Round(0.1f, 1);

        public static float MinHumidityValue { get; } = (float)Math.Round(40f, 1);
        public static float MaxHumidityValue { get; } = (float)Math.Round(95f, 1);
        public static float HumidityStep { get; } = (float)Math.Round(1f, 1);

        public static float MinOffsetHumidityValue { get; } = (float)Math.Round(-9f, 1);
        public static float MaxOffsetHumidityValue { get; } = (float)Math.Round(9f, 1);
        public static float OffsetHumidityStep { get; } = (float)Math.Round(0.1f, 1);

        private static List<string> temperaturChooseList;
        private static List<string> temperaturOffsetChooseList;
        private static List<string> humidityChooseList;
        private static List<string> humidityOffsetChooseList;

        public static List<string> TemperaturChooseList
        {
            get {

                if (temperaturChooseList == null)
                {
                    temperaturChooseList = new List<string>();

                    // 10 to 30 in steps of 0.1 gives 201 entries; Math.Round(10.0, 1).ToString()
                    // yields "10", not "10.0", and the text uses the current culture's decimal
                    // separator.
                    for (double actualValue = MinTemperaturValue; Math.Round(actualValue, 1) <= MaxTemperaturValue; actualValue += TemperaturStep)
                    {
                        temperaturChooseList.Add(Math.Round(actualValue, 1).ToString());
                    }

                    //Reverse damit der letzte Wert oben steht
                    temperaturChooseList.Reverse();
                }

                return temperaturChooseList;
            }
        }

        public static List<string> TemperaturOffsetChooseList
        {
            get
            {
                if (temperaturOffsetChooseList == null)
                {
                    temperaturOffsetChooseList = new List<string>();

                    // -9.9f widens to about -9.8999996; rounding in the test and in the text turns
                    // it back into -9.9, giving 199 entries from "-9.9" to "9.9".
                    for (double currenOffset = MinOffsetTemperaturValue; Math.Round(currenOffset, 1) <= Math.Round(MaxOffsetTemperaturValue, 1); currenOffset += OffsetTemperaturStep)
                    {
                        temperaturOffsetChooseList.Add(Math.Round(currenOffset, 1).ToString());
                    }

                    //Reverse damit der letzte Wert oben steht
                    TemperaturOffsetChooseList.Reverse();
                }

                return temperaturOffsetChooseList;
            }
        }

        public static List<string> HumidityChooseList
        {
            get
            {
                if(humidityChooseList == null)
                {
                    humidityChooseList = new List<string>();
                    // 40 to 95 in whole steps gives 56 entries, "95" first after the reverse.
                    for (double actualValue = MinHumidityValue; Math.Round(actualValue, 1) <= MaxHumidityValue; actualValue += HumidityStep)
                    {
                        humidityChooseList.Add(Math.Round(actualValue, 1).ToString());
                    }

                    //Reverse damit der letzte Wert oben steht
                    humidityChooseList.Reverse();
                }

                return humidityChooseList;
            }
        }

        public static List<string> HumidityOffsetChooseList
        {
            get
            {
                if(humidityOffsetChooseList == null)
                {
                    humidityOffsetChooseList = new List<string>();
                    // -9 to 9 in steps of 0.1 gives 181 entries; whole values show without
                    // decimals, for example "-9" and "0.5".
                    for(double currenOffset = MinOffsetHumidityValue; Math.Round(currenOffset, 1) <= MaxOffsetHumidityValue; currenOffset += OffsetHumidityStep)
                    {
                        humidityOffsetChooseList.Add(Math.Round(currenOffset, 1).ToString());
                    }

                    //Reverse damit der letzte Wert oben steht
                    humidityOffsetChooseList.Reverse();
                }

                return humidityOffsetChooseList;
            }
        }

    }
}
