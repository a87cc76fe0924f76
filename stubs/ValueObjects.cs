// Stand-in for the host application's value objects and its symbol database, which can't be had
// here: the database is a plain text file, one line a symbol (see example/sample.db).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Vector.CANalyzer.Panels.Common;

namespace Vector.CANalyzer.ValueObjects
{
    public enum ValueObjectType
    {
        eVOUnknown,
        eVOVariant,
        Signal,
        SystemVariable,
        SystemVariableMember,
        EnvironmentVariable,
        Ethernet,
        CAPLFunction,
        CAPLFunctionBusPort
    }

    public interface IValueObject : IDisposable
    {
        ValueObjectType ObjectType { get; }
        /// <summary>
        /// The .NET type of the value; null where the object has no value.
        /// </summary>
        Type ValueType { get; }
        /// <summary>
        /// What the database holds for the symbol.
        /// </summary>
        SymbolDefinition Definition { get; }
    }

    /// <summary>
    /// One symbol of the database: a line of the database file.
    /// </summary>
    public class SymbolDefinition
    {
        private static readonly Dictionary<string, ValueObjectType> sKinds = new Dictionary<string, ValueObjectType>
        {
            { "signal", ValueObjectType.Signal },
            { "sysvar", ValueObjectType.SystemVariable },
            { "sysvarmember", ValueObjectType.SystemVariableMember },
            { "envvar", ValueObjectType.EnvironmentVariable },
            { "ethernet", ValueObjectType.Ethernet },
            { "function", ValueObjectType.CAPLFunction },
            { "busport", ValueObjectType.CAPLFunctionBusPort }
        };

        private static readonly Dictionary<string, Type> sValueTypes = new Dictionary<string, Type>
        {
            { "int", typeof(int) }, { "uint", typeof(uint) }, { "long", typeof(long) }, { "ulong", typeof(ulong) },
            { "double", typeof(double) }, { "string", typeof(string) }, { "int[]", typeof(int[]) }, { "double[]", typeof(double[]) }
        };

        public ValueObjectType Kind { get; set; }
        public string Name { get; set; }
        public Type ValueType { get; set; }
        public int BitCount { get; set; }
        public double Factor { get; set; } = 1.0;
        public double Offset { get; set; }
        public double? Minimum { get; set; }
        public double? Maximum { get; set; }
        public string Unit { get; set; } = "";
        /// <summary>
        /// In milliseconds; null where the symbol is not sent cyclically.
        /// </summary>
        public int? CycleTime { get; set; }
        /// <summary>
        /// The physical initial value as text; null where the database has none.
        /// </summary>
        public string InitialValue { get; set; }
        public string Comment { get; set; } = "";
        public Dictionary<long, string> ValueTable { get; set; } = new Dictionary<long, string>();
        public bool ReadOnly { get; set; }

        /// <summary>
        /// The kind of runtime symbol that the symbol service makes for it.
        /// </summary>
        public SymbolTypes SymbolType
        {
            get
            {
                switch (Kind)
                {
                    case ValueObjectType.Signal:
                        return SymbolTypes.Signal;
                    case ValueObjectType.Ethernet:
                        return (SymbolTypes)DefineConstants.CanUserSymbolType.CUSERSYM_TYPE_ETHERNET_PAYLOAD;
                    case ValueObjectType.EnvironmentVariable:
                        return SymbolTypes.EnvVarData;
                    default:
                        return SymbolTypes.SysvarData;
                }
            }
        }

        /// <summary>
        /// The panels' data type of its physical value; dtUnknown for arrays and functions.
        /// </summary>
        public SymbolDataTypes DataType
        {
            get
            {
                if (ValueType == typeof(double))
                    return SymbolDataTypes.Float;
                if (ValueType == typeof(string))
                    return SymbolDataTypes.String;
                if (ValueType == typeof(int) || ValueType == typeof(uint) || ValueType == typeof(long) || ValueType == typeof(ulong))
                    return SymbolDataTypes.Int;
                return SymbolDataTypes.dtUnknown;
            }
        }

        public bool IsUnsigned
        {
            get { return ValueType == typeof(uint) || ValueType == typeof(ulong); }
        }

        /// <summary>
        /// kind | name | value type | bits | factor | offset | min | max | unit | cycle ms |
        /// initial value | comment | value table (0=Off,1=On) | read-only (yes/no); empty fields
        /// are what the database doesn't hold.
        /// </summary>
        public static SymbolDefinition Parse(string line)
        {
            string[] f = line.Split('|').Select(s => s.Trim()).ToArray();
            if (f.Length != 14)
            {
                throw new FormatException("Expected 14 fields separated by '|': " + line);
            }
            CultureInfo inv = CultureInfo.InvariantCulture;
            Type valueType;
            SymbolDefinition d = new SymbolDefinition
            {
                Kind = sKinds[f[0]],
                Name = f[1],
                ValueType = sValueTypes.TryGetValue(f[2], out valueType) ? valueType : null,
                BitCount = f[3].Length > 0 ? int.Parse(f[3], inv) : 0,
                Factor = f[4].Length > 0 ? double.Parse(f[4], inv) : 1.0,
                Offset = f[5].Length > 0 ? double.Parse(f[5], inv) : 0.0,
                Minimum = f[6].Length > 0 ? double.Parse(f[6], inv) : (double?)null,
                Maximum = f[7].Length > 0 ? double.Parse(f[7], inv) : (double?)null,
                Unit = f[8],
                CycleTime = f[9].Length > 0 ? int.Parse(f[9], inv) : (int?)null,
                InitialValue = f[10].Length > 0 ? f[10] : null,
                Comment = f[11],
                ReadOnly = f[13] == "yes"
            };
            foreach (string entry in f[12].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = entry.Split('=');
                d.ValueTable[long.Parse(pair[0].Trim(), inv)] = pair[1].Trim();
            }
            return d;
        }
    }

    /// <summary>
    /// The symbols of a database file, looked up by qualified name.
    /// </summary>
    public class SymbolDatabase
    {
        private List<SymbolDefinition> mSymbols = new List<SymbolDefinition>();

        public SymbolDatabase(string path)
        {
            Path = path;
            Load();
        }

        public string Path { get; private set; }

        public IList<SymbolDefinition> Symbols
        {
            get { return mSymbols; }
        }

        /// <summary>
        /// Reads the file again; lines starting with '#' and empty lines are skipped.
        /// </summary>
        public void Load()
        {
            mSymbols = File.ReadAllLines(Path)
                .Where(l => l.Trim().Length > 0 && !l.TrimStart().StartsWith("#"))
                .Select(SymbolDefinition.Parse)
                .ToList();
        }

        public SymbolDefinition Find(string name)
        {
            return mSymbols.FirstOrDefault(s => s.Name == name);
        }
    }

    /// <summary>
    /// The value object of one symbol; it follows the database and keeps the definition it last
    /// found where the symbol is gone from it.
    /// </summary>
    public class ValueObject : IValueObject
    {
        private readonly SymbolDatabase mDatabase;
        private SymbolDefinition mLastDefinition;

        public ValueObject(SymbolDatabase database, SymbolDefinition definition)
        {
            mDatabase = database;
            mLastDefinition = definition;
            Name = definition.Name;
        }

        public string Name { get; set; }

        public SymbolDefinition Definition
        {
            get
            {
                mLastDefinition = mDatabase.Find(Name) ?? mLastDefinition;
                return mLastDefinition;
            }
        }

        public ValueObjectType ObjectType
        {
            get { return Definition.Kind; }
        }

        public Type ValueType
        {
            get { return Definition.ValueType; }
        }

        public void Dispose()
        {
        }
    }
}
