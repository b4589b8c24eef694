/*
 * Maps the KregLog entity to the KREG_LOG table for Entity Framework 6. Each row has an identity
 * key, a required Fiske id and person id, and two optional text columns. Every log row must point
 * to both a Fiske and an AdwPerson.
 */
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregLogConfiguration : EntityTypeConfiguration<KregLog>
    {
        public KregLogConfiguration() : this("dbo") { }

        public KregLogConfiguration(string schema)
        {
            ToTable("KREG_LOG", schema);
            HasKey(x => x.Id);

            Property(x => x.Id)
                   .HasColumnName("ID")
                   .HasColumnType("int")
                   .IsRequired()
                   .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.FiskeId)
               .HasColumnName("Fiske_ID")
               .HasColumnType("int")
               .IsRequired();
            Property(x => x.PersonId)
               .HasColumnName("Person_ID")
               .HasColumnType("int")
               .IsRequired();
            // Roll and Log_Event may be null; values longer than 100 characters fail EF validation
            // when saving.
            Property(x => x.Roll)
               .HasColumnName("Roll")
               .HasColumnType("nvarchar")
               .IsOptional()
               .HasMaxLength(100);
            Property(x => x.LogEvent)
               .HasColumnName("Log_Event")
               .HasColumnType("nvarchar")
               .IsOptional()
               .HasMaxLength(100);


            // Deleting a Fiske also deletes its log rows.
            HasRequired(a => a.Fiske)
             .WithMany(b => b.KregLog)
             .HasForeignKey(c => c.FiskeId)
             .WillCascadeOnDelete(true);

            // The person link does not cascade, so the database refuses to delete a person who
            // still has log rows.
            HasRequired(a => a.AdwPerson)
            .WithMany(b => b.KregLog)
            .HasForeignKey(c => c.PersonId)
            .WillCascadeOnDelete(false);
        }
    }
}
