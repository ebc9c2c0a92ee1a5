/*
 * Declares a WCF service contract with six operations. Each takes a CydaLioStokOzelKodTanitimiType
 * and returns the same type, so a client sends one object and reads one back per call.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioStokOzelKodTanitimiSV (stock special codes).</summary>
    [ServiceContract]
    public interface ICydaLioStokOzelTanitimiSV
    {
        [OperationContract]
        CydaLioStokOzelKodTanitimiType SonGrupKodu(CydaLioStokOzelKodTanitimiType pType);
        [OperationContract]
        CydaLioStokOzelKodTanitimiType OkuKey(CydaLioStokOzelKodTanitimiType pType);
        [OperationContract]
        CydaLioStokOzelKodTanitimiType Kayit(CydaLioStokOzelKodTanitimiType pType);
        [OperationContract]
        CydaLioStokOzelKodTanitimiType Iptal(CydaLioStokOzelKodTanitimiType pType);
        [OperationContract]
        CydaLioStokOzelKodTanitimiType OzelKodTable(CydaLioStokOzelKodTanitimiType pType);
        /// <summary>
        /// KayitKonumlan is the only operation here with a second input: the string pKomut is sent
        /// as its own parameter beside the object.
        /// </summary>
        [OperationContract]
        CydaLioStokOzelKodTanitimiType KayitKonumlan(string pKomut, CydaLioStokOzelKodTanitimiType pType);
    }
}
