/*
 * Maps one visit route row of CYDALIO_CARIROOTBASLIK. Each property passes its column name to Al
 * on get and to Ver on set.
 */
using GalvarexDestek.Lib.CLib;

namespace CydaLio.Lib.CLib
{
    /// <summary>A customer visit route of a firm, with its sales rep and weekday (CYDALIO_CARIROOTBASLIK).</summary>
    public class CydaLioCariRootBaslikCL : GalvarexCL
    {
        protected override string VtTablo => "CYDALIO_CARIROOTBASLIK";

        public long FirmaId { get => Al<long>("FIRMAID"); set => Ver("FIRMAID", value); }
        public long Kodu { get => Al<long>("KODU"); set => Ver("KODU", value); }
        public string Adi { get => Al<string>("ADI"); set => Ver("ADI", value); }
        public string Aciklama { get => Al<string>("ACIKLAMA"); set => Ver("ACIKLAMA", value); }
        /// <summary>
        /// PlasiyerId is stored as a long ID of the sales rep.
        /// </summary>
        public long PlasiyerId { get => Al<long>("PLASIYERID"); set => Ver("PLASIYERID", value); }
        /// <summary>
        /// HaftaninGunu is stored as a plain int, and this class places no bound on its value.
        /// </summary>
        public int HaftaninGunu { get => Al<int>("HAFTANINGUNU"); set => Ver("HAFTANINGUNU", value); }
    }
}
