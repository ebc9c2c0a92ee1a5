/*
 * Declares a WCF service contract with one operation, Kayit, which takes and returns a
 * CydaLioStokKoduDegistirmeType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioStokKoduDegistirmeSV.</summary>
    [ServiceContract]
    public interface ICydaLioStokKoduDegistirmeSV
    {
        [OperationContract]
        CydaLioStokKoduDegistirmeType Kayit(CydaLioStokKoduDegistirmeType pType);
    }
}
