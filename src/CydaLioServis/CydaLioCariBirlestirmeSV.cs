/*
 * Merges and cancels CARI_KART records for a service request, checking each request first with
 * ServisIstekIslemCI.IstekKontrol. CariBirlestirme confirms that the source and target ids exist.
 * Inside one transaction it then asks the Oracle data dictionary for every column that holds a
 * foreign key to CARI_KART, and repoints each one from the source id to the target id. Iptal
 * cancels the source record and, on success, returns the firm's refreshed cari table. Failures are
 * reported by setting IslemSonuc to true and putting a message in IslemSonucAciklama.
 */
namespace CydaLio.WS.CydaLioServis
{
    using System;
    using System.Data;
    using System.Transactions;
    using Galvarex.Common;
    using Cari.Lib.CLib;
    using GalvarexDestek.Lib.Vt;
    using Cari.WS.CDataBase;
    using Cari.WS.CIslem;
    using GalvarexDestek.WS.Vt;
    using LinaDestek.WS.Enum;
    using GalvarexDestek.WS.CIslem;
    using LinaDestek.WS.Db;
    using CydaLio.WS.Db;
    using CydaLio.WS.CIslem;
    using CydaLio.Lib.CLib;
    using CydaLio.Lib.CInterface;
    using Fatura.Lib.CLib;
    using Fatura.WS.CDataBase;
    using Fatura.WS.CIslem;
    using Stok.Lib.CLib;
    using Stok.WS.CDataBase;
    using Stok.WS.CIslem;
    using ServErisim = CydaLio.WS.CydaLioServis.CydaLioServisErisim;
    using LinaDestek.WS.CType;

    public class CydaLioCariBirlestirmeSV : ICydaLioCariBirlestirmeSV
    {
        /// <summary>
        /// A non-empty string from CariKartCI.Iptal means the cancel failed. The scope is then
        /// disposed without Complete, so nothing is committed, and a fixed message is returned
        /// instead of the table.
        /// </summary>
        public CydaLioCariBirlestirmeType Iptal(CydaLioCariBirlestirmeType pType)
        {
            CydaLioCariBirlestirmeType rType = new CydaLioCariBirlestirmeType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            DataTable cariTables;
            using (TransactionScope tsI = new TransactionScope())
            {
                string sonucStr = new CariKartCI().Iptal(pType.KaynakCariId, pType.ServisKontrol);
                if (sonucStr.Length > 0)
                {
                    tsI.Dispose();
                    rType.IslemSonuc = true;
                    rType.IslemSonucAciklama = "Veritabanı kısıtlamaları nedeniyle bu ekrandan iptal edilemedi. Kaynak cariyi cari kart tanıtımından iptal ediniz.";
                    return rType;
                }
                cariTables = new CariKartCI().CariGlobalTable(pType.FirmaId, pType.ServisKontrol.KurumKod);
                rType.Data.Tables.Add(cariTables);
                tsI.Complete();
            }
            return rType;
        }

