/*
 * Maps KregOmgivningsData onto KREG_OMGIVNINGS_DATA. Each row belongs to one KregReseObservation
 * and must reference one AdwTidtyp, and it may reference an AdwVegetationKarteringsmetod and an
 * AdwPavextAlgtyp. The remaining columns are plain int or datetime values, mostly optional. Its
 * many-to-many link to comments is configured in KregKommentarConfiguration, which makes
 * KregOmgivningsData the right key of that join table.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregOmgivningsDataConfiguration : EntityTypeConfiguration<KregOmgivningsData>
    {
        public KregOmgivningsDataConfiguration()
            : this("dbo")
        { }

        public KregOmgivningsDataConfiguration(string schema)
        {
            ToTable("KREG_OMGIVNINGS_DATA", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ReseObservationId).HasColumnName("ReseObservation_ID").HasColumnType("int").IsRequired();
            Property(x => x.InsamlingsTillfalle).HasColumnName("InsamlingsTillfalle").HasColumnType("int").IsRequired();
            Property(x => x.FiskeTid).HasColumnName("FiskeTid").HasColumnType("int").IsOptional();
            Property(x => x.FiskeTidKlockslag).HasColumnName("FiskeTidKlockslag").HasColumnType("datetime").IsOptional();
            // Several column names differ from their property names; for example,
            // AdwVegetationKarteringsmetodId reads ADW_KARTERINGSMETOD_ID. These strings decide
            // which column is used, so each must match the database exactly, as written.
            Property(x => x.AdwTidtyp_Id).HasColumnName("ADW_TIDTYP_ID").HasColumnType("int").IsRequired();
            Property(x => x.AntalRedskap).HasColumnName("AntalRedskap").HasColumnType("int").IsOptional();
            Property(x => x.AdwPavextAlgtypId).HasColumnName("ADW_PAVEXTALGTYP_ID").HasColumnType("int").IsOptional();
            Property(x => x.AdwVegetationKarteringsmetodId).HasColumnName("ADW_KARTERINGSMETOD_ID").HasColumnType("int").IsOptional();
            Property(x => x.SkattadVegetation).HasColumnName("SKATTAD_VEGETION").HasColumnType("int").IsOptional();
            Property(x => x.Tackningsgrad).HasColumnName("Tackningsgrad").HasColumnType("int").IsOptional();

            //Fkey relations
            HasRequired(a => a.KregReseObservation).WithMany(b => b.KregOmgivningsData).HasForeignKey(c => c.ReseObservationId).WillCascadeOnDelete(true);
            HasRequired(a => a.AdwTidtyp).WithMany(b => b.KregOmgivningsData).HasForeignKey(c => c.AdwTidtyp_Id).WillCascadeOnDelete(false);
            // The two optional links use nullable key properties, so a row may leave the mapping
            // method and the algae type unset. AdwTidtyp above cannot be left unset.
            HasOptional(a => a.AdwVegetationKarteringsmetod).WithMany(b => b.KregOmgivningsData).HasForeignKey(c => c.AdwVegetationKarteringsmetodId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwPavextAlgtyp).WithMany(b => b.KregOmgivningsData).HasForeignKey(c => c.AdwPavextAlgtypId).WillCascadeOnDelete(false);
        }
    }
}
