/*
 * Declares a WCF contract of eight request-reply operations, all exchanging
 * CydaLioFaturaOzelKodTanitimiType, so the fields of every request and reply live on one class.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioFaturaOzelKodTanitimiSV.</summary>
    [ServiceContract]
    public interface ICydaLioFaturaOzelKodTanitimiSV
    {
        [OperationContract]
        CydaLioFaturaOzelKodTanitimiType SabitYukleme(CydaLioFaturaOzelKodTanitimiType pType);

        [OperationContract]
        CydaLioFaturaOzelKodTanitimiType SonGrupKodu(CydaLioFaturaOzelKodTanitimiType pType);

        [OperationContract]
        CydaLioFaturaOzelKodTanitimiType OkuKey(CydaLioFaturaOzelKodTanitimiType pType);

        /// <summary>
        /// OkuId sits beside OkuKey as a separate operation with its own action; the contract alone
        /// does not show which request field each one reads.
        /// </summary>
        [OperationContract]
        CydaLioFaturaOzelKodTanitimiType OkuId(CydaLioFaturaOzelKodTanitimiType pType);

        [OperationContract]
        CydaLioFaturaOzelKodTanitimiType Kayit(CydaLioFaturaOzelKodTanitimiType pType);

        [OperationContract]
        CydaLioFaturaOzelKodTanitimiType Iptal(CydaLioFaturaOzelKodTanitimiType pType);

        [OperationContract]
        CydaLioFaturaOzelKodTanitimiType FtrOzelKodTable(CydaLioFaturaOzelKodTanitimiType pType);

        /// <summary>
        /// pKomut is sent as its own element, ahead of pType.
        /// </summary>
        [OperationContract]
        CydaLioFaturaOzelKodTanitimiType KayitKonumlan(string pKomut, CydaLioFaturaOzelKodTanitimiType pType);
    }
}
