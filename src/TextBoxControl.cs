using System;
using System.Windows.Forms;
using Vector.CANalyzer.Panels.Common;
using System.Drawing;

namespace Vector.CANoe.SymbolMonitor
{
	// This attribute defines which symbol types and data types are allowed to be assigned to this control
	[SupportedSymbolTypesAttribute(SymbolTypes.SignalValue | SymbolTypes.SysvarData | SymbolTypes.SignalRaw | SymbolTypes.EnvVarData | SymbolTypes.DiagParameter)]
	[SupportedSymbolDataTypes(SymbolDataTypes.Long | SymbolDataTypes.Double | SymbolDataTypes.String | SymbolDataTypes.LongLong)]
	// This attribute defines which symbol categories are allowed to be assigned to this control
	[SupportedSymbolCategoriesAttribute(SymbolCategories.Numerical | SymbolCategories.Ascii | SymbolCategories.ExclusiveEnumeration | SymbolCategories.ValueTable,
		SymbolCategories.Numerical | SymbolCategories.Ascii | SymbolCategories.ValueTable)]

    [System.ComponentModel.Designer(typeof(System.Windows.Forms.Design.ControlDesigner))]
	/// <summary>
	/// This class represents a textbox to show and change physical signal values and system variable values in CANoe
	/// </summary>
	public class TextBoxControl : BasisControl
	{
		#region public constants, enums, events and properties

		/// <summary>
		/// Event may be used to detect changes of the value within a TextBoxControl
		/// </summary>
		static public event EditableValueChangedHandler TextBoxValueChanged;

		/// <summary>
		/// enumeration value to distinquish in the property grid between display as decimal or symbolic value
		/// </summary>
		public enum ValueInterpretation
		{
			/// <summary>
			/// Display symbol value interpreted as alphanumeric text.
			/// </summary>
			Text,
			/// <summary>
			/// Display symbol value interpreted as decimal number.
			/// </summary>
			Decimal,
			/// <summary>
			/// Display symbol value interpreted as floating point number.
			/// </summary>
			Double,
			/// <summary>
			/// Display symbol value in scientific notation.
			/// </summary>
			Science,
			/// <summary>
			/// Display symbol value interpreted according to available value table.
			/// </summary>
			Symbolic
		}

		/// <summary>
		/// enumeration value to choose a raw or physical value for a signal symbol
		/// </summary>
		public enum ValueTypeEnum
		{
			/// <summary>
			/// Raw value of a signal symbol
			/// </summary>
			RawValue,
			/// <summary>
			/// Physical value of a signal symbol
			/// </summary>
			PhysicalValue
		}

		/// <summary>
		/// Edit content type for text box control. Defines the interpretation of the EditContent property.
		/// </summary>
		private ValueInterpretation mValueDisplay = ValueInterpretation.Double;

		/// <summary>
		/// Determines the display style for a value: physical or raw
		/// </summary>
		private ValueTypeEnum mValueType = ValueTypeEnum.PhysicalValue;

		/// <summary>
		/// The number of decimal places to be used in decimal and double formats.
		/// </summary>
		private int mValueDecimalPlaces = 6;

		#endregion

		#region members, needed for forms and components

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		// class members
		/// <summary>
		/// Handles textbox controls
		/// </summary>
		private TextBoxInternal mTextBox;

		/// <summary>
		/// Handles display
		/// </summary>
		private BaseDisplay mBaseDisplay;
		
		/// <summary>
		/// Is there a val table?
		/// </summary>
		private bool mValueTableAvailable;

		/// <summary>
		/// Set only for the duration of ApplyValue, so that TxValueChanged forwards the value to
		/// the symbol even when explicit commit is enabled.
		/// </summary>
		private bool mAllowSending;

		/// <summary>
		/// Working copies of the symbol value, one per data type; only the one matching the runtime
		/// symbol's data type is read or written.
		/// </summary>
		private double mDoubleSymbolValue;

		private long mLongSymbolValue;

		private string mStringSymbolValue;

		#endregion

