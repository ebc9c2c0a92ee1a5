using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using LinaDestek.Lib.Vt;
using Oracle.DataAccess.Client;

namespace GalvarexDestek.WS.Vt
{
    /// <summary>Kind of a logged operation (CYDALIO_ISLEMLOG.ISLEMTURU).</summary>
    public enum VtIslemTuru { Kayit = 1, Guncelleme = 2, Iptal = 3 }

    /// <summary>Type of a logged operation: the document it was done on (CYDALIO_ISLEMLOG.ISLEMTIPI).</summary>
    public enum VtIslemTipi { Fatura = 1, Tahsilat = 2, Odeme = 3, Cek = 4, Senet = 5 }

    /// <summary>A column and its value, for the id allocation.</summary>
    public class GalvarexColumn
    {
        public string ColAd { get; set; }
        public object ColValue { get; set; }
    }

    /// <summary>What the id allocation gave: the new primary key and the code (the last key column).</summary>
    public class GalvarexIdReturn
    {
        public long PkValue { get; set; }
        public object UiValue { get; set; }
    }

    /// <summary>
    /// How VtGalvarexId treats the code. VtMaxId takes the key columns as they are and allocates the
    /// ID only; every other mode keeps a code that is given and free under the preceding key
    /// columns, and otherwise takes the next one after the largest under them.
    /// </summary>
    public enum GalvarexIdIslemTuru
    {
        OtomatikArttir, Ekle, min, SetMAX, AyniVarmi_Parametre, Sonrakikodu, Max, VtMaxId,
        SonId, YeniOku, OncekilerinMaxSonrakiler0
    }

    /// <summary>A connection to one kurum (a schema of the database named by the "Vt" connection string).</summary>
    public class VtBaglan
    {
        public OracleConnection Conn { get; private set; }

        public void Open(string kurumKod)
        {
            Conn = new OracleConnection(BaglantiCumlesi(kurumKod));
            Conn.Open();
        }

        public void Close() => Conn?.Close();

        public static string BaglantiCumlesi(string kurumKod)
        {
            var b = new DbConnectionStringBuilder { ConnectionString = ConfigurationManager.ConnectionStrings["Vt"].ConnectionString };
            // The kurum's own schema first; orafce's Oracle functions next, ahead of PostgreSQL's own.
            b["Search Path"] = (kurumKod ?? "").ToLowerInvariant() + ",oracle,public,pg_catalog";
            return b.ConnectionString;
        }
    }

    public class VtIslem
    {
        private static T Calistir<T>(string sql, IEnumerable<OracleParameter> prms, string kurumKod, Func<OracleCommand, T> f)
        {
            var baglan = new VtBaglan();
            baglan.Open(kurumKod);
            try
            {
                using (var cmd = new OracleCommand(sql, baglan.Conn))
                {
                    if (prms != null) cmd.Parameters.AddRange(prms);
                    return f(cmd);
                }
            }
            finally
            {
                baglan.Close();
            }
        }

        internal static DataTable Oku(string sql, IEnumerable<OracleParameter> prms, string kurumKod) =>
            Calistir(sql, prms, kurumKod, cmd =>
            {
                var dt = new DataTable();
                new OracleDataAdapter(cmd).Fill(dt);
                return dt;
            });

        public static DataTable ExecuteReader(string sql, string kurumKod) => Oku(sql, null, kurumKod);

        public static object ExecuteScalar(string sql, string kurumKod) => ExecuteScalar(sql, null, kurumKod);

        internal static object ExecuteScalar(string sql, IEnumerable<OracleParameter> prms, string kurumKod) =>
            Calistir(sql, prms, kurumKod, cmd => cmd.ExecuteScalar());

        public static int ExecuteNonQuery(string sql, string kurumKod) => ExecuteNonQuery(sql, null, kurumKod);

        public static int ExecuteNonQuery(string sql, List<OracleParameter> prms, string kurumKod) =>
            Calistir(sql, prms, kurumKod, cmd => cmd.ExecuteNonQuery());

