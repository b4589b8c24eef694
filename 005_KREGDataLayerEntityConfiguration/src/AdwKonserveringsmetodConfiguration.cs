/*
 * Maps AdwKonserveringsmetod to ADW_KONSERVERINGSMETOD in the given schema, or "dbo" through the
 * parameterless constructor, with an application-assigned int key and two nullable text columns.
 */
namespace KREG.DataLayer.EntityConfigurations
{
    using KREG.Models;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    public class AdwKonserveringsmetodConfiguration : EntityTypeConfiguration<AdwKonserveringsmetod>
    {
        public AdwKonserveringsmetodConfiguration() : this("dbo")
        {
        }

        public AdwKonserveringsmetodConfiguration(string schema)
        {
            ToTable("ADW_KONSERVERINGSMETOD", schema);
            HasKey(x => x.KonsmetId);

            Property(x => x.KonsmetId).HasColumnName(@"KONSMET_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.KonsmetNamn).HasColumnName(@"KONSMET_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            // Info allows up to 500 characters, against 40 for the name, and longer strings fail
            // EF validation on save.
            Property(x => x.KonsmetInfo).HasColumnName(@"KONSMET_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
        }
    }
}