		/// <summary>
		/// Standard constructor
		/// </summary>
		public TextBoxControl()
		{
			// Required for Windows Forms support
			InitializeComponent();
            
            // ExplicitCommitEnabled starts false, so by default every edit is written to the
            // symbol and sent at once.
            AllowDrop = true;

			ExplicitCommitEnabled = false;

            // All text boxes subscribe to the static track bar event; Dispose removes this handler
            // so a disposed control is not kept alive by the static event.
            TrackBarControl.TrackBarValueChanged += new EditableValueChangedHandler(HandleEditableValueChange);
		}

		/// <summary>
		/// Chooses display style and raw/physical value from the assigned symbol. Without a value
		/// table, the style follows the data type; with one, the style is symbolic. The parameter
		/// is not read.
		/// </summary>
		private void FitDisplayType(ValueInterpretation newDisplay)
		{
			if (null != SymbolConfiguration)
			{
				if (!mValueTableAvailable)
				{
					if ((SymbolTypes.SignalValue == SymbolConfiguration.SymbolType) || (SymbolTypes.SignalRaw == SymbolConfiguration.SymbolType) || (SymbolTypes.DiagParameter == SymbolConfiguration.SymbolType))
					{
						if (SymbolConfiguration.SymbolDataType == SymbolDataTypes.String)
							ValueDisplay = ValueInterpretation.Text; //strings can only be displayed as text
						else if ((SymbolConfiguration.SymbolDataType == SymbolDataTypes.Long) || (SymbolConfiguration.SymbolDataType == SymbolDataTypes.LongLong))
							ValueDisplay = ValueInterpretation.Decimal;
						else if (SymbolConfiguration.SymbolDataType == SymbolDataTypes.Double)
							ValueDisplay = ValueInterpretation.Double;

						// TextBox always contains the physical value
						ValueType = ValueTypeEnum.PhysicalValue;
					}
					else if ((SymbolTypes.SysvarData == SymbolConfiguration.SymbolType) || (SymbolTypes.SysvarVtsData == SymbolConfiguration.SymbolType))
					{
						// System variables without a value table always start as double display,
						// whatever their data type.
						ValueDisplay = ValueInterpretation.Double;
					}


					// TextBox always contains the physical value
					ValueType = ValueTypeEnum.PhysicalValue;
				}
				else
				{
					// Value tables are keyed by raw values for system variables and diagnostic
					// parameters, so those switch to raw; signals keep the current value type.
					ValueDisplay = ValueInterpretation.Symbolic;
					if (SymbolTypes.SysvarData == SymbolConfiguration.SymbolType ||
						SymbolTypes.SysvarVtsData == SymbolConfiguration.SymbolType ||
						SymbolTypes.DiagParameter == SymbolConfiguration.SymbolType)
						ValueType = ValueTypeEnum.RawValue;
				}
			}
		}

		/// <summary>
		/// Notifies physical or logical value change
		/// </summary>
		/// <param name="valueType">The value type that was changed</param>
		public virtual void TxValueChanged(SymbolValueTypes valueType)
		{
			// With explicit commit enabled, a typed value is only written and sent while
			// ApplyValue is running; the change notification is raised either way.
			if (!ExplicitCommitEnabled || mAllowSending)
			{
				SetValue();
				TxValue(valueType);
			}

			ChangeEditableValue();
		}

        private void ChangeEditableValue()
        {
			// NotifyOnValueChange is false while handling another control's change, so the two
			// controls do not notify each other in a loop.
			if ((null != TextBoxValueChanged) && (NotifyOnValueChange))
			{
				TextBoxValueChanged(this, new ChangedValueArgs(ChangedValue()));
			}		
        }

		/// <summary>
		/// Takes a value from a track bar into this box. Notification is turned off around the
		/// update so the change is not sent back as a new event.
		/// </summary>
		private void HandleEditableValueChange(object sender, ChangedValueArgs e)
		{
			if (!DisplayOnly)
			{
                NotifyOnValueChange = false;

				try
				{
					GetChangedValue(e.Value);

					// Sends to the bus only when explicit commit is off; otherwise it just
					// refreshes the display.
					UpdateValue(!ExplicitCommitEnabled);
				}
				catch (OverflowException)
				{
					// A value the symbol's type cannot hold is not taken.
				}

                NotifyOnValueChange = true;
			}
		}

