/*
 * Carries a licence change notice, saying whether features were added or removed, and the topic it
 * is published under.
 */
using System;
using System.Collections.Generic;

namespace Miratia.WISCE.Licence
{
    public class LicenseChange
    {
        public LicenseChangeOperation Operation { get; set; }
        /// <summary>
        /// Can be null when a removal is sent without a list of organizations.
        /// </summary>
        public List<String> Features { get; set; }

        public static string LicenseChangeTopic
        {
            get
            {
                return "WISCE.LicenceChange";
            }
        }
    }

    public enum LicenseChangeOperation
    {
        Add,
        Remove
    }
}
