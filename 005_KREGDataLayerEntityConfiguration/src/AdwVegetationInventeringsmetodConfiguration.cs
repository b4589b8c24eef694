/*
 * Maps AdwVegetationInventeringsmetod to table ADW_VEGETATIONINMATNINGSMETOD, in schema "dbo"
 * unless another is passed. The class is internal, so it is visible only inside this assembly.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    internal class AdwVegetationInventeringsmetodConfiguration : EntityTypeConfiguration<AdwVegetationInventeringsmetod>
    {
        public AdwVegetationInventeringsmetodConfiguration() : this("dbo") { }

        public AdwVegetationInventeringsmetodConfiguration(string schema)
        {
            ToTable("ADW_VEGETATIONINMATNINGSMETOD", schema);
            HasKey(x => x.Id);
            // Inserts must supply ID, because the database does not generate it.
            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // Namn is limited to 40 characters here, while Info allows up to 500.
            Property(x => x.Namn).HasColumnName("Namn").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.Info).HasColumnName("Info").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
        }
    }
}
