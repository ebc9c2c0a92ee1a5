/*
 * Declares a one-operation WCF contract: CariRootListe sends a CydaLioRootCariSecimListeType and
 * returns one.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioRootCariSecimListeSV.</summary>
    [ServiceContract]
    public interface ICydaLioRootCariSecimListeSV
    {
        [OperationContract]
        CydaLioRootCariSecimListeType CariRootListe(CydaLioRootCariSecimListeType pType);
    }
}
