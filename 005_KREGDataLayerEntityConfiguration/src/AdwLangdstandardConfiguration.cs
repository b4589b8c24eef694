/*
 * Maps AdwLangdstandard to ADW_LANGDSTANDARD in the chosen schema, which defaults to "dbo". It has
 * a caller-supplied int key, nullable name, unit and interval columns, and one required flag.
 */
namespace KREG.DataLayer.EntityConfigurations
{
    using KREG.Models;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    public class AdwLangdstandardConfiguration : EntityTypeConfiguration<AdwLangdstandard>
    {
        public AdwLangdstandardConfiguration() : this("dbo")
        {
        }

        public AdwLangdstandardConfiguration(string schema)
        {
            ToTable("ADW_LANGDSTANDARD", schema);
            HasKey(x => x.LgrstdId);

            Property(x => x.LgrstdId).HasColumnName(@"LGRSTD_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.LgrstdNamn).HasColumnName(@"LGRSTD_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.LgrstdEnhet).HasColumnName(@"LGRSTD_ENHET").HasColumnType("nvarchar").IsOptional().HasMaxLength(20);
            // numeric(3,1) holds three digits with one after the point, so values run from -99.9
            // to 99.9 and 100.0 does not fit.
            Property(x => x.LgrstdIntervall).HasColumnName(@"LGRSTD_INTERVALL").HasColumnType("numeric").IsOptional().HasPrecision(3,1);
            // LGRST_AKTUELL is a non-null bit, so every row carries true or false.
            Property(x => x.LgrstAktuell).HasColumnName(@"LGRST_AKTUELL").HasColumnType("bit").IsRequired();
        }
    }
}
