#pragma warning disable 1591

namespace Resources {
    
    internal partial class ResourceStrings {
        
        internal static string LocalizedString012 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(44643), resourceCulture);
            }
        }
        
        internal static string LocalizedString022 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(44726), resourceCulture);
            }
        }
        
        internal static string LocalizedString032 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(44809), resourceCulture);
            }
        }
        
        internal static string LocalizedString042 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(44892), resourceCulture);
            }
        }
        
        internal static string LocalizedString052 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(44975), resourceCulture);
            }
        }
        
        internal static string LocalizedString062 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(45058), resourceCulture);
            }
        }
        
        internal static string LocalizedString072 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(45141), resourceCulture);
            }
        }
        
        internal static string LocalizedString082 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(45224), resourceCulture);
            }
        }
        
        internal static string LocalizedString092 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(45307), resourceCulture);
            }
        }
        
        internal static string LocalizedString102 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(45390), resourceCulture);
            }
        }
        
        internal static string LocalizedString112 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(45473), resourceCulture);
            }
        }
        
        internal static string LocalizedString122 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(45556), resourceCulture);
            }
        }
        
        internal static string LocalizedString132 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(45639), resourceCulture);
            }
        }
        
        internal static string LocalizedString142 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(45722), resourceCulture);
            }
        }
        
        internal static string LocalizedString152 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(45805), resourceCulture);
            }
        }
        
        internal static string LocalizedString162 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(45888), resourceCulture);
            }
        }
        
        internal static string LocalizedString172 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(45971), resourceCulture);
            }
        }
        
        internal static string LocalizedString182 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(46054), resourceCulture);
            }
        }
        
        internal static string LocalizedString192 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(46137), resourceCulture);
            }
        }
        
        internal static string LocalizedString202 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(46220), resourceCulture);
            }
        }
        
        internal static string LocalizedString212 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(46303), resourceCulture);
            }
        }
        
        internal static string LocalizedString222 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(46386), resourceCulture);
            }
        }
        
        internal static string LocalizedString232 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(46469), resourceCulture);
            }
        }
        
        internal static string LocalizedString242 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(46552), resourceCulture);
            }
        }
        
        internal static string LocalizedString252 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(46635), resourceCulture);
            }
        }
        
        internal static string LocalizedString262 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(46718), resourceCulture);
            }
        }
        
        internal static string LocalizedString272 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(46801), resourceCulture);
            }
        }
        
        internal static string LocalizedString282 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(46884), resourceCulture);
            }
        }
        
        internal static string LocalizedString292 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(46967), resourceCulture);
            }
        }
        
        internal static string LocalizedString302 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(47050), resourceCulture);
            }
        }
        
        internal static string LocalizedString312 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(47133), resourceCulture);
            }
        }
        
        internal static string LocalizedString322 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(47216), resourceCulture);
            }
        }
        
        internal static string LocalizedString332 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(47299), resourceCulture);
            }
        }
        
        internal static string LocalizedString342 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(47382), resourceCulture);
            }
        }
        
        internal static string LocalizedString352 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(47465), resourceCulture);
            }
        }
        
        internal static string LocalizedString362 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(47548), resourceCulture);
            }
        }
        
        internal static string LocalizedString372 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(47631), resourceCulture);
            }
        }
        
        internal static string LocalizedString382 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(47714), resourceCulture);
            }
        }
        
        internal static string LocalizedString392 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(47797), resourceCulture);
            }
        }
        
        internal static string LocalizedString402 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(47880), resourceCulture);
            }
        }
        
        internal static string LocalizedString412 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(47963), resourceCulture);
            }
        }
        
        internal static string LocalizedString422 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(48046), resourceCulture);
            }
        }
        
        internal static string LocalizedString432 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(48129), resourceCulture);
            }
        }
        
        internal static string LocalizedString442 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(48212), resourceCulture);
            }
        }
        
        internal static string LocalizedString452 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(48295), resourceCulture);
            }
        }
        
        internal static string LocalizedString462 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(48378), resourceCulture);
            }
        }
        
        internal static string LocalizedString472 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(48461), resourceCulture);
            }
        }
        
        internal static string LocalizedString482 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(48544), resourceCulture);
            }
        }
        
        internal static string LocalizedString492 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(48627), resourceCulture);
            }
        }
        
        internal static string LocalizedString502 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(48710), resourceCulture);
            }
        }
        
        internal static string LocalizedString512 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(48793), resourceCulture);
            }
        }
        
        internal static string LocalizedString522 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(48876), resourceCulture);
            }
        }
        
        internal static string LocalizedString532 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(48959), resourceCulture);
            }
        }
        
        internal static string LocalizedString542 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(49042), resourceCulture);
            }
        }
        
        internal static string LocalizedString552 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(49125), resourceCulture);
            }
        }
        
        internal static string LocalizedString562 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(49208), resourceCulture);
            }
        }
        
        internal static string LocalizedString572 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(49291), resourceCulture);
            }
        }
        
        internal static string LocalizedString582 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(49374), resourceCulture);
            }
        }
        
        internal static string LocalizedString592 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(49457), resourceCulture);
            }
        }
        
        internal static string LocalizedString602 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(49540), resourceCulture);
            }
        }
        
        internal static string LocalizedString612 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(49623), resourceCulture);
            }
        }
        
        internal static string LocalizedString622 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(49706), resourceCulture);
            }
        }
        
        internal static string LocalizedString632 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(49789), resourceCulture);
            }
        }
        
        internal static string LocalizedString642 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(49872), resourceCulture);
            }
        }
        
        internal static string LocalizedString652 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(49955), resourceCulture);
            }
        }
        
        internal static string LocalizedString662 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(50038), resourceCulture);
            }
        }
        
        internal static string LocalizedString672 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(50121), resourceCulture);
            }
        }
        
        internal static string LocalizedString682 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(50204), resourceCulture);
            }
        }
        
        internal static string LocalizedString692 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(50287), resourceCulture);
            }
        }
        
        internal static string LocalizedString702 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(50370), resourceCulture);
            }
        }
        
        internal static string LocalizedString712 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(50453), resourceCulture);
            }
        }
        
        internal static string LocalizedString722 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(50536), resourceCulture);
            }
        }
        
        internal static string LocalizedString732 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(50619), resourceCulture);
            }
        }
        
        internal static string LocalizedString742 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(50702), resourceCulture);
            }
        }
        
        internal static string LocalizedString752 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(50785), resourceCulture);
            }
        }
        
        internal static string LocalizedString762 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(50868), resourceCulture);
            }
        }
        
        internal static string LocalizedString772 {
            get {
                return SingletonHolder13.GetInstance().GetString(ResourceStringReader.ReadString(50951), resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
