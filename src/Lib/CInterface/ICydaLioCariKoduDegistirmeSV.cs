/*
 * Declares a WCF contract with one request-reply operation, Kayit, that exchanges
 * CydaLioCariKoduDegistirmeType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioCariKoduDegistirmeSV.</summary>
    [ServiceContract]
    public interface ICydaLioCariKoduDegistirmeSV
    {
        [OperationContract]
        CydaLioCariKoduDegistirmeType Kayit(CydaLioCariKoduDegistirmeType pType);
    }
}
