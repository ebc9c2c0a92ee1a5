/*
 * Declares a WCF service contract with three operations. Each operation takes one
 * CydaLioStokKoduDegistirmeIslemleriType and returns that same type, so one object goes out and
 * one comes back per call.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioStokKoduDegistirmeIslemleriSV.</summary>
    [ServiceContract]
    public interface ICydaLioStokKoduDegistirmeIslemleriSV
    {
        [OperationContract]
        CydaLioStokKoduDegistirmeIslemleriType StokKoduDegistir(CydaLioStokKoduDegistirmeIslemleriType pType);

        [OperationContract]
        CydaLioStokKoduDegistirmeIslemleriType StokBarkodAktar(CydaLioStokKoduDegistirmeIslemleriType pType);

        [OperationContract]
        CydaLioStokKoduDegistirmeIslemleriType StokHareketAktar(CydaLioStokKoduDegistirmeIslemleriType pType);
    }
}
