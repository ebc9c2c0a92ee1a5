/*
 * Declares a WCF contract of three request-reply operations, SabitYukleme, OkuId and Kayit, all
 * exchanging CydaLioParametreType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    [ServiceContract]
    public interface ICydaLioParametreSV
    {
        [OperationContract]
        CydaLioParametreType SabitYukleme(CydaLioParametreType pType);

        [OperationContract]
        CydaLioParametreType OkuId(CydaLioParametreType pType);

        [OperationContract]
        CydaLioParametreType Kayit(CydaLioParametreType pType);
    }
}
