/*
 * Declares a WCF contract of two request-reply operations, Liste and Kayit, both exchanging
 * CydaLioFaturaIptalDuzenlemeType; neither is one-way, so each call returns a reply.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioFaturaIptalDuzenlemeSV.</summary>
    [ServiceContract]
    public interface ICydaLioFaturaIptalDuzenlemeSV
    {
        [OperationContract]
        CydaLioFaturaIptalDuzenlemeType Liste(CydaLioFaturaIptalDuzenlemeType pType);

        [OperationContract]
        CydaLioFaturaIptalDuzenlemeType Kayit(CydaLioFaturaIptalDuzenlemeType pType);
    }
}
