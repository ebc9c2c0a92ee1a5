/*
 * Declares a WCF contract of seven request-reply operations over CydaLioStokGrupDetayTanitimiType:
 * the six that ICydaLioStokGrupBaslikTanitimiSV declares by name, plus GrupDetayTable.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioStokGrupDetayTanitimiSV (stock sub-groups).</summary>
    [ServiceContract]
    public interface ICydaLioStokGrupDetayTanitimiSV
    {
        [OperationContract]
        CydaLioStokGrupDetayTanitimiType SabitYukleme(CydaLioStokGrupDetayTanitimiType pType);
        [OperationContract]
        CydaLioStokGrupDetayTanitimiType SonGrupKodu(CydaLioStokGrupDetayTanitimiType pType);
        [OperationContract]
        CydaLioStokGrupDetayTanitimiType OkuKey(CydaLioStokGrupDetayTanitimiType pType);
        [OperationContract]
        CydaLioStokGrupDetayTanitimiType Kayit(CydaLioStokGrupDetayTanitimiType pType);
        [OperationContract]
        CydaLioStokGrupDetayTanitimiType Iptal(CydaLioStokGrupDetayTanitimiType pType);
        /// <summary>
        /// GrupDetayTable gets its default action from its name, so renaming it breaks clients
        /// built against the old contract.
        /// </summary>
        [OperationContract]
        CydaLioStokGrupDetayTanitimiType GrupDetayTable(CydaLioStokGrupDetayTanitimiType pType);
        /// <summary>
        /// pKomut is a separate message element beside pType.
        /// </summary>
        [OperationContract]
        CydaLioStokGrupDetayTanitimiType KayitKonumlan(string pKomut, CydaLioStokGrupDetayTanitimiType pType);
    }
}
