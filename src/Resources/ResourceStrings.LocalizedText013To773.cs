/*
 * Exposes a block of read-only static string properties on ResourceStrings, and each one resolves
 * one localized message on every read. Every getter follows the same path. It asks
 * SingletonHolder13.GetResourceManager() for a resource manager, turns a fixed integer into a
 * resource name with ResourceStringReader.ReadString, then looks that name up with GetString under
 * the shared resourceCulture field. No getter stores its result, so a change to resourceCulture
 * made elsewhere in the class takes effect on the next read of any entry here. Nothing in this
 * file depends on the order in which the properties are read.
 */
namespace Resources {
    internal partial class ResourceStrings {
        
        /// <summary>
        /// Each access repeats the whole lookup, so reading LocalizedText013 twice calls
        /// GetResourceManager, ReadString and GetString twice.
        /// </summary>
        internal static string LocalizedText013 {
            get {
                // C# evaluates a call's target before its arguments, so
                // SingletonHolder13.GetResourceManager() runs before ReadString(38252). If
                // GetResourceManager fails, ReadString is never reached.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(38252), resourceCulture);
            }
        }
        
        internal static string LocalizedText023 {
            get {
                // With System.Resources.ResourceManager, a null resourceCulture makes GetString
                // use the calling thread's CurrentUICulture. A name missing from that culture's
                // resources is then looked up in its parent cultures, down to the neutral set.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(38335), resourceCulture);
            }
        }
        
        internal static string LocalizedText033 {
            get {
                // GetString returns null rather than throwing when no culture in that fallback
                // chain holds the name produced by ReadString(38418). Callers that format or
                // display this value should allow for null.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(38418), resourceCulture);
            }
        }
        
        internal static string LocalizedText043 {
            get {
                // The literal passed to ReadString is the only thing that differs between these
                // getters. Across this file it rises by 83 from each entry to the next, starting
                // at 38252 for LocalizedText013.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(38501), resourceCulture);
            }
        }
        
        internal static string LocalizedText053 {
            get {
                // Worked step: LocalizedText053 is the fifth entry, and 38252 + 4 × 83 = 38584,
                // the value passed here.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(38584), resourceCulture);
            }
        }
        
