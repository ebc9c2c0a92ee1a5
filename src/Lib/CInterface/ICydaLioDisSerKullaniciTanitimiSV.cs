/*
 * Declares a WCF contract of six request-reply operations whose message type,
 * CydaLioDisKullaniciTanitimiType, serves as both the request and the reply of each call.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioDisSerKullaniciTanitimiSV.</summary>
    [ServiceContract]
    public interface ICydaLioDisSerKullaniciTanitimiSV
    {
        [OperationContract]
        CydaLioDisKullaniciTanitimiType SabitYukleme(CydaLioDisKullaniciTanitimiType pType);

        [OperationContract]
        CydaLioDisKullaniciTanitimiType SonKodu(CydaLioDisKullaniciTanitimiType pType);

        [OperationContract]
        CydaLioDisKullaniciTanitimiType OkuKey(CydaLioDisKullaniciTanitimiType pType);

        [OperationContract]
        CydaLioDisKullaniciTanitimiType Kayit(CydaLioDisKullaniciTanitimiType pType);

        [OperationContract]
        CydaLioDisKullaniciTanitimiType Iptal(CydaLioDisKullaniciTanitimiType pType);

        /// <summary>
        /// Both parameter names are element names in the wrapped request, so renaming pKomut or
        /// pType breaks existing clients.
        /// </summary>
        [OperationContract]
        CydaLioDisKullaniciTanitimiType KayitKonumlan(string pKomut, CydaLioDisKullaniciTanitimiType pType);
    }
}
