/*
 * Provides the base user control for symbol-bound panel controls. It hosts one embedded child
 * control sized to itself, holds the bound runtime symbol and its configuration, and forwards
 * value changes to the symbol service. Initialize finds the top-level parent panel and the symbol
 * service, which TxValue and the error-provider methods need. SymbolChanged, ShowNewValue and
 * OnRxValue cooperate through the EnableUpdate and FirstUpdate flags, so a value is shown only
 * after one has been received. Most interface members are empty or return fixed values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Vector.CANalyzer;
using Vector.CANalyzer.Panels.Common;

namespace Vector.CANoe.SymbolMonitor
{
	public class BasisControl : System.Windows.Forms.UserControl, IPanelControl, ISymbolControl
	{
        private string _ControlName = "";
        #region ISymbolControl implementation

        public Symbol RuntimeSymbol
        {
            get
            {
                return _RuntimeSymbol;
            }
            set
            {
                _RuntimeSymbol = value;
            }
        }

        public virtual bool ConsiderRawValue(SymbolConfiguration symbolConfiguration)
        {
            return false;
        }

        /// <summary>
        /// Shows the panel's error marker at most once until RemoveErrorProvider is called. Without
        /// a parent panel, only the flag changes.
        /// </summary>
        public void AddErrorProvider(string errMsg)
        {
            if (mErrorProviderShown)
                return;

            if (mParentPanel != null)
                mParentPanel.AddControlErrorProvider(this, errMsg);

            mErrorProviderShown = true;
        }

        public void RemoveErrorProvider()
        {
            if (!mErrorProviderShown)
                return;

            if (mParentPanel != null)
                mParentPanel.RemoveControlErrorProvider(this);

            mErrorProviderShown = false;
        }

        /// <summary>
        /// Setting a control adds it as a child if needed, places it at the origin and resizes this
        /// control to its size. Setting null only clears the reference.
        /// </summary>
        public Control EmbeddedControl
        {
            get
            {
                return _EmbeddedControl;
            }
            set
            {
                _EmbeddedControl = value;
                if (_EmbeddedControl != null)
                {
                    if (!Controls.Contains(_EmbeddedControl))
                        Controls.Add(_EmbeddedControl);

                    _EmbeddedControl.Location = new Point(0, 0);

                    Size = _EmbeddedControl.Size;
                }
            }
        }

        /// <summary>
        /// Stretches the embedded control to this control's size. The flag stops a nested OnResize
        /// from re-entering the sizing step.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (!mResizeSemaphore)
            {
                mResizeSemaphore = true;

                if (_EmbeddedControl != null)
                {
                    if (Width != _EmbeddedControl.Width)
                        _EmbeddedControl.Width = Width;
                    if (Height != _EmbeddedControl.Height)
                        _EmbeddedControl.Height = Height;
                }

                mResizeSemaphore = false;
            }
        }

        public virtual string ControlName
        {
            get
            {
                return _ControlName;
            }
            set
            {
                _ControlName = value;
            }
        }

        /// <summary>
        /// Walks up to the top-level control. If that control is not a panel, mParentPanel becomes
        /// null and error markers are not shown.
        /// </summary>
        public virtual void Initialize(IHostPanel panel)
        {
            Enabled = true;

            var ctrl = (Control)this;
            while (ctrl.Parent != null)
            {
                ctrl = ctrl.Parent;
            }
            mParentPanel = ctrl as IPanel;

            mSymbolService = ServiceContainer.Instance().SymbolService;

        }

        public virtual void Deinitialize(IHostPanel panel)
        {
        }

        /// <summary>
        /// Returns a new empty list on each call.
        /// </summary>
        public virtual System.Collections.Generic.List<string> SupportedProperties
        {
            get
            {
                return new System.Collections.Generic.List<string>(15);
            }
        }

        public virtual IHostPanel Panel
        {
            get
            {
                return mParentPanel;
            }
            set
            {
                mParentPanel = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ControlViewModel ControlViewModel { get; set; }

        public virtual void OnRxValue(Symbol symbol)
        {
        }

        /// <summary>
        /// Does nothing until Initialize has fetched the symbol service, or when no symbol is
        /// bound.
        /// </summary>
        protected void TxValue(SymbolValueTypes valueType)
        {
            if (mSymbolService != null)
                if (_RuntimeSymbol != null)
                    mSymbolService.TxValueChanged(this, _RuntimeSymbol, valueType);
        }

        /// <summary>
        /// Without an argument, the physical value is sent.
        /// </summary>
        protected void TxValue()
        {
            TxValue(SymbolValueTypes.PhysValue);
        }

        public void ScaleControl()
        {
        }

        public bool IsHeightScalable
        {
            get
            {
                return false;
            }
        }

        public void ResetControl()
        {
        }

        public virtual bool IsVisibleByLoad
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public void NotifyPropertyChanged(string propertyName)
        {

        }

        /// <summary>
        /// The setter also stores the configuration under the "Symbol" key of SymbolConfigurations.
        /// </summary>
        public virtual SymbolConfiguration SymbolConfiguration
        {
            get
            {
                return _SymbolConfiguration;
            }
            set
            {
                _SymbolConfiguration = value;
                mSymbolDict["Symbol"] = value;
            }
        }
        public Dictionary<string, SymbolConfiguration> SymbolConfigurations
        {
            get
            {
                return mSymbolDict;
            }
        }

        /// <summary>
        /// The configuration argument is ignored; only one runtime symbol is held.
        /// </summary>
        public void AddRuntimeSymbol(SymbolConfiguration symbolConfiguration, Symbol symbol)
        {
            _RuntimeSymbol = symbol;
        }

        public void RemoveRuntimeSymbol(SymbolConfiguration symbolConfiguration)
        {
            _RuntimeSymbol = null;
        }

        /// <summary>
        /// Starts with the "Symbol" key mapped to null until a configuration is assigned.
        /// </summary>
        private Dictionary<string, SymbolConfiguration> mSymbolDict = new Dictionary<string, SymbolConfiguration>
        {
            { "Symbol", null }
        };

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public GeneralError CheckSymbolDataTypes()
        {
            return null;
        }

        public SymbolConfiguration GetSymbolConfiguration(string symbolPropertyName)
        {
            return _SymbolConfiguration;
        }

        public SymbolValueTypes GetSymbolValueType(SymbolConfiguration symbolConfiguration)
        {
            return SymbolValueTypes.PhysValue;
        }

        public bool NeedsUnit(string propertyName)
        {
            return false;
        }

        public Control SymbolControl
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// A new symbol stops updates and sets FirstUpdate, so ShowNewValue does nothing until
        /// OnRxValue has run once.
        /// </summary>
        public virtual void SymbolChanged(string symbolPropertyName, SymbolConfiguration symbolConfiguration, DefaultDatabaseSettings defaultDatabaseSettings, bool initialize)
        {
            SymbolConfiguration = symbolConfiguration;

            mEnableUpdate = false;
            mFirstUpdate = true;
        }

        public SymbolExchangeDataTypes WantsSymbolExchangeDataTypes(SymbolConfiguration symbolConfiguration)
        {
            return SymbolExchangeDataTypes.adtNone;
        }

        /// <summary>
        /// Checks the bound runtime symbol regardless of the argument, and reports a SymbolError
        /// when none is bound.
        /// </summary>
        public GeneralError CheckRuntimeSymbol(SymbolConfiguration symbolConfiguration)
        {
            GeneralError error = null;

            var symbol = GetRuntimeSymbol(SymbolConfiguration);
            if (symbol == null)
                error = new SymbolError(this, SymbolConfiguration);

            return error;
        }

        public GeneralError CheckSymbolDataType()
        {
            return null;
        }

        public void GetControlTooltip(ref SymbolTypes symbolType, ref String tooltip)
        {
        }

        public Symbol GetRuntimeSymbol(SymbolConfiguration symbolConfiguration)
        {
            return RuntimeSymbol;
        }

        public void InitializeSymbolConfigurations()
        {
        }

        public void RegisterMouseEnterForToolTip()
        {
        }

        public void UnregisterMouseEnterForToolTip()
        {
        }
        #endregion
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BasisControl
            // 
            this.ResumeLayout(false);
        }

        #region Other stuff
        private SymbolConfiguration _SymbolConfiguration;
        private ISymbolService mSymbolService = null;

        private bool _DisplayOnly = false;
        /// <summary>
        /// A read-only runtime symbol makes the control display-only, whatever value was assigned.
        /// </summary>
        public virtual bool DisplayOnly
        {
            get
            {
                var ret = _DisplayOnly;
                if (RuntimeSymbol != null)
                    if (RuntimeSymbol.ReadOnly)
                        ret = true;
                return ret;
            }
            set
            {
                _DisplayOnly = value;
            }
        }

        #region GUI

        private Symbol _RuntimeSymbol = null;
        private Control _EmbeddedControl = null;

        private IHostPanel mParentPanel = null;
        private bool mErrorProviderShown = false;
        private bool mExplicitCommitEnabled = false;
        public bool ExplicitCommitEnabled
        {
            get
            {
                return mExplicitCommitEnabled;
            }
            set
            {
                mExplicitCommitEnabled = value;
            }
        }
        #endregion

        /// <summary>
        /// Set while OnResize adjusts the embedded control.
        /// </summary>
        private bool mResizeSemaphore = false;
        private bool mNotifyOnValueChange = false;
        protected bool NotifyOnValueChange
        {
            get
            {
                return mNotifyOnValueChange;
            }
            set
            {
                mNotifyOnValueChange = value;
            }
        }
        private bool mEnableUpdate = false;
        /// <summary>
        /// ComboBoxControl's OnRxValue acts only while this is true, and clears it itself.
        /// </summary>
        protected bool EnableUpdate
        {
            get
            {
                return mEnableUpdate;
            }
            set
            {
                mEnableUpdate = value;
            }
        }
        private bool mFirstUpdate = false;
        protected bool FirstUpdate
        {
            get
            {
                return mFirstUpdate;
            }
            set
            {
                mFirstUpdate = value;
            }
        }
        /// <summary>
        /// Skipped while FirstUpdate is set. Otherwise it runs OnRxValue with updates enabled and
        /// disables them afterwards.
        /// </summary>
        protected void ShowNewValue(Symbol symbol)
        {
            if (FirstUpdate)
                return;

            EnableUpdate = true;
            OnRxValue(symbol);
            EnableUpdate = false;
        }
        #endregion Other stuff
    }
}
