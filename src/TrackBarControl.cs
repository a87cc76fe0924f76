/*
 * Binds a numeric symbol (signed, unsigned or float) to an embedded track bar: the user's moves
 * are written to the symbol, and received values move the bar. Initialize chooses the float or
 * integer path from the symbol's data type and wires the bar's ValueChanged event to
 * TrackBarControl_ValueChanged. OnRxValue and HandleEditableValueChange push values into the bar,
 * and the handler turns bar moves back into the symbol's current value and calls TxValue. Setting
 * the bar's value re-enters that handler, so the mIsRxValue, NotifyOnValueChange and
 * mResetIsActive flags decide whether a change is sent, reverted or announced. The range and step
 * properties keep Minimum below Maximum and keep SmallChange, LargeChange and TickFrequency inside
 * the range.
 */
using System;
using System.Windows.Forms;
using Vector.CANalyzer.Panels.Common;

namespace Vector.CANoe.SymbolMonitor
{
    /// <summary>
    /// Summary description for TrackBarControl.
    /// </summary>
    [SupportedSymbolTypes(SymbolTypes.tVariables | SymbolTypes.tVariablesOnBus | SymbolTypes.tEnvironmentVariables)]
    [SupportedSymbolCategories(SymbolCategories.Tx | SymbolCategories.Txrx)]
    [SupportedSymbolDataTypes(SymbolDataTypes.Uint | SymbolDataTypes.Int | SymbolDataTypes.Float)]
    public class TrackBarControl : BasisControl
    {
        private const double defaultMinimum = 0;
        /// <summary>
        /// Also the number of tick intervals: UpdateSymbolInformation divides the symbol's range by
        /// this value to get its first tick spacing.
        /// </summary>
        private const double defaultMaximum = 10;
        private const double defaultSmallChange = 1;
        private const double defaultLargeChange = 5;

        /// <summary>
        /// Static, so it is shared by every instance; it is raised from
        /// TrackBarControl_ValueChanged only while NotifyOnValueChange is true.
        /// </summary>
        public static event EditableValueChangedHandler TrackBarValueChanged;

        /// <summary>
        /// True while code, not the user, sets the bar's value, so the resulting ValueChanged is
        /// not sent back to the symbol.
        /// </summary>
        private bool mIsRxValue;
        private bool mIsFloatType;
        /// <summary>
        /// Re-entrancy guard: reverting the bar in display-only mode raises ValueChanged again.
        /// </summary>
        private bool mResetIsActive;
        /// <summary>
        /// Records whether TrackBarControl_ValueChanged is attached to the bar, so Initialize never
        /// attaches it twice.
        /// </summary>
        private bool mMessageHandlerInitialized;
        /// <summary>
        /// Last bar position set from a received or typed value; a display-only control snaps back
        /// to it.
        /// </summary>
        private int mCurrentValue;
        private TrackBarControlInternal mTrackBarInternal;
        private System.ComponentModel.IContainer components;

        #region constructor

        public TrackBarControl()
            : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            mTrackBarInternal = new TrackBarControlInternal();
            // The wrapper, not the bare bar, is handed over as the embedded control; everything
            // else reaches the bar through mTrackBarInternal.TrackBar.
            EmbeddedControl = mTrackBarInternal;
            AllowDrop = true;

            // With explicit commit off, TrackBarControl_ValueChanged sends each bar move
            // immediately; with it on, that branch is skipped.
            ExplicitCommitEnabled = false;
            // Dispose removes this subscription again.
            TextBoxControl.TextBoxValueChanged += new
                EditableValueChangedHandler(HandleEditableValueChange);
        }
        #endregion

        #region SymbolChanged

        public override void SymbolChanged(string symbolPropertyName, SymbolConfiguration symbolConfiguration,
                                            DefaultDatabaseSettings defaultDatabaseSettings, bool initialize)
        {
            base.SymbolChanged(symbolPropertyName, symbolConfiguration, defaultDatabaseSettings, initialize);

            // Change notifications stay off until Initialize turns them back on.
            NotifyOnValueChange = false;
        }

