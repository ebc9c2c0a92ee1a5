/*
 * Declares a one-operation WCF contract: Kayit sends a CydaLioCariExcelTransferType and waits for
 * one in reply.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioCariExcelTransferSV.</summary>
    [ServiceContract]
    public interface ICydaLioCariExcelTransferSV
    {
        [OperationContract]
        CydaLioCariExcelTransferType Kayit(CydaLioCariExcelTransferType pType);
    }
}
