/*
 * Maps KregTotalmalbild to the KREG_TOTALMALBILD table for Entity Framework 6. Each row belongs to
 * a KregFiske and names an AdwArtbestamning through Art_ID. It stores a required Antal and a class
 * range with a required MinKlass and an optional MaxKlass.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregTotalmalbildConfiguration : EntityTypeConfiguration<KregTotalmalbild>
    {
        public KregTotalmalbildConfiguration() : this("dbo") { }

        public KregTotalmalbildConfiguration(string schema)
        {
            ToTable("KREG_TOTALMALBILD", schema);

            HasKey(x => x.Id);

            // Identity key: the database assigns it on insert.
            Property(x => x.Id)
                   .HasColumnName("ID")
                   .HasColumnType("int")
                   .IsRequired()
                   .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ArtId)
                  .HasColumnName("Art_ID")
                  .HasColumnType("int")
                  .IsRequired();  
            Property(x => x.MinKlass)
                  .HasColumnName("MIN_KLASS")
                  .HasColumnType("int")
                  .IsRequired();
            // MaxKlass may be null, while MinKlass and Antal must always be present.
            Property(x => x.MaxKlass)
                  .HasColumnName("MAX_KLASS")
                  .HasColumnType("int")
                  .IsOptional();
            Property(x => x.Antal)
                 .HasColumnName("ANTAL")
                 .HasColumnType("int")
                 .IsRequired();

            // No cascade here, so an AdwArtbestamning is refused deletion while rows still refer
            // to it.
            HasRequired(a => a.AdwArtbestamning)
            .WithMany(b => b.KregTotalmalbilder)
            .HasForeignKey(c => c.ArtId)
            .WillCascadeOnDelete(false);

            // FiskeId has no Property mapping, so its column name and type come from EF
            // conventions. Deleting a KregFiske deletes its rows.
            HasRequired(a => a.KregFiske)
            .WithMany(b => b.KregTotalmalbilder)
            .HasForeignKey(c => c.FiskeId)
            .WillCascadeOnDelete(true);

        }
    }
}
