// Stand-in for the host application's symbol service, which can't be had here: it gives panel
// controls runtime symbols from the database, passes the values they send on to every control of
// the symbol, and reloads the database as the host does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Vector.CANalyzer.ValueObjects;

namespace Vector.CANalyzer.Panels.Common
{
    public class SymbolService : ISymbolService
    {
        private class Registration
        {
            public IHostPanel Panel;
            public ISymbolControl Control;
            public SymbolConfiguration Configuration;
            public Symbol Symbol;
        }

        private readonly SymbolDatabase mDatabase;
        private readonly List<Registration> mRegistrations = new List<Registration>();
        /// <summary>
        /// The current value of each symbol, by name.
        /// </summary>
        private readonly Dictionary<string, Symbol> mSymbols = new Dictionary<string, Symbol>();

        public SymbolService(SymbolDatabase database)
        {
            mDatabase = database;
        }

        public event EventHandler DatabaseDisconnect;
        public event EventHandler DatabaseReconnect;

        /// <summary>
        /// Gives the control a runtime symbol of its own for the configured symbol, or takes its
        /// symbol away where the database lacks it or it has no value.
        /// </summary>
        public void RegisterControl(IHostPanel panel, ISymbolControl control, string symbolPropertyName, SymbolConfiguration symbolConfiguration)
        {
            mRegistrations.RemoveAll(r => r.Control == control);
            Symbol current = symbolConfiguration == null ? null : GetSymbol(symbolConfiguration.SymbolName);
            if (current == null)
            {
                control.RemoveRuntimeSymbol(symbolConfiguration);
                return;
            }
            Registration registration = new Registration { Panel = panel, Control = control, Configuration = symbolConfiguration, Symbol = current.Clone() };
            mRegistrations.Add(registration);
            control.AddRuntimeSymbol(symbolConfiguration, registration.Symbol);
        }

        public void UnregisterPanel(IHostPanel panel)
        {
            foreach (Registration registration in mRegistrations.Where(r => r.Panel == panel).ToArray())
            {
                registration.Control.RemoveRuntimeSymbol(registration.Configuration);
                mRegistrations.Remove(registration);
            }
        }

        /// <summary>
        /// Takes the value sent on one side of the symbol, works out the other side with the
        /// database's factor and offset, and hands the new value to every control of the symbol.
        /// </summary>
        public void TxValueChanged(ISymbolControl control, Symbol symbol, SymbolValueTypes valueType)
        {
            Registration sender = mRegistrations.FirstOrDefault(r => r.Control == control);
            if (sender == null)
            {
                return;
            }
            string name = sender.Configuration.SymbolName;
            Symbol current = GetSymbol(name);
            SymbolDefinition definition = mDatabase.Find(name);
            if (current == null || definition == null)
            {
                return;
            }
            if (valueType == SymbolValueTypes.RawValue)
            {
                current.RawValue.SymbolCurrentValue = symbol.RawValue.SymbolCurrentValue.Clone();
                Transfer(current.RawValue, current.PhysValue, definition, true);
            }
            else
            {
                current.PhysValue.SymbolCurrentValue = symbol.PhysValue.SymbolCurrentValue.Clone();
                Transfer(current.PhysValue, current.RawValue, definition, false);
            }
            foreach (Registration registration in mRegistrations.Where(r => r.Configuration.SymbolName == name).ToArray())
            {
                registration.Symbol.PhysValue.SymbolCurrentValue = current.PhysValue.SymbolCurrentValue.Clone();
                registration.Symbol.RawValue.SymbolCurrentValue = current.RawValue.SymbolCurrentValue.Clone();
                registration.Control.OnRxValue(registration.Symbol);
            }
        }

