/*
 * Reads, saves and cancels commercial exchange rates for a firm and date through
 * CydaLioTicariDovizKurCI, each after the common request check. Save and cancel both end by
 * rereading the full rate table for the same firm and date, so the caller gets the current state
 * back. Cancel removes every rate row of that date inside one transaction and stops at the first
 * error.
 */
using System;
using System.Data;
using GalvarexDestek.Lib.CIstek;
using GalvarexDestek.WS.Vt;
using Galvarex.Common;
using System.Transactions;
using CydaLio.Lib.CInterface;
using GalvarexDestek.WS.Vt.KDal;
using CydaLio.WS.CIslem;
using GalvarexDestek.WS.CIslem;
using System.ServiceModel;
using GalvarexDestek.Lib.Vt;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioTicariDovizKurSV : ICydaLioTicariDovizKurSV
    {
        public CydaLioTicariDovizKurType DovizOku(CydaLioTicariDovizKurType pType)
        {
            CydaLioTicariDovizKurType nesne = new CydaLioTicariDovizKurType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            DataTable dt = new CydaLioTicariDovizKurCI().DovizTableTumKur(pType.FirmaId,pType.DovizTarihi, pType.ServisKontrol.KurumKod);
            nesne.Data.Tables.Add(dt);
            return nesne;
        }

        public CydaLioTicariDovizKurType Kayit(CydaLioTicariDovizKurType pType)
        {
            CydaLioTicariDovizKurType nesne = new CydaLioTicariDovizKurType();

            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            // The save result goes back in TicariDovizKurCLib. The table below is read after the
            // save, so it already holds the new rates.
            nesne.TicariDovizKurCLib = new CydaLioTicariDovizKurCI().Kayit(pType.TicariDovizKurCLibList,pType.ServisKontrol);
            DataTable dt = new CydaLioTicariDovizKurCI().DovizTableTumKur(pType.FirmaId,pType.DovizTarihi, pType.ServisKontrol.KurumKod);
            nesne.Data.Tables.Add(dt);
            return nesne;
        }

        public CydaLioTicariDovizKurType Iptal(CydaLioTicariDovizKurType pType)
        {
            CydaLioTicariDovizKurType nesne = new CydaLioTicariDovizKurType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            using (TransactionScope kontrolTran = new TransactionScope())
            {
                String dnsMesaj = "";
                // DovizTable supplies the ids to cancel, while DovizTableTumKur below builds the
                // view that is returned.
                DataTable dtDoviz = new CydaLioTicariDovizKurCI().DovizTable(pType.FirmaId,pType.DovizTarihi, pType.ServisKontrol.KurumKod);
                if (dtDoviz.Rows.Count > 0)
                {
                    foreach (DataRow drDoviz in dtDoviz.Rows)
                    {
                        // Any non-empty message leaves the scope without Complete, so nothing done
                        // in this loop commits, and no table is returned.
                        dnsMesaj = new CydaLioTicariDovizKurCI().Iptal(ObjeDonustur.GalvarexLong(drDoviz["ID"]),pType.ServisKontrol);
                        if (dnsMesaj.Length > 0)
                        {
                            kontrolTran.Dispose();
                            nesne.IslemSonuc = true;
                            nesne.IslemSonucAciklama = dnsMesaj;
                            return nesne;
                        }
                    }
                    // With no rows for the date, Complete is never called, but nothing was changed
                    // either.
                    kontrolTran.Complete();
                }
            }

            DataTable dt = new CydaLioTicariDovizKurCI().DovizTableTumKur(pType.FirmaId, pType.DovizTarihi, pType.ServisKontrol.KurumKod);
            nesne.Data.Tables.Add(dt);
            return nesne;
        }
    }
}
