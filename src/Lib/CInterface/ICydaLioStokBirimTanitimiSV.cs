/*
 * Declares a WCF contract of six request-reply operations, all sending and returning
 * CydaLioStokBirimTanitimiType; nothing in the contract fixes an order of calls.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioStokBirimTanitimiSV (stock units).</summary>
    [ServiceContract]
    public interface ICydaLioStokBirimTanitimiSV
    {
        [OperationContract]
        CydaLioStokBirimTanitimiType SabitYukleme(CydaLioStokBirimTanitimiType pType);
        [OperationContract]
        CydaLioStokBirimTanitimiType SonBirimKodu(CydaLioStokBirimTanitimiType pType);
        [OperationContract]
        CydaLioStokBirimTanitimiType OkuKey(CydaLioStokBirimTanitimiType pType);
        [OperationContract]
        CydaLioStokBirimTanitimiType Kayit(CydaLioStokBirimTanitimiType pType);
        [OperationContract]
        CydaLioStokBirimTanitimiType Iptal(CydaLioStokBirimTanitimiType pType);
        /// <summary>
        /// The two parameters become separate elements of the request message, so renaming either
        /// one breaks clients.
        /// </summary>
        [OperationContract]
        CydaLioStokBirimTanitimiType KayitKonumlan(string pKomut, CydaLioStokBirimTanitimiType pType);
    }
}