        /// <summary>
        /// The two existence checks run before the transaction, so a missing source or target
        /// returns at once with nothing changed. Any table that gains a foreign key to CARI_KART is
        /// picked up by the metadata query without code changes.
        /// </summary>
        public CydaLioCariBirlestirmeType CariBirlestirme(CydaLioCariBirlestirmeType pType)
        {
            CydaLioCariBirlestirmeType rType = new CydaLioCariBirlestirmeType();
            ServisIstekIslemCI.IstekKontrol(pType.ServisKontrol);
            if (!new CariKartCI().OkuId(pType.KaynakCariId, pType.ServisKontrol.KurumKod).KayitVarmi)
            {
                rType.IslemSonuc = true;
                rType.IslemSonucAciklama = "Kaynak cari tanımsız(CydaLioCariBirlestirmeSV-KY)";
                return rType;
            }
            if (!new CariKartCI().OkuId(pType.HedefCariId, pType.ServisKontrol.KurumKod).KayitVarmi)
            {
                rType.IslemSonuc = true;
                rType.IslemSonucAciklama = "Hedef cari tanımsız(CydaLioCariBirlestirmeSV-KY)";
                return rType;
            }
            using (TransactionScope tsI = new TransactionScope())
            {
                try
                {
                    // Constraint type 'R' selects foreign keys whose owner schema equals KurumKod.
                    // GROUP BY collapses a column shared by several constraints, so each table and
                    // column pair is updated only once.
                    DataTable dtGetFKs = VtIslem.ExecuteReader(@"SELECT A.TABLE_NAME, A.COLUMN_NAME
                                FROM ALL_CONS_COLUMNS A
                                JOIN ALL_CONSTRAINTS C ON A.OWNER = C.OWNER
                                                    AND A.CONSTRAINT_NAME = C.CONSTRAINT_NAME
                                JOIN ALL_CONSTRAINTS C_PK ON C.R_OWNER = C_PK.OWNER
                                                        AND C.R_CONSTRAINT_NAME = C_PK.CONSTRAINT_NAME
                         WHERE C.CONSTRAINT_TYPE = 'R'
                           AND C_PK.TABLE_NAME = 'CARI_KART'
                           AND A.OWNER = " + SqlVtIslem.SqlKolonEkle(pType.ServisKontrol.KurumKod) + @"
                         GROUP BY A.TABLE_NAME, A.COLUMN_NAME
                         ORDER BY A.TABLE_NAME, A.COLUMN_NAME ", pType.ServisKontrol.KurumKod);
                    foreach (DataRow drFK in dtGetFKs.Rows)
                    {
                        string tableName = ObjeDonustur.GalvarexString(drFK["TABLE_NAME"]);
                        string columnName = ObjeDonustur.GalvarexString(drFK["COLUMN_NAME"]);
                        // Branch rows are renumbered before they are repointed, so their SIRA
                        // values follow on from the target's highest SIRA. For example, if the
                        // target's maximum is 4 and the source has two branches, they become 5 and
                        // 6, in the order CariKartSubeTable returns them.
                        if (tableName == "CARI_KARTSUBE" && columnName == "CARIKARTID")
                        {
                            int sira = ObjeDonustur.GalvarexInt(VtIslem.ExecuteScalar("SELECT MAX(SIRA) FROM CARI_KARTSUBE WHERE CARIKARTID =" + SqlVtIslem.SqlKolonEkle(pType.HedefCariId), pType.ServisKontrol.KurumKod));
                            foreach (DataRow drSube in new CariKartSubeCI().CariKartSubeTable(pType.KaynakCariId, pType.ServisKontrol.KurumKod).Rows)
                            {
                                sira++;
                                VtIslem.ExecuteNonQuery(@"UPDATE CARI_KARTSUBE SET
                                           SIRA =" + SqlVtIslem.SqlKolonEkle(sira) + @"
                                          WHERE ID =" + SqlVtIslem.SqlKolonEkle(ObjeDonustur.GalvarexLong(drSube["ID"])), pType.ServisKontrol.KurumKod);
                            }
                        }
                        // A failure on a single table does not stop the merge of the rest, but the
                        // result reports it: that table keeps its source references.
                        try
                        {
                            VtIslem.ExecuteNonQuery(@"UPDATE " + tableName + @" SET 
                                        " + columnName + @" = " + SqlVtIslem.SqlKolonEkle(pType.HedefCariId) + @"
                                  WHERE " + columnName + @" =" + SqlVtIslem.SqlKolonEkle(pType.KaynakCariId), pType.ServisKontrol.KurumKod);
                        }
                        catch (Exception hata)
                        {
                            rType.IslemSonuc = true;
                            rType.IslemSonucAciklama += tableName + ": " + hata.Message + Environment.NewLine;
                        }
                    }
                }
                catch (Exception hata)
                {
                    // This is reached when the metadata query or the branch renumbering throws.
                    // Disposing without Complete rolls back every update made so far, and only the
                    // exception message is returned.
                    tsI.Dispose();
                    rType.IslemSonuc = true;
                    rType.IslemSonucAciklama = hata.Message;
                    return rType;
                }
                // Complete still runs when some per-table updates failed, so the successful ones
                // commit along with the reported errors.
                tsI.Complete();
            }
            return rType;
        }
    }
}
