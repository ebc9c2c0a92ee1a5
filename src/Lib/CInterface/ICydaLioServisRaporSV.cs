/*
 * Declares a WCF contract of six request-reply operations over two message types. Four exchange
 * DosyaType, which carries a DosyaCL, FirmaId and RaporId, and two exchange
 * CydaLioServisRaporType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    [ServiceContract]
    public interface ICydaLioServisRaporSV
    {
        [OperationContract]
        DosyaType OkuRapor(DosyaType pType);

        [OperationContract]
        DosyaType KayitRapor(DosyaType pType);

        [OperationContract]
        DosyaType UpdateRaporBilgi(DosyaType pType);

        [OperationContract]
        DosyaType IptalRapor(DosyaType pType);

        [OperationContract]
        CydaLioServisRaporType TableOku(CydaLioServisRaporType pType);

        [OperationContract]
        CydaLioServisRaporType RaporTable(CydaLioServisRaporType pType);
    }
}
