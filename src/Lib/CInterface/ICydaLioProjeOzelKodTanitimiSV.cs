/*
 * Declares a WCF contract of eight request-reply operations, all exchanging
 * CydaLioProjeOzelKodTanitimiType, so one class holds the fields of every request and reply.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioProjeOzelKodTanitimiSV.</summary>
    [ServiceContract]
    public interface ICydaLioProjeOzelKodTanitimiSV
    {
        [OperationContract]
        CydaLioProjeOzelKodTanitimiType SabitYukleme(CydaLioProjeOzelKodTanitimiType pType);

        [OperationContract]
        CydaLioProjeOzelKodTanitimiType SonGrupKodu(CydaLioProjeOzelKodTanitimiType pType);

        [OperationContract]
        CydaLioProjeOzelKodTanitimiType OkuKey(CydaLioProjeOzelKodTanitimiType pType);

        /// <summary>
        /// OkuId and OkuKey are separate operations with their own actions; the contract does not
        /// fix which request field each one reads.
        /// </summary>
        [OperationContract]
        CydaLioProjeOzelKodTanitimiType OkuId(CydaLioProjeOzelKodTanitimiType pType);

        [OperationContract]
        CydaLioProjeOzelKodTanitimiType Kayit(CydaLioProjeOzelKodTanitimiType pType);

        [OperationContract]
        CydaLioProjeOzelKodTanitimiType Iptal(CydaLioProjeOzelKodTanitimiType pType);

        [OperationContract]
        CydaLioProjeOzelKodTanitimiType ProjeOzelKodTable(CydaLioProjeOzelKodTanitimiType pType);

        /// <summary>
        /// pKomut and pType are both part of the wire format as element names.
        /// </summary>
        [OperationContract]
        CydaLioProjeOzelKodTanitimiType KayitKonumlan(string pKomut, CydaLioProjeOzelKodTanitimiType pType);
    }
}
