/*
 * Declares a WCF contract of two request-reply operations, Iptal and StokBirlestirme, both
 * exchanging CydaLioStokBirlestirmeType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioStokBirlestirmeSV.</summary>
    [ServiceContract]
    public interface ICydaLioStokBirlestirmeSV
    {
        [OperationContract]
        CydaLioStokBirlestirmeType Iptal(CydaLioStokBirlestirmeType pType);

        /// <summary>
        /// Renaming it changes its default action.
        /// </summary>
        [OperationContract]
        CydaLioStokBirlestirmeType StokBirlestirme(CydaLioStokBirlestirmeType pType);
    }
}
