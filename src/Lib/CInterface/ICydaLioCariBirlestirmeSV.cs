/*
 * Declares a two-operation WCF request-reply contract in which each call sends a
 * CydaLioCariBirlestirmeType and gets one back.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioCariBirlestirmeSV.</summary>
    [ServiceContract]
    public interface ICydaLioCariBirlestirmeSV
    {
        [OperationContract]
        CydaLioCariBirlestirmeType Iptal(CydaLioCariBirlestirmeType pType);
        [OperationContract]
        CydaLioCariBirlestirmeType CariBirlestirme(CydaLioCariBirlestirmeType pType);
    }
}
