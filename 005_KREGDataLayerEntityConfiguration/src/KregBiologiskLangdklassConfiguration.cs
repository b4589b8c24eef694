/*
 * Maps the KregBiologiskLangdklass entity to the KREG_BIOLOGISK_LANGDKLASS table for Entity
 * Framework 6. Each row holds counts for one length class and belongs to one KregBiologisktProv,
 * which removes it by cascade. The parameterless constructor uses the schema "dbo".
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregBiologiskLangdklassConfiguration : EntityTypeConfiguration<KregBiologiskLangdklass>
    {
        public KregBiologiskLangdklassConfiguration() : this("dbo")
        {
        }

        public KregBiologiskLangdklassConfiguration(string schema)
        {
            ToTable("KREG_BIOLOGISK_LANGDKLASS", schema);
            HasKey(x => x.Id);

            // Identity key: the database assigns Id on insert, so new entities can leave it at 0.
            Property(x => x.Id).HasColumnName(@"ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Langdklass and the three count columns are non-nullable ints, so an unset count is
            // stored as 0, not as null.
            Property(x => x.Langdklass).HasColumnName(@"Langdklass").HasColumnType("int").IsRequired();
            Property(x => x.Antal).HasColumnName(@"Antal").HasColumnType("int").IsRequired();
            Property(x => x.AntalSjuk).HasColumnName(@"Antal_sjuk").HasColumnType("int").IsRequired();
            Property(x => x.AntalUndanlagda).HasColumnName(@"Antal_undanlagda").HasColumnType("int").IsRequired();
            // This is the foreign key column; its name here matches the property. Deleting the
            // parent KregBiologisktProv deletes these rows by the cascade below.
            Property(x => x.BiologisktProvId).HasColumnName(@"BiologisktProvId").HasColumnType("int").IsRequired();

            // Foreign keys
            HasRequired(a => a.KregBiologisktProv)
                .WithMany(b => b.KregBiologiskLangdklass)
                .HasForeignKey(c => c.BiologisktProvId)
                .WillCascadeOnDelete(true);
        }
    }
}
