using System.Collections.Generic;

namespace LinaDestek.Lib.Vt
{
    /// <summary>A database object of the schema: a table or a view (or other object given by its SQL).</summary>
    public interface IVtObje
    {
        VtObje LinaVtObje();
    }

    /// <summary>A module's schema installer: its objects in creation order, and their creation.</summary>
    public interface IVtOlustur
    {
        List<VtObje> GetVtHazirla { get; }
        string GetVtOlustur(string kurumKod);
    }

    public abstract class VtObje
    {
        public string ObjeAd { get; set; }
    }

    /// <summary>An object created by running its SQL as it is.</summary>
    public class VtView : VtObje
    {
        public string Sql { get; set; }
    }

    /// <summary>
    /// A table. Besides its Kolonlar it always has the key column Id (ID unless replaced) and the
    /// nullable audit columns ILKKAYITKULLANICIID, ILKKAYITTARIHI, SONKAYITKULLANICIID,
    /// SONKAYITTARIHI and LINKID.
    /// </summary>
    public class VtTable : VtObje
    {
        public VtKolon Id { get; set; } = new VtKolonNumber("ID", 18) { NotNull = true, PK = true };
        public VtKolon IlkKayitKullaniciId { get; } = new VtKolonNumber("ILKKAYITKULLANICIID", 18);
        public VtKolon IlkKayitTarihi { get; } = new VtKolonDate { ColumnName = "ILKKAYITTARIHI" };
        public VtKolon SonKayitKullaniciId { get; } = new VtKolonNumber("SONKAYITKULLANICIID", 18);
        public VtKolon SonKayitTarihi { get; } = new VtKolonDate { ColumnName = "SONKAYITTARIHI" };
        public VtKolon LinkId { get; } = new VtKolonNumber("LINKID", 18);
        public List<VtKolon> Kolonlar { get; } = new List<VtKolon>();
        public List<VtIndexObject> Indexler { get; } = new List<VtIndexObject>();
        public List<VtKisitlama> Kisitlamalar { get; } = new List<VtKisitlama>();

        /// <summary>Id, then Kolonlar, then the audit columns, each name once.</summary>
        public List<VtKolon> TumKolonlar()
        {
            var sonuc = new List<VtKolon>();
            var adlar = new HashSet<string>();
            var hepsi = new List<VtKolon> { Id };
            hepsi.AddRange(Kolonlar);
            hepsi.AddRange(new[] { IlkKayitKullaniciId, IlkKayitTarihi, SonKayitKullaniciId, SonKayitTarihi, LinkId });
            foreach (VtKolon k in hepsi)
                if (k != null && adlar.Add(k.ColumnName.ToUpperInvariant())) sonuc.Add(k);
            return sonuc;
        }
    }

    public abstract class VtKolon
    {
        public string ColumnName { get; set; }
        public bool NotNull { get; set; }
        public bool PK { get; set; }
        /// <summary>The column's type in the database's own terms.</summary>
        public abstract string VtTipi { get; }
    }

    public class VtKolonNumber : VtKolon
    {
        public VtKolonNumber() { }
        public VtKolonNumber(string columnName, int precision) { ColumnName = columnName; Precision = precision; }
        public VtKolonNumber(string columnName, int precision, int scale) : this(columnName, precision) { Scale = scale; }
        public int Precision { get; set; }
        public int Scale { get; set; }
        public override string VtTipi => Precision > 0 ? "NUMERIC(" + Precision + "," + Scale + ")" : "NUMERIC";
    }

    public class VtKolonVarChar2 : VtKolon
    {
        public VtKolonVarChar2() { }
        public VtKolonVarChar2(string columnName, int size) { ColumnName = columnName; Size = size; }
        public int Size { get; set; }
        public override string VtTipi => Size > 0 ? "VARCHAR(" + Size + ")" : "VARCHAR";
    }

    public class VtKolonDate : VtKolon
    {
        // Oracle's DATE keeps the time of day too.
        public override string VtTipi => "TIMESTAMP(0)";
    }

    public class VtKolonBlob : VtKolon
    {
        public override string VtTipi => "BYTEA";
    }

    public class VtKolonClob : VtKolon
    {
        public VtKolonClob() { }
        public VtKolonClob(string columnName) { ColumnName = columnName; }
        public override string VtTipi => "TEXT";
    }

    /// <summary>An index on the columns; Sira numbers the indexes of one kind within a table.</summary>
    public abstract class VtIndexObject
    {
        public int Sira { get; set; }
        public List<VtKolon> Kolonlar { get; set; } = new List<VtKolon>();
    }

    public class VtIndex : VtIndexObject { }

    public class VtUIndex : VtIndexObject { }

    public abstract class VtKisitlama
    {
        public int Sira { get; set; }
    }

    public class VtKisitlamaForeignKey : VtKisitlama
    {
        public VtKolon TabloKolon { get; set; }
        public string RefTablo { get; set; }
        public string RefKolon { get; set; }
    }
}
