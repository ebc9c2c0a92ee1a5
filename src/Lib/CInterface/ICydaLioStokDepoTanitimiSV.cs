/*
 * Declares a WCF contract of six request-reply operations, each taking and returning
 * CydaLioStokDepoTanitimiType, so request and reply fields share one class.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioStokDepoTanitimiSV (warehouses).</summary>
    [ServiceContract]
    public interface ICydaLioStokDepoTanitimiSV
    {
        /// <summary>
        /// [OperationContract] is what exposes each method; a method left without it stays off the
        /// service.
        /// </summary>
        [OperationContract]
        CydaLioStokDepoTanitimiType SabitYukleme(CydaLioStokDepoTanitimiType pType);
        [OperationContract]
        CydaLioStokDepoTanitimiType SonDepoKodu(CydaLioStokDepoTanitimiType pType);
        [OperationContract]
        CydaLioStokDepoTanitimiType OkuKey(CydaLioStokDepoTanitimiType pType);
        [OperationContract]
        CydaLioStokDepoTanitimiType Kayit(CydaLioStokDepoTanitimiType pType);
        [OperationContract]
        CydaLioStokDepoTanitimiType Iptal(CydaLioStokDepoTanitimiType pType);
        [OperationContract]
        CydaLioStokDepoTanitimiType KayitKonumlan(string pKomut, CydaLioStokDepoTanitimiType pType);
    }
}