        /// <summary>Runs the statements and gives the error text instead of throwing ("" when they ran).</summary>
        public static string ExecuteNonQueryWithException(string sql, string kurumKod)
        {
            try
            {
                ExecuteNonQuery(sql, kurumKod);
                return "";
            }
            catch (OracleException ex)
            {
                return ex.Message + Environment.NewLine;
            }
        }

        private static bool Bos(object v) =>
            v == null || v == DBNull.Value || (v is string s && s.Trim().Length == 0) || (v is IConvertible && !(v is string) && !(v is DateTime) && Convert.ToDecimal(v) <= 0);

        private static string Kosul(List<GalvarexColumn> kolonlar, List<OracleParameter> prms)
        {
            var sb = new StringBuilder("1 = 1");
            foreach (GalvarexColumn k in kolonlar)
            {
                string ad = ":k" + prms.Count;
                prms.Add(new OracleParameter(ad, k.ColValue));
                sb.Append(" AND " + k.ColAd + " = " + ad);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Inserts a row into the table with ID = MAX(ID) + 1 (never below 1), its key columns and the
        /// other columns. The code (the last key column) is kept when it is given and not yet used
        /// under the preceding key columns, else it is MAX(code) + 1 under them; VtMaxId keeps the key
        /// columns as they are. Gives the new ID and the code.
        /// </summary>
        public static GalvarexIdReturn VtGalvarexId(string tabloAdi, GalvarexColumn pk, GalvarexIdIslemTuru islemTuru,
            List<GalvarexColumn> anahtarKolonlar, List<GalvarexColumn> digerKolonlar, string kurumKod)
        {
            var anahtar = anahtarKolonlar.Select(k => new GalvarexColumn { ColAd = k.ColAd, ColValue = k.ColValue }).ToList();
            long id = Galvarex.Common.ObjeDonustur.GalvarexLong(ExecuteScalar(
                "SELECT GREATEST(COALESCE(MAX(" + pk.ColAd + "), 0), 0) + 1 FROM " + tabloAdi, kurumKod));
            GalvarexColumn kod = anahtar.LastOrDefault();
            if (islemTuru != GalvarexIdIslemTuru.VtMaxId && kod != null)
            {
                var oncekiler = anahtar.Take(anahtar.Count - 1).ToList();
                var prms = new List<OracleParameter>();
                string kosul = Kosul(oncekiler, prms);
                bool kullanilmis = Bos(kod.ColValue) || Galvarex.Common.ObjeDonustur.GalvarexLong(ExecuteScalar(
                    "SELECT COUNT(*) FROM " + tabloAdi + " WHERE " + kosul + " AND " + kod.ColAd + " = :kod",
                    prms.Concat(new[] { new OracleParameter(":kod", kod.ColValue) }), kurumKod)) > 0;
                if (kullanilmis)
                {
                    kod.ColValue = Galvarex.Common.ObjeDonustur.GalvarexLong(ExecuteScalar(
                        "SELECT COALESCE(MAX(" + kod.ColAd + "), 0) + 1 FROM " + tabloAdi + " WHERE " + kosul, prms, kurumKod));
                }
            }
            var kolonlar = new List<GalvarexColumn> { new GalvarexColumn { ColAd = pk.ColAd, ColValue = id } };
            kolonlar.AddRange(anahtar);
            kolonlar.AddRange(digerKolonlar ?? new List<GalvarexColumn>());
            var ekle = kolonlar.Select((k, i) => new OracleParameter(":v" + i, k.ColValue)).ToList();
            ExecuteNonQuery("INSERT INTO " + tabloAdi + " (" + string.Join(", ", kolonlar.Select(k => k.ColAd)) + ") VALUES (" +
                            string.Join(", ", ekle.Select(p => p.ParameterName)) + ")", ekle, kurumKod);
            return new GalvarexIdReturn { PkValue = id, UiValue = kod?.ColValue };
        }

        /// <summary>
        /// Creates the object in the kurum's schema, only what is missing, so that a second run
        /// changes nothing: a table with its primary key (Id and the columns marked PK), its missing
        /// columns, unique and plain indexes and foreign keys; a view (or any object given by its SQL)
        /// by running its SQL. Gives one line per object, with the error text of what failed.
        /// </summary>
        public string VtObjeOlustur(VtObje obje, string kurumKod)
        {
            if (obje is VtView view)
            {
                try
                {
                    ExecuteNonQuery(view.Sql, kurumKod);
                    return view.ObjeAd + ": oluşturuldu" + Environment.NewLine;
                }
                catch (OracleException ex)
                {
                    return view.ObjeAd + ": HATA " + ex.Message + Environment.NewLine;
                }
            }
            var tablo = (VtTable)obje;
            var yapilan = new List<string>();
            var hatalar = new List<string>();
            void Yap(string aciklama, string sql)
            {
                try
                {
                    ExecuteNonQuery(sql, kurumKod);
                    yapilan.Add(aciklama);
                }
                catch (OracleException ex)
                {
                    hatalar.Add(aciklama + ": " + ex.Message);
                }
            }
            List<VtKolon> kolonlar = tablo.TumKolonlar();
            DataTable mevcut = Oku("SELECT UPPER(column_name) AS AD FROM information_schema.columns WHERE table_schema = current_schema() AND table_name = LOWER(:t)",
                new[] { new OracleParameter(":t", tablo.ObjeAd) }, kurumKod);
            var mevcutKolonlar = new HashSet<string>(mevcut.Rows.Cast<DataRow>().Select(r => (string)r["AD"]));
            string KolonSql(VtKolon k) => k.ColumnName + " " + k.VtTipi + (k.NotNull ? " NOT NULL" : "");
            if (mevcutKolonlar.Count == 0)
            {
                var pkKolonlar = kolonlar.Where(k => k.PK || k == tablo.Id).Select(k => k.ColumnName);
                Yap("tablo", "CREATE TABLE " + tablo.ObjeAd + " (" + string.Join(", ", kolonlar.Select(KolonSql)) +
                             ", CONSTRAINT PK_" + tablo.ObjeAd + " PRIMARY KEY (" + string.Join(", ", pkKolonlar) + "))");
            }
            else
            {
                foreach (VtKolon k in kolonlar.Where(k => !mevcutKolonlar.Contains(k.ColumnName.ToUpperInvariant())))
                    Yap("kolon " + k.ColumnName, "ALTER TABLE " + tablo.ObjeAd + " ADD COLUMN " + KolonSql(k));
            }
            DataTable adlar = Oku("SELECT UPPER(relname) AS AD FROM pg_class WHERE relnamespace = current_schema()::regnamespace " +
                                  "UNION SELECT UPPER(conname) FROM pg_constraint WHERE connamespace = current_schema()::regnamespace",
                null, kurumKod);
            var mevcutAdlar = new HashSet<string>(adlar.Rows.Cast<DataRow>().Select(r => (string)r["AD"]));
            foreach (VtIndexObject index in tablo.Indexler)
            {
                bool tekil = index is VtUIndex;
                string ad = (tekil ? "UI_" : "I_") + tablo.ObjeAd + "_" + index.Sira;
                if (!mevcutAdlar.Contains(ad.ToUpperInvariant()))
                    Yap("index " + ad, "CREATE " + (tekil ? "UNIQUE " : "") + "INDEX " + ad + " ON " + tablo.ObjeAd +
                                       " (" + string.Join(", ", index.Kolonlar.Select(k => k.ColumnName)) + ")");
            }
            foreach (VtKisitlamaForeignKey fk in tablo.Kisitlamalar.OfType<VtKisitlamaForeignKey>())
            {
                string ad = "FK_" + tablo.ObjeAd + "_" + fk.Sira;
                if (!mevcutAdlar.Contains(ad.ToUpperInvariant()))
                    Yap("kısıt " + ad, "ALTER TABLE " + tablo.ObjeAd + " ADD CONSTRAINT " + ad + " FOREIGN KEY (" +
                                       fk.TabloKolon.ColumnName + ") REFERENCES " + fk.RefTablo + " (" + fk.RefKolon + ")");
            }
            string sonuc = tablo.ObjeAd + ": " + (yapilan.Count == 0 ? "değişiklik yok" : string.Join(", ", yapilan));
            foreach (string hata in hatalar) sonuc += "; HATA " + hata;
            return sonuc + Environment.NewLine;
        }
    }
}
