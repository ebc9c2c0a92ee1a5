/*
 * WCF contract of two operations, each taking a CydaLioProjeSecimType and returning one, whose
 * Data carries the reply tables and IslemSonuc a failure.
 */
using System.ServiceModel;

namespace Fatura.Lib.CInterface
{
    /// <summary>The operations of CydaLioProjeSecimSV.</summary>
    [ServiceContract]
    public interface ICydaLioProjeSecimSV
    {
        [OperationContract]
        CydaLioProjeSecimType SabitYukleme(CydaLioProjeSecimType pType);

        [OperationContract]
        CydaLioProjeSecimType ProjeDetay(CydaLioProjeSecimType pType);
    }
}
