/*
 * Maps AdwVegetationslistaOmrade to table ADW_VEGETATIONARTLISTAOMRADE, with schema "dbo" by
 * default. It is the principal side referenced by AdwVegetationArtLista through
 * VegArtListaOmradeId.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwVegetationsArtListaOmradeConfiguration : EntityTypeConfiguration<AdwVegetationslistaOmrade>
    {
        public AdwVegetationsArtListaOmradeConfiguration() : this("dbo") { }

        public AdwVegetationsArtListaOmradeConfiguration(string schema)
        {
            ToTable("ADW_VEGETATIONARTLISTAOMRADE", schema);
            HasKey(x => x.Id);
            // The database does not generate the ID, so callers must assign it.
            Property(x => x.Id).HasColumnName("VEGARTLISTAOMR_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // Both text columns are nullable and are capped at 50 and 500 characters respectively.
            Property(x => x.Omrade).HasColumnName("VEGARTLISTAOMR_OMRADE").HasColumnType("nvarchar").IsOptional().HasMaxLength(50);
            Property(x => x.Info).HasColumnName("VEGARTLISTAOMR_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
        }
    }
}
