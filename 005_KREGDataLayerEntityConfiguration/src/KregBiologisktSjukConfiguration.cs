/*
 * Maps the entity that counts disease or symptom findings per length class within a biological
 * sample onto KREG_BIOLOGISKT_SJUK. It sets the column types and two required foreign keys.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{


  public class KregBiologisktSjukConfiguration
        : EntityTypeConfiguration<KregBiologisktSjuk>
  {
    public KregBiologisktSjukConfiguration()
        : this("dbo")
    {
    }

    public KregBiologisktSjukConfiguration(string schema)
    {
      ToTable("KREG_BIOLOGISKT_SJUK", schema);
      HasKey(x => x.Id);

      Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
      Property(x => x.BiologisktProvId).HasColumnName("Biologiskt_prov_ID").HasColumnType("int").IsRequired();
      Property(x => x.SjukId).HasColumnName("Sjuk_ID").HasColumnType("int").IsRequired();
      // A scale of 1 keeps one decimal, so a length class such as 23.45 does not fit without
      // losing a digit.
      Property(x => x.Langdklass).HasColumnName("Langdklass").HasColumnType("decimal").IsRequired().HasPrecision(18, 1);
      Property(x => x.Antal).HasColumnName("Antal").HasColumnType("int").IsRequired();

      // Foreign keys
      HasRequired(a => a.AdwSymptomsjukdom).WithMany(b => b.KregBiologisktSjuka).HasForeignKey(c => c.SjukId).WillCascadeOnDelete(false);
      // Deleting a sample cascades to these rows. Together with the cascade from ReseObservation,
      // deleting an observation removes both its samples and their rows here.
      HasRequired(a => a.KregBiologisktProv).WithMany(b => b.KregBiologisktSjuka).HasForeignKey(c => c.BiologisktProvId).WillCascadeOnDelete(true);
    }
  }
}
