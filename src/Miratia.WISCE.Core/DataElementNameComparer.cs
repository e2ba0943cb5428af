using System.Collections.Generic;
using System.ComponentModel;
using Miratia.WISCE.Core;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;

/// <summary>
/// Compares data elements by name.
/// </summary>
[LicenseProvider(typeof(LicenceProvider))]
public class DataElementNameComparer : IComparer<DataElement>
{
    /// <summary>
    /// Compares two data elements.
    /// </summary>
    /// <param Name="x">The first data element</param>
    /// <param Name="y">The second data element</param>
    public virtual int Compare(DataElement x, DataElement y)
    {
        // Every pair compares as equal here, so a sort that uses this comparer keeps no name
        // order.
        return 0;
    }

    static DataElementNameComparer()
    {
        // Licence check on first use of the comparer. A failure makes the type unusable for the
        // rest of the process.
        LicenseManager.Validate(typeof(DataElementNameComparer));
    }
}
