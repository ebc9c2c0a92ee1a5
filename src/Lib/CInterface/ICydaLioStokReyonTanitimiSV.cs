/*
 * Declares a WCF service contract with six operations over CydaLioStokReyonTanitimiType. Each
 * operation takes that type and returns the same type.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioStokReyonTanitimiSV (shelf aisles).</summary>
    [ServiceContract]
    public interface ICydaLioStokReyonTanitimiSV
    {
        [OperationContract]
        CydaLioStokReyonTanitimiType SabitYukleme(CydaLioStokReyonTanitimiType pType);
        [OperationContract]
        CydaLioStokReyonTanitimiType SonReyonKodu(CydaLioStokReyonTanitimiType pType);
        [OperationContract]
        CydaLioStokReyonTanitimiType OkuKey(CydaLioStokReyonTanitimiType pType);
        [OperationContract]
        CydaLioStokReyonTanitimiType Kayit(CydaLioStokReyonTanitimiType pType);
        [OperationContract]
        CydaLioStokReyonTanitimiType Iptal(CydaLioStokReyonTanitimiType pType);
        /// <summary>
        /// The string pKomut is sent beside the object. WCF rejects two operations with the same
        /// name in one contract, so an overload would need its own Name on OperationContract.
        /// </summary>
        [OperationContract]
        CydaLioStokReyonTanitimiType KayitKonumlan(string pKomut, CydaLioStokReyonTanitimiType pType);
    }
}
