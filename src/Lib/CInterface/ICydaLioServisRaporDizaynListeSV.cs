/*
 * Declares a one-operation WCF contract whose Liste call exchanges
 * CydaLioServisRaporDizaynListeType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    [ServiceContract]
    public interface ICydaLioServisRaporDizaynListeSV
    {
        [OperationContract]
        CydaLioServisRaporDizaynListeType Liste(CydaLioServisRaporDizaynListeType pType);
    }
}
