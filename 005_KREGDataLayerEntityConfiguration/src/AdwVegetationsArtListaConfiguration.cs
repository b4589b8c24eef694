/*
 * Maps AdwVegetationArtLista to table ADW_VEGETATIONARTLISTA. Each row links one AdwVegetationArt
 * to one AdwVegetationslistaOmrade and carries a list number. Both links are required foreign keys
 * without cascade delete, and the schema defaults to "dbo".
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwVegetationsArtListaConfiguration : EntityTypeConfiguration<AdwVegetationArtLista>
    {
        public AdwVegetationsArtListaConfiguration() : this("dbo") { }

        public AdwVegetationsArtListaConfiguration(string schema)
        {
            ToTable("ADW_VEGETATIONARTLISTA", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("VEGETATIONSARTLISTA_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // The two foreign-key properties have no IsRequired here; the HasRequired
            // relationships below make them required.
            Property(x => x.VegArtId).HasColumnName("VEGETATIONSARTLISTA_VEGARTID").HasColumnType("int");
            Property(x => x.VegArtListaOmradeId).HasColumnName("VEGETATIONSARTLISTA_VEGARTLISTAOMRADEID").HasColumnType("int");
            // numeric(2,0) holds whole numbers of at most two digits, so ListNr ranges from -99 to
            // 99.
            Property(x => x.ListNr).HasColumnName("VEGETATIONSARTLISTA_LISTNR").HasColumnType("numeric").IsRequired().HasPrecision(2, 0);
            // Cascade is off for both links. Deleting an AdwVegetationArt or
            // AdwVegetationslistaOmrade that still has rows here is therefore rejected by the
            // foreign-key constraint instead of removing those rows.
            HasRequired(a => a.AdwVegetationArt)
                .WithMany(b => b.AdwVegetaionArtLista)
                .HasForeignKey(c => c.VegArtId)
                .WillCascadeOnDelete(false);
            HasRequired(a => a.AdwVegetationslistaOmrade)
                .WithMany(b => b.AdwVegetaionArtLista)
                .HasForeignKey(c => c.VegArtListaOmradeId)
                .WillCascadeOnDelete(false);
        }
    }
}
