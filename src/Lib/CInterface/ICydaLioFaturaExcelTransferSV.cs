/*
 * Declares a WCF contract of three request-reply operations, each sending and returning
 * CydaLioFaturaExcelTransferType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioFaturaExcelTransferSV.</summary>
    [ServiceContract]
    public interface ICydaLioFaturaExcelTransferSV
    {
        [OperationContract]
        CydaLioFaturaExcelTransferType SabitYukleme(CydaLioFaturaExcelTransferType pType);

        [OperationContract]
        CydaLioFaturaExcelTransferType Kayit(CydaLioFaturaExcelTransferType pType);

        /// <summary>
        /// DovizKurOku uses the same message type as Kayit, so both share one set of request
        /// fields.
        /// </summary>
        [OperationContract]
        CydaLioFaturaExcelTransferType DovizKurOku(CydaLioFaturaExcelTransferType pType);
    }
}
