/*
 * Declares a ServiceModel service contract with three operations, each taking a FaturaIslemGType
 * and returning a FaturaIslemCType.
 */
using System.ServiceModel;

namespace CydaLio.WS.CydaLioServis
{
    [ServiceContract]
    public interface ILDSFaturaIslemSV
    {
        [OperationContract]
        FaturaIslemCType FaturaKayit(FaturaIslemGType pType);

        [OperationContract]
        FaturaIslemCType FaturaVarlikKontrol(FaturaIslemGType pType);

        [OperationContract]
        FaturaIslemCType FaturaSil(FaturaIslemGType pType);
    }
}
