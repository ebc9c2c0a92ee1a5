/*
 * Declares a WCF contract of six request-reply operations over
 * CydaLioFaturaMasrafMerkeziTanitimiType, with one class serving as both request and reply.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioFaturaMasrafMerkeziTanitimiSV.</summary>
    [ServiceContract]
    public interface ICydaLioFaturaMasrafMerkeziTanitimiSV
    {
        [OperationContract]
        CydaLioFaturaMasrafMerkeziTanitimiType SonMasrafMerkeziKodu(CydaLioFaturaMasrafMerkeziTanitimiType pType);

        [OperationContract]
        CydaLioFaturaMasrafMerkeziTanitimiType OkuKey(CydaLioFaturaMasrafMerkeziTanitimiType pType);

        [OperationContract]
        CydaLioFaturaMasrafMerkeziTanitimiType Kayit(CydaLioFaturaMasrafMerkeziTanitimiType pType);

        /// <summary>
        /// FtrMasrafMerkeziTable is exposed like the rest; its default action is built from its
        /// name, so renaming it breaks clients.
        /// </summary>
        [OperationContract]
        CydaLioFaturaMasrafMerkeziTanitimiType FtrMasrafMerkeziTable(CydaLioFaturaMasrafMerkeziTanitimiType pType);

        [OperationContract]
        CydaLioFaturaMasrafMerkeziTanitimiType Iptal(CydaLioFaturaMasrafMerkeziTanitimiType pType);

        /// <summary>
        /// pKomut travels as its own message element next to pType.
        /// </summary>
        [OperationContract]
        CydaLioFaturaMasrafMerkeziTanitimiType KayitKonumlan(string pKomut, CydaLioFaturaMasrafMerkeziTanitimiType pType);
    }
}
