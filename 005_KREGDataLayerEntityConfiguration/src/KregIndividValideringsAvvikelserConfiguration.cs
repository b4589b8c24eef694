/*
 * Maps KregIndividValideringsAvvikelser to table KREG_INDIVID_VALIDERINGSAVVIKELSER, storing
 * Avvikelse text for a KregIndivid tied to an AdwIndProvtyp. As in the parameter table, deletes
 * cascade from the individ but not from the type. The schema defaults to "dbo".
 */
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregIndividValideringsAvvikelserConfiguration : EntityTypeConfiguration<KregIndividValideringsAvvikelser>
    {
        public KregIndividValideringsAvvikelserConfiguration() : this("dbo") { }

        public KregIndividValideringsAvvikelserConfiguration(string schema)
        {
            ToTable("KREG_INDIVID_VALIDERINGSAVVIKELSER", schema);
            // As in the parameter table, Id is left to EF conventions for its column name and
            // generation.
            HasKey(x => x.Id);
            Property(x => x.IndividId).HasColumnName("Individ_ID").HasColumnType("int").IsRequired();
            Property(x => x.ParameterTypId).HasColumnName("ParameterTyp_ID").HasColumnType("int").IsRequired();
            // ParameterSubTypId is a nullable int with no relationship configured here.
            Property(x => x.ParameterSubTypId).HasColumnName("ParameterSubTyp_ID").HasColumnType("int").IsOptional();
            // No maximum length is set for Avvikelse.
            Property(x => x.Avvikelse).HasColumnName("Avvikelse").HasColumnType("nvarchar").IsOptional();
            // Deleting a KregIndivid also deletes its rows here. An AdwIndProvtyp that still has
            // rows here cannot be deleted.
            HasRequired(a => a.KregIndivid)
                .WithMany(b => b.KregIndividValideringsAvvikelser)
                .HasForeignKey(c => c.IndividId)
                .WillCascadeOnDelete(true);
            HasRequired(a => a.AdwIndProvtyp)
                .WithMany(b => b.KregIndividValideringsfel)
                .HasForeignKey(c => c.ParameterTypId)
                .WillCascadeOnDelete(false);
        }
    }
}
