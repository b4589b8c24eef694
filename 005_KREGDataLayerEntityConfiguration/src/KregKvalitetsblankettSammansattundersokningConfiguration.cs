/*
 * Maps KregKvalitetsblankettSammansattUndersokning to its table for Entity Framework 6. It has a
 * one-to-one tie to KregSammansattUndersokning and a required AdwPerson as Utforare. Its
 * many-to-many set of KregKommentarer is stored in a separate join table.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregKvalitetsblankettSammansattundersokningConfiguration : EntityTypeConfiguration<KregKvalitetsblankettSammansattUndersokning>
    {
        public KregKvalitetsblankettSammansattundersokningConfiguration() : this("dbo") { }

        public KregKvalitetsblankettSammansattundersokningConfiguration(string schema)
        {
            ToTable("KREG_KVALITETSBLANKETT_SAMMANSATT_UNDERSOKNING", schema);
            HasKey(x => x.SammansattUndersokningId);

            // DatabaseGeneratedOption.None means the database does not create this key, so it must
            // already be set before saving.
            Property(x => x.SammansattUndersokningId)
                .HasColumnName("SAMMANSATT_UNDERSOKNING_ID")
                .HasColumnType("int")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // HasRequired with WithOptional makes this entity the dependent side of a one-to-one
            // pair. Its key therefore also serves as the foreign key to
            // KregSammansattUndersokning, and deleting that record deletes this one.
            HasRequired(a => a.KregSammansattUndersokning)
                .WithOptional(b => b.KregKvalitetsblankettSammansattUndersokning)
                 .WillCascadeOnDelete(true);


            HasRequired(a => a.AdwPersonUtforare)
                .WithMany(b => b.KregKvalitetsblanketterSammansattUndersokningUtforare)
                .HasForeignKey(c => c.AdwPersonUtforarePersId)
                .WillCascadeOnDelete(false);

            // In the join table, MapLeftKey holds this entity's key and MapRightKey holds the
            // comment's key; each row links one of each.
            HasMany(t => t.KregKommentarer)
                 .WithMany(t => t.KregKvalitetsblankettSammansattaUndersokningar)
                 .Map(m =>
                 {
                     m.ToTable("KREG_KVALITETSBLANKETTSAMMANSATTUNDERSOKNING_KOMMENTAR", "dbo");
                     m.MapLeftKey("SAMMANSATT_UNDERSOKNING_ID");
                     m.MapRightKey("Kommentar_ID");
                 });
        }
    }
}
