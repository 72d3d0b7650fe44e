// Written for this repo (the class was missing): the values of a GradientSlider whose scale is not linear,
// e.g. a light threshold in lux. The slider runs from SliderMinimum to SliderMaximum in SliderStep steps;
// the value it stands for is position ^ Exponent, rounded to ValueStep and Decimals, at least ValueMinimum.
// A Value below 0 means "none yet": the slider starts at SliderMinimum.
using System;

namespace Save_n_carry.Models.CustomElements
{
    public class GradientSliderProps
    {
        public double SliderMinimum { get; }
        public double SliderStep { get; }
        public double SliderMaximum { get; }
        public float Exponent { get; }
        public double ValueMinimum { get; }
        public double ValueStep { get; }
        public double Transparency { get; }
        public string Unit { get; }
        public int Decimals { get; }
        public double SliderValue { get; set; }

        public GradientSliderProps(double SliderMinimum, double SliderStep, double SliderMaximum, float Exponent, double ValueMinimum, double ValueStep, double Transparency, double Value, string Unit, int Decimals)
        {
            this.SliderMinimum = SliderMinimum;
            this.SliderStep = SliderStep;
            this.SliderMaximum = SliderMaximum;
            this.Exponent = Exponent;
            this.ValueMinimum = ValueMinimum;
            this.ValueStep = ValueStep;
            this.Transparency = Transparency;
            this.Unit = Unit;
            this.Decimals = Decimals;
            SliderValue = Value < 0 ? SliderMinimum : Math.Min(SliderMaximum, Math.Pow(Value, 1.0 / Exponent));
        }

        /// <summary>
        /// The value the slider position stands for.
        /// </summary>
        public double GetFinalSliderValue()
        {
            double position = Math.Round(SliderValue / SliderStep) * SliderStep;
            double value = Math.Round(Math.Pow(position, Exponent) / ValueStep) * ValueStep;
            return Math.Round(Math.Max(ValueMinimum, value), Decimals);
        }
    }
}
