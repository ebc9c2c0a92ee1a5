/*
 * Declares a WCF contract of six request-reply operations, each sending and returning
 * CydaLioStokGrupBaslikTanitimiType, so one class carries every request and reply field.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioStokGrupBaslikTanitimiSV (stock group headings).</summary>
    [ServiceContract]
    public interface ICydaLioStokGrupBaslikTanitimiSV
    {
        [OperationContract]
        CydaLioStokGrupBaslikTanitimiType SabitYukleme(CydaLioStokGrupBaslikTanitimiType pType);
        /// <summary>
        /// Operation names must be unique within a contract, so an overload of SonGrupKodu would
        /// make WCF reject the contract when it loads.
        /// </summary>
        [OperationContract]
        CydaLioStokGrupBaslikTanitimiType SonGrupKodu(CydaLioStokGrupBaslikTanitimiType pType);
        [OperationContract]
        CydaLioStokGrupBaslikTanitimiType OkuKey(CydaLioStokGrupBaslikTanitimiType pType);
        [OperationContract]
        CydaLioStokGrupBaslikTanitimiType Kayit(CydaLioStokGrupBaslikTanitimiType pType);
        [OperationContract]
        CydaLioStokGrupBaslikTanitimiType Iptal(CydaLioStokGrupBaslikTanitimiType pType);
        [OperationContract]
        CydaLioStokGrupBaslikTanitimiType KayitKonumlan(string pKomut, CydaLioStokGrupBaslikTanitimiType pType);
    }
}
