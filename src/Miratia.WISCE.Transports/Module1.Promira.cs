/*
 * Implements the transport callbacks for the Promira SPI adapter. Most queries return fixed values
 * regardless of the transport pointer, such as a 14-byte header, an 8192-byte maximum packet and a
 * single device. Only PromiraOpen, detection and initialisation reach the adapter, through
 * pm_open, PromiraFindDevice and PromiraOpenDevice. On success, initialisation records SPI as the
 * interface and sets subTransport to 1.
 */
using System.Runtime.InteropServices;
using Miratia.WISCE.Common;

internal unsafe partial class Module1
{
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PromiraIsPresent(PromiraTransport* d)
    {
        {
            return true;
        }
    }

    internal static unsafe WM_TRANSPORT_TYPE PromiraGetTransportType(PromiraTransport* d)
    {
        {
            return WM_TRANSPORT_TYPE.eTransport_Promira_SPI;
        }
    }

    internal static unsafe int PromiraGetReserved(PromiraTransport* d)
    {
        {
            return 0;
        }
    }

    internal static unsafe int PromiraGetDeviceCount(PromiraTransport* d)
    {
        {
            return 1;
        }
    }

    internal static unsafe int PromiraOpen(CommsLayer* pCommsLayer, sbyte* net_addr)
    {
        {
            return pm_open(net_addr);
        }
    }

    /// <summary>
    /// Maps control-interface keys to values. Maximum and default baud keys get fixed doubles, one
    /// set for 2-wire and one for 3/4-wire. The rate-list keys get a list that GetBaudRateList
    /// builds from the transport's stored rates, and the 3-wire and 4-wire keys share the 3-wire
    /// list. Unknown keys return null.
    /// </summary>
    internal static unsafe object PromiraGetProperty(PromiraTransport* d, string key)
    {
        {
            object retval_v0 = null;

            if ("CTRL_2WIRE_MAX_BAUD" == key)
            {
                retval_v0 = (0.6);
            }
            else if ("CTRL_3WIRE_MAX_BAUD" == key || "CTRL_4WIRE_MAX_BAUD" == key)
            {
                retval_v0 = (8.0);
            }
            else if ("CTRL_2WIRE_DEFAULT_BAUD" == key)
            {
                retval_v0 = (0.2);
            }
            else if ("CTRL_3WIRE_DEFAULT_BAUD" == key || "CTRL_4WIRE_DEFAULT_BAUD" == key)
            {
                retval_v0 = (2.0);
            }
            else if ("CTRL_2WIRE_BAUD_RATES" == key)
            {
                retval_v0 = (GetBaudRateList(&d->baudRates2Wire));
            }
            else if ("CTRL_3WIRE_BAUD_RATES" == key || "CTRL_4WIRE_BAUD_RATES" == key)
            {
                retval_v0 = (GetBaudRateList(&d->baudRates3Wire));
            }

            return retval_v0;
        }
    }

    internal static unsafe ushort PromiraGetHeaderSize(PromiraTransport* d)
    {
        {
            return 14;
        }
    }

    /// <summary>
    /// Accepts any address and returns eError_OK without storing it.
    /// </summary>
    internal static unsafe WMErrorCode PromiraSetDeviceAddress(PromiraTransport* d, int address)
    {
        {
            return WMErrorCode.eError_OK;
        }
    }

    internal static unsafe ushort PromiraGetMaxPacketSize(PromiraTransport* d)
    {
        {
            return 8192;
        }
    }

    /// <summary>
    /// Returns the Promira SPI transport type when PromiraFindDevice finds a device, and 0
    /// otherwise, logging the failure.
    /// </summary>
    internal static unsafe DetectedTransport PromiraDetectTransport(PromiraTransport* d, CommunicationParameters parameters)
    {
        {
            int retval_v0;

            retval_v0 = ((int)(WM_TRANSPORT_TYPE.eTransport_Promira_SPI));

            if (!PromiraFindDevice(d, parameters))
            {
                retval_v0 = (0);
                Miratia.WISCE.Logging.Log("Promira Transport could not detect a device.\n");
            }

            return (DetectedTransport)retval_v0;
        }
    }

    internal static unsafe WMErrorCode PromiraInitialise(PromiraTransport* d, CommunicationParameters parameters)
    {
        {
            WMErrorCode retval_v0;

            retval_v0 = WMErrorCode.eError_OK;

            // PromiraOpenDevice is called with the idle status; a negative result is the failure
            // case, and any non-negative value counts as success.
            if (0 > (int)PromiraOpenDevice(d, parameters, PromiraTransport.eTransportStatus.eStatus_Idle))
            {
                retval_v0 = WMErrorCode.eError_TransportInterfaceFailed;
                Miratia.WISCE.Logging.Log("Promira Transport init failed.\n");
            }
            else
            {
                parameters.transportType = WM_TRANSPORT_TYPE.eTransport_Promira_SPI;
                parameters.controlInterface = CONTROL_INTERFACE.eInterface_SPI;
                d->subTransport = 1;
            }

            return retval_v0;
        }
    }

    internal static unsafe ulong PromiraGetCapabilities(PromiraTransport* d)
    {
        {
            return 257ul;
        }
    }
}
