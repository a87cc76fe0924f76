/*
 * Formats symbol values as decimal text for display, and holds a helper that counts the decimal
 * places of a number.
 */
using System;
using Vector.CANalyzer.Panels.Common;

namespace Vector.CANoe.SymbolMonitor
{
    class CommonFunctions
    {
        /// <summary>
        /// Floats are rounded to the nearest integer, with ties going to even. Unsigned integers
        /// are reinterpreted, so a LongValue of -1 prints as 18446744073709551615. Other types
        /// yield an empty string.
        /// </summary>
        public static string GetDezString(SymbolValueDatas value)
        {
            var ret = "";
            switch (value.SymbolDataType)
            {
                case SymbolDataTypes.cFloat:
                    ret = Convert.ToString(Convert.ToInt64(value.SymbolCurrentValue.DoubleValue));
                    break;
                case SymbolDataTypes.cInteger:
                case SymbolDataTypes.cBoolean:
                    if (value.IsUnsigned)
                        ret = Convert.ToString((ulong)(value.SymbolCurrentValue.LongValue));
                    else
                        ret = Convert.ToString(value.SymbolCurrentValue.LongValue);
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Scales by powers of ten until the fractional part is below 1e-16: 1.25 gives 12.5, then
        /// 125, so the result is 2.
        /// </summary>
        private static int GetDecimalPlaces(double number)
        {
            bool ready = false;
            int decimalPlaces = 0;

            while (!ready)
            {
                double value = number * Math.Pow(10, decimalPlaces);
                double refValue = Math.Floor(value);

                if ((value - refValue) < 1e-16)
                    ready = true;
                else
                    decimalPlaces++;
            }

            return decimalPlaces;
        }
    }
}
