using System;
using System.Globalization;

using Vector.CANalyzer.ValueObjects;

namespace Vector.CANoe.SymbolMonitor
{
    /// <summary>
    /// Reads the database definition behind a symbol into its static information; "-" stays
    /// where the database has nothing.
    /// </summary>
    class DBInfoExtractor
    {
        public DBInfoExtractor()
        {
        }

        /// <summary>
        /// Fills range, cycle time, factor, unit, description, default value and value-table
        /// state from the database, and tells whether the symbol is read-only.
        /// </summary>
        public void GetStaticSymbolInformation(SymbolID symbol, ref StaticSymbolInformation staticSymbolInformation, out bool readOnly)
        {
            readOnly = false;

            if (symbol.ValueObject == null || symbol.ValueObject.Definition == null)
            {
                return;
            }

            SymbolDefinition definition = symbol.ValueObject.Definition;

            if (definition.Minimum.HasValue)
            {
                staticSymbolInformation.DBMinValue = definition.Minimum.Value.ToString(CultureInfo.CurrentCulture);
            }
            if (definition.Maximum.HasValue)
            {
                staticSymbolInformation.DBMaxValue = definition.Maximum.Value.ToString(CultureInfo.CurrentCulture);
            }
            // The numeric range counts only where the database holds both ends.
            if (definition.Minimum.HasValue && definition.Maximum.HasValue)
            {
                staticSymbolInformation.MinValue = definition.Minimum.Value;
                staticSymbolInformation.MaxValue = definition.Maximum.Value;
                staticSymbolInformation.HasMinMax = true;
            }

            if (definition.CycleTime.HasValue)
            {
                staticSymbolInformation.CycleTime = definition.CycleTime.Value.ToString(CultureInfo.CurrentCulture) + " ms";
            }

            staticSymbolInformation.Factor = definition.Factor;
            staticSymbolInformation.Unit = definition.Unit;
            staticSymbolInformation.Description = definition.Comment;
            staticSymbolInformation.ValueTableAvailable = (definition.ValueTable.Count > 0);

            if (definition.InitialValue != null)
            {
                double initialValue;
                if (Double.TryParse(definition.InitialValue, NumberStyles.Float, CultureInfo.InvariantCulture, out initialValue))
                {
                    staticSymbolInformation.DefaultValue = initialValue.ToString(CultureInfo.CurrentCulture);

                    // The value table is keyed by the raw value of the default.
                    string text;
                    long rawValue = (long)Math.Round((initialValue - definition.Offset) / definition.Factor);
                    staticSymbolInformation.DefaultVtValue = definition.ValueTable.TryGetValue(rawValue, out text) ? text : staticSymbolInformation.DefaultValue;
                }
                else
                {
                    staticSymbolInformation.DefaultValue = definition.InitialValue;
                    staticSymbolInformation.DefaultVtValue = definition.InitialValue;
                }
            }

            readOnly = definition.ReadOnly;
        }
    }
}
