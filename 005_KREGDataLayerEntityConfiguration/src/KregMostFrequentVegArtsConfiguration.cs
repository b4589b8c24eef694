/*
 * Maps KregMostFrequentVegArts to KREG_MOST_FREQUENT_VEG_ARTS for Entity Framework 6. It stores a
 * Quantity per Veg_ID and links each row to its AdwVegetationArt.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregMostFrequentVegArtsConfiguration : EntityTypeConfiguration<KregMostFrequentVegArts>
    {
        public KregMostFrequentVegArtsConfiguration() : this("dbo") { }

        public KregMostFrequentVegArtsConfiguration(string schema)
        {
            ToTable("KREG_MOST_FREQUENT_VEG_ARTS", schema);

            HasKey(x => x.Id);
            Property(x => x.Quantity)
               .HasColumnName("Quantity")
               .HasColumnType("int")
               .IsRequired();
            Property(x => x.VegId)
               .HasColumnName("Veg_ID")
               .HasColumnType("int")
               .IsRequired();
            // No WillCascadeOnDelete call is made, so delete behaviour on this required link
            // follows the model's conventions. In EF6 these cascade by default unless that
            // convention is removed.
            HasRequired(a => a.AdwVegetationArt)
               .WithMany(b => b.KregMostFrequentVegArts)
               .HasForeignKey(b => b.VegId);
        }
    }
}
