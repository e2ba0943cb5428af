using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.Core.TextFiles
{
/// <summary>
    /// A text file command with its filter, operation, flags and arguments
    /// </summary>
    internal class ParameterCommand
    {
        /// <summary>
        /// The fields are public and writable, so a command can be changed after it is built.
        /// </summary>
        public string m_strFilter;
        public REG_OP m_ops;
        public CmdFlag m_flags;
        public string m_strArgs;

        public RegisterParsing.DlgParameterParser m_parser;

        /// <summary>
        /// Constructor
        /// </summary>
        /// \param strFilter String filter to match
        /// \param ops Operation to perform on in the text file
        /// \param flags Command flags
        /// \param strArgs Command target parameter
        /// \param parser Dialog prametersied with input
        public ParameterCommand(string strFilter, REG_OP ops, CmdFlag flags, string strArgs, RegisterParsing.DlgParameterParser parser)
        {
            m_strFilter = strFilter;
            m_ops = ops;
            m_flags = flags;
            m_strArgs = strArgs;

            // Only this overload stores the dialog parser.
            m_parser = parser;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// \param strFilter String filter to match
        /// \param ops Operation to perform on in the text file
        /// \param flags Command flags
        /// \param strArgs Command target parameter
        public ParameterCommand(string strFilter, REG_OP ops, CmdFlag flags, string strArgs)
        {
            // With this overload m_parser stays null, so any code reading it must allow for a
            // command without a parser.
            m_strFilter = strFilter;
            m_ops = ops;
            m_flags = flags;
            m_strArgs = strArgs;
        }
    }
}
