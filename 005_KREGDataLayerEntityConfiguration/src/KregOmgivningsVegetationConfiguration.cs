/*
 * Maps KregOmgivningsVegetation onto KREG_OMGIVNINGS_VEGETATION. Each row ties one
 * KregOmgivningsData record, one AdwVegetationArt and one AdwVegetationTackningTyp together
 * through required int foreign keys, and it stores a required int Tackningsgrad. The
 * KregOmgivningsData parent owns its rows, while the two Adw tables are only referenced.
 */
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregOmgivningsVegetationConfiguration : EntityTypeConfiguration<KREG.Models.KregOmgivningsVegetation>
    {
        public KregOmgivningsVegetationConfiguration() : this("dbo")
        {

        }

        public KregOmgivningsVegetationConfiguration(string schema)
        {
            ToTable("KREG_OMGIVNINGS_VEGETATION", schema);
            HasKey(x => x.Id);
            // Identity means the database assigns ID on insert, and EF reads the value back into
            // Id after SaveChanges, so callers leave it at zero.
            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.OmgDataId).HasColumnName("OMG_DATA_ID").HasColumnType("int").IsRequired();
            Property(x => x.ArtId).HasColumnName("ART_ID").HasColumnType("int").IsRequired();
            Property(x => x.VegTackningTypId).HasColumnName("TACKNINGSTYP_ID").HasColumnType("int").IsRequired();
            Property(x => x.Tackningsgrad).HasColumnName("Tackningsgrad").HasColumnType("int").IsRequired();

            // Cascade is on, so deleting a KregOmgivningsData row deletes all of its vegetation
            // rows with it.
            HasRequired(a => a.KregOmgivningsData).WithMany(b => b.KregOmgivningsVegetation).HasForeignKey(c => c.OmgDataId).WillCascadeOnDelete(true);
            // The lookup links do not cascade, so the database refuses to delete a species or
            // coverage row that a stored vegetation row still uses.
            HasRequired(a => a.AdwVegetationArt).WithMany(b => b.KregOmgivningsVegetation).HasForeignKey(c => c.ArtId).WillCascadeOnDelete(false);
            HasRequired(a => a.AdwVegetationTackningTyp).WithMany(b => b.KregOmgivningsVegetation).HasForeignKey(c => c.VegTackningTypId).WillCascadeOnDelete(false);
        }
    }
}
