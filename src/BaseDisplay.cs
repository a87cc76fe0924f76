using System;
using System.Windows.Forms;
using Vector.CANalyzer.Panels.Common;

namespace Vector.CANoe.SymbolMonitor
{
	/// <summary>
	/// Base class for display classes.
	/// </summary>
	abstract class BaseDisplay
	{
		#region Delegate Definition

		/// <summary>
		/// Delegate definition for values received from GUI
		/// </summary>
		public delegate void OnRxValueDelegate(Symbol symbol);

		/// <summary>
		/// Delegate definition for values received from group
		/// </summary>
		public delegate void OnUpdateValueDelegate(Symbol symbol);

		#endregion

		#region members

		/// <summary>
		/// reference to the textbox for changed textbox modes
		/// </summary>
		protected TextBoxControl.TextBoxInternal mTextBox;

		/// <summary>
		/// reference to the corresponding texboxcontrol
		/// </summary>
		protected TextBoxControl mTextBoxControl;

		/// <summary>
		/// reference to the complete runtime symbol
		/// </summary>
		protected Symbol mRuntimeSymbol;

		/// <summary>
		/// Set when new Rx value is received.
		/// </summary>
		protected bool mIsRxValue;

		/// <summary>
		/// True, if the message handlers of the textbox are registered.
		/// </summary>
		protected bool mMessageHandlerInitialized = false;

		/// <summary>
		/// Last symbol.
		/// </summary>
		protected Symbol mLastSymbol;

		/// <summary>
		/// Edit mode is a state, where some key, that may change the edit content was pressed.
		/// If leaving Edit mode (in example focus lost), the box contents will be written to the runtime symbol
		/// if changed.
		/// </summary>
		protected bool mIsEditMode;

		/// <summary>
		/// True, if we are in repetitive sending mode
		/// </summary>
		protected bool mRepetitiveSendingAllowed = false;

		/// <summary>
		/// Ignore next key, needed in correct translation of dead keys
		/// </summary>
		protected bool mIgnoreNextKey;

		/// <summary>
		/// Check whether an accent key was pressed
		/// </summary>
		protected bool mAccentKeyPressed;

		/// <summary>
		/// True, if the next key press is marked as handled
		/// </summary>
		protected bool mKeyToHandle = true;

		/// <summary>
		/// Called from TextBoxControl to change the display due to new Rx symbol value.
		/// The derived class have to set this at the time they are initialized.
		/// </summary>
		public OnRxValueDelegate SetRxValue;

		/// <summary>
		/// Called from TextBoxControl to change the display due to a new preset symbol value.
		/// The derived class have to set this at the time they are initaialized.
		/// </summary>
		public OnUpdateValueDelegate UpdateRxValue;

		#endregion

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public BaseDisplay()
		{
		}

		/// <summary>
		/// Called when a symbol value was changed in textbox and should be written back to internal symbol.
		/// </summary>
		protected abstract void OnTxValue();

		/// <summary>
		/// Reset message handler for the textbox user interface.
		/// </summary>
		public virtual void DeInitialize()
		{
			// Handlers are attached only for editable boxes, so this flag prevents removing
			// handlers that were never added.
			if (mMessageHandlerInitialized)
			{
                mTextBox.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
                mTextBox.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
                mTextBox.LostFocus -= new EventHandler(this.OnLostFocus);
                mTextBox.TextPasted -= new EventHandler(this.OnTextPastedCuttedDel);
                mTextBox.TextCutted -= new EventHandler(this.OnTextPastedCuttedDel);
                mTextBox.TextDeleted -= new EventHandler(this.OnTextPastedCuttedDel);
			}

			mMessageHandlerInitialized = false;
		}

		/// <summary>
		/// Empty virtual function, must be provided by derived classes
		/// </summary>
		/// <returns></returns>
		public virtual bool CheckTypeAndInit()
		{
			return true;
		}

		/// <summary>
		/// Initialize the textbox for runtime.
		/// When a valid internal symbol was get from SymbolManipulatorApplication, the message handlers
		/// will be created. The type of symbol in internal format will be checked with CheckTypeAndInit().
		/// </summary>
		/// <returns>True, iff successfully initialized the textbox.</returns>
		public bool Initialize(TextBoxControl textCtrl, TextBoxControl.TextBoxInternal box, Symbol runtimeSymbol, bool readOnly)
		{
			mTextBox = box;
			mTextBoxControl = textCtrl;
			mRuntimeSymbol = runtimeSymbol;

			if (null != mRuntimeSymbol)
			{
				mLastSymbol = mRuntimeSymbol;			

				// CheckTypeAndInit sets the SetRxValue and UpdateRxValue delegates in derived
				// classes, so it has to run before any OnRxValue call.
				if (CheckTypeAndInit())
				{
					if (!readOnly)
					{
                        mTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
						mTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
						mTextBox.LostFocus += new EventHandler(this.OnLostFocus);
						mTextBox.TextPasted += new EventHandler(this.OnTextPastedCuttedDel);
						mTextBox.TextCutted += new EventHandler(this.OnTextPastedCuttedDel);
						mTextBox.TextDeleted += new EventHandler(this.OnTextPastedCuttedDel);

						mMessageHandlerInitialized = true;
					}
					return true;
				}
			}

			// Reached for a null symbol or a type this display rejects; the caller then tries
			// another display.
			DeInitialize();

			return false;
		}

		/// <summary>
		/// Sets the focus to the next control
		/// </summary>
		protected void SetToNextControl()
		{
			Control active_ctrl = mTextBox;
		
			// Walks up to the top-level parent so that Tab order is searched across the whole
			// form.
			while (null != active_ctrl.Parent)
				active_ctrl = active_ctrl.Parent;
			
			active_ctrl.SelectNextControl(mTextBox, true, true, true, true);
		}

