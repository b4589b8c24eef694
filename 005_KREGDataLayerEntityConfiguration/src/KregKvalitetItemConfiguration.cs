/*
 * Maps the KregKvalitetItem entity to the KREG_KVALITET_ITEM table for Entity Framework 6. It sets
 * column names and types for the key and two int columns, and wires three relationships: each item
 * must belong to an AdwKavlitet record, and it may also belong to a KregKvalitetsblankett or a
 * KregKvalitetsblankettSammansattUndersokning.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregKvalitetItemConfiguration : EntityTypeConfiguration<KregKvalitetItem>
    {
        /// <summary>
        /// The parameterless constructor maps into the dbo schema; the other constructor lets the
        /// caller choose the schema.
        /// </summary>
        public KregKvalitetItemConfiguration() : this("dbo") { }

        public KregKvalitetItemConfiguration(string schema)
        {
            ToTable("KREG_KVALITET_ITEM", schema);
            HasKey(x => x.KavalitetItemId);

            // Identity means the database assigns this key on insert.
            Property(x => x.KavalitetItemId)
                .HasColumnName("KVALITET_ITEM_ID")
                .HasColumnType("int")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.AdwKvalitetId)
                .HasColumnName("ADW_KVALITET_ID")
                .HasColumnType("int");
            Property(x => x.KvalitetKonfirmerad)
                .HasColumnName("KVALITET_ITEM_KONFIRMERAD")
                .HasColumnType("int");
            // Deleting the AdwKavlitet parent does not cascade, so the database refuses that
            // delete while items still point to it.
            HasRequired(a => a.AdwKavlitet)
            .WithMany(b => b.KregKvalitetItems)
            .HasForeignKey(c => c.AdwKvalitetId)
            .WillCascadeOnDelete(false);

            // These two links are optional, so their foreign keys may be null. Deleting either
            // parent also deletes the items attached to it.
            HasOptional(a => a.KregKvalitetsblankett)
                .WithMany(b => b.KregKvalitetItems)
                .HasForeignKey(c => c.KregKvalitetsBlankettId)
                .WillCascadeOnDelete(true);

            HasOptional(a => a.KregKvalitetsblankettSammansattUndersokning)
                .WithMany(b => b.KregKvalitetItems)
                .HasForeignKey(c => c.KregKvalitetsBlankettSammansattUndersokningId)
                .WillCascadeOnDelete(true);
        }
    }
}
