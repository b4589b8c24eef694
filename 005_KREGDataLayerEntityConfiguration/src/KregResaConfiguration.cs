/*
 * Maps KregResa onto KREG_RESA with six required columns and four required relationships:
 * AdwFangstomrade, KregFiske, AdwRedskap and FaltAnsvarig. None of the relationships cascades, so
 * each referenced row must outlive every KregResa that points to it; the parameterless constructor
 * uses the dbo schema.
 */
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregResaConfiguration : EntityTypeConfiguration<KregResa>
    {
        public KregResaConfiguration() : this("dbo")
        {

        }

        public KregResaConfiguration(string schema)
        {
            ToTable("KREG_RESA", schema);

            HasKey(x => x.Id);

            Property(x => x.Id)
                .HasColumnName("ID")
                .HasColumnType("int")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(x => x.FangstomradeId)
                .HasColumnName("Fangstomrade_ID")
                .HasColumnType("int")
                .IsRequired();

            // Column names use mixed casing (Fiske_Id beside DATUM and PERS_ID) and are mapped
            // exactly as written.
            Property(x => x.FiskeId)
                .HasColumnName("Fiske_Id")
                .HasColumnType("int")
                .IsRequired();

            // SQL Server datetime has a narrower range than .NET DateTime, so a Datum left at
            // default(DateTime) cannot be stored.
            Property(x => x.Datum)
                .HasColumnName("DATUM")
                .HasColumnType("datetime")
                .IsRequired();

            Property(x => x.PersId)
                .HasColumnName("PERS_ID")
                .HasColumnType("int")
                .IsRequired();

            Property(x => x.RedId)
                .HasColumnName("RED_ID")
                .HasColumnType("int")
                .IsRequired();

            // Relationships
            HasRequired(a => a.AdwFangstomrade)
                .WithMany(b => b.KregResas)
                .HasForeignKey(c => c.FangstomradeId)
                .WillCascadeOnDelete(false);

            // Unlike KregOmgivningsLista, KregResa does not cascade from KregFiske, so a KregFiske
            // that still has KregResa rows cannot be deleted until they are removed.
            HasRequired(a => a.KregFiske)
                .WithMany(b => b.KregResor)
                .HasForeignKey(c => c.FiskeId)
                .WillCascadeOnDelete(false);

            HasRequired(a => a.AdwRedskap)
                .WithMany(b => b.KregResor)
                .HasForeignKey(c => c.RedId)
                .WillCascadeOnDelete(false);

            // PersId links to FaltAnsvarig, whose KregResor collection lists the KregResa rows for
            // that record.
            HasRequired(a => a.FaltAnsvarig)
                .WithMany(b => b.KregResor)
                .HasForeignKey(c => c.PersId)
                .WillCascadeOnDelete(false);
        }
    }
}
