/*
 * Maps KregIndividSjuk onto KREG_INDIVID_SJUK as a link row that pairs one KregIndivid with one
 * AdwSymptomsjukdom. Each side is a required foreign key with an int column, and the row has its
 * own identity ID.
 */
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregIndividSjukConfiguration : EntityTypeConfiguration<KregIndividSjuk>
    {
        public KregIndividSjukConfiguration()
            : this("dbo")
        { }

        public KregIndividSjukConfiguration(string schema)
        {
            ToTable("KREG_INDIVID_SJUK", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.IndividId).HasColumnName("Individ_ID").HasColumnType("int").IsRequired();
            Property(x => x.SjukId).HasColumnName("Sjuk_ID").HasColumnType("int").IsRequired();

            // Foreign keys
            HasRequired(a => a.AdwSymptomsjukdom).WithMany(b => b.KregIndividSjuka).HasForeignKey(c => c.SjukId).WillCascadeOnDelete(false);
            // Deleting a KregIndivid makes the database delete its KregIndividSjuk rows. An
            // AdwSymptomsjukdom does not cascade, so it cannot be removed by the database while
            // link rows still reference it.
            HasRequired(a => a.KregIndivid).WithMany(b => b.KregIndividSjuka).HasForeignKey(c => c.IndividId).WillCascadeOnDelete(true);
        }
    }
}
