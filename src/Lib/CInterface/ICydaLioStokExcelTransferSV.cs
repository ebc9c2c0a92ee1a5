/*
 * Declares a WCF contract of eight request-reply operations, all exchanging
 * CydaLioStokExcelTransferType. Besides Kayit, SabitYukleme and DovizKurOku, it has five
 * operations whose names end in Kayit: BirimKayit, StokGrupBaslikKayit, StokGrupDetayKayit,
 * OzelKod1Kayit and OzelKod2Kayit.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioStokExcelTransferSV.</summary>
    [ServiceContract]
    public interface ICydaLioStokExcelTransferSV
    {
        [OperationContract]
        CydaLioStokExcelTransferType SabitYukleme(CydaLioStokExcelTransferType pType);

        [OperationContract]
        CydaLioStokExcelTransferType Kayit(CydaLioStokExcelTransferType pType);

        [OperationContract]
        CydaLioStokExcelTransferType BirimKayit(CydaLioStokExcelTransferType pType);

        [OperationContract]
        CydaLioStokExcelTransferType StokGrupBaslikKayit(CydaLioStokExcelTransferType pType);

        [OperationContract]
        CydaLioStokExcelTransferType StokGrupDetayKayit(CydaLioStokExcelTransferType pType);

        /// <summary>
        /// Because every operation shares one message type, a change to
        /// CydaLioStokExcelTransferType can alter the messages of all eight.
        /// </summary>
        [OperationContract]
        CydaLioStokExcelTransferType OzelKod1Kayit(CydaLioStokExcelTransferType pType);

        [OperationContract]
        CydaLioStokExcelTransferType OzelKod2Kayit(CydaLioStokExcelTransferType pType);

        [OperationContract]
        CydaLioStokExcelTransferType DovizKurOku(CydaLioStokExcelTransferType pType);
    }
}
