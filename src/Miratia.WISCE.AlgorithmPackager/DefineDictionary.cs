namespace Miratia.WISCE.AlgorithmPackager
{
    using System.Collections;

    /// <summary>
    /// Integer values known to CountParser, by name.
    /// </summary>
    public class DefineDictionary
    {
        /// <summary>
        /// #defines with a plain number.
        /// </summary>
        public Hashtable HashedValues = new Hashtable();

        /// <summary>
        /// #defines whose value is an expression over other defines.
        /// </summary>
        public Hashtable hash_rogue_Values = new Hashtable();

        /// <summary>
        /// Algorithm settings given to the packager.
        /// </summary>
        public Hashtable hash_config = new Hashtable();

        /// <summary>
        /// #defines of wm_algorithm_id.h.
        /// </summary>
        public Hashtable hash_global_config = new Hashtable();
    }
}
