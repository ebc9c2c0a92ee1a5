/*
 * Declares a WCF service contract whose three operations each take and return a
 * CydaLioSubeYetkiType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>
    /// With no arguments, ServiceContract takes the interface name as the contract name.
    /// </summary>
    [ServiceContract]
    public interface ICydaLioSubeYetkiSV
    {
        [OperationContract]
        CydaLioSubeYetkiType SabitYukleme(CydaLioSubeYetkiType pType);

        [OperationContract]
        CydaLioSubeYetkiType Kayit(CydaLioSubeYetkiType pType);

        [OperationContract]
        CydaLioSubeYetkiType Liste(CydaLioSubeYetkiType pType);
    }
}