		/// <summary>
		/// Show or hide textbox
		/// </summary>
		/// <param name="staticSymbolInformation">Can be passed to update valuetable information</param>
		internal void UpdateSymbolInformation(StaticSymbolInformation staticSymbolInformation)
		{
			// Stored here and used by FitDisplayType the next time the symbol changes.
			mValueTableAvailable = staticSymbolInformation.ValueTableAvailable;

			if (!DisplayOnly)
			{
				// Hide control, if a value table is available
				Visible = !staticSymbolInformation.ValueTableAvailable;
			}
		}

		/// <summary>
		/// Scales the working value by factor. For integer symbols the product is truncated toward
		/// zero, then wrapped into the symbol's bit width.
		/// </summary>
		internal void MultiplyValue(double factor)
		{
			if (null == RuntimeSymbol)
				return;

			SymbolDataTypes symbolDataType = RuntimeSymbol.PhysValue.SymbolDataType;

			if (symbolDataType == SymbolDataTypes.Double)
			{
				mDoubleSymbolValue *= factor;
			}
			else if ((symbolDataType == SymbolDataTypes.Long) || (symbolDataType == SymbolDataTypes.LongLong))
			{
				mLongSymbolValue = (long)(factor * mLongSymbolValue);

				// Wraps the result to BitCount bits. For example, with 8 bits, 300 becomes 300 &
				// 0xFF = 44. A signed value is then sign-extended: 200 shifted left by 56 and
				// arithmetically right by 56 gives -56.
				if (RuntimeSymbol.PhysValue.BitCount < 64)
				{
					// At 64 bits the shift would wrap around, because C# masks the shift count to
					// six bits, so full-width values are left unchanged.
					mLongSymbolValue &= (1L << RuntimeSymbol.PhysValue.BitCount) - 1L;

					if (!RuntimeSymbol.PhysValue.IsUnsigned)
					{
						int shift = 64 - RuntimeSymbol.PhysValue.BitCount;
						mLongSymbolValue = (mLongSymbolValue << shift) >> shift;
					}
				}
			}

			UpdateValue(!ExplicitCommitEnabled);
		}
		/// <summary>
		/// Adds offset to the working value. For integers the offset is truncated toward zero
		/// first, so 1.9 adds 1; the result wraps into the bit width the same way as in
		/// MultiplyValue.
		/// </summary>
		internal void IncrementValue(double offset)
		{
			if (null == RuntimeSymbol)
				return;

			SymbolDataTypes symbolDataType = RuntimeSymbol.PhysValue.SymbolDataType;

			if (symbolDataType == SymbolDataTypes.Double)
			{
				mDoubleSymbolValue += offset;
			}
			else if ((symbolDataType == SymbolDataTypes.Long) || (symbolDataType == SymbolDataTypes.LongLong))
			{
				mLongSymbolValue += (long)offset;

				if (RuntimeSymbol.PhysValue.BitCount < 64)
				{
					mLongSymbolValue &= (1L << RuntimeSymbol.PhysValue.BitCount) - 1L;

					if (!RuntimeSymbol.PhysValue.IsUnsigned)
					{
						int shift = 64 - RuntimeSymbol.PhysValue.BitCount;
						mLongSymbolValue = (mLongSymbolValue << shift) >> shift;
					}
				}
			}

			UpdateValue(!ExplicitCommitEnabled);
		}

		/// <summary>
		/// Presets the value from text and always sends it, whatever the explicit commit setting.
		/// If the text cannot be parsed, the previous working value is sent again.
		/// </summary>
		internal void SetDefaultValue(string value)
		{
			if (null == RuntimeSymbol)
				return;

			SymbolDataTypes symbolDataType = RuntimeSymbol.PhysValue.SymbolDataType;

			if (symbolDataType == SymbolDataTypes.Double)
			{
				double doubleValue = 0.0;
				// Parses with the current culture, so the decimal separator depends on the system
				// settings.
				if (double.TryParse(value, out doubleValue))
				{
					mDoubleSymbolValue = doubleValue;
				}
			}
			else if ((symbolDataType == SymbolDataTypes.Long) || (symbolDataType == SymbolDataTypes.LongLong))
			{
				long longValue = 0;
				if (long.TryParse(value, out longValue))
				{
					mLongSymbolValue = longValue;
				}
			}
			else if (SymbolDataTypes.String == symbolDataType)
			{
				mStringSymbolValue = value;
			}

			UpdateValue(true);
		}

