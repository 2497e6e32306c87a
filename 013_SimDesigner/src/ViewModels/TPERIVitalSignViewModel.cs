/*
 * Shows the TPERI sign, read from TPeri, with temperature-unit and set-type formatting. A NaN
 * value falls back to NaN_Or_Expr. Any other value is rounded to the range's decimals, converted
 * to Fahrenheit when settings select it, and prefixed according to the set type.
 */
using System;
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class TPERIVitalSignViewModel : PrimaryVitalSignViewModel
    {
        public TPERIVitalSignViewModel(SingleValueResponses signs) : base("TPERI", AllResponsesEnum.TPeri, signs) { }

        public override string ValueText
        {
            get
            {
                if (double.IsNaN(PrimaryResponse.DoubleValue))
                {
                    return PrimaryResponse.NaN_Or_Expr;
                }
                else
                {
                    var value = Math.Round(PrimaryResponse.DoubleValue, PrimaryResponse.Range.Decimals);
                    if (Globals.SettingsManager.Settings.TemperatureUnit == TemperatureUnitEnum.Fahrenheit)
                    {
                        // The conversion receives the raw stored value and whether the set type is
                        // SET_ABSOLUTE, and the result is rounded to one decimal.
                        value = Tools.CelsiusToFahrenheit(PrimaryResponse.DoubleValue, PrimaryResponse.SetType == SetTypeEnum.SET_ABSOLUTE);
                        value = Math.Round(value, 1);
                    }
                    if (PrimaryResponse.SetType == SetTypeEnum.Fixed)
                    {
                        // Fixed and Multiply ignore the Fahrenheit conversion and show the stored
                        // value; for example, a Multiply of 2 reads "/2".
                        value = Math.Round(PrimaryResponse.DoubleValue, PrimaryResponse.Range.Decimals);
                        return string.Format("*{0}", value);
                    }
                    else if (PrimaryResponse.SetType == SetTypeEnum.Multiply)
                    {
                        value = Math.Round(PrimaryResponse.DoubleValue, PrimaryResponse.Range.Decimals);
                        return string.Format("/{0}", value);
                    }
                    else if (PrimaryResponse.SetType == SetTypeEnum.SET_ADD)
                    {
                        // Add keeps the sign of the stored value: a stored 2 reads "+2".
                        if (value >= 0) { return string.Format("+{0}", value); }
                        else { return string.Format("-{0}", -value); }
                    }
                    else if (PrimaryResponse.SetType == SetTypeEnum.Remove)
                    {
                        // Remove uses the same signed format as Add, so a stored -1 reads "-1".
                        if (value >= 0) { return string.Format("+{0}", value); }
                        else { return string.Format("-{0}", -value); }
                    }
                    else { return string.Format("{0}", value); }
                }
            }
        }

        public override VitalSignBaseViewModel Clone()
        {
            return new TPERIVitalSignViewModel(this.Signs.Clone());
        }
    }

}
