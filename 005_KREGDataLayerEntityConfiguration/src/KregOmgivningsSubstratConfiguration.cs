/*
 * Maps KregOmgivningsSubstrat to the KREG_OMGIVNINGS_SUBSTRAT table for Entity Framework 6. Each
 * row ties one KregOmgivningsData record to one SubstratTyp and stores a Tackningsgrad for that
 * pair. The key is a separate identity column, so nothing in this mapping stops the same pair from
 * appearing twice.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregOmgivningsSubstratConfiguration : EntityTypeConfiguration<KregOmgivningsSubstrat>
    {
        public KregOmgivningsSubstratConfiguration() : this("dbo") { }

        public KregOmgivningsSubstratConfiguration(string schema)
        {
            ToTable("KREG_OMGIVNINGS_SUBSTRAT", schema);
            HasKey(x => x.Id);

            Property(x => x.Id)
                   .HasColumnName("ID")
                   .HasColumnType("int")
                   .IsRequired()
                   .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Both foreign key columns are required, so a row cannot exist without both parents.
            Property(x => x.OmgDataId)
                  .HasColumnName("OMG_DATA_ID")
                  .HasColumnType("int")
                  .IsRequired();
            Property(x => x.SubstratTypId)
                  .HasColumnName("SUBSTRAT_TYP_ID")
                  .HasColumnType("int")
                  .IsRequired();
            Property(x => x.Tackningsgrad)
                  .HasColumnName("Tackningsgrad")
                  .HasColumnType("int")
                  .IsRequired();

            // Deleting the KregOmgivningsData record deletes its substrat rows.
            HasRequired(a => a.KregOmgivningsData)
            .WithMany(b => b.KregOmgivningsSubstrat)
            .HasForeignKey(c => c.OmgDataId)
            .WillCascadeOnDelete(true);

            // A SubstratTyp that is still referenced cannot be deleted, because this link does not
            // cascade.
            HasRequired(a => a.SubstratTyp)
            .WithMany(b => b.KregOmgivningsSubstrat)
            .HasForeignKey(c => c.SubstratTypId)
            .WillCascadeOnDelete(false);
        }
    }
}
