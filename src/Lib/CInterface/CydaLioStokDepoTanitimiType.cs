/*
 * Carries one warehouse record between the warehouse screen and its service, along with a
 * last-warehouse-code value.
 */
using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;

namespace CydaLio.Lib.CInterface
{
    /// <summary>Request and reply of CydaLioStokDepoTanitimiSV (warehouses).</summary>
    public class CydaLioStokDepoTanitimiType : GalvarexType
    {
        public CydaLioStokDepoCL StokDepoCLib { get; set; }
        public long SonDepoKodu { get; set; }
    }
}