        /// <summary>
        /// Sets Maximum before Minimum; the setters move the other bound when they would cross, so
        /// the order works for ranges on either side of the old one. Example, vtDouble with range 0
        /// to 100: the tick spacing is 100 / 10 = 10, SmallChange is 100 / 100 = 1, LargeChange is
        /// 5 and TickFrequency is max(1, 10) = 10. For vtLong the step is the absolute scaling
        /// factor, and the setters round LargeChange and TickFrequency with MakeMultiple. Any other
        /// value type keeps the previous steps.
        /// </summary>
        internal void UpdateSymbolInformation(StaticSymbolInformation staticSymbolInformation, SymbolValueType valueType)
        {
            Maximum = staticSymbolInformation.MaxValue;

            Minimum = staticSymbolInformation.MinValue;

            double tickFrequency = (Maximum - Minimum) / defaultMaximum;

            switch (valueType)
            {
                case SymbolValueType.vtLong:
                    SmallChange = Math.Abs(staticSymbolInformation.Factor);

                    LargeChange = 5 * SmallChange;
                    break;
                case SymbolValueType.vtDouble:
                    SmallChange = (Maximum - Minimum) / 100;

                    LargeChange = 5 * SmallChange;
                    break;
                default:
                    break;
            }

            // Ticks are never spaced closer than one small step.
            TickFrequency = (SmallChange > tickFrequency) ? SmallChange : tickFrequency;
        }
        #endregion

        #region HandleEditableValueChange
        /// <summary>
        /// Moves the bar to a value typed elsewhere, with both flags set so that the move is
        /// neither sent to the symbol nor announced through TrackBarValueChanged. A conversion or
        /// assignment failure leaves the bar where it was.
        /// </summary>
        private void HandleEditableValueChange(Object sender, ChangedValueArgs e)
        {
            if (Enabled)
            {
                NotifyOnValueChange = false;
                mIsRxValue = true;
                try
                {
                    mCurrentValue = mTrackBarInternal.TrackBar.ConvertValueToTrackBarInt(e.Value);
                    mTrackBarInternal.TrackBar.Value = mCurrentValue;
                }
                catch
                {
                    // intentionally left blank
                }
                mIsRxValue = false;
                NotifyOnValueChange = true;
            }
        }
        #endregion

        #region event handler
        /// <summary>
        /// Runs for every bar value change. Only a user move with a bound symbol and no explicit
        /// commit reaches the first branch. A display-only control then puts the bar back at
        /// mCurrentValue, and mResetIsActive stops the nested event from doing the same again.
        /// Otherwise the position is written to the symbol and transmitted, and any exception is
        /// swallowed. The static event fires for user and code changes alike unless
        /// NotifyOnValueChange is off.
        /// </summary>
        protected virtual void TrackBarControl_ValueChanged(Object sender, EventArgs e)
        {

            if (!ExplicitCommitEnabled && !mIsRxValue && RuntimeSymbol != null)
            {
                if (DisplayOnly)
                {
                    if (!mResetIsActive)
                    {
                        mResetIsActive = true;
                        mTrackBarInternal.TrackBar.Value = mCurrentValue;
                        mResetIsActive = false;
                    }
                }
                else
                {
                    try
                    {
                        ConvertValueFromTrackBar();

                        TxValue();
                    }
                    catch
                    {
                        // intentionally left blank
                    }
                }
            }

            if (TrackBarControl.TrackBarValueChanged != null && NotifyOnValueChange)
            {
                double dValue = mTrackBarInternal.TrackBar.ConvertValueFromTrackBarInt();

                TrackBarControl.TrackBarValueChanged(this, new ChangedValueArgs(dValue));
            }
        }

