/*
 * Gives typed access to the module's embedded bitmaps through one shared ResourceManager, created
 * on first use. Lookups use the culture set through Culture, or the current UI culture when it is
 * null. Each image property asks the manager for the object stored under its own name and casts it
 * to Bitmap, so names and entries must match the resource file.
 */
namespace Torlafen.FleetMgr.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        /// <summary>
        /// Null until ResourceManager is first read, then reused for every lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default, and GetObject then falls back to the current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Every member is static, so no instance is needed to read a resource.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Only the first read builds the manager, and later reads return the cached one.
                if ((resourceMan == null)) {
                    // The base name is the namespace plus the class name, so the embedded
                    // resources must be compiled under that name into this same assembly.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Torlafen.FleetMgr.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // A new value applies to every later lookup made through this class, including the
                // image properties below.
                resourceCulture = value;
            }
        }

        public static System.Drawing.Bitmap AdminCar16 {
            get {
                // GetObject returns null when no entry has this name, and casting null to Bitmap
                // then yields null rather than throwing.
                object obj = ResourceManager.GetObject("AdminCar16", resourceCulture);
                // An entry that exists but is not a Bitmap makes this cast throw
                // InvalidCastException.
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The remaining properties repeat the same lookup and cast, each with an entry name
        /// matching the property.
        /// </summary>
        public static System.Drawing.Bitmap CarReturn16 {
            get {
                object obj = ResourceManager.GetObject("CarReturn16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap CarSchema {
            get {
                object obj = ResourceManager.GetObject("CarSchema", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap CarTake16 {
            get {
                object obj = ResourceManager.GetObject("CarTake16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap DriverActual16 {
            get {
                object obj = ResourceManager.GetObject("DriverActual16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap DriverArchive16 {
            get {
                object obj = ResourceManager.GetObject("DriverArchive16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap kreator_import_paliwo {
            get {
                object obj = ResourceManager.GetObject("kreator_import_paliwo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap kreator_import_paliwo_logo {
            get {
                object obj = ResourceManager.GetObject("kreator_import_paliwo_logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
