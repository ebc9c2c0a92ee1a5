/*
 * Declares a WCF service contract with three operations, DovizOku, Kayit and Iptal. Each takes and
 * returns a CydaLioTicariDovizKurType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    [ServiceContract]
    public interface ICydaLioTicariDovizKurSV
    {
        [OperationContract]
        CydaLioTicariDovizKurType DovizOku(CydaLioTicariDovizKurType pType);

        [OperationContract]
        CydaLioTicariDovizKurType Kayit(CydaLioTicariDovizKurType pType);

        [OperationContract]
        CydaLioTicariDovizKurType Iptal(CydaLioTicariDovizKurType pType);
    }
}
