/*
 * Merges one stock card into another and cancels a stock card, both behind the common request
 * check. The merge first confirms both cards exist. It then reads from the Oracle dictionary every
 * foreign-key column that references STOK_KART in the schema named by the institution code, and
 * rewrites each such column from the source id to the target id inside one transaction. Failures
 * come back through IslemSonucAciklama rather than as exceptions, and IslemSonuc is set to true
 * whenever a message is written.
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
using Stok.WS.CIslem;

namespace CydaLio.WS.CydaLioServis
{
    public class CydaLioStokBirlestirmeSV : ICydaLioStokBirlestirmeSV
    {
        #region Stok Birleştirme İptal
        /// <summary>
        /// Cancels the source stock card through StokKartCI and, on success, returns the firm's
        /// refreshed stock card table.
        /// </summary>
        public CydaLioStokBirlestirmeType Iptal(CydaLioStokBirlestirmeType pType)
        {
            CydaLioStokBirlestirmeType nesne = new CydaLioStokBirlestirmeType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);

            using (TransactionScope kontrolTran = new TransactionScope())
            {

                // A non-empty string from Iptal is an error text. The scope is disposed without
                // Complete, which aborts its transaction, and a fixed message replaces the
                // returned text.
                if (new StokKartCI().Iptal(pType.KaynakStokId, pType.ServisKontrol).Length > 0)
                {
                    kontrolTran.Dispose();
                    nesne.IslemSonuc = true;
                    nesne.IslemSonucAciklama = "Veritabanı kısıtlamaları nedeniyle bu ekrandan iptal edilemedi. Kaynak stoku stok kart tanıtımından iptal ediniz.";
                    return nesne;
                }

                DataTable dt = new StokKartCI().StokKartTable(pType.FirmaId, pType.ServisKontrol.KurumKod);
                nesne.Data.Tables.Add(dt);

                kontrolTran.Complete();
            }

            return nesne;
        }
        #endregion

        #region Stok Birleştirirme
        public CydaLioStokBirlestirmeType StokBirlestirme(CydaLioStokBirlestirmeType pType)
        {
            CydaLioStokBirlestirmeType nesne = new CydaLioStokBirlestirmeType();

            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            // Both existence checks run before any transaction, so a missing source or target ends
            // the call with no change.
            if (new StokKartCI().OkuId(pType.KaynakStokId, pType.ServisKontrol.KurumKod).KayitVarmi == false)
            {
                nesne.IslemSonuc = true;
                nesne.IslemSonucAciklama = "Kaynak stok tanımsız(CydaLioStokBirlestirmeSV-KY)";
                return nesne;
            }
            if (new StokKartCI().OkuId(pType.HedefStokId, pType.ServisKontrol.KurumKod).KayitVarmi == false)
            {
                nesne.IslemSonuc = true;
                nesne.IslemSonucAciklama = "Hedef stok tanımsız(CydaLioStokBirlestirmeSV-KY)";
                return nesne;
            }


            using (TransactionScope kontrolTran = new TransactionScope())
            {
                DataTable dtKolon;

                try
                {
                    // Joins each referencing constraint (type 'R') to the key it points at and
                    // keeps those aimed at STOK_KART. GROUP BY folds a table and column listed by
                    // several constraints into one row, so each column is updated only once.
                    dtKolon = VtIslem.ExecuteReader(@"SELECT A.TABLE_NAME, A.COLUMN_NAME
                                FROM ALL_CONS_COLUMNS A
                                JOIN ALL_CONSTRAINTS C ON A.OWNER = C.OWNER
                                                    AND A.CONSTRAINT_NAME = C.CONSTRAINT_NAME
                                JOIN ALL_CONSTRAINTS C_PK ON C.R_OWNER = C_PK.OWNER
                                                        AND C.R_CONSTRAINT_NAME = C_PK.CONSTRAINT_NAME
                         WHERE C.CONSTRAINT_TYPE = 'R'
                           AND C_PK.TABLE_NAME = 'STOK_KART'
                           AND A.OWNER = " + SqlVtIslem.SqlKolonEkle(pType.ServisKontrol.KurumKod) + @"
                         GROUP BY A.TABLE_NAME, A.COLUMN_NAME
                         ORDER BY A.TABLE_NAME, A.COLUMN_NAME ", pType.ServisKontrol.KurumKod);

                    foreach (DataRow drKolon in dtKolon.Rows)
                    {
                        string tableName = ObjeDonustur.GalvarexString(drKolon["TABLE_NAME"]);
                        string columnName = ObjeDonustur.GalvarexString(drKolon["COLUMN_NAME"]);

                        //update kısmı try catch olarak alındı foriegn key kısıtlamalarından dolayı
                        // The table that fails keeps its source references; the result reports it.
                        try
                        {
                            // For a row with table SIPARIS and column STOKID, a source of 10 and a
                            // target of 20, this sets STOKID to 20 wherever it is 10.
                            VtIslem.ExecuteNonQuery(@"UPDATE " + tableName + @" SET 
                                        " + columnName + @" = " + SqlVtIslem.SqlKolonEkle(pType.HedefStokId) + @"
                                  WHERE " + columnName + @" =" + SqlVtIslem.SqlKolonEkle(pType.KaynakStokId), pType.ServisKontrol.KurumKod);
                        }
                        catch (Exception hata)
                        {
                            nesne.IslemSonuc = true;
                            // Messages pile up, one line per failing table, and the loop goes on
                            // to the next table.
                            nesne.IslemSonucAciklama += tableName + ": " + hata.Message + Environment.NewLine;
                        }
                    }
                }
                catch (Exception hata)
                {
                    // Only a failure outside the per-table catch ends up here, such as a failed
                    // dictionary query. The scope is aborted, and this message replaces any text
                    // collected so far.
                    kontrolTran.Dispose();
                    nesne.IslemSonuc = true;
                    nesne.IslemSonucAciklama = hata.Message;
                    return nesne;
                }

                // Reached even when some tables failed, so the updates that succeeded are
                // committed together with the report of those that did not.
                kontrolTran.Complete();
            }

            return nesne;
        }
        #endregion
    }
}
