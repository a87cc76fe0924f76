/*
 * Shows an integer or boolean symbol as a drop-down list built from the symbol's value table, and
 * sends the user's choice back through the symbol service. Initialize fills the list sorted by
 * numeric value and keeps mNumericValues parallel to the list items, so an item index is also an
 * index into the numeric list. OnRxValue maps an incoming value to its item, and appends a decimal
 * text entry when the value has no table entry. The selection handler writes the chosen number
 * into the raw or physical value and transmits it. File signals, system variable references and
 * environment variable references use the raw value; every other symbol type uses the physical
 * value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Vector.CANalyzer.Panels.Common;

namespace Vector.CANoe.SymbolMonitor
{
    [SupportedSymbolTypes(SymbolTypes.cFileSignal |
                        SymbolTypes.cEnvVarRef |
                        SymbolTypes.cVariable |
                        SymbolTypes.cSignal |
                        SymbolTypes.cSysVar)]
    [SupportedSymbolDataTypes(SymbolDataTypes.cInteger |
                            SymbolDataTypes.cBoolean)]
    [SupportedSymbolCategories(SymbolCategories.cSigDataTypeFixedPoint, SymbolCategories.cSigDataTypeFixedPoint)]
    public class ComboBoxControl : BasisControl
    {
        /// <summary>
        /// True only while OnRxValue updates the selection, so the commit handler does not send a
        /// received value back.
        /// </summary>
        private bool mIsRxValue = false;
        /// <summary>
        /// Gates the commit handler. It is cleared at the start of Initialize and set only when a
        /// non-empty value table has been loaded and the control is not display-only.
        /// </summary>
        private bool mWorkOffMessageHandler = false;
        private ComboBox mInternalComboBox;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the numeric value for each combo item at the same index. Both lists must be
        /// changed together, or selection lookups and sends use the wrong value.
        /// </summary>
        private List<long> mNumericValues = new List<long>();

        public ComboBoxControl()
            : base()
        {
            InitializeComponent();

            mInternalComboBox = new ComboBox();
            // DropDownList prevents free text entry, so the selection is one of the listed items
            // or none.
            mInternalComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            mInternalComboBox.SelectionChangeCommitted += mInternalComboBox_SelectionChangeCommitted;
            // Handing the combo box to the base class adds it as a child and sizes this control to
            // it.
            EmbeddedControl = mInternalComboBox;

            AllowDrop = true;

            ExplicitCommitEnabled = false;
            DisplayOnly = false;
        }

        /// <summary>
        /// Sends the numeric value of the selected item. It returns early until Initialize enables
        /// it, or when no symbol is bound. When explicit commit is enabled, it sends only during
        /// ApplyValue. Any exception from the list lookup or the send is discarded by the empty
        /// catch.
        /// </summary>
        virtual protected void mInternalComboBox_SelectionChangeCommitted(Object sender, EventArgs e)
        {
            if ((!mWorkOffMessageHandler) || (RuntimeSymbol == null))
                return;

            // Equivalent to !ExplicitCommitEnabled || mAllowSending.
            if ((!ExplicitCommitEnabled) || (ExplicitCommitEnabled && mAllowSending))
            {
                if ((!mIsRxValue) && (mInternalComboBox.SelectedIndex < mInternalComboBox.Items.Count))
                    try
                    {
                        if ((RuntimeSymbol.SymbolType == SymbolTypes.cFileSignal) ||
                            (RuntimeSymbol.SymbolType == SymbolTypes.cSysVarRef) ||
                            (RuntimeSymbol.SymbolType == SymbolTypes.cEnvVarRef))
                        {
                            RuntimeSymbol.RawValue.SymbolCurrentValue.LongValue = mNumericValues[mInternalComboBox.SelectedIndex];
                            TxValue(SymbolValueTypes.RawValue);
                        }
                        else
                        {
                            RuntimeSymbol.PhysValue.SymbolCurrentValue.LongValue = mNumericValues[mInternalComboBox.SelectedIndex];
                            TxValue(SymbolValueTypes.PhysValue);
                        }
                    }
                    catch
                    {
                    }
            }
        }

        /// <summary>
        /// Overrides the base class's false with true for every configuration.
        /// </summary>
        override public bool ConsiderRawValue(SymbolConfiguration symbolConfiguration)
        {
            return true;
        }

        /// <summary>
        /// Rebuilds the item list from the bound symbol's value table. The handler is disabled
        /// first, so selecting item 0 during the rebuild sends nothing. If no symbol is bound, it
        /// returns after base initialization. If the table is empty, the existing items stay and
        /// the handler remains disabled.
        /// </summary>
        override public void Initialize(IHostPanel panel)
        {
            mWorkOffMessageHandler = false;

            base.Initialize(panel);

            if (RuntimeSymbol == null)
                return;

            SymbolValueDatas valueDatas;
            bool rawValue;
            if ((RuntimeSymbol.SymbolType == SymbolTypes.cFileSignal) ||
                (RuntimeSymbol.SymbolType == SymbolTypes.cSysVarRef) ||
                (RuntimeSymbol.SymbolType == SymbolTypes.cEnvVarRef))
                rawValue = true;
            else
                rawValue = false;

            var valueTable = (rawValue) ? RuntimeSymbol.RawValue.ValueTable : RuntimeSymbol.PhysValue.ValueTable;

            if (valueTable.Count > 0)
            {

                var numericValueSet = new long[valueTable.Count];
                var numericValueSetUnsigned = new ulong[valueTable.Count];
                var textValueSet = new string[valueTable.Count];
                bool isUnsigned;

                if (rawValue)
                    valueDatas = RuntimeSymbol.RawValue;
                else
                    valueDatas = RuntimeSymbol.PhysValue;

                isUnsigned = valueDatas.IsUnsigned;
                int index = 0;
                // first get the value tables...
                foreach (var numericValue in valueTable.Keys)
                {
                    // Unsigned symbols are sorted as ulong so that large values order correctly: a
                    // key stored as -1 becomes 18446744073709551615 and sorts last instead of
                    // first.
                    if (isUnsigned)
                        numericValueSetUnsigned[index] = (ulong)numericValue;
                    else
                        numericValueSet[index] = numericValue;
                    textValueSet[index] = valueTable[numericValue];
                   
                    index++;
                }
                // ... then sort
                if (isUnsigned)
                    Array.Sort(numericValueSetUnsigned, textValueSet);
                else
                    Array.Sort(numericValueSet, textValueSet);

                // Both lists are cleared together so that item positions keep matching numeric
                // values after a re-initialization.
                mInternalComboBox.Items.Clear();
                mNumericValues.Clear();
                // ...and finally insert into internal combobox
                if (isUnsigned)
                {
                    for (int j = 0; j < numericValueSetUnsigned.Length; j++)
                    {
                        mInternalComboBox.Items.Add(textValueSet[j]);

                        // Cast back to long so the stored value compares equal to the LongValue
                        // received in OnRxValue.
                        mNumericValues.Add((long)numericValueSetUnsigned[j]);
                    }
                }
                else
                {
                    for (int j = 0; j < numericValueSet.Length; j++)
                    {
                        mInternalComboBox.Items.Add(textValueSet[j]);

                        mNumericValues.Add(numericValueSet[j]);
                    }
                }
                // Setting the selection in code does not raise SelectionChangeCommitted, so
                // nothing is sent here.
                mInternalComboBox.SelectedIndex = 0;
                // Read-only symbols count as display-only through the base property and leave the
                // control disabled.
                if (!DisplayOnly)
                {
                    mWorkOffMessageHandler = true;
                    this.Enabled = true;
                }
                else
                    this.Enabled = false;
            }

            // ShowNewValue shows the current value only if a value has already arrived since the
            // last SymbolChanged; otherwise FirstUpdate makes it return.
            EnableUpdate = true;
            if (RuntimeSymbol != null)
                ShowNewValue(RuntimeSymbol);
            if (Visible)
                this.TabStop = true;
        }

        /// <summary>
        /// Selects the item that matches the received value. It runs only while EnableUpdate is
        /// true and turns it off at the end, so each call needs it re-enabled, as ShowNewValue
        /// does. Clearing FirstUpdate here lets later ShowNewValue calls take effect.
        /// </summary>
        public override void OnRxValue(Symbol symbol)
        {
            if (RuntimeSymbol == null)
                return;
            FirstUpdate = false;
            if (!EnableUpdate)
                return;
            if (symbol == null)
                return;

            mIsRxValue = true;
            int index = 0;
            long numValue = 0;
            try
            {
                SymbolValueDatas valueDatas;
                if ((symbol.SymbolType == SymbolTypes.cFileSignal) ||
                    (RuntimeSymbol.SymbolType == SymbolTypes.cSysVarRef) ||
                    (RuntimeSymbol.SymbolType == SymbolTypes.cEnvVarRef))
                    valueDatas = symbol.RawValue;
                else
                    valueDatas = symbol.PhysValue;

                numValue = valueDatas.SymbolCurrentValue.LongValue;

                // Linear search. When nothing matches, index ends equal to the item count: with
                // items for 0, 1 and 2, a received 5 leaves index at 3.
                foreach (long val in mNumericValues)
                {
                    if (val == numValue)
                        break;
                    index++;
                }

                if (index < mInternalComboBox.Items.Count)
                    mInternalComboBox.SelectedIndex = index;
                else
                {
                    // The unknown value is appended to both lists with its decimal text. In the
                    // example, 5 becomes a new item "5" at index 3, and later receptions of 5 find
                    // it. If formatting throws, the item is added with empty text.
                    string helper = "";
                    mNumericValues.Add(numValue);

                    try
                    {
                        RemoveErrorProvider();

                        helper = CommonFunctions.GetDezString(valueDatas);
                    }
                    catch
                    {
                    }
                    mInternalComboBox.Items.Add(helper);
                    mInternalComboBox.SelectedIndex = mInternalComboBox.Items.Count - 1;
                }

            }
            catch
            {
            }

            mIsRxValue = false;
            EnableUpdate = false;
        }

        private bool mAllowSending;

        /// <summary>
        /// Sends the current selection even when explicit commit is enabled, by allowing sending
        /// for the length of one handler call.
        /// </summary>
        internal void ApplyValue()
        {
            mAllowSending = true;
            mInternalComboBox_SelectionChangeCommitted(this, new EventArgs());
            mAllowSending = false;
        }

        /// <summary>
        /// Parses the text according to the value's data type and transmits it. A failed parse
        /// leaves the current value unchanged, but that value is still transmitted and redisplayed.
        /// Other data types are sent without change. Float parsing uses the current culture.
        /// </summary>
        internal void SetDefaultValue(string value)
        {
            if (RuntimeSymbol == null)
                return;

            SymbolDataTypes dataType;
            SymbolValueDatas valueDatas;
            SymbolValueTypes valueType;
            if ((RuntimeSymbol.SymbolType == SymbolTypes.cFileSignal) ||
                (RuntimeSymbol.SymbolType == SymbolTypes.cSysVarRef) ||
                (RuntimeSymbol.SymbolType == SymbolTypes.cEnvVarRef))
            {
                dataType = RuntimeSymbol.RawValue.SymbolDataType;
                valueDatas = RuntimeSymbol.RawValue;
                valueType = SymbolValueTypes.RawValue;
            }
            else
            {
                dataType = RuntimeSymbol.PhysValue.SymbolDataType;
                valueDatas = RuntimeSymbol.PhysValue;
                valueType = SymbolValueTypes.PhysValue;
            }
            if (dataType == SymbolDataTypes.cFloat)
            {
                double dblValue = 0.0;
                if (double.TryParse(value, out dblValue))
                    valueDatas.SymbolCurrentValue.DoubleValue = dblValue;
            }
            else if ((dataType == SymbolDataTypes.cInteger) || (dataType == SymbolDataTypes.cBoolean))
            {
                long lngValue = 0;
                if (long.TryParse(value, out lngValue))
                    valueDatas.SymbolCurrentValue.LongValue = lngValue;
            }
            else if (dataType == SymbolDataTypes.cString)
                valueDatas.SymbolCurrentValue.StringValue = value;

            TxValue(valueType);
            ShowNewValue(RuntimeSymbol);
        }

        internal void UpdateSymbolInformation(StaticSymbolInformation staticSymbolInformation)
        {
            // The control is shown only when the symbol has a value table to list.
            Visible = staticSymbolInformation.ValueTableAvailable;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ComboBoxControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "ComboBoxControl";
            this.Size = new System.Drawing.Size(168, 75);
            this.ResumeLayout(false);
        }
    }
}
