/*
 * Carries the accounting-integration parameters between the client and CydaLioEntegreParametreSV
 * for one firm: the general integration settings, the expense withholding rows, separate parameter
 * objects for several account areas, and three plain settings.
 */
using System.Collections.Generic;
using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of the accounting-integration parameters service (CydaLioEntegreParametreSV).</summary>
    public class CydaLioEntegreParametreType : GalvarexType
    {
        public long FirmaId { get; set; }
        public CydaLioEntegreParametreCL TicariEntegreParametreCLib { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null, so callers can add withholding rows without
        /// creating the list first.
        /// </summary>
        public List<CydaLioGiderStopajParametreCL> GiderStopajCList { get; set; } = new List<CydaLioGiderStopajParametreCL>();
        public CydaLioHarcamaParametreCL CydaLioHarcamaParametreCLib { get; set; }
        public CydaLioCariMuhParametreCL CydaLioCariMuhParametreCLib { get; set; }
        public CydaLioMCekMuhParametreCL CydaLioMCekMuhParametreCLib { get; set; }
        public CydaLioFCekMuhParametreCL CydaLioFCekMuhParametreCLib { get; set; }
        public int StokTuru { get; set; }
        public int HarcamaMaliyetTuru { get; set; }
        public string ParaCinsi { get; set; }
    }
}
