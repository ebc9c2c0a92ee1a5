using System;
using System.Collections.Generic;
using CydaLio.Lib.CLib;
using GalvarexDestek.Lib.CIstek;
using Stok.Lib.CLib;

namespace CydaLio.Lib.CInterface
{
    /// <summary>
    /// Request and reply of the stock import (J8): the cards and opening-stock lines the client read
    /// from a spreadsheet (with the table "HATALISTOKKART" of ReferansKodu, Adi, error text for the
    /// cards kept out), and the unit, group and special-code names to create.
    /// </summary>
    public class CydaLioStokExcelTransferType : GalvarexType
    {
        public long FirmaId { get; set; }
        public bool EskiKayitSil { get; set; }
        public int IslemYili { get; set; }
        public long DevirDepoId { get; set; }
        public DateTime? FisTarihi { get; set; }
        public DateTime? DovizKurTarihi { get; set; }
        public int VarsayilanSatisFiyatGrubu { get; set; }
        public int VarsayilanBarkodFiyatGrubu { get; set; }
        public List<StokKartCL> StokKartCLibList { get; set; }
        public List<StokHareketCL> StokHareketCLibList { get; set; }
        public List<string> BirimAdiList { get; set; }
        public List<string> StokGrupBaslikList { get; set; }
        /// <summary>Sub-group names under the name of their group heading.</summary>
        public Dictionary<string, List<string>> StokGrupDetayList { get; set; }
        public List<string> OzelKod1AdiList { get; set; }
        public List<string> OzelKod2AdiList { get; set; }
        public CydaLioStokBirimCL StokBirimCLib { get; set; }
        public CydaLioStokGrupCL StokGrupBaslikCLib { get; set; }
        public CydaLioStokGrupCL StokGrupDetayCLib { get; set; }
        public CydaLioStokOzelKodCL StokOzelKodCLib { get; set; }
    }
}
