/*
 * Declares the WCF contract of six request-reply operations, every one sending and returning
 * CydaLioCariHesapDonemiTanitimiType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioCariHesapDonemiTanitimiSV.</summary>
    [ServiceContract]
    public interface ICydaLioCariHesapDonemiTanitimiSV
    {
        [OperationContract]
        CydaLioCariHesapDonemiTanitimiType SabitYukleme(CydaLioCariHesapDonemiTanitimiType pType);
        /// <summary>
        /// The reply comes back in the same type as the request, so the caller reads the result
        /// from the returned object.
        /// </summary>
        [OperationContract]
        CydaLioCariHesapDonemiTanitimiType SonCariHesapDonemiKodu(CydaLioCariHesapDonemiTanitimiType pType);
        [OperationContract]
        CydaLioCariHesapDonemiTanitimiType OkuKey(CydaLioCariHesapDonemiTanitimiType pType);
        [OperationContract]
        CydaLioCariHesapDonemiTanitimiType Kayit(CydaLioCariHesapDonemiTanitimiType pType);
        [OperationContract]
        CydaLioCariHesapDonemiTanitimiType Iptal(CydaLioCariHesapDonemiTanitimiType pType);
        /// <summary>
        /// The two parameters are sent as separate message elements named pKomut and pType.
        /// </summary>
        [OperationContract]
        CydaLioCariHesapDonemiTanitimiType KayitKonumlan(string pKomut, CydaLioCariHesapDonemiTanitimiType pType);
    }
}
