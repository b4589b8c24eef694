/*
 * Maps AdwOmgivningsdatatyp to ADW_OMGIVNINGSDATATYP, with the schema defaulting to "dbo". The
 * columns are an application-assigned key, nullable name, info and unit text, an optional numeric
 * range bounded by MinVarde and MaxVarde, a nullable sort order and a required integer category.
 */
using KREG.Common.Enums;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwOmgivningsdatatypConfiguration : EntityTypeConfiguration<Models.AdwOmgivningsdatatyp>
    {
        public AdwOmgivningsdatatypConfiguration() : this("dbo")
        {
        }

        public AdwOmgivningsdatatypConfiguration(string schema)
        {
            ToTable("ADW_OMGIVNINGSDATATYP", schema);
            HasKey(x => x.OmgdtypId);

            Property(x => x.OmgdtypId).HasColumnName(@"OMGDTYP_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.OmgdtypNamn).HasColumnName(@"OMGDTYP_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.OmgdtypInfo).HasColumnName(@"OMGDTYP_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            Property(x => x.OmgdtypEnhet).HasColumnName(@"OMGDTYP_ENHET").HasColumnType("nvarchar").IsOptional().HasMaxLength(20);
            // numeric(8,2) stores up to six digits before the point and two after, so the largest
            // bound is 999999.99 and 1234567 does not fit.
            Property(x => x.MinVarde).HasColumnName(@"MIN_VARDE").HasColumnType("numeric").HasColumnType("numeric").IsOptional().HasPrecision(8,2);
            Property(x => x.MaxVarde).HasColumnName(@"MAX_VARDE").HasColumnType("numeric").HasColumnType("numeric").IsOptional().HasPrecision(8,2);
            Property(x => x.Sortering).HasColumnName(@"OMGDTYP_SORTERING").HasColumnType("int").IsOptional();
            // OmgKategori maps to a non-null int column, so every saved row holds a category
            // value, 0 if none was set.
            Property(x => x.OmgKategori).HasColumnName(@"OMGDTYP_KATEGORI").HasColumnType("int").IsRequired();
        }
    }
}
