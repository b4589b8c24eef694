/*
 * Maps the AdwArtvikt entity to the ADW_ARTVIKT table for Entity Framework 6. It sets the key, the
 * column names and types, and two required relationships. KregDbContext finds this class by
 * reflection and registers it when the model is built.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using KREG.Models;
#nullable enable
namespace KREG.DataLayer.EntityConfigurations
{
    // ADW_ARTVIKT

    public class AdwArtviktConfiguration : EntityTypeConfiguration<AdwArtvikt>
    {
        /// <summary>
        /// KregDbContext creates configurations through Activator.CreateInstance, which needs this
        /// parameterless constructor; it maps the table to the dbo schema.
        /// </summary>
        public AdwArtviktConfiguration() : this("dbo") {}

        public AdwArtviktConfiguration(string schema)
        {
            ToTable("ADW_ARTVIKT", schema);
            HasKey(x => x.ArtviktId);
            // The importer sets the ids from AquaDW, as for every other ADW table.
            Property(x => x.ArtviktId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            Property(x => x.ArtId)
                .HasColumnName(@"Art_ID")
                .HasColumnType("int")
                .IsRequired();
            Property(x => x.AdwIndProvtypId)
                .HasColumnName(@"IndProvtyp_ID")
                .HasColumnType("int")
                .IsRequired();
            // numeric(2,2) keeps both digits after the decimal point, so a stored factor must lie
            // between -0.99 and 0.99: 0.95 fits, 1.05 does not.
            Property(x => x.Korrektionsfaktor)
                .HasColumnName(@"ARTVIKT_KORREKTION")
                .HasColumnType("numeric")
                .IsRequired()
                .HasPrecision(2,2);
            Property(x => x.Info)
                .HasColumnName(@"ARTVIKT_INFO")
                .HasColumnType("nvarchar")
                .IsOptional()
                .HasMaxLength(40);

            // foreign keys
            HasRequired(a => a.AdwIndProvtyp) 
                .WithMany(b => b.AdwArtVikter) 
                .HasForeignKey(c => c.AdwIndProvtypId)
                .WillCascadeOnDelete(false); 

            // Both relationships are required and have cascade delete off, so deleting an
            // AdwIndProvtyp or AdwArtbestamning does not remove its weight rows.
            HasRequired(a => a.AdwArtbestamning) 
                .WithMany(b => b.AdwArtVikter) 
                .HasForeignKey(c => c.ArtId) 
                .WillCascadeOnDelete(false); 
        }
    }
}
