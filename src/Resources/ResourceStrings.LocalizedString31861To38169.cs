/*
 * Returns localized text through read-only static properties, each of which turns a fixed integer
 * into a resource key and looks that key up for a culture. Every getter follows the same path.
 * SingletonHolder13.GetResourceManager() supplies the ResourceManager,
 * ResourceStringReader.ReadString converts the property's own number into the key, and GetString
 * resolves that key against resourceCulture. No value is stored here, so each read repeats the
 * whole lookup, and the only shared inputs are resourceCulture and whatever GetResourceManager
 * returns. The properties need no particular call order, and any of them may be read first.
 */
namespace Resources {
    
    
    internal partial class ResourceStrings {
        
        /// <summary>
        /// Each property's name ends in the same number it passes to ReadString, here 31861. Keep
        /// the two equal when adding or copying an entry, because nothing in the code checks that
        /// they match.
        /// </summary>
        internal static string LocalizedString31861 {
            get {
                // C# evaluates the receiver before the arguments, so GetResourceManager runs
                // first, then ReadString(31861), and then resourceCulture is read. If
                // GetResourceManager throws, ReadString is never called.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(31861), resourceCulture);
            }
        }
        
        /// <summary>
        /// The argument 31944 is 83 above the previous entry's 31861 (31944 − 31861 = 83). Every
        /// later entry keeps this same step.
        /// </summary>
        internal static string LocalizedString31944 {
            get {
                // GetString(name, culture) returns null when no resource with that key exists in
                // the requested culture or any of its fallbacks. Callers can therefore receive
                // null rather than an exception.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(31944), resourceCulture);
            }
        }
        
        /// <summary>
        /// Only a getter is declared, so the text cannot be assigned through this property.
        /// Changing it means changing the resources that the manager reads.
        /// </summary>
        internal static string LocalizedString32027 {
            get {
                // If resourceCulture is null, ResourceManager.GetString uses the thread's current
                // UI culture. The language then follows CurrentUICulture at the moment of each
                // read.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(32027), resourceCulture);
            }
        }
        
        /// <summary>
        /// Nothing is cached in the property, so a read made after resourceCulture changes returns
        /// the text for the new culture.
        /// </summary>
        internal static string LocalizedString32110 {
            get {
                // ResourceManager.GetString throws ArgumentNullException when the name is null. A
                // null result from ReadString(32110) would therefore surface here as an exception,
                // not as a null string.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(32110), resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked step: 32193 = 32110 + 83, the previous number plus the common gap.
        /// </summary>
        internal static string LocalizedString32193 {
            get {
                // When no usable resources can be found for the culture or its neutral fallback,
                // GetString throws MissingManifestResourceException instead of returning null.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(32193), resourceCulture);
            }
        }
        
        /// <summary>
        /// The text comes straight from GetString with no trimming, formatting or substitution. Any
        /// placeholders in it remain for the caller to fill.
        /// </summary>
        internal static string LocalizedString32276 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(32276), resourceCulture);
            }
        }
        
