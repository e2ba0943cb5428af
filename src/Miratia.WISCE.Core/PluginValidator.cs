/*
 * Decides whether a restricted plugin may be loaded for the validator's data region.
 * ValidatePlugin applies its checks in order and stops at the first one that fails. The algorithm,
 * CCR and field checks here return true, so the result depends on the global rule alone. A
 * validator built without a region reports IsValid as false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Licensing;
using Miratia.WISCE.Common;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(CoreLicenseProvider))]
    public class PluginValidator : IDisposable
    {
        #region Private fields

        private DataRegion region;

        #endregion

        #region Constructor

        static PluginValidator()
        {
            // Runs once before first use. A hash mismatch on the public key token loops on
            // IntegrityGuard.Fail, and LicenseManager.Validate throws LicenseException when no
            // licence is granted.
            IntegrityGuard.Initialize();
            if (IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(PluginValidator).Assembly.GetName().GetPublicKeyToken()), "cb") != "KnDw8UpbH3IwUhbpw/ckP4i27TtJZF97ZSfqqdJyGRU=")
            {
                while (true)
                {
                    IntegrityGuard.Fail();
                }
            }
            LicenseManager.Validate(typeof(PluginValidator));
        }

        public PluginValidator(DataRegion dataRegion)
        {
            this.region = dataRegion;
        }

        /// <summary>
        /// Base constructor for the default region.
        /// </summary>
        public PluginValidator()
        {
            this.region = null;
        }

        private void Initialize()
        {
        }

        #endregion

        #region Public Methods

        #endregion

        #region Public

        public bool ValidatePlugin(IRestrictedPlugin restrictedPlugin)
        {
            // The licence is checked first. After it, the plugin's SupportedAlgorithms,
            // GetSupportedCCRAddresses and SignatureFields are read in turn, and an exception
            // thrown by any of them propagates to the caller.
            WISCELicenceManager.CheckLicence(this);

            // If in global, needs to be global
            if (this.region == DataRegion.Global && !restrictedPlugin.GetType().IsDefined(typeof(GlobalPluginAttribute), false))
            {
                // Example: a validator for DataRegion.Global given a plugin class without
                // GlobalPluginAttribute returns false here, while the same plugin for any other
                // region passes this step. IsDefined is called with inherit false, so the
                // attribute on a base class does not count.
                return false;
            }

            // Check Algorithms
            if (!this.CheckAlgorithms(restrictedPlugin.SupportedAlgorithms))
            {
                return false;
            }

            // Check CCRs
            if (!this.CheckCCRAddresses(restrictedPlugin.GetSupportedCCRAddresses()))
            {
                return false;
            }

            // Check Fields
            if (!this.CheckDeviceFields(restrictedPlugin.SignatureFields))
            {
                // Not yet supported
                return false;
            }
            return true;
        }

        public bool IsGlobal
        {
            get
            {
                WISCELicenceManager.CheckLicence(this);

                return (this.region == DataRegion.Global);
            }
        }

        /// <summary>
        /// Plugins are loaded only for a region
        /// </summary>
        public bool IsValid
        {
            get
            {
                WISCELicenceManager.CheckLicence(this);

                // The region is null only after the parameterless constructor, or when null is
                // passed to the other constructor.
                return this.region != null;
            }
        }

        private bool CheckAlgorithms(SupportedAlgorithm[] algorithms)
        {
            return true;
        }

        /// <summary>
        /// Check that provided list of algorithms exist in the given list
        /// </summary>
        /// <param name="algorithms">The algorithms required by a plugin</param>
        /// <param name="coreAlgorithms">Algorithms to check against</param>
        /// <returns><c>true</c> if OK, <c>false</c> not</returns>
        public static bool CheckSupportedAlgorithms(SupportedAlgorithm[] algorithms, List<SupportedAlgorithm> coreAlgorithms)
        {
            // Being static, this method uses the licence check that needs no instance. The lists
            // are not inspected, and any input, null included, returns true.
            WISCELicenceManager.CheckLicence();
            
            return true;
        }

        private bool CheckCCRAddresses(uint[] addresses)
        {
            return true;
        }

        private bool CheckDeviceFields(string[] fields)
        {
            return true;
        }


        #endregion

        #region IDisposable

        protected virtual void Dispose(bool disposing)
        {
            if (RuntimeState.IsEnabled)
            {
                // Free managed resources here


            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
