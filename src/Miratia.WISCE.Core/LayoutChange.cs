/*
 * Pairs one Block with the kind of change made to it, BlockChanged being the only kind defined. It
 * also exposes a shared "LayoutChange" topic name through a static property. Instances only hold
 * references, and Dispose releases nothing.
 */
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.DTOs.Diagramming;
using Miratia.WISCE.Common.ICore;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(ComponentLicence))]
    public partial class LayoutChange : IDisposable
    {
        public enum LayoutChangeOp
        {
            BlockChanged
        }

        #region Constructor

        /// <summary>
        /// The licence is validated once, before the first LayoutChange is created; if it is
        /// refused, LicenseException is thrown.
        /// </summary>
        static LayoutChange()
        {
            LicenseManager.Validate(typeof(LayoutChange));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LayoutChange(Block block, LayoutChangeOp operation)
        {
            m_operation = operation;

            // The block is stored as given; ToString reads its Name, so it needs a non-null block.
            m_changedBlock = block;
        }


        #endregion

        #region Properties

        public virtual LayoutChangeOp Operation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_operation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_operation = value; }
        }

        public Block ChangedBlock
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_changedBlock; }
        }

        #endregion

        #region Override Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // A block named Mixer gives "Mixer **DONE**".
            return ChangedBlock.Name + " **DONE**";
        }

        #endregion

        #region Static Properties

        /// <summary>
        /// The topic is shared by every instance and can only be read, through LayoutChangeTopic.
        /// </summary>
        private static string sLayoutChangeTopic = "LayoutChange";

        public static string LayoutChangeTopic
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return sLayoutChangeTopic; }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// This method is to free memory allocations for a block,better to include this object
        /// in "using" construct for all memory tobe deallocated
        /// </summary>
        /// <param name="bDisposing">Indicates if disposing is in progess</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool bDisposing)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Dispose(bool) is empty, so apart from suppressing finalization this call has no
            // effect.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        private LayoutChangeOp m_operation;
        private Block m_changedBlock;
    }
}
