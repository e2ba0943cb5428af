using System;

namespace Miratia.WISCE.Entities.Enums
{
    /// <summary>
    /// Chips Entity View Constants
    /// </summary>
    public static class DefaultViews
    {
        /// <summary>
        /// This is the name of the view that shows the block diagram
        /// </summary>
        public const String Diagram = "Diagram";

        /// <summary>
        /// This is the name of the view that shows the register view
        /// </summary>
        public const String Registers = "Registers";

        /// <summary>
        /// This is the name of the view that shows the tuning data
        /// </summary>
        public const String Tuning = "Tuning";

        /// <summary>
        /// This is the name of tiew that shows systems that use a specific chip.
        /// </summary>
        public const String System = "Systems";

        /// <summary>
        /// This is the name of a view that shows the history.
        /// </summary>
        public const String History = "History";

        /// <summary>
        /// This is the name of a view that shows the results of a compare.
        /// </summary>
        public const String CompareResult = "CompareResult";
    }
}
