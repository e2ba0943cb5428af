/*
 * Tracks whether a response has been loaded for a filter as a FilterState subclass, and offers an
 * event named for changes to that flag. Like the other filter states, a static constructor gates
 * first use of the type behind a key-token comparison and a LicenseManager check.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Miratia.Wisce.UI.Desktop
{
    [LicenseProvider(typeof(BADCPGJKAACBDIILLBLJELPPBOAGKJDOODIL.JOCMPCGFDFNBLDDGEJCMANEGLMDIJIMEHGIO))]
    public class ResponseFilterState : FilterState
    {
        private bool responseLoaded;
        /// <summary>
        /// Delegate field declared to sit behind the event below. The event has explicit add and
        /// remove accessors, so subscriptions go through those accessors rather than through a
        /// compiler-generated field.
        /// </summary>
        private EventHandler responseLoadedChanged;
        public event EventHandler ResponseLoadedChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        /// <summary>
        /// This is the only constructor, so responseLoaded starts false and no handler is attached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResponseFilterState()
        {
        }

        /// <summary>
        /// As written, this override returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int[][] GetRegisterChanges()
        {
            return default(int[][]);
        }

        /// <summary>
        /// Runs once before first use. A key-token mismatch keeps it looping, and a failed
        /// LicenseManager.Validate throws TypeInitializationException on every use of the type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ResponseFilterState()
        {
            OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.JEHODLCGDKCHELOOICFFNMFKAKMEBCBBKJLO();
            if (OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.MPKHFLFKMMNINMNAGKFOAKGFOBHEEHNNCBJK(Convert.ToBase64String(typeof(ResponseFilterState).Assembly.GetName().GetPublicKeyToken()), "ag") != "6mwXgDr1Vtkp5eoYOmia4hn3cbWJ1kNox8h0k9sNIiQ=")
            {
                while (true)
                {
                    OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.ce4DmfsmSrOT856tDgfrkMb();
                }
            }
            LicenseManager.Validate(typeof(ResponseFilterState));
        }

        /// <summary>
        /// As written, the getter returns true and the setter does not write responseLoaded.
        /// </summary>
        public bool ResponseLoaded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
    }
}
