/*
 * Maps KregSammansattUndersokning onto KREG_SAMMANSATT_UNDERSOKNING and wires its links. These are
 * five optional lookup references (AdwFiskeMall, AdwSyfte, upphovsrätt and kontrollant persons,
 * AdwProgram), one required planning person, an optional one-to-one KregIndividProv that this
 * entity owns, and a many-to-many set of KregKommentarer held in a join table. Every lookup link
 * is non-cascading, while the KregIndividProv link cascades. The Undersokningstyp enum is stored
 * as its int value.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregSammansattUndersokningConfiguration : EntityTypeConfiguration<KREG.Models.KregSammansattUndersokning>
    {
        public KregSammansattUndersokningConfiguration() : this("dbo") { }

        public KregSammansattUndersokningConfiguration(string schema)
        {
            ToTable("KREG_SAMMANSATT_UNDERSOKNING", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("ID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.KulId).HasColumnName("KULID").HasColumnType("int").IsOptional();
            Property(x => x.Namn).HasColumnName("NAMN").HasColumnType("nvarchar").IsOptional().HasMaxLength(40);
            Property(x => x.Ar).HasColumnName("AR").HasColumnType("int").IsOptional();
            Property(x => x.AdwFiskeMallId).HasColumnName("FISKEMALL_ID").HasColumnType("int").IsOptional();
            Property(x => x.SyfteId).HasColumnName("SYFTE_ID").HasColumnType("int").IsOptional();
            Property(x => x.UpphovsrattId).HasColumnName("UPPHOVSRATT_ID").HasColumnType("int").IsOptional();
            Property(x => x.AdwPersonKontrollantId).HasColumnName("KONTROLLANT_ID").HasColumnType("int").IsOptional();
            Property(x => x.ProgId).HasColumnName("PROG_ID").HasColumnType("int").IsOptional();
            // This key and PRIORITET are required ints, so a new row must have both set, and 0 is
            // accepted as a value.
            Property(x => x.PlaneratAvPersonId).HasColumnName("PLANERAT_AV_PERSON_ID").HasColumnType("int").IsRequired();
            Property(x => x.Prioritet).HasColumnName("PRIORITET").HasColumnType("int").IsRequired();
            // EF stores the enum as its underlying integer, so renumbering Undersokningstyp
            // members changes the meaning of rows already saved.
            Property<Undersokningstyp>(x => x.Undersokningstyp).HasColumnName("UNDERSOKNINGSTYP").HasColumnType("int").IsRequired();

            HasOptional(a => a.AdwFiskeMall).WithMany(b => b.KregSammansattUndersokningar).HasForeignKey(c => c.AdwFiskeMallId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwSyfte).WithMany(b => b.KregSammansattUndersokningar).HasForeignKey(c => c.SyfteId).WillCascadeOnDelete(false);
            // Each person role names its own inverse collection, so EF treats upphovsrätt and
            // kontrollant as separate relationships with separate foreign-key columns.
            HasOptional(a => a.AdwPersonUpphovsrätt).WithMany(b => b.KregSammansattUndersokningarUpphovsratt).HasForeignKey(c => c.UpphovsrattId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwPersonKontrollant).WithMany(b => b.KregSammansattUndersokningarKontrollant).HasForeignKey(c => c.AdwPersonKontrollantId).WillCascadeOnDelete(false);
            HasOptional(a => a.AdwProgram).WithMany(b => b.KregSammansattUndersokningar).HasForeignKey(c => c.ProgId).WillCascadeOnDelete(false);
            // This link is required and does not cascade, so every row must name a planning
            // person, and that person cannot be deleted while any row references them.
            HasRequired(a => a.AdwPlaneratAvPerson).WithMany(b => b.KregSammansattUndersokningPlaneratAvPerson).HasForeignKey(c => c.PlaneratAvPersonId).WillCascadeOnDelete(false);
            // This entity is the principal, so the foreign-key column lives in the KregIndividProv
            // table, and neither class has a key property for it. Deleting a
            // KregSammansattUndersokning also deletes its linked KregIndividProv.
            HasOptional(a => a.KregIndividProv).WithOptionalPrincipal(b => b.KregSammansattUndersokning)
                .WillCascadeOnDelete(true);

            // The left key points at this entity's Id and the right key at the comment's key. Each
            // pair can be stored only once in the join table.
            HasMany(t => t.KregKommentarer).WithMany(t => t.KregSammansattaUndersokningsar).Map(m =>
            {
                // The join table is placed in "dbo" whatever schema the constructor received.
                m.ToTable("KREG_SAMMANSATTUNDERSOKNING_KOMMENTAR", "dbo");
                m.MapLeftKey("SammaansattUndersokning_ID");
                m.MapRightKey("Kommentar_ID");
            });
        }
    }
}
