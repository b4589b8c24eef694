/*
 * Maps KregObservation onto KREG_OBSERVATION. It covers an optional AdwStation, a required
 * KregFiske and a required AdwFangstomrade, plus name, number and coordinate columns. Coordinates
 * are kept in two forms: degree-minute text of up to 20 characters and decimal numerics. Each
 * observation hangs off one KregFiske, and deleting that KregFiske removes the observation through
 * the database cascade.
 */
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregObservationConfiguration : EntityTypeConfiguration<KregObservation>
    {
        public KregObservationConfiguration()
            : this("dbo")
        { }

        public KregObservationConfiguration(string schema)
        {
            ToTable("KREG_OBSERVATION", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // StnId is nullable to match the optional AdwStation relationship below. Fangomrade_ID
            // and Fiske_ID are required because their relationships are HasRequired.
            Property(x => x.StnId).HasColumnName("Stn_ID").HasColumnType("int").IsOptional();
            Property(x => x.Namn).HasColumnName("Namn").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.Nr).HasColumnName("Nr").HasColumnType("int").IsOptional();
            Property(x => x.LongitudGradMinut).HasColumnName("Longitud_Grad_Minut").HasColumnType("nvarchar").IsOptional().HasMaxLength(20);
            Property(x => x.LatitudGradMinut).HasColumnName("Latitud_Grad_Minut").HasColumnType("nvarchar").IsOptional().HasMaxLength(20);
            // numeric(7,5) keeps five digits after the decimal point and two before it, so a value
            // such as 57.70887 is stored exactly.
            Property(x => x.LatitudDecimalGrader).HasColumnName("Latitud_Decimal_Grader").HasColumnType("numeric").IsOptional().HasPrecision(7, 5);
            Property(x => x.LongitudDecimalGrader).HasColumnName("Longitud_Decimal_Grader").HasColumnType("numeric").IsOptional().HasPrecision(7, 5);
            Property(x => x.FangomradeId).HasColumnName("Fangomrade_ID").HasColumnType("int").IsRequired();
            Property(x => x.FiskeId).HasColumnName("Fiske_ID").HasColumnType("int").IsRequired();
            Property(x => x.ReprPunkt).HasColumnName("Repr_Punkt").HasColumnType("int").IsRequired();

            // Foreign keys
            HasOptional(a => a.AdwStation).WithMany(b => b.KregObservationer).HasForeignKey(c => c.StnId).WillCascadeOnDelete(false);
            // Deleting a KregFiske makes the database delete its observations. The AdwStation and
            // AdwFangstomrade links do not cascade, so those rows cannot be deleted by the
            // database while observations reference them.
            HasRequired(a => a.KregFiske).WithMany(b => b.KregObservationer).HasForeignKey(c => c.FiskeId).WillCascadeOnDelete(true);
            HasRequired(a => a.AdwFangstomrade).WithMany(b => b.KregObservations).HasForeignKey(c => c.FangomradeId).WillCascadeOnDelete(false);
        }
    }
}
