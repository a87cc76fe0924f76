/*
 * Shows one selected symbol in a single-instance WinForms panel: its current value, its static
 * database attributes and controls for editing it. Values can be edited directly, through a value
 * table, or by repeated multiply, divide, add and subtract steps. A symbol arrives through
 * UpdateSymbolSelection or by drag-and-drop via DataExchangeClient, and the SelectedSymbol setter
 * takes ownership of it and subscribes to its name and database events. UpdateSelectedSymbol
 * unregisters the panel from the symbol service, rebuilds the StaticSymbolInformation, pushes it
 * into the four monitor controls, re-registers them, and UpdateGUI then refreshes labels,
 * enablement and tooltips. The mControlsConnected flag, set by ReconnectPanelControl and cleared
 * by DisconnectPanelControl, decides in UpdateGUI whether the value panels stay enabled. Many
 * members of the host panel interfaces return fixed values or do nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.ComponentModel;
using System.Resources;

using Vector.CANalyzer;
using Vector.CANalyzer.ValueObjects;
using Vector.CANalyzer.DataExchange;
using Vector.CANalyzer.Panels.Common;
using Vector.CANoe.SymbolMonitor.Properties;

namespace Vector.CANoe.SymbolMonitor
{
    public partial class SymbolMonitor : UserControl, IPanel, IHostPanel, Vector.CANalyzer.IComponent, ISymbolMonitor
    {
        #region Win32API

        /// <summary>
        /// Standard Win32 values used by MakeFocusVisible to build a WM_CHANGEUISTATE request that
        /// clears the "hide focus" UI state.
        /// </summary>
        protected const int UIS_CLEAR = 2;
        protected const short UISF_HIDEFOCUS = 0x1;
        protected const int WM_CHANGEUISTATE = 0x0127;
        /// <summary>
        /// Standard Win32 WM_KEYDOWN message number (0x100), compared against in ProcessKeyPreview.
        /// </summary>
        private int WM_KEYDOWN = 256;


        #endregion

        #region Singleton instance

        /// <summary>
        /// The single shared instance handed out by Instance. It is assigned at the end of
        /// Initialize and cleared in Dispose, so a later Instance call builds a fresh control.
        /// </summary>
        private static SymbolMonitor mSymbolMonitor;
        #endregion

        #region Member

        private IApplication mApplication;

        private ISymbolService mSymbolService;
        /// <summary>
        /// The four monitor controls that ReconnectPanelControl registers and initializes, filled
        /// in Initialize(string, ref). The list order is the order in which they are registered.
        /// </summary>
        private List<IPanelControl> mSymbolMonitorControls;

        /// <summary>
        /// Backing field of SelectedSymbol; assign through the property so event subscriptions and
        /// disposal of the previous symbol stay paired.
        /// </summary>
        private SymbolID mSelectedSymbol;
        private DBInfoExtractor mDBInfoExtractor;
        /// <summary>
        /// Receives the symbol decoded from a drop; SymbolMonitor_DragDrop reads its SelectedSymbol
        /// after DragAndDrop.Drop has filled it.
        /// </summary>
        private DataExchangeClient mDataExchangeClient;
        /// <summary>
        /// Set on the first DragOver of a drag so the drop effect is decided only once; reset by
        /// drop, drag leave and mouse down.
        /// </summary>
        private bool mIsDragOver;

        /// <summary>
        /// Repeats the current arithmetic step every 200 ms while an arithmetic button is held; it
        /// is started by EditValuePeriodically and stopped by StopEditValuePeriodically.
        /// </summary>
        private Timer mEditTimer;
        /// <summary>
        /// The arithmetic step the held button requests. moNotDefined matches no case in
        /// EditValuePeriodically, so a tick in that state changes nothing.
        /// </summary>
        private MathOp mMathOp;
        /// <summary>
        /// Size captured right after construction. It is exposed through SymbolMonitorSize and is
        /// not updated by later resizing.
        /// </summary>
        private Size mStartSize;
        #endregion

        #region Properties

        public IApplication Application
        {
            get { return mApplication; }
            set { mApplication = value; }
        }

        /// <summary>
        /// Owns the selected symbol: replacing it unsubscribes from and disposes the previous one,
        /// and the service database events are subscribed only while a symbol is set.
        /// </summary>
        private SymbolID SelectedSymbol
        {
            get
            {
                return mSelectedSymbol;
            }
            set
            {
                // The old handlers are removed before the new ones are added, so switching symbols
                // never leaves the database events subscribed twice.
                if (mSelectedSymbol != null)
                {
                    mSelectedSymbol.SymbolDisplayNameChanged -= new EventHandler<EventArgs>(SelectedSymbolDisplayNameChanged);
                    // The control owns the symbol, so a symbol passed in must not be used by the
                    // caller after it is replaced or after the control is disposed.
                    mSelectedSymbol.Dispose();

                    if (this.mSymbolService != null)
                    {
                        this.mSymbolService.DatabaseDisconnect -= new EventHandler(OnDatabaseDisconnect);
                        this.mSymbolService.DatabaseReconnect -= new EventHandler(OnDatabaseReconnect);
                    }
                }

                mSelectedSymbol = value;

                if (mSelectedSymbol != null)
                {
                    mSelectedSymbol.SymbolDisplayNameChanged += new EventHandler<EventArgs>(SelectedSymbolDisplayNameChanged);

                    // With no symbol service available, the symbol still gets its name-change
                    // handler but database disconnect and reconnect go unnoticed.
                    if (this.mSymbolService != null)
                    {
                        this.mSymbolService.DatabaseDisconnect += new EventHandler(OnDatabaseDisconnect);
                        this.mSymbolService.DatabaseReconnect += new EventHandler(OnDatabaseReconnect);
                    }
                }
            }
        }

        private DBInfoExtractor DBInfoExtractor
        {
            get { return mDBInfoExtractor; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Private so instances come only from Instance, which keeps the static mSymbolMonitor in
        /// step.
        /// </summary>
        private SymbolMonitor(IApplication app)
        {
            mApplication = app;
            Initialize();
        }
        #endregion

        #region Initialization

        /// <summary>
        /// The order matters: the control list must exist before Initialize(string, ref) adds to
        /// it, and InitializeComponent must run first because the sizes and controls read below are
        /// created there.
        /// </summary>
        private void Initialize()
        {
            this.mSymbolMonitorControls = new List<IPanelControl>();
            this.mSelectedSymbol = null;

            this.mDBInfoExtractor = new DBInfoExtractor();
            this.mDataExchangeClient = new DataExchangeClient(this.mApplication);
            
                    
            InitializeComponent();

            Size currentSize = this.Size;
            // The width may grow to twice the designed width, while the height stays fixed at the
            // designed height. Example: a 300x400 design allows at most 600x400.
            this.MaximumSize = new Size(2 * currentSize.Width, currentSize.Height);

            // Both points are converted to screen coordinates, so for the width the panel's screen
            // offset cancels out: minWidth = subButton.X + Width − editPanel.Width. Example: 120 +
            // 400 − 300 = 220 pixels.
            Point editMinimumLocation = mSubButton.Location;
            editMinimumLocation = mEditPanel.PointToScreen(editMinimumLocation);

            Point editMaximumLocation = new Point(mEditPanel.Width, 0);
            editMaximumLocation = mEditPanel.PointToScreen(editMaximumLocation);

            int rightBorder = this.Width - editMaximumLocation.X;
            int bottomBorder = mButtonPanel.Height;

            int minWidth = editMinimumLocation.X + rightBorder;
            // The minimum height is the sub button's screen Y, less 3 pixels, plus the height of
            // the bottom button panel.
            int minHeight = editMinimumLocation.Y - 3 + bottomBorder;
            this.MinimumSize = new Size(minWidth, minHeight);

            mSymbolLabel.UseCompatibleTextRendering = false;

            IList<GeneralError> unregisteredErrors = new List<GeneralError>();
            // No symbol is selected yet, so this call only fills the control list, fetches the
            // symbol service and leaves mControlsConnected false.
            Initialize(String.Empty, ref unregisteredErrors);

            mEditTimer = new Timer();
            mEditTimer.Interval = 200;
            mEditTimer.Tick += new EventHandler(EditValuePeriodically);

            mMathOp = MathOp.moNotDefined;

            mSymbolMonitor = this;

            mStartSize = this.Size;
        }

        #endregion

        /// <summary>
        /// Lazily creates the shared instance. The application argument is only used on the first
        /// call, or the first call after the instance was disposed.
        /// </summary>
        public static SymbolMonitor Instance(IApplication application)
        {
            if (mSymbolMonitor == null)
            {
                mSymbolMonitor = new SymbolMonitor(application);
            }

            return mSymbolMonitor;
        }

        #region Overriden methods

        /// <summary>
        /// base.OnSizeChanged raises SizeChanged, which already runs SymbolMonitor_SizeChanged. The
        /// handle check is needed because UpdateSymbolName creates a Graphics object from the
        /// label.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (IsHandleCreated)
            {
                UpdateSymbolName();
            }
        }

        /// <summary>
        /// The GUI is refreshed once the control is loaded, and focus rectangles are switched on
        /// for keyboard users.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            UpdateGUI();

            MakeFocusVisible(this);
        }

        /// <summary>
        /// F1 help goes to the fixed help topic; base is not called.
        /// </summary>
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            ShowHelp();
        }

        #endregion

        #region Symbol handling

        /// <summary>
        /// A null argument is ignored and the current symbol stays. A non-null one becomes owned by
        /// the control and triggers a full disconnect, re-extract and reconnect cycle.
        /// </summary>
        public void UpdateSymbolSelection(SymbolID selectedSymbol)
        {
            if (selectedSymbol == null)
            {
                return;
            }

            this.SelectedSymbol = selectedSymbol;

            UpdateSelectedSymbol(true);
        }

        #endregion

        #region Propagated Properties

        /// <summary>
        /// Setting Checked raises CheckedChanged only when the value changes; the explicit
        /// ApplyExplicitCommit call makes sure the controls match even when it does not.
        /// </summary>
        public bool ExplicitCommit
        {
            get
            {
                return mExplicitCommit.Checked;
            }
            set
            {
                mExplicitCommit.Checked = value;
                ApplyExplicitCommit(value);
            }
        }
        #endregion

        #region Sizes

        /// <summary>
        /// Reports the start size captured at construction, not the current size; the setter only
        /// stores the value.
        /// </summary>
        public Size SymbolMonitorSize
        {
            get { return mStartSize; }
            set { mStartSize = value; }
        }

        public Size SymbolMonitorMaximumSize
        {
            get { return this.MaximumSize; }
        }

        public Size SymbolMonitorMinimumSize
        {
            get { return this.MinimumSize; }
        }
        #endregion

        #region ISymbolMonitor Members

        /// <summary>
        /// Each read also writes the resource window title into Text before returning it.
        /// </summary>
        public string Caption
        {
            get { return (this.Text = global::Vector.CANoe.SymbolMonitor.Properties.Resources.WindowTitle); }
        }

        public Control View
        {
            get { return this; }
        }

        public void Deinitialize()
        {
            DoDeinitialize();
        }

        /// <summary>
        /// Drops every tooltip registration on both tooltip components.
        /// </summary>
        public void OnClosing()
        {
            mToolTip.RemoveAll();
            mSymbolToolTip.RemoveAll();
        }

        public event EventHandler CloseButtonPressed;
        #endregion

        #region Private methods

        /// <summary>
        /// With doDisconnect true the panel is unregistered, the static information is rebuilt and
        /// the controls are re-registered. With false, as on resize, only the cached information is
        /// pushed again into the controls and the GUI.
        /// </summary>
        private void UpdateSelectedSymbol(bool doDisconnect)
        {
            if (this.SelectedSymbol == null)
            {
                return;
            }

            if (doDisconnect)
            {
                DisconnectPanelControl();

                // This has to run before the controls are updated below, because it replaces
                // SelectedSymbol.StaticSymbolInformation, which is read next.
                ExtractStaticSymbolInformation();
            }

            StaticSymbolInformation staticSymbolInformation = this.SelectedSymbol.StaticSymbolInformation;

            // Layout is suspended on both panels and the control so the four control updates cause
            // one layout pass at ResumeLayout.
            mCurrenValuePanel.SuspendLayout();
            mEditPanel.SuspendLayout();
            this.SuspendLayout();

            mMonitorTrackBar.UpdateSymbolInformation(staticSymbolInformation, this.SelectedSymbol.SymbolDataType);
            mDisplayMonitorTextBox.UpdateSymbolInformation(staticSymbolInformation);
            mEditMonitorTextBox.UpdateSymbolInformation(staticSymbolInformation);
            mMonitorComboBox.UpdateSymbolInformation(staticSymbolInformation);

            if (doDisconnect)
            {
                ReconnectPanelControl();
            }

            mCurrenValuePanel.ResumeLayout();
            mEditPanel.ResumeLayout();
            this.ResumeLayout();

            UpdateGUI();
        }

        /// <summary>
        /// Shortens text in place until it fits the control's MaximumSize.Width. First, if the text
        /// contains "::", everything up to the last "::" is replaced by "...". Then single
        /// characters are cut from the end, with "..." appended and measured each time, until it
        /// fits.
        /// </summary>
        private void FitText(Control control, ref string text)
        {
            Graphics g = control.CreateGraphics();
            SizeF textSize = g.MeasureString(text, control.Font);

            if ((textSize.Width > control.MaximumSize.Width) && (text.LastIndexOf("::") != -1))
            {
                // Example: "Bus::Node::Sig" becomes "...::Sig", keeping only the part after the
                // last "::".
                text = "...::" + text.Substring(text.LastIndexOf("::") + 2);
                textSize = g.MeasureString(text, control.Font);
            }
            if (textSize.Width > control.MaximumSize.Width)
            {
                // Each pass measures the shortened text plus "..." so the final suffix is counted.
                // Example: if "...::Signa..." is still too wide, the next candidate is
                // "...::Sign...".
                do
                {
                    text = text.Substring(0, text.Length - 1);
                    textSize = g.MeasureString(text + "...", control.Font);
                }
                while (textSize.Width > control.MaximumSize.Width);
                text = text + "...";
            }
            g.Dispose();
        }

        /// <summary>
        /// Refreshes every display element from the selected symbol's StaticSymbolInformation and
        /// works out which panels and buttons are enabled; with no symbol selected it leaves the
        /// GUI unchanged.
        /// </summary>
        private void UpdateGUI()
        {
            StaticSymbolInformation ssi = null;

            if (this.SelectedSymbol == null)
            {
                return;
            }

            ssi = this.SelectedSymbol.StaticSymbolInformation;

            // Clears any leftover "invalid value" icons from an earlier symbol's arithmetic input.
            mInvalidFactorProvider.SetError(mDivButton, "");
            mInvalidFactorProvider.SetError(mMultButton, "");
            mInvalidOffsetProvider.SetError(mAddButton, "");
            mInvalidOffsetProvider.SetError(mSubButton, "");

            mMaxBox.Text = ssi.DBMaxValue;
            mMinBox.Text = ssi.DBMinValue;
            mCycleBox.Text = ssi.CycleTime;

            // Name
            UpdateSymbolName();

            // Unit
            string unit = ssi.Unit;
            // Each unit label is fitted against its own MaximumSize, so the same unit can be
            // shortened differently per label. Min and max share the result fitted for mMinVUnit.
            FitText(mCVUnit, ref unit);
            mCVUnit.Text = unit;

            unit = ssi.Unit;
            FitText(mMinVUnit, ref unit);
            mMinVUnit.Text = mMaxVUnit.Text = unit;

            unit = ssi.Unit;
            FitText(mDVUnit, ref unit);
            mDVUnit.Text = unit;


            //Default
            bool HasValueTableAvailable = ssi.ValueTableAvailable;
            // Symbols with a value table show the table text as default. The numeric default is
            // shown otherwise, and then repeated sending is enabled on the edit text box.
            if (HasValueTableAvailable)
            {
                mDefaultBox.Text = ssi.DefaultVtValue;
            }
            else
            {
                mDefaultBox.Text = ssi.DefaultValue;

                mEditMonitorTextBox.RepetitiveSendingAllowed = true;
            }

            mCurrenValuePanel.Enabled = true;

            // Value-table and string symbols have no numeric scale, so the track bar and the
            // factor and offset arithmetic are switched off for them.
            bool notNumeric = HasValueTableAvailable || (SymbolValueType.vtString == this.SelectedSymbol.SymbolDataType);
            mMonitorTrackBar.Enabled = !notNumeric;
            mFactorBox.Enabled = !notNumeric;
            mOffsetBox.Enabled = !notNumeric;
            mMultButton.Enabled = !notNumeric;
            mDivButton.Enabled = !notNumeric;
            mAddButton.Enabled = !notNumeric;
            mSubButton.Enabled = !notNumeric;


            // deactivate CV and EW if selected symbol is unknown or not supported or ...
            bool disabled = !this.SelectedSymbol.IsSupported || (this.SelectedSymbol.SymbolDataType == SymbolValueType.vtUnknown);
            // A supported symbol whose controls could not be connected is treated as disabled too.
            // Its warning is replaced by the "undefined symbol" text, which SetTooltips then
            // shows.
            if (!mControlsConnected && !disabled)
            {
                disabled = true;
                ssi.Warning = Vector.CANoe.SymbolMonitor.Properties.Resources.UndefinedSymbol + "\r\n";
            }
            mCurrenValuePanel.Enabled = !disabled;
            mDefaultButton.Enabled = !disabled;

            // Read-only symbols keep their current value visible but lose the edit panel.
            disabled = disabled || this.SelectedSymbol.IsReadOnly;
            mEditPanel.Enabled = !disabled;
            // A default value of "-" disables the default button even when the symbol is otherwise
            // editable.
            if (this.SelectedSymbol.StaticSymbolInformation.DefaultValue.Equals("-"))
            {
                mDefaultButton.Enabled = false;
            }


            // Description
            string description = ssi.Description;
            FitText(mDescription, ref description);
            mDescription.Text = description;


            // Image
            UpdateSymbolImage();

            // ToolTips
            SetTooltips();
        }

        /// <summary>
        /// Builds a fresh StaticSymbolInformation for the selected symbol, sets the symbol's
        /// IsReadOnly flag and stores the result back on the symbol. Each later warning assignment
        /// replaces an earlier one rather than adding to it.
        /// </summary>
        private void ExtractStaticSymbolInformation()
        {
            if (this.SelectedSymbol == null)
            {
                return;
            }

            StaticSymbolInformation staticSymbolInformation = new StaticSymbolInformation();

            bool readOnly = false;
            // Only database-backed types are filled by DBInfoExtractor, which also reports
            // read-only. Function bus ports and CAPL functions get only a warning, and other types
            // get an empty information object.
            switch (this.SelectedSymbol.Type)
            {
                case ValueObjectType.Signal:
                case ValueObjectType.SystemVariable:
                case ValueObjectType.EnvironmentVariable:
                case ValueObjectType.SystemVariableMember:
                case ValueObjectType.Ethernet:
                    mDBInfoExtractor.GetStaticSymbolInformation(this.SelectedSymbol, ref staticSymbolInformation, out readOnly);
                    break;
                case ValueObjectType.CAPLFunctionBusPort:
                    staticSymbolInformation.Warning = Vector.CANoe.SymbolMonitor.Properties.Resources.NotSupportedCO;
                    readOnly = false;
                    break;
                case ValueObjectType.CAPLFunction:
                    staticSymbolInformation.Warning = Vector.CANoe.SymbolMonitor.Properties.Resources.NotAllowedSymbolType;
                    readOnly = false;
                    break;
                default:
                    readOnly = false;
                    break;
            }

            this.SelectedSymbol.IsReadOnly = readOnly;

            if (this.SelectedSymbol.IsReadOnly)
            {
                staticSymbolInformation.Warning = Vector.CANoe.SymbolMonitor.Properties.Resources.ReadOnly + "\r\n";
            }


            // This check runs last, so its warning wins. Example: a read-only signal with value
            // type vtUnknown ends up with only the NotAllowedSymbolValueType warning.
            if (this.SelectedSymbol.Type != ValueObjectType.CAPLFunction &&
                this.SelectedSymbol.SymbolDataType == SymbolValueType.vtUnknown)
            {
                staticSymbolInformation.Warning = Vector.CANoe.SymbolMonitor.Properties.Resources.NotAllowedSymbolValueType + "\r\n";
            }


            this.SelectedSymbol.StaticSymbolInformation = staticSymbolInformation;
        }

        /// <summary>
        /// Returns the type label used as the tooltip title. Ethernet shares the signal label, and
        /// CAPL functions and any other type get an empty title.
        /// </summary>
        private string GetSymbolTypeName()
        {
            if (this.SelectedSymbol == null)
            {
                return "";
            }

            switch (this.SelectedSymbol.Type)
            {
                case ValueObjectType.Signal:
                    return Vector.CANoe.SymbolMonitor.Properties.Resources.SignalType;
                case ValueObjectType.EnvironmentVariable:
                    return Vector.CANoe.SymbolMonitor.Properties.Resources.EVType;
                case ValueObjectType.SystemVariable:
                    return Vector.CANoe.SymbolMonitor.Properties.Resources.SVType;
                case ValueObjectType.SystemVariableMember:
                    return Vector.CANoe.SymbolMonitor.Properties.Resources.SVMemberType;
                case ValueObjectType.Ethernet:
                    return Vector.CANoe.SymbolMonitor.Properties.Resources.SignalType;
                case ValueObjectType.CAPLFunctionBusPort:
                    return Vector.CANoe.SymbolMonitor.Properties.Resources.FunctionBusPortType;
                default:
                    return "";
            }
        }

        #endregion

        #region Drag & Drop Handling

        /// <summary>
        /// Picks the drop effect once per drag entry. Drags that DataExchangeServer reports as in
        /// progress, or whose data has no recognized transfer format, are refused.
        /// </summary>
        private void SymbolMonitor_DragOver(object sender, DragEventArgs e)
        {
            if (!mIsDragOver)
            {
                mIsDragOver = true;

                // prevent from dragging from CANoe's panel first button control
                if (DataExchangeServer.DragInProgress ||
                   (TransferFormat.UNKNOWN == DragAndDrop.ExtractTransferFormat((DataObject)e.Data)))
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }

        /// <summary>
        /// Replaces the selected symbol with the one carried by the dropped data. Any exception
        /// from decoding or selection is swallowed, so a failed drop leaves the current symbol in
        /// place.
        /// </summary>
        private void SymbolMonitor_DragDrop(object sender, DragEventArgs e)
        {
            mIsDragOver = false;

            if ((e.Effect == DragDropEffects.Copy) ||
                (e.Effect == DragDropEffects.Move))
            {
                IDataObject dataObject = (DataObject)e.Data;

                try
                {
                    int transferFormat = DragAndDrop.ExtractTransferFormat(dataObject);
                    // Only these transfer formats are handed to DragAndDrop.Drop; any other format
                    // is ignored without changing the selection.
                    if ((transferFormat == TransferFormat.LIST) ||
                        (transferFormat == 1) ||
                        (transferFormat == 9) ||
                        (transferFormat == 3) ||
                        (transferFormat == 37) ||
                        (transferFormat == 30))
                    {
                        if (dataObject != null)
                        {
                            DragAndDrop.Drop(dataObject, mDataExchangeClient);
                            // If the drop yields no symbol, the selection and the GUI stay as they
                            // were.
                            if (mDataExchangeClient.SelectedSymbol == null)
                            {
                                return;
                            }

                            this.SelectedSymbol = mDataExchangeClient.SelectedSymbol;

                            UpdateSelectedSymbol(true);

                            e.Effect = DragDropEffects.Copy;
                        }
                    }
                }
                catch (Exception)
                {
                    // nothing to do.
                }
            }
        }

        private void SymbolMonitor_DragLeave(object sender, EventArgs e)
        {
            mIsDragOver = false;
        }

        /// <summary>
        /// supports dragging from symbol monitor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SymbolMonitor_MouseDown(object sender, MouseEventArgs e)
        {
            // Starts dragging the current symbol out of the monitor. It is also wired to the
            // symbol label's MouseDown, so the name label can serve as a drag source.
            mIsDragOver = false;
            DataExchangeServer.DragData(this.SelectedSymbol);
        }
        #endregion

        #region ISymbolControl Members

        /// <summary>
        /// Fetches the symbol service and fills the control list. A missing ServiceContainer
        /// throws, while a missing symbol service only leaves mSymbolService null. Each call
        /// appends the four controls to the list again.
        /// </summary>
        public void Initialize(string fileName, ref IList<GeneralError> errors)
        {
            // ServiceContainer: get symbol service.
            if (ServiceContainer.Instance() == null)
            {
                throw new Exception("PanelRuntime ServiceContainer must not be null.");
            }

            this.mSymbolService = ServiceContainer.Instance().GetService(typeof(ISymbolService)) as ISymbolService;


            // initialize all controls
            this.mSymbolMonitorControls.Add(mDisplayMonitorTextBox);
            this.mSymbolMonitorControls.Add(mEditMonitorTextBox);
            this.mSymbolMonitorControls.Add(mMonitorComboBox);
            this.mSymbolMonitorControls.Add(mMonitorTrackBar);

            mControlsConnected = false;

            ReconnectPanelControl();
        }

        /// <summary>
        /// The error-provider, signal-generator and value-not-set hooks below do nothing or return
        /// neutral values; of these indicators only the pending state (SetPendingState) is shown.
        /// </summary>
        public void AddControlErrorProvider(IPanelControl panelControl, string message)
        {
        }

        public void RemoveControlErrorProvider(IPanelControl panelControl)
        {
        }

        public ISignalGeneratorStateController AddOrUpdateSignalGeneratorController(ISymbolControl control, string symbolName, int uniqueId, SignalGeneratorState state)
        {
            return null;
        }

        public void RemoveSignalGeneratorController(ISignalGeneratorStateController stateController, int uniqueId)
        {
        }

        public bool ShowValueNotSetIndicators
        {
            get { return false; }
            set { }
        }

        public void AddControlValueNotSetIndicatorProvider(IPanelControl panelControl)
        {
        }

        public void RemoveControlValueNotSetIndicatorProvider(IPanelControl panelControl)
        {
        }

        public UserControl PanelUserControl { get { return null; } }
        #endregion

        #region private methods

        /// <summary>
        /// Unregisters the whole panel, and with it every registered control, from the symbol
        /// service.
        /// </summary>
        private void DoDeinitialize()
        {
            if (this.mSymbolService != null)
            {
                this.mSymbolService.UnregisterPanel(this);
            }
        }

        private void SelectedSymbolDisplayNameChanged(object sender, EventArgs e)
        {
            UpdateSymbolName();
        }

        /// <summary>
        /// When the database goes away, the controls are unregistered and marked disconnected; the
        /// GUI is refreshed on the next UpdateSelectedSymbol.
        /// </summary>
        private void OnDatabaseDisconnect(object sender, EventArgs e)
        {
            this.DisconnectPanelControl();
        }

        /// <summary>
        /// The symbol's data is refreshed from its value object first, so the full disconnect,
        /// re-extract and reconnect cycle works on current data.
        /// </summary>
        private void OnDatabaseReconnect(object sender, EventArgs e)
        {
            if (mSelectedSymbol != null)
            {
                mSelectedSymbol.UpdateDataFromValueObject();
            }
            UpdateSelectedSymbol(true);
        }
        #endregion


        #region Members of	IHostPanel

        public IntPtr WindowHandle
        {
            get { return this.Handle; }
        }

        public System.Drawing.Color BackgroundColor
        {
            get { return BackColor; }
        }

        public bool ShowSignalGeneratorsInPanel
        {
            get { return false; }
            set { }
        }

        public void DisplayErrorProvider()
        {
        }


        #endregion


        #region Skin Files

        public string PanelFile
        {
            get { return ""; }
            set { }
        }

        public Vector.CANalyzer.Panels.Common.Symbol SymbolHitTest(System.Drawing.Point point)
        {
            return null;
        }

        public string PanelName
        {
            get { return ""; }
            set { }
        }

        public bool ShowSymbolTooltips { set { } }

        public ISignalGeneratorStateController AddSignalGeneratorController(ISymbolControl control)
        {
            return null;
        }

        public void RemoveSignalGeneratorController(ISignalGeneratorStateController stateController)
        {
        }

        /// <summary>
        /// A unit size converted to SizeF, so the hosted controls are not scaled.
        /// </summary>
        public SizeF ScaleFactor
        {
            get { return new Size(1, 1); }
        }

        public bool PanelNameChanged { get { return false; } set { } }

        public bool IsDeserializing { get { return false; } set { } }
        #endregion

        #region IPanel Members


        public void ConsistencyCheck(ref IList<ControlError> errors)
        {
        }


        public int ControlsCount { get { return 1; } }


        public event EventHandler DeserializeEnds;

        /// <summary>
        /// Raises DeserializeEnds with null event arguments.
        /// </summary>
        public void DeserializeIsEnding()
        {
            if (this.DeserializeEnds != null)
            {
                this.DeserializeEnds(this, null);
            }
        }

        public void AssignTooltip(Control control, ISymbolControl symbolControl)
        {
        }

        public void OnPanelNameUpdated()
        {
            if (this.PanelNameUpdated != null)
            {
                this.PanelNameUpdated(this, null);
            }
        }

        public event EventHandler PanelNameUpdated;

        /// <summary>
        /// The vControl argument is ignored: the pending indicator always sits on the edit text
        /// box, shown at its middle right when pending and cleared otherwise.
        /// </summary>
        public void SetPendingState(ISymbolControl vControl, bool pendingState)
        {
            Control control = this.mEditMonitorTextBox;

            if (control != null)
            {
                if (pendingState)
                {
                    this.mPendingStateProvider.SetError(control, Vector.CANoe.SymbolMonitor.Properties.Resources.NotOnBus);
                    this.mPendingStateProvider.SetIconAlignment(control, ErrorIconAlignment.MiddleRight);
                }
                else
                {
                    this.mPendingStateProvider.SetError(control, "");
                }
            }
        }
        #endregion
        #region Members of	IPanel

        /// <summary>
        /// The explicit IPanel events forward to the matching Control events, so IPanel subscribers
        /// get the control's own handle creation and double clicks.
        /// </summary>
        event EventHandler IPanel.HandleCreated
        {
            add { this.HandleCreated += value; }
            remove { this.HandleCreated -= value; }
        }

        event MouseEventHandler IPanel.MouseDoubleClick
        {
            add { this.MouseDoubleClick += value; }
            remove { this.MouseDoubleClick -= value; }
        }
        #endregion

        /// <summary>
        /// Only unregisters and clears the connection flag; the enabled state of the controls is
        /// left for UpdateGUI and ReconnectPanelControl to set.
        /// </summary>
        private void DisconnectPanelControl()
        {
            this.DoDeinitialize();

            mControlsConnected = false;
        }

        /// <summary>
        /// True only while the last ReconnectPanelControl found a runtime symbol for every symbol
        /// control; UpdateGUI disables the value panels when it is false.
        /// </summary>
        private bool mControlsConnected = false;

        /// <summary>
        /// Registers each symbol control for the selected symbol and pushes the current value into
        /// it. Unsupported symbols only clear the pending indicator and leave the flag as it was.
        /// </summary>
        private void ReconnectPanelControl()
        {
            if (this.SelectedSymbol == null)
            {
                return;
            }

            if (!this.SelectedSymbol.IsSupported)
            {
                this.SetPendingState(this.mEditMonitorTextBox, false);
                return;
            }

            mEditPanel.Enabled = true;
            mCurrenValuePanel.Enabled = true;

            mControlsConnected = true;

            // register all symbol controls to the panel
            foreach (IPanelControl panelControl in this.mSymbolMonitorControls)
            {
                ISymbolControl symbolControl = panelControl as ISymbolControl;

                if (symbolControl != null)
                {
                    // Each control gets its own new configuration, which is stored under the
                    // "Symbol" key and also used to register the control with the service.
                    SymbolConfiguration configuration = this.SelectedSymbol.CreateSymbolConfiguration();

                    symbolControl.SymbolChanged("Symbol", configuration, null, false);

                    this.SetPendingState(symbolControl, false);

                    if (this.mSymbolService != null)
                    {
                        this.mSymbolService.RegisterControl(this, symbolControl, "Symbol", configuration);
                    }
                }

                // Initialize is called for every panel control, even one that is not an
                // ISymbolControl, and it runs after registration.
                panelControl.Initialize(this);

                if (symbolControl != null)
                {
                    // The runtime symbol is looked up through the configuration just stored under
                    // "Symbol". When it is found, the control gets the current value at once
                    // instead of waiting for the next update.
                    Symbol curSymbol = symbolControl.GetRuntimeSymbol(symbolControl.GetSymbolConfiguration("Symbol"));
                    if (curSymbol != null)
                    {
                        Control control = symbolControl as Control;
                        control.Enabled = true;

                        symbolControl.OnRxValue(curSymbol);
                    }
                    else
                    {
                        // One control without a runtime symbol is enough to mark the whole monitor
                        // as not connected, which makes UpdateGUI add the "undefined symbol"
                        // warning.
                        Control control = symbolControl as Control;
                        control.Enabled = false;
                        mControlsConnected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a value type to the panel data type: double and float both become dtFloat, long
        /// becomes dtInt, string becomes dtString, and anything else becomes dtUnknown.
        /// </summary>
        private SymbolDataTypes GetPanelSymbolDataType(SymbolValueType variableType)
        {
            switch (variableType)
            {
                case SymbolValueType.vtDouble:
                case SymbolValueType.vtFloat:
                    return SymbolDataTypes.dtFloat;
                case SymbolValueType.vtLong:
                    return SymbolDataTypes.dtInt;
                case SymbolValueType.vtString:
                    return SymbolDataTypes.dtString;
                default:
                    return SymbolDataTypes.dtUnknown;
            }
        }

        /// <summary>
        /// Sets explicit commit on the three editing controls; the display-only text box is left
        /// alone. The commit button is enabled only while explicit commit is on.
        /// </summary>
        private void ApplyExplicitCommit(bool explicitCommitEnabled)
        {
            mEditMonitorTextBox.ExplicitCommitEnabled = explicitCommitEnabled;
            mMonitorTrackBar.ExplicitCommitEnabled = explicitCommitEnabled;
            mMonitorComboBox.ExplicitCommitEnabled = explicitCommitEnabled;

            this.mCommitButton.Enabled = explicitCommitEnabled;
        }

        /// <summary>
        /// Applies the pending edit through the control that edits this kind of symbol: the combo
        /// box for value-table symbols, the edit text box otherwise.
        /// </summary>
        private void mCommitButton_Click(object sender, EventArgs e)
        {
            if (this.SelectedSymbol == null)
            {
                return;
            }

            if (!this.SelectedSymbol.StaticSymbolInformation.ValueTableAvailable)
            {
                mEditMonitorTextBox.ApplyValue();
            }
            else
            {
                mMonitorComboBox.ApplyValue();
            }
        }

        /// <summary>
        /// An empty factor box makes the press do nothing. Otherwise the factor errors are cleared,
        /// the step runs once right away, and the timer repeats it until MouseUp or KeyUp calls
        /// StopEditValuePeriodically.
        /// </summary>
        private void mMultButton_Down(object sender, EventArgs e)
        {
            if (mFactorBox.Text.Length == 0)
            {
                return;
            }

            mInvalidFactorProvider.SetError(this.mDivButton, "");
            mInvalidFactorProvider.SetError(this.mMultButton, "");

            mMathOp = MathOp.moMult;
            EditValuePeriodically(this, new System.EventArgs());
        }

        private void mDivButton_Down(object sender, EventArgs e)
        {
            if (mFactorBox.Text.Length == 0) return;

            mInvalidFactorProvider.SetError(this.mDivButton, "");
            mInvalidFactorProvider.SetError(this.mMultButton, "");

            mMathOp = MathOp.moDiv;
            EditValuePeriodically(this, new System.EventArgs());
        }

        private void mAddButton_Down(object sender, EventArgs e)
        {
            if (mOffsetBox.Text.Length == 0) return;

            mInvalidOffsetProvider.SetError(this.mAddButton, "");
            mInvalidOffsetProvider.SetError(this.mSubButton, "");

            mMathOp = MathOp.moInc;
            EditValuePeriodically(this, new System.EventArgs());
        }

        private void mSubButton_Down(object sender, EventArgs e)
        {
            if (mOffsetBox.Text.Length == 0) return;

            mMathOp = MathOp.moDec;

            mInvalidOffsetProvider.SetError(this.mAddButton, "");
            mInvalidOffsetProvider.SetError(this.mSubButton, "");

            EditValuePeriodically(this, new System.EventArgs());
        }

        /// <summary>
        /// Runs one arithmetic step on the edit text box. The factor and offset are parsed with the
        /// current culture's number format, and the timer is started only when parsing succeeds.
        /// </summary>
        private void EditValuePeriodically(object sender, EventArgs e)
        {
            string strFactor = mFactorBox.Text;
            string strOffset = mOffsetBox.Text;

            bool startTimer = false;

            switch (this.mMathOp)
            {
                case MathOp.moMult:
                    double m;
                    if (Double.TryParse(strFactor, out m))
                    {
                        startTimer = true;
                        mEditMonitorTextBox.MultiplyValue(m);
                    }
                    else
                    {
                        mInvalidFactorProvider.SetError(this.mMultButton, global::Vector.CANoe.SymbolMonitor.Properties.Resources.InvalidValue);
                        mInvalidFactorProvider.SetIconAlignment(this.mMultButton, ErrorIconAlignment.MiddleRight);
                    }
                    break;
                case MathOp.moDiv:
                    double d;
                    // Division is done by multiplying with the reciprocal, and a zero factor is
                    // reported as invalid. Example: factor 4 gives MultiplyValue(0.25).
                    if (Double.TryParse(strFactor, out d) &&
                        d != 0)
                    {
                        startTimer = true;
                        mEditMonitorTextBox.MultiplyValue(1 / d);
                    }
                    else
                    {
                        mInvalidFactorProvider.SetError(this.mDivButton, global::Vector.CANoe.SymbolMonitor.Properties.Resources.InvalidValue);
                        mInvalidFactorProvider.SetIconAlignment(this.mDivButton, ErrorIconAlignment.MiddleLeft);
                    }
                    break;
                case MathOp.moInc:
                    double i;
                    if (Double.TryParse(strOffset, out i))
                    {
                        startTimer = true;
                        mEditMonitorTextBox.IncrementValue(i);
                    }
                    else
                    {
                        mInvalidOffsetProvider.SetError(this.mAddButton, global::Vector.CANoe.SymbolMonitor.Properties.Resources.InvalidValue);
                        mInvalidOffsetProvider.SetIconAlignment(this.mAddButton, ErrorIconAlignment.MiddleRight);
                    }
                    break;
                case MathOp.moDec:
                    double o;
                    if (Double.TryParse(strOffset, out o))
                    {
                        startTimer = true;
                        // Subtraction is done by incrementing with the negated offset. Example:
                        // offset 2.5 gives IncrementValue(-2.5).
                        mEditMonitorTextBox.IncrementValue(-o);
                    }
                    else
                    {
                        mInvalidOffsetProvider.SetError(this.mSubButton, global::Vector.CANoe.SymbolMonitor.Properties.Resources.InvalidValue);
                        mInvalidOffsetProvider.SetIconAlignment(this.mSubButton, ErrorIconAlignment.MiddleLeft);
                    }
                    break;
            }

            if (startTimer)
            {
                // to avoid flooding we send the next value after a "short" break
                mEditTimer.Start();
            }
        }

        /// <summary>
        /// Wired to MouseUp and KeyUp of all four arithmetic buttons. It stops repeating and resets
        /// the step, so a stray tick does nothing.
        /// </summary>
        private void StopEditValuePeriodically(object sender, EventArgs e)
        {
            mEditTimer.Stop();
            mMathOp = MathOp.moNotDefined;
        }


        /// <summary>
        /// Sends the numeric DefaultValue to the combo box for value-table symbols and to the edit
        /// text box otherwise.
        /// </summary>
        private void mDefaultButton_Down(object sender, EventArgs e)
        {
            if (this.SelectedSymbol == null)
            {
                return;
            }

            if (!this.SelectedSymbol.StaticSymbolInformation.ValueTableAvailable)
            {
                mEditMonitorTextBox.SetDefaultValue(this.SelectedSymbol.StaticSymbolInformation.DefaultValue);
            }
            else
            {
                mMonitorComboBox.SetDefaultValue(this.SelectedSymbol.StaticSymbolInformation.DefaultValue);
            }
        }

        private void mExplicitCommit_CheckedChanged(object sender, EventArgs e)
        {
            bool explicitCommitEnabled = mExplicitCommit.Checked;
            ApplyExplicitCommit(explicitCommitEnabled);
        }

        private void mHelpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Opens the fixed help topic; nothing happens when no application is set.
        /// </summary>
        private void ShowHelp()
        {
            if (mApplication != null)
            {
                mApplication.ShowHelp(13980u);
            }
        }

        /// <summary>
        /// Only raises CloseButtonPressed; closing is left to whoever handles the event.
        /// </summary>
        private void mCloseButton_Click(object sender, EventArgs e)
        {
            if (this.CloseButtonPressed != null)
            {
                this.CloseButtonPressed(this, new EventArgs());
            }
        }

        /// <summary>
        /// Shows a name shortened to fit the label's inner width, or the "invalid selection" text
        /// for unsupported symbols. Example: a label 200 pixels wide with left and right margins of
        /// 3 allows 194 pixels.
        /// </summary>
        private void UpdateSymbolName()
        {
            if (this.SelectedSymbol == null)
            {
                return;
            }

            if (this.SelectedSymbol.IsSupported)
            {
                Graphics graphics = mSymbolLabel.CreateGraphics();
                int maxLength = mSymbolLabel.Width - mSymbolLabel.Margin.Left - mSymbolLabel.Margin.Right;
                mSymbolLabel.Text = this.SelectedSymbol.GetShortenedNameForDisplay(graphics, mSymbolLabel.Font, maxLength);
                graphics.Dispose();
            }
            else
            {
                mSymbolLabel.Text = Vector.CANoe.SymbolMonitor.Properties.Resources.InvalidSymbolSelection;
            }
        }

        /// <summary>
        /// The symbol tooltip carries the type name as its title and the long name as its text,
        /// with any warning added on a new line. The unit and description tooltips show the full
        /// text that FitText may have shortened on the labels.
        /// </summary>
        private void SetTooltips()
        {
            if (this.SelectedSymbol == null)
            {
                return;
            }

            string text;
            string tooltip = "";

            // Unsupported symbols get no title, only the "invalid selection" text plus any
            // warning.
            if (this.SelectedSymbol.IsSupported)
            {
                tooltip = GetSymbolTypeName();
                text = this.SelectedSymbol.LongName;
            }
            else
            {
                text = Vector.CANoe.SymbolMonitor.Properties.Resources.InvalidSymbolSelection;
            }
            string warning = this.SelectedSymbol.StaticSymbolInformation.Warning;
            if (!warning.Equals(""))
            {
                text = text + "\r\n" + warning;
            }


            mSymbolToolTip.ToolTipTitle = tooltip;
            mSymbolToolTip.SetToolTip(mSymbolLabel, text);

            string unit = this.SelectedSymbol.StaticSymbolInformation.Unit;
            mToolTip.SetToolTip(mCVUnit, unit);
            mToolTip.SetToolTip(mDVUnit, unit);
            mToolTip.SetToolTip(mMinVUnit, unit);
            mToolTip.SetToolTip(mMaxVUnit, unit);

            mToolTip.SetToolTip(mDescription, this.SelectedSymbol.StaticSymbolInformation.Description);
        }

        /// <summary>
        /// Types without a case here, such as CAPL functions and function bus ports, clear the
        /// image.
        /// </summary>
        private void UpdateSymbolImage()
        {
            if (this.SelectedSymbol == null)
            {
                return;
            }

            Image image = null;

            switch (this.SelectedSymbol.Type)
            {
                case ValueObjectType.Signal:
                    {
                        image = global::Vector.CANoe.SymbolMonitor.Properties.Resources.SignalImage;
                    }
                    break;
                case ValueObjectType.EnvironmentVariable:
                    {
                        image = global::Vector.CANoe.SymbolMonitor.Properties.Resources.EnvVarImage;
                    }
                    break;
                case ValueObjectType.SystemVariable:
                    {
                        image = global::Vector.CANoe.SymbolMonitor.Properties.Resources.SysVarImage;
                    }
                    break;
                case ValueObjectType.SystemVariableMember:
                    {
                        image = global::Vector.CANoe.SymbolMonitor.Properties.Resources.SysVarMemberImage;
                    }
                    break;
                case ValueObjectType.Ethernet:
                    {
                        image = global::Vector.CANoe.SymbolMonitor.Properties.Resources.SignalEthernet;
                    }
                    break;

            }

            mSymbolImage.Image = image;
        }

        /// <summary>
        /// manage forward/backward tabbing and keyselection
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // Tab without modifiers moves forward and Shift+Tab moves backward, wrapping through
            // nested tab stops. The result of SelectNextControl tells the caller whether the key
            // was handled.
            if (m.Msg == WM_KEYDOWN)
            {
                if ((int)m.WParam == (int)Keys.Tab)
                {
                    Control activeControl = this.ActiveControl;
                    if (ModifierKeys == Keys.None)
                    {
                        bool selectedControl = this.SelectNextControl(activeControl, true, true, true, true);
                        // After moving, the focus rectangle of the newly active control is shown.
                        this.MakeFocusVisible(this.ActiveControl);
                        return selectedControl;
                    }
                    else if (ModifierKeys == Keys.Shift)
                    {
                        bool selectedControl = this.SelectNextControl(activeControl, false, true, true, true);
                        this.MakeFocusVisible(this.ActiveControl);
                        return selectedControl;
                    }
                }
            }

            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Space without modifiers acts like a mouse press. Together with the KeyUp handler this
        /// lets a held Space key repeat the step.
        /// </summary>
        private void mDivButton_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (ModifierKeys == Keys.None)
            {
                if (e.KeyCode == Keys.Space)
                {
                    mDivButton_Down(sender, e);
                }
            }
        }

        private void mMultButton_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (ModifierKeys == Keys.None)
            {
                if (e.KeyCode == Keys.Space)
                {
                    mMultButton_Down(sender, e);
                }
            }
        }

        private void mSubButton_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (ModifierKeys == Keys.None)
            {
                if (e.KeyCode == Keys.Space)
                {
                    mSubButton_Down(sender, e);
                }
            }
        }

        private void mAddButton_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (ModifierKeys == Keys.None)
            {
                if (e.KeyCode == Keys.Space)
                {
                    mAddButton_Down(sender, e);
                }
            }
        }


        /// <summary>
        /// Space without modifiers sets the default value, just as a mouse press does.
        /// </summary>
        private void mDefaultButton_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (ModifierKeys == Keys.None)
            {
                if (e.KeyCode == Keys.Space)
                {
                    mDefaultButton_Down(sender, e);
                }
            }
        }


        private void mCommitButton_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (ModifierKeys == Keys.None)
            {
                if (e.KeyCode == Keys.Space)
                {
                    mCommitButton_Click(sender, e);
                }
            }
        }

        private void mCloseButton_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (ModifierKeys == Keys.None)
            {
                if (e.KeyCode == Keys.Space)
                {
                    mCloseButton_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Needed to show focusrectangles in winxp themes
        /// </summary>
        /// <param name="c">Control for showng focus rectangle</param>
        private void MakeFocusVisible(System.Windows.Forms.Control c)
        {
            // The flag goes in the high word and the action in the low word: 1 << 16 | 2 =
            // 0x10002.
            int i = UISF_HIDEFOCUS << 16 | UIS_CLEAR;
            Win32PND3.SendMessage(c.Handle, WM_CHANGEUISTATE, i, 0);
        }

        /// <summary>
        /// Pushes the cached static information into the controls again after a resize, without
        /// unregistering or re-extracting.
        /// </summary>
        private void SymbolMonitor_SizeChanged(object sender, EventArgs e)
        {
            this.UpdateSelectedSymbol(false);
        }


        /// <summary>
        /// Disposes the pending icon and the components, and clears SelectedSymbol, which disposes
        /// the owned symbol and unsubscribes it. Then it detaches the timer and database handlers
        /// and clears the static instance so Instance can build a new one.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mPendingStateProvider.Icon.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }

                this.SelectedSymbol = null;
                mEditTimer.Tick -= new EventHandler(EditValuePeriodically);

                if (this.mSymbolService != null)
                {
                    // Removing a handler that is not subscribed has no effect in C#, so repeating
                    // the unsubscription here after the setter is harmless.
                    this.mSymbolService.DatabaseDisconnect -= new EventHandler(OnDatabaseDisconnect);
                    this.mSymbolService.DatabaseReconnect -= new EventHandler(OnDatabaseReconnect);
                }

                mSymbolMonitor = null;
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Owns the tooltips and error providers created in InitializeComponent and is disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelValue;
        private System.Windows.Forms.Label labelEdit;
        private System.Windows.Forms.Button mCommitButton;
        private NumericTextBox mFactorBox;
        private System.Windows.Forms.CheckBox mExplicitCommit;
        private System.Windows.Forms.Button mDivButton;
        private System.Windows.Forms.Button mMultButton;
        private NumericTextBox mOffsetBox;
        private System.Windows.Forms.Button mSubButton;
        private System.Windows.Forms.Button mAddButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button mDefaultButton;
        private System.Windows.Forms.Label min;
        private System.Windows.Forms.TextBox mMinBox;
        private System.Windows.Forms.Label max;
        private System.Windows.Forms.TextBox mMaxBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox mCycleBox;
        /// <summary>
        /// The display, edit, track bar and combo box controls are the four entries of
        /// mSymbolMonitorControls; each accepts drops, which go to SymbolMonitor_DragDrop.
        /// </summary>
        private TextBoxControl mDisplayMonitorTextBox;
        private TextBoxControl mEditMonitorTextBox;
        private TrackBarControl mMonitorTrackBar;
        private ComboBoxControl mMonitorComboBox;
        private System.Windows.Forms.Label mCVUnit;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label mMaxVUnit;
        private System.Windows.Forms.Label mMinVUnit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ErrorProvider mPendingStateProvider;
        private System.Windows.Forms.ToolTip mSymbolToolTip;
        private System.Windows.Forms.Button mHelpButton;
        private System.Windows.Forms.Button mCloseButton;
        private System.Windows.Forms.TextBox mDefaultBox;
        private System.Windows.Forms.Panel mEditPanel;
        private System.Windows.Forms.Panel mAttributesPanel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel mCurrenValuePanel;
        private System.Windows.Forms.Label mSymbolLabel;
        private System.Windows.Forms.Label mDVUnit;
        private System.Windows.Forms.Label mDescription;
        private System.Windows.Forms.ToolTip mToolTip;
        private System.Windows.Forms.PictureBox mSymbolImage;
        private System.Windows.Forms.Panel mButtonPanel;
        private System.Windows.Forms.ErrorProvider mInvalidOffsetProvider;
        private System.Windows.Forms.ErrorProvider mInvalidFactorProvider;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Vector.CANoe.SymbolMonitor.SymbolMonitor));
            this.labelValue = new System.Windows.Forms.Label();
            this.mCVUnit = new System.Windows.Forms.Label();
            this.labelEdit = new System.Windows.Forms.Label();
            this.mCommitButton = new System.Windows.Forms.Button();
            this.mExplicitCommit = new System.Windows.Forms.CheckBox();
            this.mDivButton = new System.Windows.Forms.Button();
            this.mMultButton = new System.Windows.Forms.Button();
            this.mSubButton = new System.Windows.Forms.Button();
            this.mAddButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.mDefaultButton = new System.Windows.Forms.Button();
            this.min = new System.Windows.Forms.Label();
            this.mMinBox = new System.Windows.Forms.TextBox();
            this.max = new System.Windows.Forms.Label();
            this.mMaxBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.mCycleBox = new System.Windows.Forms.TextBox();
            this.mDefaultBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.mMaxVUnit = new System.Windows.Forms.Label();
            this.mMinVUnit = new System.Windows.Forms.Label();
            this.mPendingStateProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.mHelpButton = new System.Windows.Forms.Button();
            this.mCloseButton = new System.Windows.Forms.Button();
            this.mCurrenValuePanel = new System.Windows.Forms.Panel();
            this.mEditPanel = new System.Windows.Forms.Panel();
            this.mAttributesPanel = new System.Windows.Forms.Panel();
            this.mDescription = new System.Windows.Forms.Label();
            this.mDVUnit = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.mSymbolLabel = new System.Windows.Forms.Label();
            this.mSymbolImage = new System.Windows.Forms.PictureBox();
            this.mButtonPanel = new System.Windows.Forms.Panel();
            this.mSymbolToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mInvalidOffsetProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.mInvalidFactorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.mEditMonitorTextBox = new TextBoxControl();
            this.mMonitorComboBox = new ComboBoxControl();
            this.mMonitorTrackBar = new TrackBarControl();
            this.mFactorBox = new Vector.CANoe.SymbolMonitor.NumericTextBox();
            this.mOffsetBox = new Vector.CANoe.SymbolMonitor.NumericTextBox();
            this.mDisplayMonitorTextBox = new TextBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.mPendingStateProvider)).BeginInit();
            this.mCurrenValuePanel.SuspendLayout();
            this.mEditPanel.SuspendLayout();
            this.mAttributesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mSymbolImage)).BeginInit();
            this.mButtonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mInvalidOffsetProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mInvalidFactorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // labelValue
            // 
            resources.ApplyResources(this.labelValue, "labelValue");
            this.labelValue.Name = "labelValue";
            // 
            // mCVUnit
            // 
            resources.ApplyResources(this.mCVUnit, "mCVUnit");
            this.mCVUnit.Name = "mCVUnit";
            // 
            // labelEdit
            // 
            resources.ApplyResources(this.labelEdit, "labelEdit");
            this.labelEdit.Name = "labelEdit";
            // 
            // mCommitButton
            // 
            this.mCommitButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.mCommitButton, "mCommitButton");
            this.mCommitButton.Name = "mCommitButton";
            this.mCommitButton.UseVisualStyleBackColor = true;
            this.mCommitButton.Click += new System.EventHandler(this.mCommitButton_Click);
            this.mCommitButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mCommitButton_KeyDown);
            // 
            // mExplicitCommit
            // 
            resources.ApplyResources(this.mExplicitCommit, "mExplicitCommit");
            this.mExplicitCommit.Name = "mExplicitCommit";
            this.mExplicitCommit.UseVisualStyleBackColor = true;
            this.mExplicitCommit.CheckedChanged += new System.EventHandler(this.mExplicitCommit_CheckedChanged);
            // 
            // mDivButton
            // 
            this.mDivButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.mDivButton, "mDivButton");
            this.mDivButton.Name = "mDivButton";
            this.mDivButton.UseVisualStyleBackColor = true;
            this.mDivButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mDivButton_KeyDown);
            this.mDivButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.StopEditValuePeriodically);
            this.mDivButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mDivButton_Down);
            this.mDivButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StopEditValuePeriodically);
            // 
            // mMultButton
            // 
            this.mMultButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.mMultButton, "mMultButton");
            this.mMultButton.Name = "mMultButton";
            this.mMultButton.UseVisualStyleBackColor = true;
            this.mMultButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mMultButton_KeyDown);
            this.mMultButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.StopEditValuePeriodically);
            this.mMultButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mMultButton_Down);
            this.mMultButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StopEditValuePeriodically);
            // 
            // mSubButton
            // 
            this.mSubButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.mSubButton, "mSubButton");
            this.mSubButton.Name = "mSubButton";
            this.mSubButton.UseVisualStyleBackColor = true;
            this.mSubButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mSubButton_KeyDown);
            this.mSubButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.StopEditValuePeriodically);
            this.mSubButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mSubButton_Down);
            this.mSubButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StopEditValuePeriodically);
            // 
            // mAddButton
            // 
            this.mAddButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.mAddButton, "mAddButton");
            this.mAddButton.Name = "mAddButton";
            this.mAddButton.UseVisualStyleBackColor = true;
            this.mAddButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mAddButton_KeyDown);
            this.mAddButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.StopEditValuePeriodically);
            this.mAddButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mAddButton_Down);
            this.mAddButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StopEditValuePeriodically);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // mDefaultButton
            // 
            this.mDefaultButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.mDefaultButton, "mDefaultButton");
            this.mDefaultButton.Name = "mDefaultButton";
            this.mDefaultButton.UseVisualStyleBackColor = true;
            this.mDefaultButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mDefaultButton_KeyDown);
            this.mDefaultButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mDefaultButton_Down);
            // 
            // min
            // 
            resources.ApplyResources(this.min, "min");
            this.min.Name = "min";
            // 
            // mMinBox
            // 
            this.mMinBox.BackColor = System.Drawing.SystemColors.Control;
            this.mMinBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.mMinBox, "mMinBox");
            this.mMinBox.Name = "mMinBox";
            this.mMinBox.ReadOnly = true;
            this.mMinBox.TabStop = false;
            // 
            // max
            // 
            resources.ApplyResources(this.max, "max");
            this.max.Name = "max";
            // 
            // mMaxBox
            // 
            this.mMaxBox.BackColor = System.Drawing.SystemColors.Control;
            this.mMaxBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.mMaxBox, "mMaxBox");
            this.mMaxBox.Name = "mMaxBox";
            this.mMaxBox.ReadOnly = true;
            this.mMaxBox.TabStop = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // mCycleBox
            // 
            this.mCycleBox.BackColor = System.Drawing.SystemColors.Control;
            this.mCycleBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.mCycleBox, "mCycleBox");
            this.mCycleBox.Name = "mCycleBox";
            this.mCycleBox.ReadOnly = true;
            this.mCycleBox.TabStop = false;
            // 
            // mDefaultBox
            // 
            this.mDefaultBox.BackColor = System.Drawing.SystemColors.Control;
            this.mDefaultBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.mDefaultBox, "mDefaultBox");
            this.mDefaultBox.Name = "mDefaultBox";
            this.mDefaultBox.ReadOnly = true;
            this.mDefaultBox.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // mMaxVUnit
            // 
            resources.ApplyResources(this.mMaxVUnit, "mMaxVUnit");
            this.mMaxVUnit.Name = "mMaxVUnit";
            // 
            // mMinVUnit
            // 
            resources.ApplyResources(this.mMinVUnit, "mMinVUnit");
            this.mMinVUnit.Name = "mMinVUnit";
            // 
            // mPendingStateProvider
            // 
            this.mPendingStateProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.mPendingStateProvider.ContainerControl = this;
            resources.ApplyResources(this.mPendingStateProvider, "mPendingStateProvider");
            // 
            // mHelpButton
            // 
            resources.ApplyResources(this.mHelpButton, "mHelpButton");
            this.mHelpButton.Name = "mHelpButton";
            this.mHelpButton.UseVisualStyleBackColor = true;
            this.mHelpButton.Click += new System.EventHandler(this.mHelpButton_Click);
            // 
            // mCloseButton
            // 
            resources.ApplyResources(this.mCloseButton, "mCloseButton");
            this.mCloseButton.Name = "mCloseButton";
            this.mCloseButton.UseVisualStyleBackColor = true;
            this.mCloseButton.Click += new System.EventHandler(this.mCloseButton_Click);
            this.mCloseButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mCloseButton_KeyDown);
            // 
            // mCurrenValuePanel
            // 
            resources.ApplyResources(this.mCurrenValuePanel, "mCurrenValuePanel");
            this.mCurrenValuePanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.mCurrenValuePanel.Controls.Add(this.mCVUnit);
            this.mCurrenValuePanel.Controls.Add(this.labelValue);
            this.mCurrenValuePanel.Controls.Add(this.mDisplayMonitorTextBox);
            this.mCurrenValuePanel.Name = "mCurrenValuePanel";
            // 
            // mEditPanel
            // 
            resources.ApplyResources(this.mEditPanel, "mEditPanel");
            this.mEditPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.mEditPanel.Controls.Add(this.mEditMonitorTextBox);
            this.mEditPanel.Controls.Add(this.mDefaultButton);
            this.mEditPanel.Controls.Add(this.mMonitorComboBox);
            this.mEditPanel.Controls.Add(this.mMonitorTrackBar);
            this.mEditPanel.Controls.Add(this.mExplicitCommit);
            this.mEditPanel.Controls.Add(this.label2);
            this.mEditPanel.Controls.Add(this.mFactorBox);
            this.mEditPanel.Controls.Add(this.mDivButton);
            this.mEditPanel.Controls.Add(this.label1);
            this.mEditPanel.Controls.Add(this.mCommitButton);
            this.mEditPanel.Controls.Add(this.mMultButton);
            this.mEditPanel.Controls.Add(this.labelEdit);
            this.mEditPanel.Controls.Add(this.mOffsetBox);
            this.mEditPanel.Controls.Add(this.mSubButton);
            this.mEditPanel.Controls.Add(this.mAddButton);
            this.mEditPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mEditPanel.Name = "mEditPanel";
            // 
            // mAttributesPanel
            // 
            resources.ApplyResources(this.mAttributesPanel, "mAttributesPanel");
            this.mAttributesPanel.BackColor = System.Drawing.SystemColors.Control;
            this.mAttributesPanel.Controls.Add(this.mDescription);
            this.mAttributesPanel.Controls.Add(this.mDVUnit);
            this.mAttributesPanel.Controls.Add(this.label5);
            this.mAttributesPanel.Controls.Add(this.mDefaultBox);
            this.mAttributesPanel.Controls.Add(this.mCycleBox);
            this.mAttributesPanel.Controls.Add(this.label3);
            this.mAttributesPanel.Controls.Add(this.min);
            this.mAttributesPanel.Controls.Add(this.label4);
            this.mAttributesPanel.Controls.Add(this.mMinBox);
            this.mAttributesPanel.Controls.Add(this.mMaxVUnit);
            this.mAttributesPanel.Controls.Add(this.max);
            this.mAttributesPanel.Controls.Add(this.mMinVUnit);
            this.mAttributesPanel.Controls.Add(this.mMaxBox);
            this.mAttributesPanel.Controls.Add(this.label7);
            this.mAttributesPanel.Name = "mAttributesPanel";
            // 
            // mDescription
            // 
            resources.ApplyResources(this.mDescription, "mDescription");
            this.mDescription.Name = "mDescription";
            // 
            // mDVUnit
            // 
            resources.ApplyResources(this.mDVUnit, "mDVUnit");
            this.mDVUnit.Name = "mDVUnit";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // mSymbolLabel
            // 
            resources.ApplyResources(this.mSymbolLabel, "mSymbolLabel");
            this.mSymbolLabel.Name = "mSymbolLabel";
            this.mSymbolLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SymbolMonitor_MouseDown);
            // 
            // mSymbolImage
            // 
            resources.ApplyResources(this.mSymbolImage, "mSymbolImage");
            this.mSymbolImage.Name = "mSymbolImage";
            this.mSymbolImage.TabStop = false;
            // 
            // mButtonPanel
            // 
            resources.ApplyResources(this.mButtonPanel, "mButtonPanel");
            this.mButtonPanel.Controls.Add(this.mCloseButton);
            this.mButtonPanel.Controls.Add(this.mHelpButton);
            this.mButtonPanel.Name = "mButtonPanel";
            // 
            // mSymbolToolTip
            // 
            this.mSymbolToolTip.Tag = "";
            // 
            // mToolTip
            // 
            this.mToolTip.Tag = "";
            // 
            // mInvalidOffsetProvider
            // 
            this.mInvalidOffsetProvider.ContainerControl = this;
            // 
            // mInvalidFactorProvider
            // 
            this.mInvalidFactorProvider.ContainerControl = this;
            // 
            // mEditMonitorTextBox
            // 
            this.mEditMonitorTextBox.AllowDrop = true;
            resources.ApplyResources(this.mEditMonitorTextBox, "mEditMonitorTextBox");
            this.mEditMonitorTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.mEditMonitorTextBox.ControlBorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mEditMonitorTextBox.ControlName = "";
            this.mEditMonitorTextBox.DisplayOnly = false;
            this.mEditMonitorTextBox.EmbeddedControl = null;
            this.mEditMonitorTextBox.ExplicitCommitEnabled = false;
            this.mEditMonitorTextBox.IsVisibleByLoad = true;
            this.mEditMonitorTextBox.Name = "mEditMonitorTextBox";
            this.mEditMonitorTextBox.Panel = null;
            this.mEditMonitorTextBox.RepetitiveSendingAllowed = false;
            this.mEditMonitorTextBox.RuntimeSymbol = null;
            this.mEditMonitorTextBox.SymbolConfiguration = null;
            this.mEditMonitorTextBox.TabStop = false;
            this.mEditMonitorTextBox.TextBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.mEditMonitorTextBox.ValueDecimalPlaces = 6;
            this.mEditMonitorTextBox.ValueDisplay = TextBoxControl.ValueInterpretation.Double;
            this.mEditMonitorTextBox.ValueType = TextBoxControl.ValueTypeEnum.PhysicalValue;
            this.mEditMonitorTextBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.SymbolMonitor_DragDrop);
            this.mEditMonitorTextBox.DragOver += new System.Windows.Forms.DragEventHandler(this.SymbolMonitor_DragOver);
            // 
            // mMonitorComboBox
            // 
            this.mMonitorComboBox.AllowDrop = true;
            resources.ApplyResources(this.mMonitorComboBox, "mMonitorComboBox");
            this.mMonitorComboBox.ControlName = "";
            this.mMonitorComboBox.DisplayOnly = false;
            this.mMonitorComboBox.ExplicitCommitEnabled = false;
            this.mMonitorComboBox.IsVisibleByLoad = true;
            this.mMonitorComboBox.Name = "mMonitorComboBox";
            this.mMonitorComboBox.Panel = null;
            this.mMonitorComboBox.RuntimeSymbol = null;
            this.mMonitorComboBox.SymbolConfiguration = null;
            this.mMonitorComboBox.TabStop = false;
            this.mMonitorComboBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.SymbolMonitor_DragDrop);
            this.mMonitorComboBox.DragOver += new System.Windows.Forms.DragEventHandler(this.SymbolMonitor_DragOver);
            // 
            // mMonitorTrackBar
            // 
            this.mMonitorTrackBar.AllowDrop = true;
            resources.ApplyResources(this.mMonitorTrackBar, "mMonitorTrackBar");
            this.mMonitorTrackBar.ControlName = "";
            this.mMonitorTrackBar.DisplayOnly = false;
            this.mMonitorTrackBar.ExplicitCommitEnabled = false;
            this.mMonitorTrackBar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mMonitorTrackBar.IsVisibleByLoad = true;
            this.mMonitorTrackBar.LargeChange = ((double)(5));
            this.mMonitorTrackBar.Maximum = ((double)(10));
            this.mMonitorTrackBar.Minimum = ((double)(0));
            this.mMonitorTrackBar.Name = "mMonitorTrackBar";
            this.mMonitorTrackBar.Panel = null;
            this.mMonitorTrackBar.RuntimeSymbol = null;
            this.mMonitorTrackBar.SmallChange = ((double)(1));
            this.mMonitorTrackBar.SymbolConfiguration = null;
            this.mMonitorTrackBar.TabStop = false;
            this.mMonitorTrackBar.TickFrequency = ((double)(1));
            this.mMonitorTrackBar.DragDrop += new System.Windows.Forms.DragEventHandler(this.SymbolMonitor_DragDrop);
            this.mMonitorTrackBar.DragOver += new System.Windows.Forms.DragEventHandler(this.SymbolMonitor_DragOver);
            // 
            // mFactorBox
            // 
            resources.ApplyResources(this.mFactorBox, "mFactorBox");
            this.mFactorBox.Name = "mFactorBox";
            // 
            // mOffsetBox
            // 
            resources.ApplyResources(this.mOffsetBox, "mOffsetBox");
            this.mOffsetBox.Name = "mOffsetBox";
            // 
            // mDisplayMonitorTextBox
            // 
            this.mDisplayMonitorTextBox.AllowDrop = true;
            this.mDisplayMonitorTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.mDisplayMonitorTextBox.ControlBorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mDisplayMonitorTextBox.ControlName = "";
            this.mDisplayMonitorTextBox.DisplayOnly = true;
            this.mDisplayMonitorTextBox.EmbeddedControl = null;
            this.mDisplayMonitorTextBox.ExplicitCommitEnabled = false;
            this.mDisplayMonitorTextBox.IsVisibleByLoad = true;
            resources.ApplyResources(this.mDisplayMonitorTextBox, "mDisplayMonitorTextBox");
            this.mDisplayMonitorTextBox.Name = "mDisplayMonitorTextBox";
            this.mDisplayMonitorTextBox.Panel = null;
            this.mDisplayMonitorTextBox.RepetitiveSendingAllowed = false;
            this.mDisplayMonitorTextBox.RuntimeSymbol = null;
            this.mDisplayMonitorTextBox.SymbolConfiguration = null;
            this.mDisplayMonitorTextBox.TabStop = false;
            this.mDisplayMonitorTextBox.TextBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.mDisplayMonitorTextBox.ValueDecimalPlaces = 6;
            this.mDisplayMonitorTextBox.ValueDisplay = TextBoxControl.ValueInterpretation.Double;
            this.mDisplayMonitorTextBox.ValueType = TextBoxControl.ValueTypeEnum.PhysicalValue;
            this.mDisplayMonitorTextBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.SymbolMonitor_DragDrop);
            this.mDisplayMonitorTextBox.DragOver += new System.Windows.Forms.DragEventHandler(this.SymbolMonitor_DragOver);
            // 
            // SymbolMonitor
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.mButtonPanel);
            this.Controls.Add(this.mEditPanel);
            this.Controls.Add(this.mSymbolImage);
            this.Controls.Add(this.mSymbolLabel);
            this.Controls.Add(this.mCurrenValuePanel);
            this.Controls.Add(this.mAttributesPanel);
            this.DoubleBuffered = true;
            this.Name = "SymbolMonitor";
            this.SizeChanged += new System.EventHandler(this.SymbolMonitor_SizeChanged);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.SymbolMonitor_DragDrop);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.SymbolMonitor_DragOver);
            this.DragLeave += new System.EventHandler(this.SymbolMonitor_DragLeave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SymbolMonitor_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.mPendingStateProvider)).EndInit();
            this.mCurrenValuePanel.ResumeLayout(false);
            this.mCurrenValuePanel.PerformLayout();
            this.mEditPanel.ResumeLayout(false);
            this.mEditPanel.PerformLayout();
            this.mAttributesPanel.ResumeLayout(false);
            this.mAttributesPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mSymbolImage)).EndInit();
            this.mButtonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mInvalidOffsetProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mInvalidFactorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