		/// <summary>
		/// Either writes, shows and sends the working value, or only refreshes the display.
		/// EnableUpdate is raised briefly because OnUpdateValue ignores calls while it is false.
		/// </summary>
		private void UpdateValue(bool sendToBus)
		{
			if (null == RuntimeSymbol)
				return;

			if (sendToBus)
			{
				SetValue();

				// Shows the value before it is sent, so the text box already holds the new value
				// when ApplyValue runs the display's OnTxValue.
				ShowNewValue(RuntimeSymbol);

				ApplyValue();
			}
			else
			{
				EnableUpdate = true;
				OnUpdateValue(RuntimeSymbol);
				EnableUpdate = false;
			}

			ChangeEditableValue();
		}

		private void GetValue(Symbol symbol)
		{
			if (null == symbol)
				return;

			SymbolDataTypes symbolDataType = symbol.PhysValue.SymbolDataType;

			if (symbolDataType == SymbolDataTypes.Double)
			{
				mDoubleSymbolValue = symbol.PhysValue.SymbolCurrentValue.DoubleValue;
			}
			else if ((symbolDataType == SymbolDataTypes.Long) || (symbolDataType == SymbolDataTypes.LongLong))
			{
				mLongSymbolValue = symbol.PhysValue.SymbolCurrentValue.LongValue;
			}
			else if ((SymbolDataTypes.String == symbolDataType) && (null != RuntimeSymbol))
			{
				mStringSymbolValue = RuntimeSymbol.PhysValue.SymbolCurrentValue.StringValue;
			}
		}

		private void SetValue()
		{
			if (null == RuntimeSymbol)
				return;

			SymbolDataTypes symbolDataType = RuntimeSymbol.PhysValue.SymbolDataType;

			if (symbolDataType == SymbolDataTypes.Double)
			{
				RuntimeSymbol.PhysValue.SymbolCurrentValue.DoubleValue = mDoubleSymbolValue;
			}
			else if ((symbolDataType == SymbolDataTypes.Long) || (symbolDataType == SymbolDataTypes.LongLong))
			{
				RuntimeSymbol.PhysValue.SymbolCurrentValue.LongValue = mLongSymbolValue;
			}
			else if (SymbolDataTypes.String == symbolDataType)
			{
				RuntimeSymbol.PhysValue.SymbolCurrentValue.StringValue = mStringSymbolValue;
			}
		}

        /// <summary>
        /// Converts a value from a track bar to the symbol's type. Convert rounds to the nearest
        /// even number (2.5 becomes 2) and throws OverflowException when the value is out of range.
        /// This includes negative values for unsigned symbols.
        /// </summary>
        private void GetChangedValue(double value)
		{
			if (null == RuntimeSymbol)
				return;

			if (RuntimeSymbol.PhysValue.SymbolDataType == SymbolDataTypes.Double)
			{
				mDoubleSymbolValue = value;
			}
			else if ((RuntimeSymbol.PhysValue.SymbolDataType == SymbolDataTypes.Long) ||
					 (RuntimeSymbol.PhysValue.SymbolDataType == SymbolDataTypes.LongLong))
			{
				if (RuntimeSymbol.PhysValue.IsUnsigned)
				{
				    // Values above long.MaxValue keep their 64-bit pattern and are stored as
				    // negative longs.
				    mLongSymbolValue = (long)Convert.ToUInt64(value);
		        }
		        else
		        {
				    mLongSymbolValue = Convert.ToInt64(value);
                }
            }
		}

		/// <summary>
		/// String symbols and a missing runtime symbol both report 0.
		/// </summary>
		private double ChangedValue()
		{
	        if (null != RuntimeSymbol)
	        {
		        if (RuntimeSymbol.PhysValue.SymbolDataType == SymbolDataTypes.Double)
		        {
			        return mDoubleSymbolValue;
		        }
		        else if ((RuntimeSymbol.PhysValue.SymbolDataType == SymbolDataTypes.Long) ||
			        (RuntimeSymbol.PhysValue.SymbolDataType == SymbolDataTypes.LongLong))
		        {
			        return mLongSymbolValue;
		        }
            }

            return 0;
		}

