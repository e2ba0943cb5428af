/*
 * The barrier side of DSP locking, as the locking panel drives it: locking or unlocking every
 * lockable region at once, clearing the violation status of each bank, and the names the panel
 * shows (the controller's name, the update type of the system list, the loopback system).
 */
using System;
using System.Collections.Generic;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
    public partial class DSPLocking
    {
        public const int SLAVES_TYPE = 1;
        public const string THIS_SYSTEM = "This system";

        public string Name
        {
            get { return Prefix; }
        }

        /// <summary>
        /// Locks (true) or unlocks (false) every lockable region.
        /// </summary>
        public void SetBarrierValue(bool @lock)
        {
            for (int i = 0; i < NumberOfLocks; i++)
            {
                WM_RESULT result = @lock ? LockRegion(i) : UnLockRegion(i);
                if (result != WM_RESULT.WMR_SUCCESS)
                    throw new InvalidOperationException(GetDisplayName(i) + ": " + result);
            }
        }

        /// <summary>
        /// Clears the error and violation status of every bank region.
        /// </summary>
        public void Clear()
        {
            List<string> missing = new List<string>();
            foreach (string bank in GetBankRegions())
                foreach (string fieldName in new[] { GetErrorStatusFieldName(bank), GetViolationStatusFieldName(bank) })
                {
                    IDataElement element = Region.LookupElement(fieldName);
                    if (element == null)
                        missing.Add(fieldName);
                    else
                    {
                        element.UserValue = 0;
                        element.Write();
                    }
                }
            if (missing.Count > 0)
                throw new RegistersMissingException("registers missing", string.Join(", ", missing));
        }
    }

    /// <summary>
    /// Registers a job needs are not in the device's register map.
    /// </summary>
    public class RegistersMissingException : Exception
    {
        public RegistersMissingException(string message, string detailedMessage)
            : base(message)
        {
            DetailedMessage = detailedMessage;
        }

        public string DetailedMessage { get; private set; }
    }
}
