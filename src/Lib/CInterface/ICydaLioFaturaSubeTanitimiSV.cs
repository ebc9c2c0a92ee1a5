/*
 * Declares a WCF contract of seven request-reply operations, every one taking and returning
 * CydaLioFaturaSubeTanitimiType.
 */
using System.ServiceModel;

namespace CydaLio.Lib.CInterface
{
    /// <summary>The operations of CydaLioFaturaSubeTanitimiSV.</summary>
    [ServiceContract]
    public interface ICydaLioFaturaSubeTanitimiSV
    {
        [OperationContract]
        CydaLioFaturaSubeTanitimiType SabitYukleme(CydaLioFaturaSubeTanitimiType pType);

        [OperationContract]
        CydaLioFaturaSubeTanitimiType SonSubeKodu(CydaLioFaturaSubeTanitimiType pType);

        [OperationContract]
        CydaLioFaturaSubeTanitimiType OkuKey(CydaLioFaturaSubeTanitimiType pType);

        [OperationContract]
        CydaLioFaturaSubeTanitimiType Kayit(CydaLioFaturaSubeTanitimiType pType);

        /// <summary>
        /// FtrSubeTable is exposed like the other operations; its default action comes from its
        /// name, so renaming it breaks existing clients.
        /// </summary>
        [OperationContract]
        CydaLioFaturaSubeTanitimiType FtrSubeTable(CydaLioFaturaSubeTanitimiType pType);

        [OperationContract]
        CydaLioFaturaSubeTanitimiType Iptal(CydaLioFaturaSubeTanitimiType pType);

        /// <summary>
        /// Both parameter names become element names in the request message, so they are part of
        /// the wire format.
        /// </summary>
        [OperationContract]
        CydaLioFaturaSubeTanitimiType KayitKonumlan(string pKomut, CydaLioFaturaSubeTanitimiType pType);
    }
}