        /// <summary>
        /// Reads the database file again, between a disconnect and a reconnect; values start
        /// again from the initial values.
        /// </summary>
        public void ReloadDatabase()
        {
            if (DatabaseDisconnect != null)
            {
                DatabaseDisconnect(this, EventArgs.Empty);
            }
            mDatabase.Load();
            mSymbols.Clear();
            if (DatabaseReconnect != null)
            {
                DatabaseReconnect(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The current value of a symbol, made from the database on first use; null for a symbol
        /// that the database lacks or that has no value (arrays, functions).
        /// </summary>
        private Symbol GetSymbol(string name)
        {
            Symbol symbol;
            if (mSymbols.TryGetValue(name, out symbol))
            {
                return symbol;
            }
            SymbolDefinition definition = mDatabase.Find(name);
            if (definition == null || definition.DataType == SymbolDataTypes.dtUnknown)
            {
                return null;
            }
            symbol = new Symbol { Name = name, SymbolType = definition.SymbolType, ReadOnly = definition.ReadOnly };
            symbol.PhysValue = MakeSide(definition, definition.DataType);
            // A scaled float signal is sent as an integer raw value.
            bool scaled = definition.Factor != 1.0 || definition.Offset != 0.0;
            bool onBus = definition.Kind == ValueObjectType.Signal || definition.Kind == ValueObjectType.Ethernet;
            symbol.RawValue = MakeSide(definition, (onBus && scaled && definition.DataType == SymbolDataTypes.Float) ? SymbolDataTypes.Int : definition.DataType);
            string initial = definition.InitialValue ?? (definition.DataType == SymbolDataTypes.String ? "" : "0");
            if (definition.DataType == SymbolDataTypes.String)
            {
                symbol.PhysValue.SymbolCurrentValue.StringValue = initial;
            }
            else
            {
                Write(symbol.PhysValue, double.Parse(initial, CultureInfo.InvariantCulture));
            }
            Transfer(symbol.PhysValue, symbol.RawValue, definition, false);
            mSymbols[name] = symbol;
            return symbol;
        }

        private static SymbolValueDatas MakeSide(SymbolDefinition definition, SymbolDataTypes dataType)
        {
            int bits = definition.BitCount;
            if (bits == 0 && dataType != SymbolDataTypes.String)
            {
                bits = (definition.ValueType == typeof(int) || definition.ValueType == typeof(uint)) ? 32 : 64;
            }
            return new SymbolValueDatas
            {
                SymbolDataType = dataType,
                IsUnsigned = definition.IsUnsigned,
                BitCount = bits,
                ByteCount = (bits + 7) / 8,
                ValueTable = new Dictionary<long, string>(definition.ValueTable)
            };
        }

        /// <summary>
        /// Physical = raw * factor + offset; integers on both sides without scaling are copied as
        /// they are, so 64-bit values keep every bit.
        /// </summary>
        private static void Transfer(SymbolValueDatas from, SymbolValueDatas to, SymbolDefinition definition, bool toPhysical)
        {
            if (from.SymbolDataType == SymbolDataTypes.String)
            {
                to.SymbolCurrentValue.StringValue = from.SymbolCurrentValue.StringValue;
            }
            else if (from.SymbolDataType == SymbolDataTypes.Int && to.SymbolDataType == SymbolDataTypes.Int &&
                     definition.Factor == 1.0 && definition.Offset == 0.0)
            {
                to.SymbolCurrentValue.LongValue = from.SymbolCurrentValue.LongValue;
            }
            else
            {
                double value = Read(from);
                Write(to, toPhysical ? value * definition.Factor + definition.Offset : (value - definition.Offset) / definition.Factor);
            }
        }

        private static double Read(SymbolValueDatas side)
        {
            SymbolValue value = side.SymbolCurrentValue;
            if (side.SymbolDataType == SymbolDataTypes.Float)
            {
                return value.DoubleValue;
            }
            return side.IsUnsigned ? (double)(ulong)value.LongValue : value.LongValue;
        }

        private static void Write(SymbolValueDatas side, double value)
        {
            if (side.SymbolDataType == SymbolDataTypes.Float)
            {
                side.SymbolCurrentValue.DoubleValue = value;
            }
            else if (side.IsUnsigned)
            {
                side.SymbolCurrentValue.LongValue = (long)(ulong)Math.Max(0.0, Math.Round(value));
            }
            else
            {
                side.SymbolCurrentValue.LongValue = (long)Math.Round(value);
            }
        }
    }
}
