/*
 * Maps AdwVegetationKarteringsmetod to table ADW_VEGETATIONKATERINGSMETOD in the given schema or
 * in "dbo". The table has a caller-supplied integer ID and two optional text columns.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwVegetationKarteringsmetodConfiguration : EntityTypeConfiguration<AdwVegetationKarteringsmetod>
    {
        public AdwVegetationKarteringsmetodConfiguration() : this("dbo") { }

        public AdwVegetationKarteringsmetodConfiguration(string schema)
        {
            ToTable("ADW_VEGETATIONKATERINGSMETOD", schema);
            HasKey(x => x.Id);
            // With DatabaseGeneratedOption.None, EF sends the ID value on insert instead of
            // reading one back, so the ID must be set and unique.
            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // Namn takes up to 50 characters and Info up to 500. Longer strings fail EF validation
            // on save.
            Property(x => x.Namn).HasColumnName("Namn").HasColumnType("nvarchar").IsOptional().HasMaxLength(50);
            Property(x => x.Info).HasColumnName("Info").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
        }
    }
}
