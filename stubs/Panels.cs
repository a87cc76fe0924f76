// Stand-in for the host application's panel API, which can't be had here: only the types and
// members that the symbol monitor calls, doing the real work.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Vector.CANalyzer.Panels.Common
{
    /// <summary>
    /// Data types of a symbol's value. Names of one kind share one value, so a symbol's one data
    /// type passes every check of the controls; an unsigned integer is an integer with IsUnsigned.
    /// </summary>
    [Flags]
    public enum SymbolDataTypes
    {
        dtUnknown = 0,
        Int = 0x1,
        Long = Int,
        LongLong = Int,
        SIGNED = Int,
        cInteger = Int,
        dtInt = Int,
        Uint = 0x2,
        ENUMERATION = 0x4,
        cBoolean = 0x8,
        Float = 0x10,
        FLOAT = Float,
        Double = Float,
        cFloat = Float,
        dtFloat = Float,
        String = 0x20,
        cString = String,
        dtString = String
    }

    /// <summary>
    /// Kinds of runtime symbols; names of one kind share one value.
    /// </summary>
    [Flags]
    public enum SymbolTypes
    {
        Signal = 0x1,
        SignalValue = Signal,
        cSignal = Signal,
        cFileSignal = Signal,
        tVariablesOnBus = Signal,
        SignalRaw = 0x2,
        SysvarData = 0x4,
        cSysVar = SysvarData,
        cSysVarRef = SysvarData,
        tVariables = SysvarData,
        SysvarVtsData = 0x8,
        EnvVarData = 0x10,
        cEnvVarRef = EnvVarData,
        cVariable = EnvVarData,
        tEnvironmentVariables = EnvVarData,
        DiagParameter = 0x20
    }

    [Flags]
    public enum SymbolCategories
    {
        Numerical = 0x1,
        Ascii = 0x2,
        ExclusiveEnumeration = 0x4,
        ValueTable = 0x8,
        Tx = 0x10,
        Txrx = 0x20,
        cSigDataTypeFixedPoint = 0x40
    }

    /// <summary>
    /// Which side of a symbol a value is sent on.
    /// </summary>
    public enum SymbolValueTypes
    {
        PhysValue = 0,
        Physical = PhysValue,
        PhysicalValue = PhysValue,
        RawValue = 1
    }

    public enum SymbolExchangeDataTypes
    {
        adtNone
    }

    public enum SignalGeneratorState
    {
        Stopped
    }

    public static class DefineConstants
    {
        /// <summary>
        /// Symbol types of bus payloads, outside the range of SymbolTypes.
        /// </summary>
        public enum CanUserSymbolType
        {
            CUSERSYM_TYPE_ETHERNET_PAYLOAD = 0x100,
            CUSERSYM_TYPE_FLEXRAY_PAYLOAD = 0x200
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SupportedSymbolTypesAttribute : Attribute
    {
        public SupportedSymbolTypesAttribute(SymbolTypes types)
        {
            Types = types;
        }

        public SymbolTypes Types { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SupportedSymbolDataTypesAttribute : Attribute
    {
        public SupportedSymbolDataTypesAttribute(SymbolDataTypes dataTypes)
        {
            DataTypes = dataTypes;
        }

        public SymbolDataTypes DataTypes { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SupportedSymbolCategoriesAttribute : Attribute
    {
        public SupportedSymbolCategoriesAttribute(SymbolCategories categories)
            : this(categories, categories)
        {
        }

        public SupportedSymbolCategoriesAttribute(SymbolCategories categories, SymbolCategories editableCategories)
        {
            Categories = categories;
            EditableCategories = editableCategories;
        }

        public SymbolCategories Categories { get; private set; }
        public SymbolCategories EditableCategories { get; private set; }
    }

    /// <summary>
    /// One value of a symbol side; a reference type, so writing it writes the symbol.
    /// </summary>
    public class SymbolValue
    {
        public long LongValue { get; set; }
        public double DoubleValue { get; set; }
        public string StringValue { get; set; } = "";

        public SymbolValue Clone()
        {
            return (SymbolValue)MemberwiseClone();
        }
    }

    /// <summary>
    /// One side (physical or raw) of a runtime symbol.
    /// </summary>
    public class SymbolValueDatas
    {
        public SymbolDataTypes SymbolDataType { get; set; }
        public bool IsUnsigned { get; set; }
        public int BitCount { get; set; }
        public int ByteCount { get; set; }
        public SymbolValue SymbolCurrentValue { get; set; } = new SymbolValue();
        /// <summary>
        /// Empty, never null, for a symbol without a value table.
        /// </summary>
        public Dictionary<long, string> ValueTable { get; set; } = new Dictionary<long, string>();

        public SymbolValueDatas Clone()
        {
            SymbolValueDatas copy = (SymbolValueDatas)MemberwiseClone();
            copy.SymbolCurrentValue = SymbolCurrentValue.Clone();
            return copy;
        }
    }

    /// <summary>
    /// A runtime symbol as the symbol service hands it to a control.
    /// </summary>
    public class Symbol
    {
        public string Name { get; set; }
        public SymbolTypes SymbolType { get; set; }
        public bool ReadOnly { get; set; }
        public SymbolValueDatas PhysValue { get; set; } = new SymbolValueDatas();
        public SymbolValueDatas RawValue { get; set; } = new SymbolValueDatas();

        public Symbol Clone()
        {
            return new Symbol { Name = Name, SymbolType = SymbolType, ReadOnly = ReadOnly, PhysValue = PhysValue.Clone(), RawValue = RawValue.Clone() };
        }
    }

    /// <summary>
    /// What a control is configured to show: the symbol's name, kind and data type.
    /// </summary>
    public class SymbolConfiguration
    {
        public SymbolConfiguration(string symbolName, SymbolTypes symbolType, SymbolDataTypes symbolDataType)
        {
            SymbolName = symbolName;
            SymbolType = symbolType;
            SymbolDataType = symbolDataType;
        }

        public string SymbolName { get; private set; }
        public SymbolTypes SymbolType { get; private set; }
        public SymbolDataTypes SymbolDataType { get; private set; }
    }

    public class DefaultDatabaseSettings
    {
    }

    public class ControlViewModel
    {
    }

    public class GeneralError
    {
        public GeneralError(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    public class ControlError : GeneralError
    {
        public ControlError(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A control whose configured symbol has no runtime symbol.
    /// </summary>
    public class SymbolError : GeneralError
    {
        public SymbolError(ISymbolControl control, SymbolConfiguration configuration)
            : base("No runtime symbol for " + (configuration == null ? "(none)" : configuration.SymbolName))
        {
            Control = control;
        }

        public ISymbolControl Control { get; private set; }
    }

    public interface ISignalGeneratorStateController
    {
    }

    public interface IHostPanel
    {
        void AddControlErrorProvider(IPanelControl panelControl, string message);
        void RemoveControlErrorProvider(IPanelControl panelControl);
    }

    public interface IPanel : IHostPanel
    {
        event EventHandler HandleCreated;
        event MouseEventHandler MouseDoubleClick;

        /// <summary>
        /// The host marks a control whose value is pending, not yet on the bus.
        /// </summary>
        void SetPendingState(ISymbolControl vControl, bool pendingState);
    }

    public interface IPanelControl
    {
        void Initialize(IHostPanel panel);
    }

    public interface ISymbolControl
    {
        void SymbolChanged(string symbolPropertyName, SymbolConfiguration symbolConfiguration, DefaultDatabaseSettings defaultDatabaseSettings, bool initialize);
        SymbolConfiguration GetSymbolConfiguration(string symbolPropertyName);
        Symbol GetRuntimeSymbol(SymbolConfiguration symbolConfiguration);
        void AddRuntimeSymbol(SymbolConfiguration symbolConfiguration, Symbol symbol);
        void RemoveRuntimeSymbol(SymbolConfiguration symbolConfiguration);
        void OnRxValue(Symbol symbol);
    }

    public interface ISymbolService
    {
        event EventHandler DatabaseDisconnect;
        event EventHandler DatabaseReconnect;

        void RegisterControl(IHostPanel panel, ISymbolControl control, string symbolPropertyName, SymbolConfiguration symbolConfiguration);
        void UnregisterPanel(IHostPanel panel);
        void TxValueChanged(ISymbolControl control, Symbol symbol, SymbolValueTypes valueType);
    }

    /// <summary>
    /// The host's services; never null.
    /// </summary>
    public class ServiceContainer
    {
        private static readonly ServiceContainer sInstance = new ServiceContainer();

        public static ServiceContainer Instance()
        {
            return sInstance;
        }

        public ISymbolService SymbolService { get; set; }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(ISymbolService) ? SymbolService : null;
        }
    }

    /// <summary>
    /// Windows messages; Mono has no SendMessage, so this sends nothing.
    /// </summary>
    public static class Win32PND3
    {
        public static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            return IntPtr.Zero;
        }
    }
}
