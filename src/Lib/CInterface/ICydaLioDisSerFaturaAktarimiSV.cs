/*
 * Declares a WCF contract of three request-reply operations, SabitYukleme, Liste and Kayit, each
 * sending and returning CydaLioDisSerFaturaAktarimiType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioDisSerFaturaAktarimiSV.</summary>
    [ServiceContract]
    public interface ICydaLioDisSerFaturaAktarimiSV
    {
        [OperationContract]
        CydaLioDisSerFaturaAktarimiType SabitYukleme(CydaLioDisSerFaturaAktarimiType pType);

        /// <summary>
        /// Default actions come from method names, so renaming Liste breaks clients.
        /// </summary>
        [OperationContract]
        CydaLioDisSerFaturaAktarimiType Liste(CydaLioDisSerFaturaAktarimiType pType);

        [OperationContract]
        CydaLioDisSerFaturaAktarimiType Kayit(CydaLioDisSerFaturaAktarimiType pType);
    }
}
