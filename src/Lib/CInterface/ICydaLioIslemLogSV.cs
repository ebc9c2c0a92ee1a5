/*
 * Declares a WCF contract of two request-reply operations, SabitYukleme and Liste, both exchanging
 * CydaLioIslemLogType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    [ServiceContract]
    public interface ICydaLioIslemLogSV
    {
        [OperationContract]
        CydaLioIslemLogType SabitYukleme(CydaLioIslemLogType pType);

        [OperationContract]
        CydaLioIslemLogType Liste(CydaLioIslemLogType pType);
    }
}
