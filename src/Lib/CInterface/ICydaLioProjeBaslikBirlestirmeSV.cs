/*
 * Declares a WCF contract of three request-reply operations, SabitYukleme, Iptal and
 * ProjeBaslikBirlestirme, all taking and returning CydaLioProjeBaslikBirlestirmeType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioProjeBaslikBirlestirmeSV.</summary>
    [ServiceContract]
    public interface ICydaLioProjeBaslikBirlestirmeSV
    {
        [OperationContract]
        CydaLioProjeBaslikBirlestirmeType SabitYukleme(CydaLioProjeBaslikBirlestirmeType pType);

        [OperationContract]
        CydaLioProjeBaslikBirlestirmeType Iptal(CydaLioProjeBaslikBirlestirmeType pType);

        /// <summary>
        /// Its default action is built from its name, so renaming it breaks clients.
        /// </summary>
        [OperationContract]
        CydaLioProjeBaslikBirlestirmeType ProjeBaslikBirlestirme(CydaLioProjeBaslikBirlestirmeType pType);
    }
}
