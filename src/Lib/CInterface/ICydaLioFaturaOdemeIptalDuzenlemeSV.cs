/*
 * Declares a WCF contract of two request-reply operations, Liste and Kayit, each sending and
 * returning CydaLioFaturaOdemeIptalDuzenlemeType; a caller reads the result from the returned
 * object.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioFaturaOdemeIptalDuzenlemeSV.</summary>
    [ServiceContract]
    public interface ICydaLioFaturaOdemeIptalDuzenlemeSV
    {
        [OperationContract]
        CydaLioFaturaOdemeIptalDuzenlemeType Liste(CydaLioFaturaOdemeIptalDuzenlemeType pType);

        [OperationContract]
        CydaLioFaturaOdemeIptalDuzenlemeType Kayit(CydaLioFaturaOdemeIptalDuzenlemeType pType);
    }
}
