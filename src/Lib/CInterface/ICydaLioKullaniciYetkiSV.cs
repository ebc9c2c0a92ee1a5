/*
 * Declares a WCF contract of three request-reply operations, SabitYukleme, Kayit and Liste, each
 * sending and returning CydaLioKullaniciYetkiType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    [ServiceContract]
    public interface ICydaLioKullaniciYetkiSV
    {
        [OperationContract]
        CydaLioKullaniciYetkiType SabitYukleme(CydaLioKullaniciYetkiType pType);

        [OperationContract]
        CydaLioKullaniciYetkiType Kayit(CydaLioKullaniciYetkiType pType);

        [OperationContract]
        CydaLioKullaniciYetkiType Liste(CydaLioKullaniciYetkiType pType);
    }
}
