/*
 * Declares a WCF contract of two request-reply operations, SabitYukleme and StokKartKayit, both
 * sending and returning CydaLioStokCogaltListeType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioStokCogaltListeSV.</summary>
    [ServiceContract]
    public interface ICydaLioStokCogaltListeSV
    {
        [OperationContract]
        CydaLioStokCogaltListeType SabitYukleme(CydaLioStokCogaltListeType pType);

        [OperationContract]
        CydaLioStokCogaltListeType StokKartKayit(CydaLioStokCogaltListeType pType);
    }
}
