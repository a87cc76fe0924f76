/*
 * Shows an integer symbol as the matching name from its value table, and lets the user type either
 * such a name or a plain number to send. For signals and Ethernet or FlexRay payloads,
 * CheckTypeAndInit takes the table from the raw side, and for other symbols from the physical
 * side. It accepts the display only for a non-empty table on a SIGNED or ENUMERATION value, then
 * builds a reverse table from name to number. ParseNumValue looks typed text up in that reverse
 * table first and falls back to numeric parsing. The SetRxValue handlers show the table name, or
 * the number when no entry matches.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Globalization;

using Vector.CANalyzer.Panels.Common;



namespace Vector.CANoe.SymbolMonitor
{
    internal class SymbolicDisplay : NumericDisplay
    {
        /// <summary>
        /// Built in CheckTypeAndInit from the culture's decimal separator and mDecPlaces. It is
        /// used only for FLOAT text and values, always with the fixed-point "F" format.
        /// </summary>
        private NumberFormatInfo mFormat; /** < Numberformatinfo */
        private string mFormatString; /** < FormatString */
        private int mDecPlaces; /** < DecimalPlaces */
        private string mDecSign; /** < Decimal Sign */
        /// <summary>
        /// Set for signals and Ethernet or FlexRay payloads, which take their value table and
        /// edited value from the raw side even when the physical value is shown.
        /// </summary>
        private bool mHasRawValues; /** < HasRawValues */
        /// <summary>
        /// Never changed in this class, so numeric entry is always parsed as base 10.
        /// </summary>
        private int mNumberBase = 10; /** < NumberBase */
        /// <summary>
        /// Maps names to numbers, the inverse of the symbol's value table, and is rebuilt each time
        /// CheckTypeAndInit accepts the symbol.
        /// </summary>
        private Dictionary<string, Int64> mValueTableReverse = new Dictionary<string, Int64>();

        public SymbolicDisplay()
        {
        }

        /// <summary>
        /// Checks the type and init.
        /// </summary>
        public override bool CheckTypeAndInit()
        {
            InitPhysDisplay(this.mTextBoxControl, mRuntimeSymbol);

            if (mDisplayPhysValue)
            {
                // For signals and payloads the physical handler names the value by its raw table
                // entry and falls back to the physical value; for other symbols it uses the
                // physical table.
                if (mRuntimeSymbol.SymbolType == SymbolTypes.Signal || (int)mRuntimeSymbol.SymbolType == (int)DefineConstants.CanUserSymbolType.CUSERSYM_TYPE_ETHERNET_PAYLOAD ||
                    (int)mRuntimeSymbol.SymbolType == (int)DefineConstants.CanUserSymbolType.CUSERSYM_TYPE_FLEXRAY_PAYLOAD)
                {
                    SetRxValue = new OnRxValueDelegate(SetRxValuePhysSignal);
                }
                else
                {
                    SetRxValue = new OnRxValueDelegate(SetRxValuePhysEvSys);
                }
            }
            else
            {
                SetRxValue = new OnRxValueDelegate(SetRxValueRaw);
            }

            mHasRawValues = mRuntimeSymbol.SymbolType == SymbolTypes.Signal || (int)mRuntimeSymbol.SymbolType == (int)DefineConstants.CanUserSymbolType.CUSERSYM_TYPE_ETHERNET_PAYLOAD ||
                (int)mRuntimeSymbol.SymbolType == (int)DefineConstants.CanUserSymbolType.CUSERSYM_TYPE_FLEXRAY_PAYLOAD;
            Dictionary<Int64, string> valueTable = mHasRawValues ? mRuntimeSymbol.RawValue.ValueTable : mRuntimeSymbol.PhysValue.ValueTable;
            // FLOAT values are never accepted here, and a null or empty table rejects the display.
            bool ret = (valueTable != null) && (valueTable.Count > 0) && ((mHasRawValues && ((SymbolDataTypes.SIGNED == mRuntimeSymbol.RawValue.SymbolDataType) ||
               SymbolDataTypes.ENUMERATION == mRuntimeSymbol.RawValue.SymbolDataType)) || (!mHasRawValues && ((SymbolDataTypes.SIGNED == mRuntimeSymbol.PhysValue.SymbolDataType) ||
               SymbolDataTypes.ENUMERATION == mRuntimeSymbol.PhysValue.SymbolDataType)));
            if (ret)
            {
                mValueTableReverse.Clear();

                // When two keys share a name, only the first key met while enumerating is kept. So
                // {0: "Off", 2: "Off"} maps "Off" to whichever of 0 and 2 the dictionary yields
                // first, and the other can be entered only as a number.
                foreach (Int64 valueKey in valueTable.Keys)
                {
                    string valueString;
                    // A key taken from the same table is always found, so this call only fetches
                    // the name.
                    if (valueTable.TryGetValue(valueKey, out valueString))
                    {
                        if (!mValueTableReverse.ContainsKey(valueString))
                        {
                            mValueTableReverse.Add(valueString, valueKey);
                        }
                    }
                }
                this.mFormat = new NumberFormatInfo();
                this.mDecSign = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                this.mFormat.NumberDecimalSeparator = mDecSign;
                this.mFormat.NumberDecimalDigits = mDecPlaces;
                this.mFormatString = "F";
            }

            return ret;
        }


        /// <summary>
        /// Initializes the specified symbol.
        /// </summary>
        /// <param name="textCtrl"></param>
        /// <param name="box"></param>
        /// <param name="runtimeSymbol">The symbol.</param>
        /// <param name="readOnly">if set to <c>true</c> [read only].</param>
        /// <param name="decplaces">The decplaces.</param>
        /// <returns>
        /// 	<c>true</c> if the specified read only; otherwise, <c>false</c>.
        /// </returns>
        public bool Initialize(TextBoxControl textCtrl, TextBoxControl.TextBoxInternal box, Symbol runtimeSymbol, bool readOnly, int decplaces )
        {
            // Stored before the base Initialize because CheckTypeAndInit copies it into mFormat.
            mDecPlaces = decplaces;
            return Initialize(textCtrl, box, runtimeSymbol, readOnly );
        }

        /// <summary>
        /// Parses the num value.
        /// </summary>
        /// <param name="value">The value of the symbol, either physical or raw.</param>
        /// <param name="byteCount">The byte count.</param>
        /// <param name="bitCount">The bit count.</param>
        /// <param name="rawValue">The raw value.</param>
        protected override void ParseNumValue(SymbolValueDatas value, int byteCount, int bitCount, SymbolValueDatas rawValue)
        {
            Int64 symbolValue = 0;
            bool ret = true;
            // Names are matched exactly with the dictionary's default comparer, so case and spaces
            // count. With a table {1: "On"}, "On" sends 1, while "on" falls through to numeric
            // parsing and fails.
            if (mValueTableReverse.TryGetValue(mTextBox.Text, out symbolValue))
            {
                // For raw-backed symbols the number is written straight into the supplied raw
                // value and reported as a raw change, whichever side is displayed.
                if (mHasRawValues)
                {
                    if (SymbolDataTypes.SIGNED == rawValue.SymbolDataType ||
                        SymbolDataTypes.ENUMERATION == rawValue.SymbolDataType)
                    {
                        rawValue.SymbolCurrentValue.LongValue = symbolValue;
                    }
                    mTextBoxControl.TxValueChanged(SymbolValueTypes.RawValue);
                }
                else
                {
                    // Other symbols store the number in the control and report the change on the
                    // displayed side.
                    if (SymbolDataTypes.SIGNED == value.SymbolDataType ||
                        SymbolDataTypes.ENUMERATION == value.SymbolDataType)
                    {
                        mTextBoxControl.LongSymbolValue = symbolValue;
                    }

                    if (mDisplayPhysValue)
                    {
                        mTextBoxControl.TxValueChanged(SymbolValueTypes.PhysicalValue);
                    }
                    else
                    {
                        mTextBoxControl.TxValueChanged(SymbolValueTypes.RawValue);
                    }
                }
            }
            else
            {
                try
                {
                    // The text is rewritten with mDecSign and put back into the box before numeric
                    // parsing.
                    mTextBox.Text = ChangeToDecimalSign(mTextBox.Text, mDecSign);

                    if (SymbolDataTypes.SIGNED == value.SymbolDataType || SymbolDataTypes.ENUMERATION == value.SymbolDataType)
                    {
                        // Integer text is parsed in mNumberBase, so a fraction such as 1.5 throws,
                        // and so does negative text for an unsigned value. An unsigned result is
                        // stored bit for bit in the signed field.
                        if (value.IsUnsigned)
                        {
                            UInt64 numValue = Convert.ToUInt64(mTextBox.Text, mNumberBase);

                            mTextBoxControl.LongSymbolValue = (Int64)numValue;
                        }
                        else
                        {
                            Int64 numValue = Convert.ToInt64(mTextBox.Text, mNumberBase);

                            mTextBoxControl.LongSymbolValue = numValue;
                        }
                    }
                    else if (value.SymbolDataType == SymbolDataTypes.FLOAT)
                    {
                        mTextBoxControl.DoubleSymbolValue = Double.Parse(mTextBox.Text, mFormat);
                    }

                    if (mDisplayPhysValue)
                    {
                        mTextBoxControl.TxValueChanged(SymbolValueTypes.PhysicalValue);
                    }
                    else
                    {
                        mTextBoxControl.TxValueChanged(SymbolValueTypes.RawValue);
                    }
                }
                catch
                {
                    ret = false;
                }
            }
            // Text that is neither a table name nor a valid number ends here, and the last
            // received symbol is redrawn.
            if( !ret)
            {
                SetRxValue(mLastSymbol);
            }
        }

        /// <summary>
        /// Sets the RX value.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        private void SetRxValuePhysSignal(Symbol symbol)
        {
            // Exceptions are swallowed, so on failure the box keeps its previous text.
            try
            {
                // Nothing is written when the raw type is not SIGNED or ENUMERATION, which leaves
                // the old text in place.
                if (SymbolDataTypes.SIGNED == symbol.RawValue.SymbolDataType || SymbolDataTypes.ENUMERATION == symbol.RawValue.SymbolDataType)
                {
                    string ss;
                    // The name is looked up by the raw value, not the physical one. A raw value
                    // missing from the table shows the physical value instead, for example a FLOAT
                    // physical value of 12.5 with two places as 12.50.
                    if (symbol.RawValue.ValueTable.TryGetValue(symbol.RawValue.SymbolCurrentValue.LongValue, out ss))
                    {
                        mTextBox.Text = ss;
                    }
                    else
                    {
                        if (symbol.PhysValue.SymbolDataType == SymbolDataTypes.FLOAT)
                        {
                            mTextBox.Text = symbol.PhysValue.SymbolCurrentValue.DoubleValue.ToString(mFormatString, mFormat);
                        }
                        else if (symbol.PhysValue.SymbolDataType == SymbolDataTypes.SIGNED ||
                                               symbol.PhysValue.SymbolDataType == SymbolDataTypes.ENUMERATION)
                        {
                            if (symbol.PhysValue.IsUnsigned)
                            {
                                // Unsigned values are cast before formatting, so a stored -1
                                // prints as 18446744073709551615.
                                mTextBox.Text = Convert.ToString((UInt64)symbol.PhysValue.SymbolCurrentValue.LongValue);
                            }
                            else
                            {
                                mTextBox.Text = Convert.ToString(symbol.PhysValue.SymbolCurrentValue.LongValue);
                            }
                        }
                    }
                }
            }
            catch
            {
                
            }

        }

        /// <summary>
        /// For symbols without raw values, the physical value both selects the name and supplies
        /// the fallback number.
        /// </summary>
        private void SetRxValuePhysEvSys(Symbol symbol)
        {
            try
            {
                if (symbol.PhysValue.SymbolDataType == SymbolDataTypes.SIGNED ||
                    symbol.PhysValue.SymbolDataType == SymbolDataTypes.ENUMERATION)
                {
                    string ss;
                    if (symbol.PhysValue.ValueTable.TryGetValue(symbol.PhysValue.SymbolCurrentValue.LongValue, out ss))
                    {
                        mTextBox.Text = ss;
                    }
                    else
                    {
                        if (symbol.PhysValue.IsUnsigned)
                        {
                            mTextBox.Text = Convert.ToString((UInt64)symbol.PhysValue.SymbolCurrentValue.LongValue);
                        }
                        else
                        {
                            mTextBox.Text = Convert.ToString(symbol.PhysValue.SymbolCurrentValue.LongValue);
                        }
                    }
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Unlike the other two handlers, this one catches nothing, so an exception from the lookup
        /// or formatting reaches the caller.
        /// </summary>
        private void SetRxValueRaw(Symbol symbol)
        {
            if (symbol.RawValue.SymbolDataType == SymbolDataTypes.SIGNED ||
                symbol.RawValue.SymbolDataType == SymbolDataTypes.ENUMERATION)
            {
                string ss;
                if (symbol.RawValue.ValueTable.TryGetValue(symbol.RawValue.SymbolCurrentValue.LongValue, out ss))
                {
                    mTextBox.Text = ss;
                }
                else
                {
                    if (symbol.RawValue.IsUnsigned)
                    {
                        mTextBox.Text = Convert.ToString((UInt64)symbol.RawValue.SymbolCurrentValue.LongValue);
                    }
                    else
                    {
                        mTextBox.Text = Convert.ToString(symbol.RawValue.SymbolCurrentValue.LongValue);
                    }
                }
            }
        }

        /// <summary>
        /// On Key Down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected override void OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);

            // Every key leaves with mKeyToHandle cleared, the state the numeric displays set when
            // they accept a key. No digit or sign filtering applies, so names containing any
            // characters can be typed.
            mKeyToHandle = false;
        }
    }
}
