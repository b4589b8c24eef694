/*
 * Maps KregMostFrequentArts to KREG_MOST_FREQUENT_ARTS for Entity Framework 6. It stores a
 * Quantity per Art_ID and links each row to its AdwArtbestamning.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregMostFrequentArtsConfiguration : EntityTypeConfiguration<KregMostFrequentArts>
    {
        public KregMostFrequentArtsConfiguration() : this("dbo") { }

        public KregMostFrequentArtsConfiguration(string schema)
        {
            ToTable("KREG_MOST_FREQUENT_ARTS", schema);

            // Id has no column mapping here, so its column name and key generation follow EF
            // conventions.
            HasKey(x => x.Id);
            Property(x => x.Quantity)
               .HasColumnName("Quantity")
               .HasColumnType("int")
               .IsRequired();
            Property(x => x.ArtId)
               .HasColumnName("Art_ID")
               .HasColumnType("int")
               .IsRequired();
            // No cascade: an AdwArtbestamning row cannot be deleted while counts still refer to
            // it.
            HasRequired(a => a.AdwArtbestamning)
               .WithMany(b => b.KregMostSelectedArter)
               .HasForeignKey(c => c.ArtId)
               .WillCascadeOnDelete(false);
        }
    }
}
