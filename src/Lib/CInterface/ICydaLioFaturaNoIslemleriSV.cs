/*
 * Declares a WCF contract of three request-reply operations, SabitYukleme, Kayit and Liste, all
 * exchanging CydaLioFaturaNoIslemleri.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioFaturaNoIslemleriSV.</summary>
    [ServiceContract]
    public interface ICydaLioFaturaNoIslemleriSV
    {
        [OperationContract]
        CydaLioFaturaNoIslemleri SabitYukleme(CydaLioFaturaNoIslemleri pType);

        /// <summary>
        /// Renaming Kayit changes its default action and breaks existing clients.
        /// </summary>
        [OperationContract]
        CydaLioFaturaNoIslemleri Kayit(CydaLioFaturaNoIslemleri pType);

        [OperationContract]
        CydaLioFaturaNoIslemleri Liste(CydaLioFaturaNoIslemleri pType);
    }
}