		/// <summary>
		/// Allow repetitive sending.
		/// </summary>
		public bool RepetitiveSendingAllowed
		{
			get
			{
				if (null != mBaseDisplay)
					return mBaseDisplay.RepetitiveSendingAllowed;
				else
					return false;
			}
			set
			{
				if (null != mBaseDisplay)
					mBaseDisplay.RepetitiveSendingAllowed = value;
			}
		}

		/// <summary>
		/// mAllowSending is true only while this runs, which lets TxValueChanged bypass the
		/// explicit commit check.
		/// </summary>
		internal void ApplyValue()
		{
			mAllowSending = true;
			ApplyTxValue();
			mAllowSending = false;
		}

		/// <summary>
		/// Move the data of calling object to the last value sent through the call. 
		/// </summary>
		protected void ApplyTxValue()
		{
            if (null != mBaseDisplay)
				mBaseDisplay.ApplyTxValue();
		}

		internal double DoubleSymbolValue
		{
			get { return mDoubleSymbolValue; }
			set { mDoubleSymbolValue = value; }
		}

		internal long LongSymbolValue
		{
			get { return mLongSymbolValue; }
			set { mLongSymbolValue = value; }
		}

		internal string StringSymbolValue
		{
			get { return mStringSymbolValue; }
			set { mStringSymbolValue = value; }
		}

		/// <summary>
		/// Tries a double display first, then a text display. mBaseDisplay is left null if both
		/// fail.
		/// </summary>
		private bool InitializeDoubleDisplay(Symbol runtimeSymbol, bool readOnly, bool isScience)
		{
			bool done = true;
			DoubleDisplay doubleDisp = new DoubleDisplay();
			TextDisplay textDisp = new TextDisplay();

    		// first of all try the double display
			done = doubleDisp.Initialize(this, mTextBox, runtimeSymbol, isScience, mValueDecimalPlaces, readOnly);

			if (!done)
			{
				// if not possible, try text display
				done = textDisp.Initialize(this, mTextBox, RuntimeSymbol, readOnly);

				if (done)
				{
					mBaseDisplay = textDisp;
				}
			}
			else
			{
				mBaseDisplay = doubleDisp;
			}

			return done;
		}

		/// <summary>
		/// Falls back to a double display, and then to a text display, when the symbol is not
		/// suited to a decimal display.
		/// </summary>
		private bool InitializeDecimalDisplay(Symbol runtimeSymbol, int nrBase, bool readOnly)
		{
			bool done = true;

			DecimalDisplay decimalDisp = new DecimalDisplay();

			// first of all try the decimal display
			done = decimalDisp.Initialize(this, mTextBox, runtimeSymbol, nrBase, readOnly);

			if (!done)
			{
				done = InitializeDoubleDisplay(runtimeSymbol, readOnly, false);
			}
			else
			{
				mBaseDisplay = decimalDisp;
			}

			return done;
		}

