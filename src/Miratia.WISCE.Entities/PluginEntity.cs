using System;
using System.Collections.Generic;
using Miratia.WISCE.Common;
using Miratia.WISCE.Core;
using Miratia.WISCE.DTOs;

namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// Wraps a loaded plugin as a tuning entity whose coefficient registers come from the plugin's
    /// memory blocks.
    /// </summary>
    public class PluginEntity : TuningEntity
    {
        private List<CoefficientRegister> cofficientRegisters;
        private List<AlgorithmSettings> algorithmConfigurations;

        /// <summary>
        /// Holds a reference to a LoadedPlugin object
        /// </summary>
        private LoadedPlugin plugin;
        public LoadedPlugin Plugin
        {
            get { return plugin; }
            set { plugin = value; }
        }

        public override bool HasProfileSettings
        {
            get { return true; }
        }

        public override bool HasDriverSettings
        {
            get { return true; }
        }

        /// <summary>
        /// Stays null until UpdateConfigurationSettings runs.
        /// </summary>
        public override List<CoefficientRegister> CoefficientRegisters
        {
            get { return cofficientRegisters; }
        }

        /// <summary>
        /// Nothing here assigns this list, so it stays null.
        /// </summary>
        public override List<AlgorithmSettings> AlgorithmConfigurations
        {
            get { return algorithmConfigurations; }
        }

        /// <summary>
        /// Replaces the whole list on each call, so registers built earlier are dropped; needs
        /// Plugin to be set first.
        /// </summary>
        public override void UpdateConfigurationSettings()
        {
            // Generate coefficients list
            cofficientRegisters = new List<CoefficientRegister>(plugin.Operations.GetCoefficientSettings().MemoryBlocks);
        }

        /// <summary>
        /// Adds a list of (size) bit register fields to a coefficient register entry with
        /// a unique address that has been specified in the coefficient register table
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="registers"></param>
        protected void AddFieldsToRegisterList(string[] fields, List<CoefficientRegister> registers)
        {
            // Recover the memeory address for this register block
            uint registerAddress = Convert.ToUInt32(fields[2], 2);
            // Check that the register block was provided
            if (registers.Exists(coeff => coeff.Address == registerAddress))
            {
                // Recover hte block/register that contains this field
                CoefficientRegister block = registers.Find(coeff => coeff.Address == registerAddress);
                // Add register field
                block.AddRegisterField(Convert.ToBoolean(Convert.ToInt32(fields[5])), fields[0], Convert.ToInt32(fields[1], 10), Convert.ToInt32(fields[7], 10), Convert.ToInt32(fields[8], 10), (RegisterFieldFormatType)Enum.Parse(typeof(RegisterFieldFormatType), fields[4]));
            }
        }
    }
}
