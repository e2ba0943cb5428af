/*
 * Declares a WCF service contract with one byte-array-in, byte-array-out operation.
 */
using System.ServiceModel;

[ServiceContract]
public interface hKbV0NIkrxmjDtgaD7cJbeLP {
	[OperationContract]
	byte[] EIGwTGOrLkVIf0FnPhJw9iR( byte[] d2QSbxaR18gYVFU8I0 );
}