		/// <summary>
		/// Initializes the input display for the different types of symbols and the different formats
		/// of input display.
		/// </summary>
		/// <param name="panel"></param>
		public override void Initialize(IHostPanel panel)
		{
			// Any previous display is deinitialized first; otherwise its key and focus handlers
			// would stay attached to the shared mTextBox alongside the new ones.
			base.Initialize(panel);

			if (null != mBaseDisplay)
			{
				mBaseDisplay.DeInitialize();
				mBaseDisplay = null;
			}

			bool done = true;

			if (null != RuntimeSymbol)
			{
				bool readOnly = false;

				if (DisplayOnly)
				{
					mTextBox.ReadOnly = true;
					readOnly = true;
				}
				else
				{
					mTextBox.ReadOnly = false;
					readOnly = false;
				}

				if (ValueInterpretation.Symbolic == mValueDisplay)
				{
					// first of all try, if value table fits the value presentation allways as symbolic
					SymbolicDisplay valueTableDisp = new SymbolicDisplay();
					done = valueTableDisp.Initialize(this, mTextBox, RuntimeSymbol, readOnly, mValueDecimalPlaces);

					if (!done)
					{
						done = InitializeDecimalDisplay(RuntimeSymbol, 10, readOnly);
					}
					else
					{
						mBaseDisplay = valueTableDisp;
					}
				}
				else if (ValueInterpretation.Decimal == mValueDisplay)
				{
					done = InitializeDecimalDisplay(RuntimeSymbol, 10, readOnly);
				}
				else if (ValueInterpretation.Double == mValueDisplay ||
						 ValueInterpretation.Science == mValueDisplay)
				{
					bool isScience = false;

					if (ValueInterpretation.Science == mValueDisplay)
					{
						isScience = true;
					}

					done = InitializeDoubleDisplay(RuntimeSymbol, readOnly, isScience);
				}
				else if (ValueInterpretation.Text == mValueDisplay)
				{
					TextDisplay textDisp = new TextDisplay();
					// try text or as fallback a double display
					done = textDisp.Initialize(this, mTextBox, RuntimeSymbol, readOnly);

					if (!done)
					{
						DoubleDisplay doubleDisp = new DoubleDisplay();
						// Only to support text display
						done = doubleDisp.Initialize(this, mTextBox, RuntimeSymbol, false, 2, readOnly);
						if (done)
						{
							mBaseDisplay = doubleDisp;
						}
					}
					else
					{
						mBaseDisplay = textDisp;
					}
				}

				// If no display accepts the symbol, the control is disabled instead of being shown
				// with no handlers.
				if (!done)
				{
					Enabled = false;
				}
				else
				{
					Enabled = true;
				}

				// Set so that the following ShowNewValue updates the display once; OnRxValue
				// clears the flag again.
				EnableUpdate = true;
				ShowNewValue(RuntimeSymbol);
			}

			if (!DisplayOnly)
			{
				TabStop = true;
			}

			NotifyOnValueChange = true;
		}

		/// <summary>
		/// Refreshes GUI and internal value based on input symbol. Please refer to the BasisControl class for
		/// details about the symbol. Internally the function calls the appropriate function in
		/// the class BaseDisplay which is derived from textbox types to display or use specific formats.
		/// </summary>
		/// <param name="symbol"></param>
		public override void OnRxValue(Symbol symbol)
		{
			FirstUpdate = false;

			// Editable boxes ignore received values unless EnableUpdate is set, so text being
			// typed is not overwritten by bus traffic.
			if (DisplayOnly || EnableUpdate)
			{
				base.OnRxValue(symbol);

				if (null != symbol)
				{
					if (null != mBaseDisplay)
						mBaseDisplay.OnRxValue(symbol);
				}

				if (EnableUpdate)
				{
					// get symbol value
					GetValue(symbol);
				}
            }

			// Always reset, so each EnableUpdate permits exactly one refresh.
			EnableUpdate = false;
		}

		/// <summary>
		/// Same function as OnRxValue function, but is called only in very special cases
		/// Please refer to source code of BasisControl for more details
		/// </summary>
		/// <param name="symbol"></param>
		protected void OnUpdateValue(Symbol symbol)
		{
			if (!DisplayOnly && EnableUpdate && null != symbol)
			{
				if (null != mBaseDisplay)
					mBaseDisplay.OnUpdateValue(symbol);
			}
		}

		/// <summary>
		/// Background color of the textbox control.
		/// </summary>
		public Color TextBackColor
		{
			get { return mTextBox.BackColor; }
			set { mTextBox.BackColor = value; }
		}

		/// <summary>
		/// The number of decimal places to be used when the display style is decimal or double.
		/// The value is limited to >=0 and <=9.
		/// </summary>
		public int ValueDecimalPlaces
		{		
			get 
			{
				return mValueDecimalPlaces;
			}

			// Clamped to 0..9; for example, 12 becomes 9 and -1 becomes 0.
			set
			{
				if (value > 9)
				{
					mValueDecimalPlaces = 9;
				}
				else if (value < 0)
				{
					mValueDecimalPlaces = 0;
				}
				else
				{
					mValueDecimalPlaces = value;
				}
			}
		}

