/*
 * Maps the AdwUndersokplan entity to the ADW_UNDERSOKPLAN table for Entity Framework 6, with a
 * caller-assigned key. It also sets an optional many-to-one link to AdwSyfte through SyfteId. The
 * parameterless constructor uses the schema "dbo".
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwUndersokplanConfiguration : EntityTypeConfiguration<AdwUndersokplan>
    {
        public AdwUndersokplanConfiguration() : this("dbo")
        {
        }

        public AdwUndersokplanConfiguration(string schema)
        {
            ToTable("ADW_UNDERSOKPLAN", schema);
            HasKey(x => x.UplanId);

            Property(x => x.UplanId).HasColumnName(@"UPLAN_ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.UplanNamn).HasColumnName(@"UPLAN_NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.UplanSubnamn).HasColumnName(@"UPLAN_SUBNAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.UplanInfo).HasColumnName(@"UPLAN_INFO").HasColumnType("nvarchar").IsOptional().HasMaxLength(500);
            Property(x => x.Projekt).HasColumnName(@"PROJEKT").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            // SyfteId is a nullable int, so a plan may have no AdwSyfte. Cascade is off in the
            // relationship below, so deleting an AdwSyfte sets SyfteId to null on plans that the
            // context tracks. Untracked plans that still reference that AdwSyfte make the delete
            // fail at the foreign key.
            Property(x => x.SyfteId).HasColumnName(@"SYFTE_ID").HasColumnType("int").IsOptional();

            // Foreign keys
            HasOptional(a => a.AdwSyfte)
                .WithMany(b => b.AdwUndersokplaner)
                .HasForeignKey(c => c.SyfteId)
                .WillCascadeOnDelete(false);
        }
    }
}
