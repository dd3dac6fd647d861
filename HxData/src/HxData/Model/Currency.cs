/*
 * A PartPricing currency row with an exchange rate, and a static helper that converts an amount
 * between two currencies through their rates. ToString shows the description.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace HxData.Model
{
    [DataContract]
    [Table(Database = "PartPricing")]
    public class Currency : DbObject
    {
        public Currency() { }
        [XmlAttribute, DataMember]
        [Column(isPrimaryKey = true)] public Int32 currencyId { get; set; }
        [XmlAttribute, DataMember, Column()]
        public String description { get; set; }
        [XmlAttribute, DataMember, Column()]
        public Double rate { get; set; }
        [XmlAttribute, DataMember, Column()]
        public DateTime dateApplied { get; set; }
        [XmlAttribute, DataMember, Column()]
        public Int32 isBase { get; set; }


        /// <summary>
        /// The amount is scaled by fromCurrency.rate and divided by toCurrency.rate, so 10 at rate
        /// 2 becomes 10×2/0.5 = 40 at rate 0.5. Equal or null currencies return the amount
        /// unchanged, and a zero target rate gives infinity or NaN.
        /// </summary>
        public static Double Convert(Currency fromCurrency, Currency toCurrency, Double value)
        {
            if (fromCurrency == toCurrency || fromCurrency == null || toCurrency == null)
            { return value; }

            return (value * fromCurrency.rate / toCurrency.rate);
        }

        public override string ToString() { return description; }
    }
}
