/*
 * Declares a WCF contract of six request-reply operations, each sending and returning
 * CydaLioPerakendeSatisPaneliKategoriTanitimiType, so one class carries all request and reply
 * fields; the contract itself imposes no order of calls.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioPerakendeSatisPaneliKategoriTanitimiSV (point-of-sale panel categories).</summary>
    [ServiceContract]
    public interface ICydaLioPerakendeSatisPaneliKategoriTanitimiSV
    {
        [OperationContract]
        CydaLioPerakendeSatisPaneliKategoriTanitimiType SabitYukleme(CydaLioPerakendeSatisPaneliKategoriTanitimiType pType);
        /// <summary>
        /// Operation names must be unique within a contract, so an overload of SonKategoriKodu
        /// would make WCF reject the contract at load.
        /// </summary>
        [OperationContract]
        CydaLioPerakendeSatisPaneliKategoriTanitimiType SonKategoriKodu(CydaLioPerakendeSatisPaneliKategoriTanitimiType pType);
        [OperationContract]
        CydaLioPerakendeSatisPaneliKategoriTanitimiType OkuKey(CydaLioPerakendeSatisPaneliKategoriTanitimiType pType);
        [OperationContract]
        CydaLioPerakendeSatisPaneliKategoriTanitimiType Kayit(CydaLioPerakendeSatisPaneliKategoriTanitimiType pType);
        [OperationContract]
        CydaLioPerakendeSatisPaneliKategoriTanitimiType Iptal(CydaLioPerakendeSatisPaneliKategoriTanitimiType pType);
        [OperationContract]
        CydaLioPerakendeSatisPaneliKategoriTanitimiType KayitKonumlan(string pKomut, CydaLioPerakendeSatisPaneliKategoriTanitimiType pType);
    }
}
