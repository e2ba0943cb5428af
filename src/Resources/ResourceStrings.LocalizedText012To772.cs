/*
 * Supplies localized text through a run of read-only static properties on the partial
 * ResourceStrings class, each built the same way. Every getter chains three calls in a fixed
 * order. SingletonHolder13.GetResourceManager() provides the lookup object,
 * ResourceStringReader.ReadString turns a fixed integer into the resource key, and GetString
 * resolves that key against the class-wide resourceCulture field. Nothing is cached, so each read
 * repeats the whole chain and sees any change to resourceCulture made since the last one. The only
 * thing that differs between properties is the integer argument, which rises by 83 per property
 * from 19079 to 25387.
 */
namespace Resources {
    
    
    internal partial class ResourceStrings {
        
        /// <summary>
        /// There is no setter, so the returned text changes only when the lookup or resourceCulture
        /// gives something different. A caller that copies the result into a long-lived field keeps
        /// the language that was current when it read it.
        /// </summary>
        internal static string LocalizedText012 {
            get {
                // The key never appears literally in the source; it exists only as the result of
                // ReadString(19079) at run time. A text search for a key name will not find this
                // property, and the integer is the only link between the property and its entry.
                // C# evaluates GetResourceManager() before the argument, so if getting the manager
                // throws, ReadString is never called.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(19079), resourceCulture);
            }
        }
        
        /// <summary>
        /// Second property; it has the same shape as the first, and only its argument differs.
        /// </summary>
        internal static string LocalizedText022 {
            get {
                // The argument 19162 is 19079 + 83. Every argument in this list keeps that step,
                // so an edited argument can be checked against 19079 + 83 × (position − 1).
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(19162), resourceCulture);
            }
        }
        
        internal static string LocalizedText032 {
            get {
                // With a standard ResourceManager, GetString searches from resourceCulture through
                // its parent cultures down to the neutral resources, so a language without this
                // entry falls back instead of failing. A null resourceCulture means the calling
                // thread's current UI culture.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(19245), resourceCulture);
            }
        }
        
        internal static string LocalizedText042 {
            get {
                // With a standard ResourceManager, a key found in no culture returns null rather
                // than throwing. A caller that passes this value to string.Format as the format
                // string would then get ArgumentNullException.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(19328), resourceCulture);
            }
        }
        
        internal static string LocalizedText052 {
            get {
                // Like every getter here, this one calls SingletonHolder13.GetResourceManager()
                // again instead of keeping the manager in a field. Whatever instance that method
                // returns at the moment of the read is the one used.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(19411), resourceCulture);
            }
        }
        
        internal static string LocalizedText062 {
            get {
                // There is no try or catch, so an exception from GetResourceManager, ReadString or
                // GetString reaches the code reading the property. With a standard ResourceManager
                // that includes MissingManifestResourceException when no neutral resources can be
                // found.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(19494), resourceCulture);
            }
        }
        
        internal static string LocalizedText072 {
            get {
                // The string from ReadString goes straight into GetString as the name, with no
                // trimming or check. With a standard ResourceManager, a null name throws
                // ArgumentNullException.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(19577), resourceCulture);
            }
        }
        
        internal static string LocalizedText082 {
            get {
                // The properties keep no state of their own. Concurrent reads share only what
                // GetResourceManager, ReadString and resourceCulture share.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(19660), resourceCulture);
            }
        }
        
