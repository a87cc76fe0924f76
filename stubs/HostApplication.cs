// Stand-in for the host measurement application, which can't be had here: it serves the symbols
// of a database file as configured value objects, and shows help topics.
using System;
using System.Collections.Generic;
using System.Drawing;
using Vector.CANalyzer.Panels.Common;
using Vector.CANalyzer.ValueObjects;

namespace Vector.CANalyzer
{
    public interface IComponent
    {
    }

    public interface IApplication
    {
        void ShowHelp(uint topic);

        /// <summary>
        /// The configured value object of a selected symbol; null where the database lacks it.
        /// </summary>
        IConfiguredValueObject GetConfiguredValueObject(SymbolSelectionItem item);
    }

    public interface IConfiguredValueObject : IDisposable
    {
        enum NameDisplay
        {
            eND_Name
        }

        enum DBChangeResult
        {
            eDBC_NameChanged
        }

        class ValueObjectChangedEventArgs : EventArgs
        {
            public ValueObjectChangedEventArgs(DBChangeResult changeResult)
            {
                ChangeResult = changeResult;
            }

            public DBChangeResult ChangeResult { get; private set; }
        }

        event EventHandler<ValueObjectChangedEventArgs> ValueObjectChanged;

        IValueObject ValueObject { get; }
        string GetNameForDisplay(NameDisplay nameDisplay);
        string GetShortenedNameForDisplay(NameDisplay nameDisplay, Graphics g, Font font, int maxWidth);
        string GetFirstTooltipLine();
        string GetSecondTooltipLine();
        SymbolSelectionItem GetSymbolicData();
        object GetPanelSymbolConfigurationObject();
    }

    /// <summary>
    /// A selected symbol, as the host's symbol windows hand it over; items compare by the symbol
    /// they name, and an empty item names none.
    /// </summary>
    public class SymbolSelectionItem
    {
        public SymbolSelectionItem()
        {
        }

        public SymbolSelectionItem(string symbolName)
        {
            SymbolName = symbolName;
        }

        public string SymbolName { get; private set; }

        public override bool Equals(object obj)
        {
            SymbolSelectionItem other = obj as SymbolSelectionItem;
            return other != null && other.SymbolName == SymbolName;
        }

        public override int GetHashCode()
        {
            return SymbolName == null ? 0 : SymbolName.GetHashCode();
        }
    }

    /// <summary>
    /// The application: its symbols come from one database file.
    /// </summary>
    public class HostApplication : IApplication
    {
        private readonly List<ConfiguredValueObject> mConfiguredObjects = new List<ConfiguredValueObject>();

        public HostApplication(SymbolDatabase database)
        {
            Database = database;
        }

        public SymbolDatabase Database { get; private set; }

        /// <summary>
        /// The help topic last asked for; 0 before any.
        /// </summary>
        public uint LastHelpTopic { get; private set; }

        public event EventHandler HelpShown;

        public void ShowHelp(uint topic)
        {
            LastHelpTopic = topic;
            Console.WriteLine("Help topic " + topic);
            if (HelpShown != null)
            {
                HelpShown(this, EventArgs.Empty);
            }
        }

        public IConfiguredValueObject GetConfiguredValueObject(SymbolSelectionItem item)
        {
            SymbolDefinition definition = item == null ? null : Database.Find(item.SymbolName);
            if (definition == null)
            {
                return null;
            }
            ConfiguredValueObject configured = new ConfiguredValueObject(this, new ValueObject(Database, definition));
            mConfiguredObjects.Add(configured);
            return configured;
        }

        /// <summary>
        /// Renames a symbol in the database; its configured value objects report the new name.
        /// </summary>
        public void RenameSymbol(string oldName, string newName)
        {
            SymbolDefinition definition = Database.Find(oldName);
            if (definition == null)
            {
                return;
            }
            definition.Name = newName;
            foreach (ConfiguredValueObject configured in mConfiguredObjects.ToArray())
            {
                if (configured.Name == oldName)
                {
                    configured.Rename(newName);
                }
            }
        }

        internal void Release(ConfiguredValueObject configured)
        {
            mConfiguredObjects.Remove(configured);
        }
    }

    /// <summary>
    /// A symbol as configured in the application: its names, tooltip, panel configuration and
    /// value object.
    /// </summary>
    public class ConfiguredValueObject : IConfiguredValueObject
    {
        private readonly HostApplication mApplication;
        private readonly ValueObject mValueObject;

        internal ConfiguredValueObject(HostApplication application, ValueObject valueObject)
        {
            mApplication = application;
            mValueObject = valueObject;
        }

        public event EventHandler<IConfiguredValueObject.ValueObjectChangedEventArgs> ValueObjectChanged;

        public string Name
        {
            get { return mValueObject.Name; }
        }

        public IValueObject ValueObject
        {
            get { return mValueObject; }
        }

        public string GetNameForDisplay(IConfiguredValueObject.NameDisplay nameDisplay)
        {
            return Name;
        }

        /// <summary>
        /// Leaves out leading namespaces ("...::Message::Signal") and then trailing characters
        /// until the name fits maxWidth.
        /// </summary>
        public string GetShortenedNameForDisplay(IConfiguredValueObject.NameDisplay nameDisplay, Graphics g, Font font, int maxWidth)
        {
            string[] parts = Name.Split(new[] { "::" }, StringSplitOptions.None);
            string name = Name;
            for (int skip = 1; skip < parts.Length && g.MeasureString(name, font).Width > maxWidth; skip++)
            {
                name = "...::" + string.Join("::", parts, skip, parts.Length - skip);
            }
            string cut = name;
            while (cut.Length > 1 && g.MeasureString(name, font).Width > maxWidth)
            {
                cut = cut.Substring(0, cut.Length - 1);
                name = cut + "...";
            }
            return name;
        }

        public string GetFirstTooltipLine()
        {
            return Name;
        }

        /// <summary>
        /// The value type and bit count, where the database has them.
        /// </summary>
        public string GetSecondTooltipLine()
        {
            SymbolDefinition definition = mValueObject.Definition;
            if (definition.ValueType == null)
            {
                return "";
            }
            string line = definition.ValueType.Name;
            return definition.BitCount > 0 ? line + ", " + definition.BitCount + " bit" : line;
        }

        public SymbolSelectionItem GetSymbolicData()
        {
            return new SymbolSelectionItem(Name);
        }

        public object GetPanelSymbolConfigurationObject()
        {
            SymbolDefinition definition = mValueObject.Definition;
            return new SymbolConfiguration(Name, definition.SymbolType, definition.DataType);
        }

        internal void Rename(string newName)
        {
            mValueObject.Name = newName;
            if (ValueObjectChanged != null)
            {
                ValueObjectChanged(this, new IConfiguredValueObject.ValueObjectChangedEventArgs(IConfiguredValueObject.DBChangeResult.eDBC_NameChanged));
            }
        }

        public void Dispose()
        {
            mApplication.Release(this);
        }
    }
}
