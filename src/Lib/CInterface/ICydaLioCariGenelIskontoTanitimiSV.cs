/*
 * Declares a WCF contract of two request-reply operations, both exchanging
 * CydaLioCariGenelIskontoTanitimiType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioCariGenelIskontoTanitimiSV.</summary>
    [ServiceContract]
    public interface ICydaLioCariGenelIskontoTanitimiSV
    {
        [OperationContract]
        CydaLioCariGenelIskontoTanitimiType Kayit(CydaLioCariGenelIskontoTanitimiType pType);
        /// <summary>
        /// Its default action is built from the contract and method names, so renaming it breaks
        /// clients.
        /// </summary>
        [OperationContract]
        CydaLioCariGenelIskontoTanitimiType CariGenelIskontoListe(CydaLioCariGenelIskontoTanitimiType pType);
    }
}
