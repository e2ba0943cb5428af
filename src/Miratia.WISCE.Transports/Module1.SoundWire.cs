/*
 * Provides SoundWire transport queries, link locking and controller open/close. The link lock
 * wraps a Win32 mutex together with a lockCount and the owning thread id. LockLink and UnlockLink
 * must therefore be paired, and HoldsLink can tell whether the calling thread currently holds the
 * link. The controller's devInit flag makes ControllerOpen and ControllerClose act only on a
 * change of state.
 */
using System.Runtime.InteropServices;
using Miratia.WISCE.Common;

internal unsafe partial class Module1
{
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SoundWireIsPresent(SoundWireTransport* d)
    {
        {
            return true;
        }
    }

    internal static unsafe WM_TRANSPORT_TYPE SoundWireGetTransportType(SoundWireTransport* d)
    {
        {
            return WM_TRANSPORT_TYPE.eTransport_SoundWire;
        }
    }

    internal static unsafe ushort SoundWireGetHeaderSize(SoundWireTransport* d)
    {
        {
            return 8;
        }
    }

    internal static unsafe ushort SoundWireGetMaxPacketSize(SoundWireTransport* d)
    {
        {
            return 0x4000;
        }
    }

    /// <summary>
    /// Returns the fixed 0x4000 code when SoundWireFindDevice succeeds, and 0 otherwise.
    /// </summary>
    internal static unsafe DetectedTransport SoundWireDetectTransport(SoundWireTransport* d, CommunicationParameters parameters)
    {
        {
            int retval_v0;

            retval_v0 = 0x4000;

            if (!SoundWireFindDevice(d, parameters))
            {
                retval_v0 = (0);
                Miratia.WISCE.Logging.Log("SoundWire Transport could not detect a SoundWire device.\n");
            }

            return (DetectedTransport)retval_v0;
        }
    }

    internal static unsafe int GetLockCount(SoundWireLink* d)
    {
        {
            return (d->lockCount);
        }
    }

    /// <summary>
    /// Waits in one-second slices, logging each timeout with the caller's file and line, and gives
    /// up after five timeouts (5000 ms). Only WAIT_OBJECT_0 (0) counts as success; any other wait
    /// result, an abandoned mutex included, is logged and returns 0. A Win32 mutex can be
    /// re-acquired by its owning thread, so nested calls from one thread raise lockCount each time.
    /// </summary>
    internal static unsafe int LockLink(SoundWireLink* d, char* file, int line)
    {
        {
            uint result;
            int wait_delay = 0;

            do
            {
                result = WaitForSingleObject(d->transactionMutex, 1000u);
                if (258u != result)     // WAIT_TIMEOUT
                    break;

                wait_delay += 1000;
                Miratia.WISCE.Logging.Log(string.Format("{0:s}({1:d}): {2:X} couldn't get link mutex after {3:d}ms (lockCount {4:d})\n", new string(file), line, GetCurrentThreadId(), wait_delay,
                                d->lockCount));
            } while (wait_delay < 5000);

            if (0u == result)
            {
                d->lockCount++;
                // record who has the lock
                d->lockThread = (int)GetCurrentThreadId();

                return 1;
            }

            Miratia.WISCE.Logging.Log(string.Format("{0:s}({1:d}): Couldn't get link mutex: 0x{2:X}\n", new string(file), line, GetLastError()));

            return 0;
        }
    }

    /// <summary>
    /// Each call must match a successful LockLink, since it decrements lockCount and releases the
    /// mutex once; the owner thread id is cleared only when the count reaches 0.
    /// </summary>
    internal static unsafe void UnlockLink(SoundWireLink* d, char* file, int line)
    {
        {
            (d->lockCount)--;

            if (0 == d->lockCount)
            {
                // clear the ownership record
                d->lockThread = 0;
            }

            if (0 == ReleaseMutex(d->transactionMutex))
                Miratia.WISCE.Logging.Log(string.Format("{0:s}({1:d}): Couldn't release link mutex: 0{2:X}!\n", new string(file), line, GetLastError()));
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HoldsLink(SoundWireLink* d)
    {
        {
            bool retval_v0;

            retval_v0 = false;

            if (0 != d->lockCount)
            {
                retval_v0 = (int)GetCurrentThreadId() == d->lockThread;
            }

            return retval_v0;
        }
    }

    internal static unsafe WMErrorCode SoundWireSetDeviceAddress(SoundWireDevice* d, CommunicationParameters parameters,
               int address)
    {
        {
            return WMErrorCode.eError_OK;
        }
    }

    internal static unsafe WMErrorCode ControllerOpen(SoundWireController* d)
    {
        {
            WMErrorCode retval_v0;

            retval_v0 = WMErrorCode.eError_OK;

            // devInit 0 means closed; the flag becomes 1 only when SetControllerState succeeds, so
            // a failed open can be retried.
            if (0 == d->devInit)
            {
                retval_v0 = SetControllerState(d->hTransport, true, false);

                if (WMErrorCode.eError_OK == retval_v0)
                    d->devInit = 1;
            }

            return retval_v0;
        }
    }

    internal static unsafe WMErrorCode ControllerClose(SoundWireController* d)
    {
        {
            WMErrorCode retval_v0;

            retval_v0 = WMErrorCode.eError_OK;

            // The controller is closed only from devInit 1, and the flag is cleared only when
            // SetControllerState succeeds.
            if (1 == d->devInit)
            {
                retval_v0 = SetControllerState(d->hTransport, false, true);

                if (WMErrorCode.eError_OK == retval_v0)
                    d->devInit = 0;
            }

            return retval_v0;
        }
    }

    /// <summary>
    /// True only when all five arguments equal the fixed values compared here; the controller is
    /// not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ControllerCheckDate(SoundWireController* d, byte HH, byte DD, byte MM, uint YearCentury, uint YearDecade)
    {
        {
            return 137 == HH && 103 == DD && 69 == MM && 35 == YearDecade && 1 == YearCentury;
        }
    }
}
