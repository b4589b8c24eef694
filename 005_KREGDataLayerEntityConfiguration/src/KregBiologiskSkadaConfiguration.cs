/*
 * Maps the KregBiologiskSkada entity to the KREG_BIOLOGISK_SKADA table for Entity Framework 6,
 * with an identity key. Each row points to one AdwFangstyp without cascade, and to one
 * KregBiologisktProv with cascade. The parameterless constructor uses the schema "dbo".
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregBiologiskSkadaConfiguration : EntityTypeConfiguration<KregBiologiskSkada>
    {
        public KregBiologiskSkadaConfiguration() : this("dbo")
        {
        }

        public KregBiologiskSkadaConfiguration(string schema)
        {
            ToTable("KREG_BIOLOGISK_SKADA", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // The same BiologisktProvId property maps here to the column Biologiskt_prov_ID,
            // unlike the length-class table.
            Property(x => x.BiologisktProvId).HasColumnName(@"Biologiskt_prov_ID").HasColumnType("int").IsRequired();
            Property(x => x.Antal).HasColumnName(@"Antal").HasColumnType("int").IsRequired();
            // Required link to AdwFangstyp with cascade off: a referenced AdwFangstyp cannot be
            // deleted while damage rows use it.
            Property(x => x.FangtypId).HasColumnName(@"Fangtyp_ID").HasColumnType("int").IsRequired();

            // Foreign keys
            HasRequired(a => a.AdwFangstyp)
                .WithMany(b => b.KregBiologiskSkadas)
                .HasForeignKey(c => c.FangtypId)
                .WillCascadeOnDelete(false);

            // Cascade on: removing a KregBiologisktProv also removes its damage rows, as it does
            // its length-class rows.
            HasRequired(a => a.KregBiologisktProv)
                .WithMany(b => b.KregBiologisktSkada)
                .HasForeignKey(c => c.BiologisktProvId)
                .WillCascadeOnDelete(true);
        }
    }
}
