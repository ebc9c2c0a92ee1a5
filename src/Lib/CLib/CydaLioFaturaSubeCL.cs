/*
 * Maps one invoice-branch row of CYDALIO_FTRSUBE. VtTablo names the table, and each property
 * passes its column name to Al on get and to Ver on set. The row mixes long IDs, text contact
 * fields and one int setting.
 */
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>An invoice branch of a firm with its print designs (CYDALIO_FTRSUBE).</summary>
    public class CydaLioFaturaSubeCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_FTRSUBE";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public long Kodu { get => Al<long>("KODU"); set => Ver("KODU", value); }
        /// <summary>
        /// The four ...RaporId columns each hold the long ID of one print design, one for each
        /// document kind.
        /// </summary>
        public long FaturaRaporId { get => Al<long>("FATURARAPORID"); set => Ver("FATURARAPORID", value); }
        public long IrsaliyeRaporId { get => Al<long>("IRSALIYERAPORID"); set => Ver("IRSALIYERAPORID", value); }
        public long GayriResmiFaturaRaporId { get => Al<long>("GAYRIRESMIFATURARAPORID"); set => Ver("GAYRIRESMIFATURARAPORID", value); }
        public long IadeFaturaRaporId { get => Al<long>("IADEFATURARAPORID"); set => Ver("IADEFATURARAPORID", value); }
        public string Adi { get => Al<string>("ADI"); set => Ver("ADI", value); }
        /// <summary>
        /// Adi through Telefon are plain strings, and this class checks neither their length nor
        /// their format.
        /// </summary>
        public string YetkiliAdiSoyadi { get => Al<string>("YETKILIADISOYADI"); set => Ver("YETKILIADISOYADI", value); }
        public string ReferansKodu { get => Al<string>("REFERANSKODU"); set => Ver("REFERANSKODU", value); }
        public string Adres { get => Al<string>("ADRES"); set => Ver("ADRES", value); }
        public string Telefon { get => Al<string>("TELEFON"); set => Ver("TELEFON", value); }
        /// <summary>
        /// StokFiyatSkala is an int, and this class sets no range for it.
        /// </summary>
        public int StokFiyatSkala { get => Al<int>("STOKFIYATSKALA"); set => Ver("STOKFIYATSKALA", value); }
    }
}