        internal static string LocalizedText063 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(38667), resourceCulture);
            }
        }
        
        internal static string LocalizedText073 {
            get {
                // ReadString's result is used directly as the resource name. For a
                // System.Resources.ResourceManager, a null name would make GetString throw
                // ArgumentNullException instead of returning a message.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(38750), resourceCulture);
            }
        }
        
        internal static string LocalizedText083 {
            get {
                // resourceCulture is read at the moment of each call. Setting it to a different
                // culture between two reads of LocalizedText083 can therefore return the message
                // in two languages.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(38833), resourceCulture);
            }
        }
        
        internal static string LocalizedText093 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(38916), resourceCulture);
            }
        }
        
        internal static string LocalizedText103 {
            get {
                // 38252 + 9 × 83 = 38999 for this tenth entry. Editing the literal makes the
                // getter request whatever name ReadString yields for the new number, and nothing
                // here checks that such a resource exists.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(38999), resourceCulture);
            }
        }
        
        internal static string LocalizedText113 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(39082), resourceCulture);
            }
        }
        
        internal static string LocalizedText123 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(39165), resourceCulture);
            }
        }
        
        internal static string LocalizedText133 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(39248), resourceCulture);
            }
        }
        
        internal static string LocalizedText143 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(39331), resourceCulture);
            }
        }
        
        internal static string LocalizedText153 {
            get {
                // Worked step: 38252 + 14 × 83 = 39414, matching the fifteenth entry,
                // LocalizedText153.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(39414), resourceCulture);
            }
        }
        
        internal static string LocalizedText163 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(39497), resourceCulture);
            }
        }
        
        internal static string LocalizedText173 {
            get {
                // Every entry calls GetResourceManager afresh, so whatever that method returns at
                // the time of the call serves the lookup. This code keeps no reference to a
                // manager of its own.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(39580), resourceCulture);
            }
        }
        
        internal static string LocalizedText183 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(39663), resourceCulture);
            }
        }
        
        internal static string LocalizedText193 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(39746), resourceCulture);
            }
        }
        
        internal static string LocalizedText203 {
            get {
                // LocalizedText203 is the twentieth entry: 38252 + 19 × 83 = 39829.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(39829), resourceCulture);
            }
        }
        
        internal static string LocalizedText213 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(39912), resourceCulture);
            }
        }
        
        internal static string LocalizedText223 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(39995), resourceCulture);
            }
        }
        
        internal static string LocalizedText233 {
            get {
                // ResourceManager.GetString raises MissingManifestResourceException when no usable
                // resource set, neutral included, can be found. That exception passes straight out
                // of this getter, because none of these getters catch anything.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(40078), resourceCulture);
            }
        }
        
        internal static string LocalizedText243 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(40161), resourceCulture);
            }
        }
        
        internal static string LocalizedText253 {
            get {
                // 38252 + 24 × 83 = 40244 for this twenty-fifth entry.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(40244), resourceCulture);
            }
        }
        
        internal static string LocalizedText263 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(40327), resourceCulture);
            }
        }
        
        internal static string LocalizedText273 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(40410), resourceCulture);
            }
        }
        
        internal static string LocalizedText283 {
            get {
                // The digits in the property names step by 10 (013, 023, …, 773), while the
                // literals step by 83. A getter that is moved or reordered must keep its literal
                // with it, since callers use the name and the literal decides which text comes
                // back.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(40493), resourceCulture);
            }
        }
        
        internal static string LocalizedText293 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(40576), resourceCulture);
            }
        }
        
        internal static string LocalizedText303 {
            get {
                // Thirtieth entry: 38252 + 29 × 83 = 40659.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(40659), resourceCulture);
            }
        }
        
        internal static string LocalizedText313 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(40742), resourceCulture);
            }
        }
        
        internal static string LocalizedText323 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(40825), resourceCulture);
            }
        }
        
        internal static string LocalizedText333 {
            get {
                // The string is returned exactly as GetString gives it for the chosen culture. No
                // trimming, formatting or placeholder substitution happens here, so any format
                // items in the message are left for the caller to fill.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(40908), resourceCulture);
            }
        }
        
        internal static string LocalizedText343 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(40991), resourceCulture);
            }
        }
        
        internal static string LocalizedText353 {
            get {
                // 38252 + 34 × 83 = 41074 for LocalizedText353.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(41074), resourceCulture);
            }
        }
        
        internal static string LocalizedText363 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(41157), resourceCulture);
            }
        }
        
        internal static string LocalizedText373 {
            get {
                // When resourceCulture is null, the result depends on CurrentUICulture, which is
                // set per thread. Two threads reading this property at the same moment can
                // therefore get the message in different languages.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(41240), resourceCulture);
            }
        }
        
        internal static string LocalizedText383 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(41323), resourceCulture);
            }
        }
        
        internal static string LocalizedText393 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(41406), resourceCulture);
            }
        }
        
        internal static string LocalizedText403 {
            get {
                // Fortieth entry: 38252 + 39 × 83 = 41489.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(41489), resourceCulture);
            }
        }
        
        internal static string LocalizedText413 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(41572), resourceCulture);
            }
        }
        
        internal static string LocalizedText423 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(41655), resourceCulture);
            }
        }
        
        internal static string LocalizedText433 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(41738), resourceCulture);
            }
        }
        
        internal static string LocalizedText443 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(41821), resourceCulture);
            }
        }
        
        internal static string LocalizedText453 {
            get {
                // 38252 + 44 × 83 = 41904 for LocalizedText453.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(41904), resourceCulture);
            }
        }
        
        internal static string LocalizedText463 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(41987), resourceCulture);
            }
        }
        
        internal static string LocalizedText473 {
            get {
                // The property is static, so no ResourceStrings instance is needed to read it.
                // Being internal, it is reachable only from within its assembly and any friend
                // assemblies.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(42070), resourceCulture);
            }
        }
        
        internal static string LocalizedText483 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(42153), resourceCulture);
            }
        }
        
        internal static string LocalizedText493 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(42236), resourceCulture);
            }
        }
        
        internal static string LocalizedText503 {
            get {
                // Fiftieth entry: 38252 + 49 × 83 = 42319.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(42319), resourceCulture);
            }
        }
        
        internal static string LocalizedText513 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(42402), resourceCulture);
            }
        }
        
        internal static string LocalizedText523 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(42485), resourceCulture);
            }
        }
        
        internal static string LocalizedText533 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(42568), resourceCulture);
            }
        }
        
        internal static string LocalizedText543 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(42651), resourceCulture);
            }
        }
        
        internal static string LocalizedText553 {
            get {
                // 38252 + 54 × 83 = 42734 for LocalizedText553.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(42734), resourceCulture);
            }
        }
        
        internal static string LocalizedText563 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(42817), resourceCulture);
            }
        }
        
        internal static string LocalizedText573 {
            get {
                // Reading this property inside a loop repeats ReadString and the resource lookup
                // on every pass. A caller that needs the text many times can hold the returned
                // string, as long as it accepts that later culture changes will not reach that
                // copy.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(42900), resourceCulture);
            }
        }
        
        internal static string LocalizedText583 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(42983), resourceCulture);
            }
        }
        
        internal static string LocalizedText593 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(43066), resourceCulture);
            }
        }
        
        internal static string LocalizedText603 {
            get {
                // Sixtieth entry: 38252 + 59 × 83 = 43149.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(43149), resourceCulture);
            }
        }
        
        internal static string LocalizedText613 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(43232), resourceCulture);
            }
        }
        
        internal static string LocalizedText623 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(43315), resourceCulture);
            }
        }
        
        internal static string LocalizedText633 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(43398), resourceCulture);
            }
        }
        
        internal static string LocalizedText643 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(43481), resourceCulture);
            }
        }
        
        internal static string LocalizedText653 {
            get {
                // 38252 + 64 × 83 = 43564 for LocalizedText653.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(43564), resourceCulture);
            }
        }
        
        internal static string LocalizedText663 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(43647), resourceCulture);
            }
        }
        
        internal static string LocalizedText673 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(43730), resourceCulture);
            }
        }
        
        internal static string LocalizedText683 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(43813), resourceCulture);
            }
        }
        
        internal static string LocalizedText693 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(43896), resourceCulture);
            }
        }
        
        internal static string LocalizedText703 {
            get {
                // Seventieth entry: 38252 + 69 × 83 = 43979.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(43979), resourceCulture);
            }
        }
        
        internal static string LocalizedText713 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(44062), resourceCulture);
            }
        }
        
        internal static string LocalizedText723 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(44145), resourceCulture);
            }
        }
        
        internal static string LocalizedText733 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(44228), resourceCulture);
            }
        }
        
        internal static string LocalizedText743 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(44311), resourceCulture);
            }
        }
        
        internal static string LocalizedText753 {
            get {
                // 38252 + 74 × 83 = 44394 for LocalizedText753.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(44394), resourceCulture);
            }
        }
        
        internal static string LocalizedText763 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(44477), resourceCulture);
            }
        }
        
        internal static string LocalizedText773 {
            get {
                // Last entry of this block: 38252 + 76 × 83 = 44560, the highest ReadString
                // argument in the file, reached after 76 steps of 83 from the first entry.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(44560), resourceCulture);
            }
        }
    }
}
