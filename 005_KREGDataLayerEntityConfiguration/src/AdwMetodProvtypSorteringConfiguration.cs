/*
 * Maps the AdwMetodProvtypSortering entity onto table ADW_METOD_PROVTYP_SORTERING with Entity
 * Framework 6 fluent configuration. The key is the pair AdwIndMetoddId and AdwIndProvtypId, and
 * each of the two is also a required, cascading foreign key. The parameterless constructor uses
 * schema "dbo".
 */
using System.Data.Entity.ModelConfiguration;
using KREG.Models;

namespace KREG.DataLayer.EntityConfigurations
{
    public class AdwMetodProvtypSorteringConfiguration : EntityTypeConfiguration<AdwMetodProvtypSortering>
    {
        public AdwMetodProvtypSorteringConfiguration() : this("dbo") { }

        public AdwMetodProvtypSorteringConfiguration(string schema)
        {
            ToTable("ADW_METOD_PROVTYP_SORTERING", schema);
            // Composite key: each AdwIndMetoddId and AdwIndProvtypId pair can appear only once, so
            // each pair carries exactly one Sortering value.
            HasKey(t => new { t.AdwIndMetoddId, t.AdwIndProvtypId });
            Property(x => x.AdwIndMetoddId).HasColumnName("IndProvMetod_ID").HasColumnType("int").IsRequired();
            Property(x => x.AdwIndProvtypId).HasColumnName("IndProvtyp_ID").HasColumnType("int").IsRequired();
            Property(x => x.Sortering).HasColumnName("Sortering").HasColumnType("int").IsRequired();
            // Both relationships cascade, so deleting either parent row also removes its rows in
            // this table.
            HasRequired(a => a.AdwMetodind)
                .WithMany(b => b.AdwMetodProvtypSorteringar)
                .HasForeignKey(c => c.AdwIndMetoddId)
                .WillCascadeOnDelete(true);
            HasRequired(a => a.AdwIndProvtyp)
                .WithMany(b => b.AdwMetodProvtypSorteringar)
                .HasForeignKey(c => c.AdwIndProvtypId)
                .WillCascadeOnDelete(true);
        }
    }
}