        internal static string LocalizedText092 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(19743), resourceCulture);
            }
        }
        
        internal static string LocalizedText102 {
            get {
                // Worked check for the tenth property: 19079 + 9 × 83 = 19079 + 747 = 19826, which
                // is the argument here.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(19826), resourceCulture);
            }
        }
        
        internal static string LocalizedText112 {
            get {
                // Nothing stops two properties from being given the same argument. If that
                // happened, both would read the same entry and return identical text.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(19909), resourceCulture);
            }
        }
        
        internal static string LocalizedText122 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(19992), resourceCulture);
            }
        }
        
        internal static string LocalizedText132 {
            get {
                // Declaration order has no effect at run time, because each property carries its
                // own argument. Moving a property keeps its lookup unchanged, but it breaks the
                // even step when the list is read top to bottom.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(20075), resourceCulture);
            }
        }
        
        internal static string LocalizedText142 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(20158), resourceCulture);
            }
        }
        
        internal static string LocalizedText152 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(20241), resourceCulture);
            }
        }
        
        internal static string LocalizedText162 {
            get {
                // Each read is a full lookup. Code that reads the same property many times in a
                // loop repeats all three calls each time, and it can hold the result in a local if
                // the culture is not expected to change mid-loop.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(20324), resourceCulture);
            }
        }
        
        internal static string LocalizedText172 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(20407), resourceCulture);
            }
        }
        
        internal static string LocalizedText182 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(20490), resourceCulture);
            }
        }
        
        internal static string LocalizedText192 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(20573), resourceCulture);
            }
        }
        
        internal static string LocalizedText202 {
            get {
                // Twentieth property: 19079 + 19 × 83 = 19079 + 1577 = 20656.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(20656), resourceCulture);
            }
        }
        
        internal static string LocalizedText212 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(20739), resourceCulture);
            }
        }
        
        internal static string LocalizedText222 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(20822), resourceCulture);
            }
        }
        
        internal static string LocalizedText232 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(20905), resourceCulture);
            }
        }
        
        internal static string LocalizedText242 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(20988), resourceCulture);
            }
        }
        
        internal static string LocalizedText252 {
            get {
                // Twenty-fifth property: 19079 + 24 × 83 = 19079 + 1992 = 21071, matching the
                // argument.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(21071), resourceCulture);
            }
        }
        
        internal static string LocalizedText262 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(21154), resourceCulture);
            }
        }
        
        internal static string LocalizedText272 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(21237), resourceCulture);
            }
        }
        
        internal static string LocalizedText282 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(21320), resourceCulture);
            }
        }
        
        internal static string LocalizedText292 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(21403), resourceCulture);
            }
        }
        
        internal static string LocalizedText302 {
            get {
                // Thirtieth property: 19079 + 29 × 83 = 19079 + 2407 = 21486.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(21486), resourceCulture);
            }
        }
        
        internal static string LocalizedText312 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(21569), resourceCulture);
            }
        }
        
        internal static string LocalizedText322 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(21652), resourceCulture);
            }
        }
        
        internal static string LocalizedText332 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(21735), resourceCulture);
            }
        }
        
        internal static string LocalizedText342 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(21818), resourceCulture);
            }
        }
        
        internal static string LocalizedText352 {
            get {
                // Changing resourceCulture between two reads of this property can return two
                // different texts. The field is read at the moment of each call, not when the
                // class is first used.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(21901), resourceCulture);
            }
        }
        
        internal static string LocalizedText362 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(21984), resourceCulture);
            }
        }
        
        internal static string LocalizedText372 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(22067), resourceCulture);
            }
        }
        
        internal static string LocalizedText382 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(22150), resourceCulture);
            }
        }
        
        internal static string LocalizedText392 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(22233), resourceCulture);
            }
        }
        
        internal static string LocalizedText402 {
            get {
                // Fortieth property: 19079 + 39 × 83 = 19079 + 3237 = 22316.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(22316), resourceCulture);
            }
        }
        
        internal static string LocalizedText412 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(22399), resourceCulture);
            }
        }
        
        internal static string LocalizedText422 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(22482), resourceCulture);
            }
        }
        
        internal static string LocalizedText432 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(22565), resourceCulture);
            }
        }
        
        internal static string LocalizedText442 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(22648), resourceCulture);
            }
        }
        
        internal static string LocalizedText452 {
            get {
                // Changing only this argument points the property at a different entry without any
                // compile-time sign. The wrong text would show up only when the value is
                // displayed.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(22731), resourceCulture);
            }
        }
        
        internal static string LocalizedText462 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(22814), resourceCulture);
            }
        }
        
        internal static string LocalizedText472 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(22897), resourceCulture);
            }
        }
        
        internal static string LocalizedText482 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(22980), resourceCulture);
            }
        }
        
        internal static string LocalizedText492 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(23063), resourceCulture);
            }
        }
        
        internal static string LocalizedText502 {
            get {
                // Fiftieth property: 19079 + 49 × 83 = 19079 + 4067 = 23146, continuing the same
                // step.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(23146), resourceCulture);
            }
        }
        
        internal static string LocalizedText512 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(23229), resourceCulture);
            }
        }
        
        internal static string LocalizedText522 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(23312), resourceCulture);
            }
        }
        
        internal static string LocalizedText532 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(23395), resourceCulture);
            }
        }
        
        internal static string LocalizedText542 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(23478), resourceCulture);
            }
        }
        
        internal static string LocalizedText552 {
            get {
                // The value is whatever GetString returns, with no trimming or formatting. Any
                // placeholders or line breaks in the stored text reach the caller unchanged.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(23561), resourceCulture);
            }
        }
        
        internal static string LocalizedText562 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(23644), resourceCulture);
            }
        }
        
        internal static string LocalizedText572 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(23727), resourceCulture);
            }
        }
        
        internal static string LocalizedText582 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(23810), resourceCulture);
            }
        }
        
        internal static string LocalizedText592 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(23893), resourceCulture);
            }
        }
        
        internal static string LocalizedText602 {
            get {
                // Sixtieth property: 19079 + 59 × 83 = 19079 + 4897 = 23976.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(23976), resourceCulture);
            }
        }
        
        internal static string LocalizedText612 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(24059), resourceCulture);
            }
        }
        
        internal static string LocalizedText622 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(24142), resourceCulture);
            }
        }
        
        internal static string LocalizedText632 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(24225), resourceCulture);
            }
        }
        
        internal static string LocalizedText642 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(24308), resourceCulture);
            }
        }
        
        internal static string LocalizedText652 {
            get {
                // Nothing here depends on any other property having been read first. Any property
                // can be the first one touched, and each runs the same chain on its own.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(24391), resourceCulture);
            }
        }
        
        internal static string LocalizedText662 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(24474), resourceCulture);
            }
        }
        
        internal static string LocalizedText672 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(24557), resourceCulture);
            }
        }
        
        internal static string LocalizedText682 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(24640), resourceCulture);
            }
        }
        
        internal static string LocalizedText692 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(24723), resourceCulture);
            }
        }
        
        internal static string LocalizedText702 {
            get {
                // Seventieth property: 19079 + 69 × 83 = 19079 + 5727 = 24806.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(24806), resourceCulture);
            }
        }
        
        internal static string LocalizedText712 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(24889), resourceCulture);
            }
        }
        
        internal static string LocalizedText722 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(24972), resourceCulture);
            }
        }
        
        internal static string LocalizedText732 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(25055), resourceCulture);
            }
        }
        
        internal static string LocalizedText742 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(25138), resourceCulture);
            }
        }
        
        internal static string LocalizedText752 {
            get {
                // Like its neighbours, this getter gets its culture only from resourceCulture. A
                // caller cannot ask for another language through this property and must change
                // that shared field instead.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(25221), resourceCulture);
            }
        }
        
        internal static string LocalizedText762 {
            get {
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(25304), resourceCulture);
            }
        }
        
        /// <summary>
        /// Last property in the list.
        /// </summary>
        internal static string LocalizedText772 {
            get {
                // Its argument is the largest in the run: 19079 + 76 × 83 = 19079 + 6308 = 25387,
                // the seventy-seventh value in the sequence.
                return SingletonHolder13.GetResourceManager().GetString(ResourceStringReader.ReadString(25387), resourceCulture);
            }
        }
    }
}
