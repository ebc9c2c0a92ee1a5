/*
 * Holds one currency's received-cheque account codes for a firm. Each property passes its column
 * name to Al on get and to Ver on set. This class does not override VtTablo.
 */
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A firm's received-cheque account codes for one currency (CYDALIO_MCEKMUHPARAMETRE).</summary>
    public class CydaLioMCekMuhParametreCL : GalvarexCL
    {
        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public string ParaCinsi { get => Al<string>("PARACINSI"); set => Ver("PARACINSI", value); }
        /// <summary>
        /// The five AlinanCek... columns are string codes kept side by side in the one row for this
        /// currency.
        /// </summary>
        public string AlinanCekPortfoy { get => Al<string>("ALINANCEKPORTFOY"); set => Ver("ALINANCEKPORTFOY", value); }
        public string AlinanCekBankaTahsil { get => Al<string>("ALINANCEKBANKATAHSIL"); set => Ver("ALINANCEKBANKATAHSIL", value); }
        public string AlinanCekBankaTeminat { get => Al<string>("ALINANCEKBANKATEMINAT"); set => Ver("ALINANCEKBANKATEMINAT", value); }
        public string AlinanCekBankaKarsiliksiz { get => Al<string>("ALINANCEKBANKAKARSILIKSIZ"); set => Ver("ALINANCEKBANKAKARSILIKSIZ", value); }
        public string AlinanCekBankaKredi { get => Al<string>("ALINANCEKBANKAKREDI"); set => Ver("ALINANCEKBANKAKREDI", value); }
    }
}
