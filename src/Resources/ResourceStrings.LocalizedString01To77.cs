/*
 * Exposes seventy-seven read-only static string properties. Each getter passes its own fixed
 * integer to ResourceStringReader.ReadString to get a key, then asks the object returned by
 * SingletonHolder13.GetInstance() for that key's string in resourceCulture. No result is stored,
 * so every read repeats all three steps and reflects the current value of resourceCulture.
 * resourceCulture is a static member declared in another part of this partial class, and every
 * property here reads it. The properties differ only in their integer argument, which rises by 83
 * from each property to the next.
 */
namespace Resources
{
    internal partial class ResourceStrings
    {
        /// <summary>
        /// First of the run. Its argument 25470 is the base for all the others: property n passes
        /// 25470 + (n - 1) * 83, so the 77th passes 25470 + 76 * 83 = 31778.
        /// </summary>
        internal static string LocalizedString01
        {
            // C# evaluates SingletonHolder13.GetInstance() first, then ReadString(25470), then
            // reads resourceCulture, and only then calls GetString. The getter has no try or
            // catch, so an exception from any of these steps reaches the caller unchanged.
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(25470), resourceCulture); }
        }

        /// <summary>
        /// The argument 25553 is 25470 + 83, the same step used between every pair of neighbouring
        /// properties in this file.
        /// </summary>
        internal static string LocalizedString02
        {
            // Each argument is a bare literal, so changing one compiles without complaint. The
            // change is only visible as a break in the steady 83 spacing against its neighbours.
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(25553), resourceCulture); }
        }

        internal static string LocalizedString03
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(25636), resourceCulture); }
        }

        /// <summary>
        /// Like every property here, this one has only a getter and no backing field. Callers
        /// cannot assign the text, and each read produces a fresh lookup rather than a stored copy.
        /// </summary>
        internal static string LocalizedString04
        {
            // The string returned by ReadString goes straight into GetString with no null or empty
            // check in between. Whatever ReadString yields for 25719 is exactly the key that is
            // looked up.
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(25719), resourceCulture); }
        }

        internal static string LocalizedString05
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(25802), resourceCulture); }
        }

        /// <summary>
        /// Worked check: LocalizedString06 is the sixth property, so 25470 + 5 * 83 = 25470 + 415 =
        /// 25885, which matches the literal in its getter.
        /// </summary>
        internal static string LocalizedString06
        {
            // resourceCulture is read at the moment of each call, not captured when the class
            // loads. If another part of the class assigns it, the next read of this or any other
            // property here uses the new value.
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(25885), resourceCulture); }
        }

        internal static string LocalizedString07
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(25968), resourceCulture); }
        }

        internal static string LocalizedString08
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(26051), resourceCulture); }
        }

        internal static string LocalizedString09
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(26134), resourceCulture); }
        }

        /// <summary>
        /// LocalizedString10 sits nine steps after the first: 25470 + 9 * 83 = 25470 + 747 = 26217.
        /// </summary>
        internal static string LocalizedString10
        {
            // Reading this property twice calls GetInstance, ReadString and GetString twice each,
            // because the getter keeps nothing between calls. A caller that reads it repeatedly in
            // a loop pays for every lookup.
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(26217), resourceCulture); }
        }

        internal static string LocalizedString11
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(26300), resourceCulture); }
        }

        internal static string LocalizedString12
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(26383), resourceCulture); }
        }

        internal static string LocalizedString13
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(26466), resourceCulture); }
        }

        internal static string LocalizedString14
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(26549), resourceCulture); }
        }

        internal static string LocalizedString15
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(26632), resourceCulture); }
        }

        internal static string LocalizedString16
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(26715), resourceCulture); }
        }

        internal static string LocalizedString17
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(26798), resourceCulture); }
        }

        internal static string LocalizedString18
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(26881), resourceCulture); }
        }

        internal static string LocalizedString19
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(26964), resourceCulture); }
        }

        internal static string LocalizedString20
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(27047), resourceCulture); }
        }

        internal static string LocalizedString21
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(27130), resourceCulture); }
        }

        internal static string LocalizedString22
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(27213), resourceCulture); }
        }

        internal static string LocalizedString23
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(27296), resourceCulture); }
        }

        internal static string LocalizedString24
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(27379), resourceCulture); }
        }

        /// <summary>
        /// LocalizedString25: 25470 + 24 * 83 = 25470 + 1992 = 27462, matching its getter.
        /// </summary>
        internal static string LocalizedString25
        {
            // Only the integer differs from the other getters. The receiver, the method names, the
            // culture argument and the order of evaluation are identical throughout the file.
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(27462), resourceCulture); }
        }

        internal static string LocalizedString26
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(27545), resourceCulture); }
        }

        internal static string LocalizedString27
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(27628), resourceCulture); }
        }

        internal static string LocalizedString28
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(27711), resourceCulture); }
        }

        internal static string LocalizedString29
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(27794), resourceCulture); }
        }

        internal static string LocalizedString30
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(27877), resourceCulture); }
        }

        internal static string LocalizedString31
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(27960), resourceCulture); }
        }

        internal static string LocalizedString32
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(28043), resourceCulture); }
        }

        internal static string LocalizedString33
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(28126), resourceCulture); }
        }

        internal static string LocalizedString34
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(28209), resourceCulture); }
        }

        internal static string LocalizedString35
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(28292), resourceCulture); }
        }

        internal static string LocalizedString36
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(28375), resourceCulture); }
        }

        internal static string LocalizedString37
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(28458), resourceCulture); }
        }

        internal static string LocalizedString38
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(28541), resourceCulture); }
        }

        internal static string LocalizedString39
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(28624), resourceCulture); }
        }

        /// <summary>
        /// LocalizedString40: 25470 + 39 * 83 = 25470 + 3237 = 28707, matching the literal below.
        /// </summary>
        internal static string LocalizedString40
        {
            // Whether an unknown key yields null or an exception depends on the object GetInstance
            // returns. This getter passes along whatever GetString produces without inspecting it.
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(28707), resourceCulture); }
        }

        internal static string LocalizedString41
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(28790), resourceCulture); }
        }

        internal static string LocalizedString42
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(28873), resourceCulture); }
        }

        internal static string LocalizedString43
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(28956), resourceCulture); }
        }

        internal static string LocalizedString44
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(29039), resourceCulture); }
        }

        internal static string LocalizedString45
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(29122), resourceCulture); }
        }

        internal static string LocalizedString46
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(29205), resourceCulture); }
        }

        internal static string LocalizedString47
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(29288), resourceCulture); }
        }

        internal static string LocalizedString48
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(29371), resourceCulture); }
        }

        internal static string LocalizedString49
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(29454), resourceCulture); }
        }

        /// <summary>
        /// LocalizedString50: 25470 + 49 * 83 = 25470 + 4067 = 29537.
        /// </summary>
        internal static string LocalizedString50
        {
            // Two properties never share an argument, because each literal is 83 above the one
            // before. Their keys therefore come from distinct ReadString calls, though nothing
            // shown here rules out two integers yielding the same key.
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(29537), resourceCulture); }
        }

        internal static string LocalizedString51
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(29620), resourceCulture); }
        }

        internal static string LocalizedString52
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(29703), resourceCulture); }
        }

        internal static string LocalizedString53
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(29786), resourceCulture); }
        }

        internal static string LocalizedString54
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(29869), resourceCulture); }
        }

        internal static string LocalizedString55
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(29952), resourceCulture); }
        }

        internal static string LocalizedString56
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(30035), resourceCulture); }
        }

        internal static string LocalizedString57
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(30118), resourceCulture); }
        }

        internal static string LocalizedString58
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(30201), resourceCulture); }
        }

        internal static string LocalizedString59
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(30284), resourceCulture); }
        }

        /// <summary>
        /// LocalizedString60: 25470 + 59 * 83 = 25470 + 4897 = 30367.
        /// </summary>
        internal static string LocalizedString60
        {
            // GetInstance is called afresh on every read rather than being held in a field of this
            // class. Any behaviour of that call on repeated or concurrent use therefore applies to
            // each property access.
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(30367), resourceCulture); }
        }

        internal static string LocalizedString61
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(30450), resourceCulture); }
        }

        internal static string LocalizedString62
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(30533), resourceCulture); }
        }

        internal static string LocalizedString63
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(30616), resourceCulture); }
        }

        internal static string LocalizedString64
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(30699), resourceCulture); }
        }

        internal static string LocalizedString65
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(30782), resourceCulture); }
        }

        internal static string LocalizedString66
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(30865), resourceCulture); }
        }

        internal static string LocalizedString67
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(30948), resourceCulture); }
        }

        internal static string LocalizedString68
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(31031), resourceCulture); }
        }

        internal static string LocalizedString69
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(31114), resourceCulture); }
        }

        internal static string LocalizedString70
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(31197), resourceCulture); }
        }

        /// <summary>
        /// LocalizedString71: 25470 + 70 * 83 = 25470 + 5810 = 31280.
        /// </summary>
        internal static string LocalizedString71
        {
            // This getter and its neighbours need the static resourceCulture member from the other
            // part of the partial class. Removing or renaming that member stops every one of the
            // 77 getters from compiling.
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(31280), resourceCulture); }
        }

        internal static string LocalizedString72
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(31363), resourceCulture); }
        }

        internal static string LocalizedString73
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(31446), resourceCulture); }
        }

        internal static string LocalizedString74
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(31529), resourceCulture); }
        }

        internal static string LocalizedString75
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(31612), resourceCulture); }
        }

        internal static string LocalizedString76
        {
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(31695), resourceCulture); }
        }

        /// <summary>
        /// Last property in the run. Its argument 31778 is the highest value in the file and equals
        /// 25470 + 76 * 83, consistent with the spacing every earlier property follows.
        /// </summary>
        internal static string LocalizedString77
        {
            // Same three-step lookup as every getter above: the key comes from ReadString(31778),
            // and GetString is called with resourceCulture as it stands at this moment.
            get { return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(31778), resourceCulture); }
        }
    }
}
