/*
 * Declares a WCF service contract with one operation that takes a byte array and returns a byte
 * array.
 */
using System.ServiceModel;

[ServiceContract]
public interface hKbV0NIkrxmjDtgaD7cJbeLP
{
    [OperationContract]
    byte[] EIGwTGOrLkVIf0FnPhJw9iR(byte[] d2QSbxaR18gYVFU8I0);
}
