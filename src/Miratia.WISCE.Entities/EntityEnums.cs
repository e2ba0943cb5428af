/*
 * Defines shared enumerations for connection results, search direction and connect mode, plus an
 * action contract that exposes its action type and target name and runs through Execute.
 */
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Runtime.CompilerServices;



namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// OK is the first member, so it is this enum's default (zero) value.
    /// </summary>
    public enum ConnectionResultCode 
    { OK, AlreadyConnected, AlreadyExists, InvalidLevel, InvalidType, InvalidPort }
    public enum SearchDirection { Forward, Reverse, FromStart, FromSelectedCellDown, FromSelectedCellUp }
    public enum ConnectMode { Commit, Checkonly }
}
namespace Miratia.WISCE.Entities
{
    namespace Actions
    {
        using Miratia.WISCE.DTOs.Diagramming;
        public interface IAction
        {
            ActionType ActionType { get; }
            string TargetName { get; }
            /// <summary>
            /// Returns a boolean outcome of running the action.
            /// </summary>
            bool Execute();
        }
    }
}
