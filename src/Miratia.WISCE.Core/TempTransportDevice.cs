/*
 * Implements the ITransportDevice contract without reaching any hardware: every property returns
 * zero, null or the enum default, every setter discards its value, and every register, block,
 * stream and parameter operation returns default(WM_RESULT). Callers can hold and call it like any
 * transport device, but nothing they write is kept and nothing they read is filled in.
 */
using System.ComponentModel;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.Transports;

namespace Miratia.WISCE.Core
{
	/// <summary>
	/// LicenseManager.Validate looks up this attribute to find which provider decides whether the
	/// type may be used.
	/// </summary>
	[LicenseProvider(typeof(CoreLicenseProvider))]
	public class TempTransportDevice : ITransportDevice
	{
		private uint numAccesses;
		private WM_RESULT testResult;
		private uint reportedID;
		private uint subID;
		private uint vendor;

		/// <summary>
		/// Runs once, before the type is first used; if Validate throws a LicenseException, type
		/// initialization fails and later uses of the class throw TypeInitializationException.
		/// </summary>
		static TempTransportDevice()
		{
			LicenseManager.Validate(typeof(TempTransportDevice));
		}

		public virtual ITransport Transport
		{
			get { return null; }
		}

		public virtual WM_COMMS_PROTOCOL Protocol
		{
			get { return default(WM_COMMS_PROTOCOL); }
			set { }
		}

		public virtual CONTROL_INTERFACE ControlInterface
		{
			get { return default(CONTROL_INTERFACE); }
		}

		public virtual int DeviceAddress
		{
			get { return 0; }
		}

		/// <summary>
		/// The setter drops the assigned value, so reading ReportedID straight after setting it to
		/// 5 still returns 0; SubID and Vendor behave the same way.
		/// </summary>
		public virtual uint ReportedID
		{
			get { return 0; }
			set { }
		}

		public virtual uint SubID
		{
			get { return 0; }
			set { }
		}

		public virtual uint Vendor
		{
			get { return 0; }
			set { }
		}

		public virtual CommunicationParameters Parameters
		{
			get { return null; }
		}

		/// <summary>
		/// These test helpers keep no state, so GetNumAccesses reports 0 however many operations
		/// came before.
		/// </summary>
		public void ClearLastAccess()
		{
			return;
		}

		public uint GetNumAccesses()
		{
			return 0;
		}

		public void SetTestResult(WM_RESULT testResult)
		{
			return;
		}

		public void ClearTestResult()
		{
			return;
		}

		/// <summary>
		/// Neither overload assigns the ref parameter, so the caller's value keeps whatever it held
		/// before the call.
		/// </summary>
		public virtual WM_RESULT ReadRegister(ulong address, ref ulong value, WM_COMMS_PROTOCOL protocol, int extendedAddress)
		{
			return default(WM_RESULT);
		}

		public virtual WM_RESULT ReadRegister(ulong address, ref ulong value)
		{
			return default(WM_RESULT);
		}

		public virtual WM_RESULT WriteRegister(ulong address, ulong value, WM_COMMS_PROTOCOL protocol, int extendedAddress)
		{
			return default(WM_RESULT);
		}

		public virtual WM_RESULT WriteRegister(ulong address, ulong value)
		{
			return default(WM_RESULT);
		}

		public virtual WM_RESULT BlockWrite(ulong address, byte[] data, uint dataLength, WM_COMMS_PROTOCOL protocol, int extendedAddress)
		{
			return default(WM_RESULT);
		}

		public virtual WM_RESULT BlockWrite(ulong address, byte[] data, uint dataLength)
		{
			return default(WM_RESULT);
		}

		/// <summary>
		/// The data buffer and readDataLength are left as the caller passed them.
		/// </summary>
		public virtual WM_RESULT BlockRead(ulong address, byte[] data, uint dataLength, ref uint readDataLength, WM_COMMS_PROTOCOL protocol, int extendedAddress)
		{
			return default(WM_RESULT);
		}

		public virtual WM_RESULT BlockRead(ulong address, byte[] data, uint dataLength, ref uint readDataLength)
		{
			return default(WM_RESULT);
		}

		/// <summary>
		/// dataOut and bytesRead are not assigned, so the caller must not treat them as freshly
		/// read.
		/// </summary>
		public virtual WM_RESULT RawStreamRead(CommunicationParameters parameters, WM_COMMS_PROTOCOL protocol, ulong address, byte[] dataIn, ref byte[] dataOut, ref uint bytesRead, bool firstWord)
		{
			return default(WM_RESULT);
		}
		
		public virtual WM_RESULT RawStreamWrite(CommunicationParameters parameters, WM_COMMS_PROTOCOL protocol, ulong address, byte[] data)
		{
			return default(WM_RESULT);
		}

		public virtual WM_RESULT HWReset()
		{
			return default(WM_RESULT);
		}

		public virtual WM_RESULT Wake()
		{
			return default(WM_RESULT);
		}

		public virtual WM_RESULT ParameterWrite(byte taskID, byte parameter, byte[] data, uint dataLength, WM_COMMS_PROTOCOL protocol, int extendedAddress)
		{
			return default(WM_RESULT);
		}

		public virtual WM_RESULT ParameterWrite(byte taskID, byte parameter, byte[] data, uint dataLength)
		{
			return default(WM_RESULT);
		}

		/// <summary>
		/// dataLength is left unchanged, so the caller cannot learn a read size from it.
		/// </summary>
		public virtual WM_RESULT ParameterRead(byte taskID, byte parameter, byte[] data, ref uint dataLength, WM_COMMS_PROTOCOL protocol, int extendedAddress)
		{
			return default(WM_RESULT);
		}

		public virtual WM_RESULT ParameterRead(byte taskID, byte parameter, byte[] data, ref uint dataLength)
		{
			return default(WM_RESULT);
		}
	}
}
