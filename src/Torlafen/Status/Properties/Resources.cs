/*
 * Gives typed, read-only access to the images, icons and one byte array embedded in the Status
 * module's assembly. The static ResourceManager property builds one ResourceManager over the
 * resource set named Torlafen.Status.Properties.Resources on first use and caches it. Every other
 * property looks up one named entry through that manager, passing the optional Culture override,
 * and casts the result to Bitmap, Icon or byte[]. ModuleInfo takes StatusTab16 and StatusMap16
 * from here as the icons of its registered forms. No call order is needed, because the first
 * property read creates the manager.
 */
namespace Torlafen.Status.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        /// <summary>
        /// Cache of the manager built by the ResourceManager getter. It is null until the first
        /// resource read, then kept for the life of the process and shared by every property of the
        /// class.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture passed to every lookup. It stays null unless Culture is set, and a null culture
        /// makes ResourceManager resolve against the calling thread's CurrentUICulture at each
        /// read.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is internal and empty because every member is static. Outside this
        /// assembly no instance can be made, and inside it an instance has no use.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            // The manager is created lazily, so no resource lookup cost is paid until an image,
            // icon or byte entry is first requested.
            get {
                // Only the first read finds the field null. Every later read skips creation and
                // returns the cached manager.
                if ((resourceMan == null)) {
                    // The base name must match the embedded resource's full name, which is the
                    // namespace plus Resources, and the assembly must be the one holding this
                    // class. If either is wrong, lookups throw a missing-resource exception
                    // instead of returning null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Torlafen.Status.Properties.Resources", typeof(Resources).Assembly);
                    // The manager is built in a local and only then stored, so the field goes
                    // straight from null to a finished instance.
                    resourceMan = temp;
                }
                // Every property below reaches the resources through this getter, so they all
                // share the one manager.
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
                // Returns only the override. Null here means lookups follow the thread's UI
                // culture, not that no culture is used.
                return resourceCulture;
            }
            set {
                // The new value takes effect on the next property read, because each getter passes
                // resourceCulture at call time. Images already returned are not reloaded.
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Each image property follows one pattern. The string key equals the property name, the
        /// manager returns the stored entry as object, and the cast turns it into a Bitmap. A key
        /// absent from the resource set yields a null Bitmap rather than an exception.
        /// </summary>
        public static System.Drawing.Bitmap AddToGroup16 {
            get {
                // The lookup goes through the shared cached manager and the class-wide culture, so
                // setting Culture changes which localized entry, if any, is found here.
                object obj = ResourceManager.GetObject("AddToGroup16", resourceCulture);
                // If the stored entry is not a bitmap, this cast throws InvalidCastException. A
                // null entry casts to null.
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Bankomat16 {
            get {
                object obj = ResourceManager.GetObject("Bankomat16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap BinaryOff {
            get {
                object obj = ResourceManager.GetObject("BinaryOff", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap BinaryOn {
            get {
                object obj = ResourceManager.GetObject("BinaryOn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Car16 and the Vehicle grid further down are separate entries. Nothing here ties this
        /// small car image to any Vehicle key.
        /// </summary>
        public static System.Drawing.Bitmap Car16 {
            get {
                object obj = ResourceManager.GetObject("Car16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Document16 {
            get {
                object obj = ResourceManager.GetObject("Document16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The five etoll images use keys that start in lower case. ResourceManager matches names
        /// case-sensitively unless IgnoreCase is set, so the key text must keep this exact casing.
        /// </summary>
        public static System.Drawing.Bitmap etollActive {
            get {
                object obj = ResourceManager.GetObject("etollActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Each etoll image is reached only through its own property. No member here maps an eToll
        /// state to one of these images, so that choice lies with the caller.
        /// </summary>
        public static System.Drawing.Bitmap etollDelayed {
            get {
                object obj = ResourceManager.GetObject("etollDelayed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap etollDisabled {
            get {
                object obj = ResourceManager.GetObject("etollDisabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap etollNoData {
            get {
                object obj = ResourceManager.GetObject("etollNoData", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The lookup uses the string literal, not the property name. Renaming the entry in the
        /// resource set without changing this literal makes the property return null at run time,
        /// with no build error.
        /// </summary>
        public static System.Drawing.Bitmap etollNotRegistered {
            get {
                object obj = ResourceManager.GetObject("etollNotRegistered", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Fotoradar16 {
            get {
                object obj = ResourceManager.GetObject("Fotoradar16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap FuelBlue16 {
            get {
                object obj = ResourceManager.GetObject("FuelBlue16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap IgnitionOff {
            get {
                object obj = ResourceManager.GetObject("IgnitionOff", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// IgnitionOn and ignitionon16 are distinct keys, because case and the size suffix both
        /// count in the lookup. The two properties therefore read different entries.
        /// </summary>
        public static System.Drawing.Bitmap IgnitionOn {
            get {
                object obj = ResourceManager.GetObject("IgnitionOn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap ignitionon16 {
            get {
                object obj = ResourceManager.GetObject("ignitionon16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The key is used exactly as written, including its trailing digits. Nothing here splits
        /// it into a name and a size.
        /// </summary>
        public static System.Drawing.Bitmap Klucz161 {
            get {
                object obj = ResourceManager.GetObject("Klucz161", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// linkbad, linkok and linkworse each come as a 16 and a 32 entry, six keys in all, and
        /// every one is read separately. A caller wanting the larger size must pick the 32
        /// property, because no scaling happens here.
        /// </summary>
        public static System.Drawing.Bitmap linkbad16 {
            get {
                object obj = ResourceManager.GetObject("linkbad16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap linkbad32 {
            get {
                object obj = ResourceManager.GetObject("linkbad32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap linkok16 {
            get {
                object obj = ResourceManager.GetObject("linkok16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap linkok32 {
            get {
                object obj = ResourceManager.GetObject("linkok32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap linkworse16 {
            get {
                object obj = ResourceManager.GetObject("linkworse16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap linkworse32 {
            get {
                object obj = ResourceManager.GetObject("linkworse32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Among these properties this image exists only with the 32 suffix. No 16 variant is
        /// offered.
        /// </summary>
        public static System.Drawing.Bitmap noconnection32 {
            get {
                object obj = ResourceManager.GetObject("noconnection32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Parking16 and Parking32 are two independent entries, and reading one never loads the
        /// other.
        /// </summary>
        public static System.Drawing.Bitmap Parking16 {
            get {
                object obj = ResourceManager.GetObject("Parking16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Parking32 {
            get {
                object obj = ResourceManager.GetObject("Parking32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// This entry is read the same way as the small icons. Its numeric suffix is only part of
        /// the key, and nothing here checks it against the bitmap's actual size.
        /// </summary>
        public static System.Drawing.Bitmap picturevehiclewhite60 {
            get {
                object obj = ResourceManager.GetObject("picturevehiclewhite60", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Restauracja16 {
            get {
                object obj = ResourceManager.GetObject("Restauracja16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// ModuleInfo passes this bitmap as the icon of both the status map form and the toll
        /// balance form, so replacing the entry changes both.
        /// </summary>
        public static System.Drawing.Bitmap StatusMap16 {
            get {
                object obj = ResourceManager.GetObject("StatusMap16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// ModuleInfo reads this once in its constructor when it builds the status tab FormInfo. A
        /// missing entry would reach that FormInfo as a null icon.
        /// </summary>
        public static System.Drawing.Bitmap StatusTab16 {
            get {
                object obj = ResourceManager.GetObject("StatusTab16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap TrafficLights16 {
            get {
                object obj = ResourceManager.GetObject("TrafficLights16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The Vehicle properties form a grid of the numbers 00 to 12, each with the letters B, G,
        /// R, S and Y, 65 keys in all. Code that builds such a key itself and calls
        /// ResourceManager.GetObject reaches the same entry, but only if it uses the two-digit
        /// number form.
        /// </summary>
        public static System.Drawing.Bitmap Vehicle00B {
            get {
                object obj = ResourceManager.GetObject("Vehicle00B", resourceCulture);
                // Like every getter here, this one does a fresh lookup on each read instead of
                // holding the bitmap in a field.
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle00G {
            get {
                object obj = ResourceManager.GetObject("Vehicle00G", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle00R {
            get {
                object obj = ResourceManager.GetObject("Vehicle00R", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle00S {
            get {
                object obj = ResourceManager.GetObject("Vehicle00S", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle00Y {
            get {
                object obj = ResourceManager.GetObject("Vehicle00Y", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Number 01 starts the next row of the grid. Its five letters come in the same B, G, R, S,
        /// Y order as every other number.
        /// </summary>
        public static System.Drawing.Bitmap Vehicle01B {
            get {
                object obj = ResourceManager.GetObject("Vehicle01B", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle01G {
            get {
                object obj = ResourceManager.GetObject("Vehicle01G", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle01R {
            get {
                object obj = ResourceManager.GetObject("Vehicle01R", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle01S {
            get {
                object obj = ResourceManager.GetObject("Vehicle01S", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle01Y {
            get {
                object obj = ResourceManager.GetObject("Vehicle01Y", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle02B {
            get {
                object obj = ResourceManager.GetObject("Vehicle02B", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle02G {
            get {
                object obj = ResourceManager.GetObject("Vehicle02G", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle02R {
            get {
                object obj = ResourceManager.GetObject("Vehicle02R", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle02S {
            get {
                object obj = ResourceManager.GetObject("Vehicle02S", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle02Y {
            get {
                object obj = ResourceManager.GetObject("Vehicle02Y", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle03B {
            get {
                object obj = ResourceManager.GetObject("Vehicle03B", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle03G {
            get {
                object obj = ResourceManager.GetObject("Vehicle03G", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle03R {
            get {
                object obj = ResourceManager.GetObject("Vehicle03R", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle03S {
            get {
                object obj = ResourceManager.GetObject("Vehicle03S", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle03Y {
            get {
                object obj = ResourceManager.GetObject("Vehicle03Y", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle04B {
            get {
                object obj = ResourceManager.GetObject("Vehicle04B", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle04G {
            get {
                object obj = ResourceManager.GetObject("Vehicle04G", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle04R {
            get {
                object obj = ResourceManager.GetObject("Vehicle04R", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle04S {
            get {
                object obj = ResourceManager.GetObject("Vehicle04S", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle04Y {
            get {
                object obj = ResourceManager.GetObject("Vehicle04Y", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle05B {
            get {
                object obj = ResourceManager.GetObject("Vehicle05B", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle05G {
            get {
                object obj = ResourceManager.GetObject("Vehicle05G", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle05R {
            get {
                object obj = ResourceManager.GetObject("Vehicle05R", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle05S {
            get {
                object obj = ResourceManager.GetObject("Vehicle05S", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle05Y {
            get {
                object obj = ResourceManager.GetObject("Vehicle05Y", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle06B {
            get {
                object obj = ResourceManager.GetObject("Vehicle06B", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle06G {
            get {
                object obj = ResourceManager.GetObject("Vehicle06G", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle06R {
            get {
                object obj = ResourceManager.GetObject("Vehicle06R", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle06S {
            get {
                object obj = ResourceManager.GetObject("Vehicle06S", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle06Y {
            get {
                object obj = ResourceManager.GetObject("Vehicle06Y", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle07B {
            get {
                object obj = ResourceManager.GetObject("Vehicle07B", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle07G {
            get {
                object obj = ResourceManager.GetObject("Vehicle07G", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle07R {
            get {
                object obj = ResourceManager.GetObject("Vehicle07R", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle07S {
            get {
                object obj = ResourceManager.GetObject("Vehicle07S", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle07Y {
            get {
                object obj = ResourceManager.GetObject("Vehicle07Y", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle08B {
            get {
                object obj = ResourceManager.GetObject("Vehicle08B", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle08G {
            get {
                object obj = ResourceManager.GetObject("Vehicle08G", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle08R {
            get {
                object obj = ResourceManager.GetObject("Vehicle08R", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle08S {
            get {
                object obj = ResourceManager.GetObject("Vehicle08S", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle08Y {
            get {
                object obj = ResourceManager.GetObject("Vehicle08Y", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle09B {
            get {
                object obj = ResourceManager.GetObject("Vehicle09B", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle09G {
            get {
                object obj = ResourceManager.GetObject("Vehicle09G", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle09R {
            get {
                object obj = ResourceManager.GetObject("Vehicle09R", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle09S {
            get {
                object obj = ResourceManager.GetObject("Vehicle09S", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle09Y {
            get {
                object obj = ResourceManager.GetObject("Vehicle09Y", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// From 10 on, the number fills both digits. Because 00 to 09 are zero-padded, every
        /// Vehicle key has the same shape: Vehicle, two digits, one letter.
        /// </summary>
        public static System.Drawing.Bitmap Vehicle10B {
            get {
                object obj = ResourceManager.GetObject("Vehicle10B", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle10G {
            get {
                object obj = ResourceManager.GetObject("Vehicle10G", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle10R {
            get {
                object obj = ResourceManager.GetObject("Vehicle10R", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle10S {
            get {
                object obj = ResourceManager.GetObject("Vehicle10S", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle10Y {
            get {
                object obj = ResourceManager.GetObject("Vehicle10Y", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle11B {
            get {
                object obj = ResourceManager.GetObject("Vehicle11B", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle11G {
            get {
                object obj = ResourceManager.GetObject("Vehicle11G", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle11R {
            get {
                object obj = ResourceManager.GetObject("Vehicle11R", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle11S {
            get {
                object obj = ResourceManager.GetObject("Vehicle11S", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle11Y {
            get {
                object obj = ResourceManager.GetObject("Vehicle11Y", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle12B {
            get {
                object obj = ResourceManager.GetObject("Vehicle12B", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle12G {
            get {
                object obj = ResourceManager.GetObject("Vehicle12G", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle12R {
            get {
                object obj = ResourceManager.GetObject("Vehicle12R", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Vehicle12S {
            get {
                object obj = ResourceManager.GetObject("Vehicle12S", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// This is the last entry of the grid, since no property exists past number 12. A key such
        /// as Vehicle13B could only be read through the manager and would give null if the entry is
        /// absent.
        /// </summary>
        public static System.Drawing.Bitmap Vehicle12Y {
            get {
                object obj = ResourceManager.GetObject("Vehicle12Y", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Unlike the bitmaps, this entry is cast to Icon, so the stored object must be an icon. A
        /// bitmap stored under this key would make the read throw.
        /// </summary>
        public static System.Drawing.Icon StatusTabIco {
            get {
                object obj = ResourceManager.GetObject("StatusTabIco", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        /// This icon pairs with StatusTabIco. ModuleInfo uses the StatusMap16 bitmap for its forms,
        /// and its ModuleIcon returns null rather than this icon.
        /// </summary>
        public static System.Drawing.Icon StatusMapIco {
            get {
                object obj = ResourceManager.GetObject("StatusMapIco", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        /// This is the one entry that is not an image. It is handed out as a byte array with no
        /// parsing or checking here.
        /// </summary>
        public static byte[] Tekom_Digits {
            get {
                // As with the images, a missing key gives null here, so a caller must check for
                // null before reading the array's length.
                object obj = ResourceManager.GetObject("Tekom_Digits", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