        /// <summary>
        /// Convert.ToUInt64 and Convert.ToInt64 round to the nearest integer, with ties to even,
        /// and throw OverflowException when the value is out of range. In
        /// TrackBarControl_ValueChanged that exception ends the send.
        /// </summary>
        protected void ConvertValueFromTrackBar()
        {
            if (RuntimeSymbol == null)
            {
                return;
            }

            double value = mTrackBarInternal.TrackBar.ConvertValueFromTrackBarInt();

            if (mIsFloatType)
            {
                RuntimeSymbol.PhysValue.SymbolCurrentValue.DoubleValue = value;
            }
            else
            {
                if (RuntimeSymbol.PhysValue.IsUnsigned)
                {
                    // In the default unchecked context the cast keeps the bit pattern, so unsigned
                    // values above long.MaxValue are stored as negative longs.
                    RuntimeSymbol.PhysValue.SymbolCurrentValue.LongValue = (long)Convert.ToUInt64(value);
                }
                else
                {
                    RuntimeSymbol.PhysValue.SymbolCurrentValue.LongValue = Convert.ToInt64(value);
                }
            }
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Can run more than once. The handler is detached first and attached again only for Float,
        /// Uint or Int symbols. For any other data type mIsFloatType keeps its previous value.
        /// </summary>
        public override void Initialize(IHostPanel panel)
        {
            base.Initialize(panel);

            if (mMessageHandlerInitialized)
            {
                // Removal works with a new delegate because delegates compare equal by target and
                // method.
                mTrackBarInternal.TrackBar.ValueChanged -= new EventHandler(TrackBarControl_ValueChanged);
                mMessageHandlerInitialized = false;
            }

            if (RuntimeSymbol != null)
            {
                switch (RuntimeSymbol.PhysValue.SymbolDataType)
                {
                    case SymbolDataTypes.Float:
                        {
                            mIsFloatType = true;
                            break;
                        }

                    case SymbolDataTypes.Uint:
                    case SymbolDataTypes.Int:
                        {
                            mIsFloatType = false;
                            break;
                        }

                    default:
                        break;
                }

                switch (RuntimeSymbol.PhysValue.SymbolDataType)
                {
                    case SymbolDataTypes.Float:
                    case SymbolDataTypes.Uint:
                    case SymbolDataTypes.Int:
                        {
                            if (!mMessageHandlerInitialized)
                            {
                                mTrackBarInternal.TrackBar.ValueChanged += new
                                    EventHandler(TrackBarControl_ValueChanged);

                                mMessageHandlerInitialized = true;
                            }

                            break;
                        }

                    default:
                        break;
                }
            }

            mTrackBarInternal.TrackBar.DisplayOnly = DisplayOnly;

            mTrackBarInternal.TrackBar.Init();

            // Lets the next OnRxValue call through; OnRxValue clears the flag again after each
            // call that passes its check.
            EnableUpdate = true;

            if (RuntimeSymbol == null)
            {
                ShowNewValue(RuntimeSymbol);
            }

            TabStop = true;
            NotifyOnValueChange = true;
        }
        #endregion

        #region RX PART
        /// <summary>
        /// A received value is ignored while EnableUpdate is false, and it is also ignored while
        /// the bar has captured the mouse, so an incoming value cannot pull the thumb away from a
        /// user who is dragging it. EnableUpdate is cleared on every path past the first check,
        /// including when the control is disabled.
        /// </summary>
        public override void OnRxValue(Symbol symbol)
        {
            FirstUpdate = false;

            if (!EnableUpdate)
            {
                return;
            }

            if (Enabled)
            {
                base.OnRxValue(symbol);

                if (symbol == null)
                {
                    return;
                }

                if (mTrackBarInternal.TrackBar.Capture)
                {
                    return;
                }

                NotifyOnValueChange = false;
                mIsRxValue = true;
                try
                {
                    // convert value for trackbar control
                    double value = 0;
                    if (mIsFloatType)
                    {
                        value = symbol.PhysValue.SymbolCurrentValue.DoubleValue;
                    }
                    else
                    {
                        if (symbol.PhysValue.IsUnsigned)
                        {
                            // Reinterprets the stored long as unsigned first, so a stored -1
                            // becomes 18446744073709551615.
                            value = Convert.ToDouble((ulong)symbol.PhysValue.SymbolCurrentValue.LongValue);
                        }
                        else
                        {
                            value = Convert.ToDouble(symbol.PhysValue.SymbolCurrentValue.LongValue);
                        }
                    }

                    mCurrentValue = mTrackBarInternal.TrackBar.ConvertValueToTrackBarInt(value);

                    // set new value for internal control
                    mTrackBarInternal.TrackBar.Value = mCurrentValue;
                }
                catch
                {
                    // intentionally left blank
                }
                mIsRxValue = false;
                NotifyOnValueChange = true;
            }

            EnableUpdate = false;
        }
        #endregion

        #region properties
        /// <summary>
        /// Zero is stored unchanged. Any other value is limited to the range, raised to at least
        /// SmallChange, and otherwise rounded with MakeMultiple against SmallChange.
        /// </summary>
        public double TickFrequency
        {
            get
            {
                return mTrackBarInternal.TrackBar.TickFrequencyDouble;
            }
            set
            {
                if (value == 0)
                {
                    mTrackBarInternal.TrackBar.TickFrequencyDouble = 0;
                }
                else
                {
                    if (value > (Maximum - Minimum))
                    {
                        value = Maximum - Minimum;
                    }

                    if (value <= mTrackBarInternal.TrackBar.SmallChangeDouble)
                    {
                        mTrackBarInternal.TrackBar.TickFrequencyDouble = mTrackBarInternal.TrackBar.SmallChangeDouble;
                    }
                    else
                    {
                        mTrackBarInternal.TrackBar.TickFrequencyDouble =
                            mTrackBarInternal.TrackBar.MakeMultiple(value, mTrackBarInternal.TrackBar.SmallChangeDouble);
                    }
                }
            }
        }

        /// <summary>
        /// Limited to the range, never below SmallChange, and otherwise rounded with MakeMultiple
        /// against SmallChange.
        /// </summary>
        public double LargeChange
        {
            get
            {
                return mTrackBarInternal.TrackBar.LargeChangeDouble;
            }
            set
            {
                if (value > (Maximum - Minimum))
                {
                    value = Maximum - Minimum;
                }

                if (value <= mTrackBarInternal.TrackBar.SmallChangeDouble)
                {
                    mTrackBarInternal.TrackBar.LargeChangeDouble = mTrackBarInternal.TrackBar.SmallChangeDouble;
                }
                else
                {
                    mTrackBarInternal.TrackBar.LargeChangeDouble =
                        mTrackBarInternal.TrackBar.MakeMultiple(value, mTrackBarInternal.TrackBar.SmallChangeDouble);
                }
            }
        }

        /// <summary>
        /// If the new maximum is not above the minimum, the minimum becomes maximum minus
        /// SmallChange. If the range is now narrower than SmallChange, all three steps become the
        /// range width. Example: SmallChange 1 and a range that shrinks to 0.5 give SmallChange,
        /// LargeChange and TickFrequency of 0.5 each. Otherwise LargeChange and TickFrequency are
        /// clamped through their own setters.
        /// </summary>
        public double Maximum
        {
            get
            {
                return mTrackBarInternal.TrackBar.MaximumDouble;
            }
            set
            {
                mTrackBarInternal.TrackBar.MaximumDouble = value;

                if (mTrackBarInternal.TrackBar.MaximumDouble <= mTrackBarInternal.TrackBar.MinimumDouble)
                {
                    mTrackBarInternal.TrackBar.MinimumDouble = mTrackBarInternal.TrackBar.MaximumDouble - SmallChange;
                }

                if (SmallChange > (Maximum - Minimum))
                {
                    mTrackBarInternal.TrackBar.SmallChangeDouble = Maximum - Minimum;
                    // SmallChange already reads back the narrowed width here, and the fields are
                    // set directly, bypassing the multiple rounding in the setters.
                    mTrackBarInternal.TrackBar.LargeChangeDouble = SmallChange;
                    mTrackBarInternal.TrackBar.TickFrequencyDouble = SmallChange;
                }
                else
                {
                    if (LargeChange > (Maximum - Minimum))
                    {
                        LargeChange = Maximum - Minimum;
                    }

                    if (TickFrequency > (Maximum - Minimum))
                    {
                        TickFrequency = Maximum - Minimum;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors Maximum: a minimum that reaches the maximum pushes the maximum to minimum plus
        /// SmallChange, and the steps are then clamped the same way.
        /// </summary>
        public double Minimum
        {
            get
            {
                return mTrackBarInternal.TrackBar.MinimumDouble;
            }
            set
            {
                mTrackBarInternal.TrackBar.MinimumDouble = value;

                if (mTrackBarInternal.TrackBar.MinimumDouble >= mTrackBarInternal.TrackBar.MaximumDouble)
                {
                    mTrackBarInternal.TrackBar.MaximumDouble = mTrackBarInternal.TrackBar.MinimumDouble + SmallChange;
                }

                if (SmallChange > (Maximum - Minimum))
                {
                    mTrackBarInternal.TrackBar.SmallChangeDouble = Maximum - Minimum;
                    mTrackBarInternal.TrackBar.LargeChangeDouble = SmallChange;
                    mTrackBarInternal.TrackBar.TickFrequencyDouble = SmallChange;
                }
                else
                {
                    if (LargeChange > (Maximum - Minimum))
                    {
                        LargeChange = Maximum - Minimum;
                    }

                    if (TickFrequency > (Maximum - Minimum))
                    {
                        TickFrequency = Maximum - Minimum;
                    }
                }
            }
        }

        /// <summary>
        /// Zero or negative values are ignored. After the new step is stored, LargeChange, and
        /// TickFrequency when it is non-zero, are raised to at least the step or rounded with
        /// MakeMultiple, because the other setters rely on this relationship.
        /// </summary>
        public double SmallChange
        {
            get
            {
                return mTrackBarInternal.TrackBar.SmallChangeDouble;
            }
            set
            {
                //smallChange need to be more that zero
                //this is because for constant size int is 0
                if (value > 0)
                {
                    if (value > (Maximum - Minimum))
                    {
                        value = Maximum - Minimum;
                    }
                    mTrackBarInternal.TrackBar.SmallChangeDouble = value;

                    if (mTrackBarInternal.TrackBar.LargeChangeDouble <= mTrackBarInternal.TrackBar.SmallChangeDouble)
                    {
                        mTrackBarInternal.TrackBar.LargeChangeDouble = mTrackBarInternal.TrackBar.SmallChangeDouble;
                    }
                    else
                    {
                        mTrackBarInternal.TrackBar.LargeChangeDouble = mTrackBarInternal.TrackBar.MakeMultiple(
                            mTrackBarInternal.TrackBar.LargeChangeDouble, mTrackBarInternal.TrackBar.SmallChangeDouble);
                    }

                    if (mTrackBarInternal.TrackBar.TickFrequencyDouble != 0)
                    {
                        if (mTrackBarInternal.TrackBar.TickFrequencyDouble <= mTrackBarInternal.TrackBar.SmallChangeDouble)
                        {
                            mTrackBarInternal.TrackBar.TickFrequencyDouble = mTrackBarInternal.TrackBar.SmallChangeDouble;
                        }
                        else
                        {
                            mTrackBarInternal.TrackBar.TickFrequencyDouble = mTrackBarInternal.TrackBar.MakeMultiple(
                                mTrackBarInternal.TrackBar.TickFrequencyDouble, mTrackBarInternal.TrackBar.SmallChangeDouble);
                        }
                    }
                }
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }


                // Unsubscribing here lets the text box event stop referencing this control after
                // disposal.
                TextBoxControl.TextBoxValueChanged -= new EditableValueChangedHandler(HandleEditableValueChange);

            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TrackBarControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "TrackBarControl";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
