/*
 * Carries one invoice line across a WCF service as a data contract: quantity, unit code, price,
 * the various amounts, VAT rate and amount, three discount rates with their amounts and totals,
 * plus stock code and description. Every property is marked for serialization. The class computes
 * nothing and does not check that the amounts agree with each other.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace CydaLio.WS.CydaLioServis
{
    [DataContract]
    public class LdsFaturaHareketCL
    {
        [DataMember]
        public Int64 LdsFtrFisId { get; set; }

        [DataMember]
        public decimal Miktar { get; set; }

        [DataMember]
        public int BirimKodu { get; set; }

        [DataMember]
        public decimal Fiyat { get; set; }

        [DataMember]
        public decimal Tutar { get; set; }

        [DataMember]
        public decimal HesapTutar { get; set; }

        [DataMember]
        public decimal NetTutar { get; set; }

        [DataMember]
        public decimal KdvTutar { get; set; }

        [DataMember]
        public decimal Toplam { get; set; }

        [DataMember]
        public decimal KdvOrani { get; set; }

        /// <summary>
        /// Three numbered discount rates pair with IskTutar1 to IskTutar3; nothing here links a
        /// rate to its amount or to IskToplam.
        /// </summary>
        [DataMember]
        public decimal IskOran1 { get; set; }

        [DataMember]
        public decimal IskOran2 { get; set; }

        [DataMember]
        public decimal IskOran3 { get; set; }

        [DataMember]
        public decimal IskTutar1 { get; set; }

        [DataMember]
        public decimal IskTutar2 { get; set; }

        [DataMember]
        public decimal IskTutar3 { get; set; }

        [DataMember]
        public decimal IskToplam { get; set; }

        /// <summary>
        /// Starts as empty, not null, when built with new; DataContractSerializer does not run
        /// initializers when deserializing, so an absent member can still arrive as null.
        /// </summary>
        [DataMember]
        public string StokKodu { get; set; } = "";

        [DataMember]
        public string Aciklama { get; set; } = "";

        public LdsFaturaHareketCL()
        {
            LdsFtrFisId = 0;
        }
    }
}
