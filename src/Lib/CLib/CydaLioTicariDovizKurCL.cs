/*
 * Maps one CYDALIO_TICARIDOVIZKUR row: a firm's rates for one currency on one date. VtTablo names
 * the table, and each property passes its column name to Al on get and to Ver on set.
 */
using System;
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A firm's exchange rates of one currency on one date (CYDALIO_TICARIDOVIZKUR).</summary>
    public class CydaLioTicariDovizKurCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_TICARIDOVIZKUR";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        /// <summary>
        /// DovizTarihi is nullable, so a row can be read with no date.
        /// </summary>
        public DateTime? DovizTarihi { get => Al<DateTime?>("DOVIZTARIHI"); set => Ver("DOVIZTARIHI", value); }
        public string DovizCinsi { get => Al<string>("DOVIZCINSI"); set => Ver("DOVIZCINSI", value); }
        /// <summary>
        /// The buying, selling and two effective rates are four separate decimal columns, and this
        /// class does not tie them to one another.
        /// </summary>
        public decimal AlisDovizKuru { get => Al<decimal>("ALISDOVIZKURU"); set => Ver("ALISDOVIZKURU", value); }
        public decimal SatisDovizKuru { get => Al<decimal>("SATISDOVIZKURU"); set => Ver("SATISDOVIZKURU", value); }
        public decimal EfektifAlisDovizKuru { get => Al<decimal>("EFEKTIFALISDOVIZKURU"); set => Ver("EFEKTIFALISDOVIZKURU", value); }
        public decimal EfektifSatisDovizKuru { get => Al<decimal>("EFEKTIFSATISDOVIZKURU"); set => Ver("EFEKTIFSATISDOVIZKURU", value); }
    }
}