		/// <summary>
		/// Values will be displayed as raw (decimal) values or interpreted by used value tables,
		/// if value tables are available.
		/// </summary>
		public ValueInterpretation ValueDisplay
		{
			get { return mValueDisplay; }
			set 
			{ 
				this.mValueDisplay = value; 
			}
		}

		/// <summary>
			/// The value displayed as raw data or as physical data
			/// </summary>
		public ValueTypeEnum ValueType
		{
			get { return mValueType; }
			set
			{
				mValueType = value; 
			}
		}

		/// <summary>
		/// Border style of the textbox control.
		/// </summary>
		public BorderStyle ControlBorderStyle
		{
			get { return mTextBox.BorderStyle; }
			set { mTextBox.BorderStyle = value; }
		}

		/// <summary>
		/// Read the configuration properties that had been written to the
		/// symbol selector dialog, if the controls symbol property was changed.
		/// </summary>
		/// <param name="symbolPropertyName">Selected symol name</param>
		/// <param name="symbolConfiguration">Read here from the symbol selector dialog</param>
		/// <param name="defaultDatabaseSettings">The database settings in configuration at time
		/// of propery change</param>
		/// <param name="initialize">passed on to the base class</param>
		public override void SymbolChanged(string symbolPropertyName, SymbolConfiguration symbolConfiguration, DefaultDatabaseSettings defaultDatabaseSettings, bool initialize)
		{
			base.SymbolChanged(symbolPropertyName, symbolConfiguration, defaultDatabaseSettings, initialize);

			// Turns notification off after a symbol change; Initialize turns it back on.
			FitDisplayType(mValueDisplay);

			this.Refresh();

			NotifyOnValueChange = false;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
                TrackBarControl.TrackBarValueChanged -= new EditableValueChangedHandler(HandleEditableValueChange);
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.mTextBox = new TextBoxControl.TextBoxInternal();
            this.SuspendLayout();

            // 
            // mTextBox
            // 
            this.mTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mTextBox.Location = new System.Drawing.Point(0, 0);
            this.mTextBox.Name = "mTextBox";
            this.mTextBox.Size = new System.Drawing.Size(168, 20);
            this.mTextBox.TabIndex = 0;

            // 
            // TextBoxControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.mTextBox);
            this.Name = "TextBoxControl";
            this.Size = new System.Drawing.Size(168, 21);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		#endregion

		/// <summary>
		/// TextBoxInternal
		/// </summary>
		public class TextBoxInternal : System.Windows.Forms.TextBox
		{
			private const int WM_CUT = 0x0300;
			private const int WM_PASTE = 0x0302;
			private const int WM_CLEAR = 0x0303;

			/// <summary>
			/// TextPasted
			/// </summary>
			internal event System.EventHandler TextPasted;

			/// <summary>
			/// TextCutted
			/// </summary>
			internal event System.EventHandler TextCutted;
	
			/// <summary>
			/// TextDeleted
			/// </summary>
			internal event System.EventHandler TextDeleted;

			/// <summary>
			/// WndProc
			/// </summary>
			/// <param name="m"></param>
			protected override void WndProc(ref System.Windows.Forms.Message m)
			{
				// Raises the events before the base handling, so subscribers run before the text
				// changes.
				switch (m.Msg)
				{
					case WM_PASTE:
						if (null != TextPasted)
							TextPasted(this, new EventArgs());
						break;

					case WM_CUT:
						if (null != TextCutted)
							TextCutted(this, new EventArgs());
						break;

					case WM_CLEAR:
						if (null != TextDeleted)
							TextDeleted(this, new EventArgs());
						break;

					default:
						break;
				}

				base.WndProc (ref m);
			}
		}
	}

	/// <summary>
	/// Used for the event ChangedValue.
	/// </summary>
	public class ChangedValueArgs : EventArgs
	{
		private double mValue;

		/// <summary>
		/// Standard constructor
		/// </summary>
		public ChangedValueArgs(double value) 
		{
			mValue = value;
		}

		internal double Value
		{
			get { return mValue; }
		}
	}
}
