/*
 * Maps KregReseObservation onto KREG_RESEOBSERVATION as a link row between one KregObservation and
 * one KregResa. Each row carries the AVSLUTAD and Omdefinierad_Koordinat bits and an optional
 * position, held both as degree-minute text and as decimal degrees. Rows depend on both parents
 * and are removed when either parent is deleted.
 */
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregReseObservationConfiguration : EntityTypeConfiguration<KREG.Models.KregReseObservation>
    {
        public KregReseObservationConfiguration() : this("dbo")
        {
        }
        public KregReseObservationConfiguration(string schema)
        {
            ToTable("KREG_RESEOBSERVATION", schema);
            HasKey(x => x.Id);
            // The database generates ID as an identity, and EF copies it into Id once the insert
            // has run.
            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ObservationId).HasColumnName("KREG_OBSERVATION_ID").HasColumnType("int").IsRequired();
            Property(x => x.ResaId).HasColumnName("KREG_RESA_ID").HasColumnType("int").IsRequired();
            // Both bit columns are required, so they map to non-null bool values that default to
            // false on a new object.
            Property(x => x.Avslutad).HasColumnName("AVSLUTAD").HasColumnType("bit").IsRequired();
            Property(x => x.OmdefinieradKoordinat).HasColumnName("Omdefinierad_Koordinat").HasColumnType("bit").IsRequired();
            // The degree-minute text is capped at 20 characters, so longer strings fail validation
            // on save.
            Property(x => x.LongitudGradMinut).HasColumnName("Longitud_Grad_Minut").HasColumnType("nvarchar").IsOptional().HasMaxLength(20);
            Property(x => x.LatitudGradMinut).HasColumnName("Latitud_Grad_Minut").HasColumnType("nvarchar").IsOptional().HasMaxLength(20);
            // numeric(7,5) keeps five decimals and leaves two integer digits, so stored values run
            // from -99.99999 to 99.99999; for example 59.33258 fits exactly.
            Property(x => x.LatitudDecimalGrader).HasColumnName("Latitud_Decimal_Grader").HasColumnType("numeric").IsOptional().HasPrecision(7, 5);
            Property(x => x.LongitudDecimalGrader).HasColumnName("Longitud_Decimal_Grader").HasColumnType("numeric").IsOptional().HasPrecision(7, 5);

            // Both relationships cascade, so deleting either the KregObservation or the KregResa
            // deletes this row.
            HasRequired(a => a.KregObservation).WithMany(b => b.KregReseObservation).HasForeignKey(c => c.ObservationId).WillCascadeOnDelete(true);
            HasRequired(a => a.KregResa).WithMany(b => b.KregReseObservationer).HasForeignKey(c => c.ResaId).WillCascadeOnDelete(true);
        }
    }
}
