/*
 * Maps AdwVegetationArt to table ADW_VEGETATIONART using column names that differ from the
 * property names, such as Id to VEGART_ID. The schema defaults to "dbo". This entity is the
 * principal referenced by AdwVegetationArtLista rows through VegArtId.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwVegetationArtConfiguration : EntityTypeConfiguration<AdwVegetationArt>
    {
        public AdwVegetationArtConfiguration() : this("dbo") { }

        public AdwVegetationArtConfiguration(string schema)
        {
            ToTable("ADW_VEGETATIONART", schema);
            HasKey(x => x.Id);
            // The key is not generated by the database, so every insert must supply VEGART_ID.
            Property(x => x.Id).HasColumnName("VEGART_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.Namn).HasColumnName("VEGART_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(50);
            Property(x => x.NamnLatin).HasColumnName("VEGART_LATIN").HasColumnType("nvarchar").IsOptional().HasMaxLength(50);
            // KlassId is a plain nullable int with no relationship configured here.
            Property(x => x.KlassId).HasColumnName("KLASS_ID").HasColumnType("int").IsOptional();
            Property(x => x.KlassLatin).HasColumnName("KLASS_LATIN").HasColumnType("nvarchar").IsOptional().HasMaxLength(50);
        }
    }
}
