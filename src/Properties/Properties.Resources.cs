/*
 * Gives typed, read-only access to the strings and bitmaps embedded in the assembly's Resources
 * resource set. Every property looks up its entry by key through one shared ResourceManager,
 * created lazily, and passes the Culture override to it. Setting Culture once therefore changes
 * the language of all later lookups. No entry is cached in this class, so each property get
 * repeats the lookup through the manager.
 */
namespace Vector.CANoe.SymbolMonitor.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources {
        /// <summary>
        /// Created on the first use of ResourceManager and then reused for every lookup in this
        /// class.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Null by default, which makes each lookup use the current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        /// <summary>
        /// Instances carry no state; every member of this class is static.
        /// </summary>
        internal Resources() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Two threads arriving together may both build a manager; either one serves the
                // same lookups, and the later assignment simply replaces the earlier one.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource set's full name, namespace
                    // plus class; if no such set exists, lookups throw
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Vector.CANoe.SymbolMonitor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // The field is static, so a value set here affects every later property get in this
            // class, on all threads.
            set {
                resourceCulture = value;
            }
        }
        internal static global::System.Drawing.Bitmap EnvVarImage {
            get {
                // GetObject returns null when the key is absent, and the cast then yields null; an
                // entry of another type makes the cast throw InvalidCastException.
                object obj = ResourceManager.GetObject("EnvVarImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string EVType {
            get {
                // GetString returns null when the key is absent from the requested culture and all
                // of its fallbacks.
                return ResourceManager.GetString("EVType", resourceCulture);
            }
        }
        internal static string FrameType {
            get {
                return ResourceManager.GetString("FrameType", resourceCulture);
            }
        }
        internal static string FunctionBusPortType {
            get {
                return ResourceManager.GetString("FunctionBusPortType", resourceCulture);
            }
        }
        internal static string InvalidSymbolSelection {
            get {
                return ResourceManager.GetString("InvalidSymbolSelection", resourceCulture);
            }
        }
        internal static string InvalidValue {
            get {
                return ResourceManager.GetString("InvalidValue", resourceCulture);
            }
        }
        internal static string NodeType {
            get {
                return ResourceManager.GetString("NodeType", resourceCulture);
            }
        }
        internal static string NotAllowedSymbolType {
            get {
                return ResourceManager.GetString("NotAllowedSymbolType", resourceCulture);
            }
        }
        internal static string NotAllowedSymbolValueType {
            get {
                return ResourceManager.GetString("NotAllowedSymbolValueType", resourceCulture);
            }
        }
        internal static string NotOnBus {
            get {
                return ResourceManager.GetString("NotOnBus", resourceCulture);
            }
        }
        internal static string NotSupportedCO {
            get {
                return ResourceManager.GetString("NotSupportedCO", resourceCulture);
            }
        }
        internal static string ReadOnly {
            get {
                return ResourceManager.GetString("ReadOnly", resourceCulture);
            }
        }
        /// <summary>
        /// Same lookup-and-cast pattern as EnvVarImage; keys are matched case-sensitively, so the
        /// literal must equal the resource name exactly.
        /// </summary>
        internal static global::System.Drawing.Bitmap SignalEthernet {
            get {
                object obj = ResourceManager.GetObject("SignalEthernet", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap SignalImage {
            get {
                object obj = ResourceManager.GetObject("SignalImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string SignalType {
            get {
                return ResourceManager.GetString("SignalType", resourceCulture);
            }
        }
        internal static string SVMemberType {
            get {
                return ResourceManager.GetString("SVMemberType", resourceCulture);
            }
        }
        internal static string SVType {
            get {
                return ResourceManager.GetString("SVType", resourceCulture);
            }
        }
        internal static global::System.Drawing.Bitmap SysVarImage {
            get {
                object obj = ResourceManager.GetObject("SysVarImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap SysVarMemberImage {
            get {
                object obj = ResourceManager.GetObject("SysVarMemberImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string TxNodesNotAvailable {
            get {
                return ResourceManager.GetString("TxNodesNotAvailable", resourceCulture);
            }
        }
        internal static string UndefinedSymbol {
            get {
                return ResourceManager.GetString("UndefinedSymbol", resourceCulture);
            }
        }
        /// <summary>
        /// Like every string here, the key is passed verbatim, so renaming the entry in the
        /// resource file without changing this literal makes the getter return null.
        /// </summary>
        internal static string WindowTitle {
            get {
                return ResourceManager.GetString("WindowTitle", resourceCulture);
            }
        }
    }
}