		/// <summary>
		/// Set the display due to a new symbol value.
		/// This reset the display and data if the value of the referenced system variable was changed
		/// or a message contains a new value for the referenced signal.
		/// </summary>
		/// <param name="symbol">The new symbol contains or may contain changed values.</param>
		public virtual void OnRxValue(Symbol symbol)
		{
			if (null == symbol)
				return;

			// While set, OnTxValueBase does nothing, so showing a received value cannot send it
			// back.
			mIsRxValue = true;
			// Received values are not shown while the user is editing, so typed text is not lost.
			if (!mIsEditMode)
			{
				SetRxValue(symbol);
			}
			mLastSymbol = symbol;
			mIsRxValue = false;
		}

		/// <summary>
		/// Same function as OnRxValue except that no events are created.
		/// Is called when the number of plausible values or the max value has changed.
		/// If this happens in design mode and editable content is allowed the content will be reset.
		/// </summary>
		/// <param name="symbol">The new symbol contains or may contain changed values.</param>
		public virtual void OnUpdateValue(Symbol symbol)
		{
			if (null == symbol)
				return;

			UpdateRxValue(symbol);
		}

		/// <summary>
		/// Check the state of message handling of textbox and handling of binded symbols.
		/// If all works fine, process the data from text box to the internal bound symbol.
		/// The callback in the derived class will process the filling of the internal symbol.
		/// </summary>
		private void OnTxValueBase()
		{
			// Do not run until message handling is prepared.
			if (mIsRxValue || null == mRuntimeSymbol)
				return;

			OnTxValue();
		}

		/// <summary>
		/// Key down message in textbox
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode) 
			{
				case Keys.Back:
				case Keys.Delete:
					// mKeyToHandle false lets the character through to the text box; true makes
					// OnKeyPress discard it, unless a derived class clears it.
					mKeyToHandle = false;
					mIsEditMode = true;
					break;

				//catch for the shortcut keys for copy and paste
				case Keys.C:
					// Ctrl+C only copies, so it does not enter edit mode.
					if (e.Control && !e.Alt)
					{
						mKeyToHandle = false;
					}
					else
					{
						mKeyToHandle = true;
						mIsEditMode = true;
					}
					break;

				//catch for the shortcut keys for paste and cut because they do not generate the WM_PASTE/WM_CUT message
				case Keys.X:
				case Keys.V:
					mIsEditMode = true;
					if (e.Control && !e.Alt)
					{
						mKeyToHandle = false;
					}
					else
					{
						mKeyToHandle = true;
					}
					break;

				case Keys.W:
					mKeyToHandle = true;
					mIsEditMode = true;
					break;

				case Keys.OemCloseBrackets:
					// The two accent key cases handle dead keys: a single accent press is not yet
					// an edit.
					if (!e.Control)
					{
						//A second accent key in a row is handled as an edit
						if (mAccentKeyPressed)
						{
							mIsEditMode = true;
						}
						mAccentKeyPressed = true;
						mKeyToHandle = true;
					}
					else
					{
						mKeyToHandle = true;
					}
					break;
					
				case Keys.OemPipe:
					if (!e.Shift && !e.Control)
					{
						//A second accent key in a row is handled as an edit
						if (mAccentKeyPressed)
						{
							mIsEditMode = true;
						}
						mAccentKeyPressed = true;
						mKeyToHandle = true;
					}
					else
					{
						if (e.Shift)
						{
							mIsEditMode = true;
						}

						mKeyToHandle = true;
					}
					break;

				// Any other key counts as an edit. In this base class its character is then
				// suppressed in OnKeyPress.
				default:
					mKeyToHandle = true;
					mIsEditMode = true;
					break;

				case Keys.Return:
					// Enter after a dead key would produce an extra character, so the next key
					// press is swallowed.
					if (mAccentKeyPressed)
						mIgnoreNextKey = true;

					// With repetitive sending allowed, Enter sends the value again even when
					// nothing was edited.
					if (mIsEditMode || mRepetitiveSendingAllowed)
					{
						OnTxValueBase();
					}

					mIsEditMode = false;
					mKeyToHandle = false;

					if (e.Control)
					{
						SetToNextControl();
					}
					break;

				case Keys.Escape:
					break;
			}
		}

		/// <summary>
		/// KeyPress if a valid key was pressed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			if (!mMessageHandlerInitialized)
				return;

			mAccentKeyPressed = false;

			// Setting Handled suppresses the character so the text box does not insert it.
			if (mKeyToHandle || mIgnoreNextKey)
			{
				e.Handled = true;
				mIgnoreNextKey = false;
			}
		}

		/// <summary>
		/// Process data if focus is lost.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OnLostFocus(object sender, EventArgs e)
		{
			// Leaving the box sends an edited value once; an unchanged box sends nothing.
			if (mIsEditMode)
			{
				mIsEditMode = false;
				OnTxValueBase();
			}
		}

		/// <summary>
		/// OnTextPastedCuttedDel
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OnTextPastedCuttedDel(object sender, EventArgs e)
		{
			mIsEditMode = true;
		}

		/// <summary>
		/// Allow repetitive sending.
		/// </summary>
		internal bool RepetitiveSendingAllowed
		{
			get { return mRepetitiveSendingAllowed; }
			set { mRepetitiveSendingAllowed = value; }
		}

		/// <summary>
		/// Move the data of calling object to the last value sent through the call. 
		/// </summary>
		internal void ApplyTxValue()
		{
			OnTxValueBase();
		}
	}
}
