/*
 * Declares a WCF contract of six request-reply operations over CydaLioStokEtiketTanitimiType,
 * which serves as both the request and the reply of each call.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioStokEtiketTanitimiSV (stock labels).</summary>
    [ServiceContract]
    public interface ICydaLioStokEtiketTanitimiSV
    {
        [OperationContract]
        CydaLioStokEtiketTanitimiType SabitYukleme(CydaLioStokEtiketTanitimiType pType);
        [OperationContract]
        CydaLioStokEtiketTanitimiType SonEtiketKodu(CydaLioStokEtiketTanitimiType pType);
        [OperationContract]
        CydaLioStokEtiketTanitimiType OkuKey(CydaLioStokEtiketTanitimiType pType);
        [OperationContract]
        CydaLioStokEtiketTanitimiType Kayit(CydaLioStokEtiketTanitimiType pType);
        [OperationContract]
        CydaLioStokEtiketTanitimiType Iptal(CydaLioStokEtiketTanitimiType pType);
        /// <summary>
        /// pKomut and pType are sent as named elements, so their names are part of the message
        /// format.
        /// </summary>
        [OperationContract]
        CydaLioStokEtiketTanitimiType KayitKonumlan(string pKomut, CydaLioStokEtiketTanitimiType pType);
    }
}
