/*
 * Declares a WCF contract of fifteen request-reply operations that all exchange
 * CydaLioEntegreParametreType, so a single class carries the fields of every call. Besides
 * SabitYukleme, OkuId and Kayit, the operations form four groups of OkuKey, Kayit and Iptal, named
 * by the prefixes Harcama, CariMuhParametre, MCekMuhParametre and FCekMuhParametre.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    [ServiceContract]
    public interface ICydaLioEntegreParametreSV
    {
        [OperationContract]
        CydaLioEntegreParametreType SabitYukleme(CydaLioEntegreParametreType pType);

        [OperationContract]
        CydaLioEntegreParametreType OkuId(CydaLioEntegreParametreType pType);

        [OperationContract]
        CydaLioEntegreParametreType Kayit(CydaLioEntegreParametreType pType);

        /// <summary>
        /// Because every group shares one message type, a change to CydaLioEntegreParametreType can
        /// alter the messages of all fifteen operations.
        /// </summary>
        [OperationContract]
        CydaLioEntegreParametreType HarcamaOkuKey(CydaLioEntegreParametreType pType);

        [OperationContract]
        CydaLioEntegreParametreType HarcamaKayit(CydaLioEntegreParametreType pType);

        [OperationContract]
        CydaLioEntegreParametreType HarcamaIptal(CydaLioEntegreParametreType pType);

        [OperationContract]
        CydaLioEntegreParametreType CariMuhParametreOkuKey(CydaLioEntegreParametreType pType);

        [OperationContract]
        CydaLioEntegreParametreType CariMuhParametreKayit(CydaLioEntegreParametreType pType);

        [OperationContract]
        CydaLioEntegreParametreType CariMuhParametreIptal(CydaLioEntegreParametreType pType);

        [OperationContract]
        CydaLioEntegreParametreType MCekMuhParametreOkuKey(CydaLioEntegreParametreType pType);

        [OperationContract]
        CydaLioEntegreParametreType MCekMuhParametreKayit(CydaLioEntegreParametreType pType);

        [OperationContract]
        CydaLioEntegreParametreType MCekMuhParametreIptal(CydaLioEntegreParametreType pType);

        [OperationContract]
        CydaLioEntegreParametreType FCekMuhParametreOkuKey(CydaLioEntegreParametreType pType);

        [OperationContract]
        CydaLioEntegreParametreType FCekMuhParametreKayit(CydaLioEntegreParametreType pType);

        /// <summary>
        /// A new method added here without [OperationContract] would stay off the service even
        /// though the interface declares it.
        /// </summary>
        [OperationContract]
        CydaLioEntegreParametreType FCekMuhParametreIptal(CydaLioEntegreParametreType pType);
    }
}