        /// <summary>
        /// Both the manager and the culture are fetched fresh on every get. Neither is captured in
        /// a local variable or a field of this property.
        /// </summary>
        internal static string LocalizedString32359 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(32359), resourceCulture);
            }
        }
        
        /// <summary>
        /// 32442 = 31861 + 7 × 83, which makes this the eighth entry counted from the first.
        /// </summary>
        internal static string LocalizedString32442 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(32442), resourceCulture);
            }
        }
        
        /// <summary>
        /// Because the property is internal and static, code anywhere in the assembly can read it
        /// without creating a ResourceStrings instance.
        /// </summary>
        internal static string LocalizedString32525 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(32525), resourceCulture);
            }
        }
        
        /// <summary>
        /// A culture with no entry for this key falls back through its parent cultures to the
        /// neutral resources before GetString gives up and returns null.
        /// </summary>
        internal static string LocalizedString32608 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(32608), resourceCulture);
            }
        }
        
        internal static string LocalizedString32691 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(32691), resourceCulture);
            }
        }
        
        /// <summary>
        /// The integer is the only input that differs between entries. The manager source, the
        /// culture and the shape of the call are identical for every property in this class.
        /// </summary>
        internal static string LocalizedString32774 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(32774), resourceCulture);
            }
        }
        
        /// <summary>
        /// Removing an entry would leave a gap of 166 between its neighbours, for example 32774 to
        /// 32940 if this one were deleted. Nothing in these getters depends on the gap staying 83.
        /// </summary>
        internal static string LocalizedString32857 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(32857), resourceCulture);
            }
        }
        
        internal static string LocalizedString32940 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(32940), resourceCulture);
            }
        }
        
        internal static string LocalizedString33023 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(33023), resourceCulture);
            }
        }
        
        /// <summary>
        /// 33106 − 31861 = 1245 = 15 × 83, so this is the sixteenth entry.
        /// </summary>
        internal static string LocalizedString33106 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(33106), resourceCulture);
            }
        }
        
        internal static string LocalizedString33189 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(33189), resourceCulture);
            }
        }
        
        internal static string LocalizedString33272 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(33272), resourceCulture);
            }
        }
        
        /// <summary>
        /// Renaming the property breaks callers that use its name. Changing only the number changes
        /// which key is looked up, and no compile error appears.
        /// </summary>
        internal static string LocalizedString33355 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(33355), resourceCulture);
            }
        }
        
        internal static string LocalizedString33438 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(33438), resourceCulture);
            }
        }
        
        internal static string LocalizedString33521 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(33521), resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter is a single return statement, so any exception from GetResourceManager,
        /// ReadString or GetString reaches the caller unchanged.
        /// </summary>
        internal static string LocalizedString33604 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(33604), resourceCulture);
            }
        }
        
        internal static string LocalizedString33687 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(33687), resourceCulture);
            }
        }
        
        internal static string LocalizedString33770 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(33770), resourceCulture);
            }
        }
        
        /// <summary>
        /// To switch the display language for these lookups, change resourceCulture or, when it is
        /// null, the thread's CurrentUICulture. No property here takes a culture argument.
        /// </summary>
        internal static string LocalizedString33853 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(33853), resourceCulture);
            }
        }
        
        internal static string LocalizedString33936 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(33936), resourceCulture);
            }
        }
        
        internal static string LocalizedString34019 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(34019), resourceCulture);
            }
        }
        
        /// <summary>
        /// 34102 − 31861 = 2241 = 27 × 83, so 34102 is twenty-seven steps past the first entry.
        /// </summary>
        internal static string LocalizedString34102 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(34102), resourceCulture);
            }
        }
        
        internal static string LocalizedString34185 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(34185), resourceCulture);
            }
        }
        
        internal static string LocalizedString34268 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(34268), resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading this property twice performs two full lookups. A caller that needs the text
        /// repeatedly can keep the returned string.
        /// </summary>
        internal static string LocalizedString34351 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(34351), resourceCulture);
            }
        }
        
        internal static string LocalizedString34434 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(34434), resourceCulture);
            }
        }
        
        internal static string LocalizedString34517 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(34517), resourceCulture);
            }
        }
        
        /// <summary>
        /// A mistyped number here still compiles and simply looks up whatever key ReadString yields
        /// for that number.
        /// </summary>
        internal static string LocalizedString34600 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(34600), resourceCulture);
            }
        }
        
        internal static string LocalizedString34683 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(34683), resourceCulture);
            }
        }
        
        internal static string LocalizedString34766 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(34766), resourceCulture);
            }
        }
        
        /// <summary>
        /// Apart from the calls it makes, the getter writes no field and keeps no record of reads.
        /// </summary>
        internal static string LocalizedString34849 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(34849), resourceCulture);
            }
        }
        
        internal static string LocalizedString34932 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(34932), resourceCulture);
            }
        }
        
        internal static string LocalizedString35015 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(35015), resourceCulture);
            }
        }
        
        /// <summary>
        /// 35098 − 35015 = 83, the same gap as at the start, so the spacing holds through the
        /// middle of the list.
        /// </summary>
        internal static string LocalizedString35098 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(35098), resourceCulture);
            }
        }
        
        internal static string LocalizedString35181 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(35181), resourceCulture);
            }
        }
        
        internal static string LocalizedString35264 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(35264), resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the GetString overload that takes a name and a CultureInfo. The one-argument
        /// overload would ignore resourceCulture and always use the current UI culture.
        /// </summary>
        internal static string LocalizedString35347 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(35347), resourceCulture);
            }
        }
        
        internal static string LocalizedString35430 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(35430), resourceCulture);
            }
        }
        
        internal static string LocalizedString35513 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(35513), resourceCulture);
            }
        }
        
        /// <summary>
        /// 35596 = 31861 + 45 × 83, since 3735 / 83 = 45.
        /// </summary>
        internal static string LocalizedString35596 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(35596), resourceCulture);
            }
        }
        
        internal static string LocalizedString35679 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(35679), resourceCulture);
            }
        }
        
        internal static string LocalizedString35762 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(35762), resourceCulture);
            }
        }
        
        /// <summary>
        /// Callers that format the result, for example with string.Format, must handle a null
        /// return, because GetString yields null for a missing key.
        /// </summary>
        internal static string LocalizedString35845 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(35845), resourceCulture);
            }
        }
        
        internal static string LocalizedString35928 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(35928), resourceCulture);
            }
        }
        
        internal static string LocalizedString36011 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(36011), resourceCulture);
            }
        }
        
        /// <summary>
        /// The entries appear in ascending order of their numbers. Placing a new one by its number
        /// keeps the 83-step pattern easy to check by eye.
        /// </summary>
        internal static string LocalizedString36094 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(36094), resourceCulture);
            }
        }
        
        internal static string LocalizedString36177 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(36177), resourceCulture);
            }
        }
        
        internal static string LocalizedString36260 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(36260), resourceCulture);
            }
        }
        
        /// <summary>
        /// The number is a constant in the source, not derived from the culture, so every culture
        /// uses the same key for this entry.
        /// </summary>
        internal static string LocalizedString36343 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(36343), resourceCulture);
            }
        }
        
        internal static string LocalizedString36426 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(36426), resourceCulture);
            }
        }
        
        internal static string LocalizedString36509 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(36509), resourceCulture);
            }
        }
        
        /// <summary>
        /// 36592 − 31861 = 4731 = 57 × 83, which makes this the fifty-eighth entry.
        /// </summary>
        internal static string LocalizedString36592 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(36592), resourceCulture);
            }
        }
        
        internal static string LocalizedString36675 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(36675), resourceCulture);
            }
        }
        
        internal static string LocalizedString36758 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(36758), resourceCulture);
            }
        }
        
        /// <summary>
        /// The key comes from ReadString rather than from a string literal, so searching the code
        /// for a key string will not find this property. Search by the number instead.
        /// </summary>
        internal static string LocalizedString36841 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(36841), resourceCulture);
            }
        }
        
        internal static string LocalizedString36924 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(36924), resourceCulture);
            }
        }
        
        internal static string LocalizedString37007 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(37007), resourceCulture);
            }
        }
        
        internal static string LocalizedString37090 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(37090), resourceCulture);
            }
        }
        
        internal static string LocalizedString37173 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(37173), resourceCulture);
            }
        }
        
        internal static string LocalizedString37256 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(37256), resourceCulture);
            }
        }
        
        /// <summary>
        /// When resourceCulture is set, the language of the text depends on it alone and not on
        /// CurrentCulture. Number formatting and display language can therefore differ.
        /// </summary>
        internal static string LocalizedString37339 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(37339), resourceCulture);
            }
        }
        
        internal static string LocalizedString37422 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(37422), resourceCulture);
            }
        }
        
        internal static string LocalizedString37505 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(37505), resourceCulture);
            }
        }
        
        internal static string LocalizedString37588 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(37588), resourceCulture);
            }
        }
        
        internal static string LocalizedString37671 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(37671), resourceCulture);
            }
        }
        
        internal static string LocalizedString37754 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(37754), resourceCulture);
            }
        }
        
        /// <summary>
        /// 37837 = 31861 + 72 × 83, since 5976 / 83 = 72.
        /// </summary>
        internal static string LocalizedString37837 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(37837), resourceCulture);
            }
        }
        
        internal static string LocalizedString37920 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(37920), resourceCulture);
            }
        }
        
        internal static string LocalizedString38003 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(38003), resourceCulture);
            }
        }
        
        internal static string LocalizedString38086 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(38086), resourceCulture);
            }
        }
        
        /// <summary>
        /// The last entry, 38169 = 31861 + 76 × 83, is the seventy-seventh and highest number in
        /// the class as listed here.
        /// </summary>
        internal static string LocalizedString38169 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(38169), resourceCulture);
            }
        }
    }
}
