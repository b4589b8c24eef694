/*
 * Maps KregOmgivningsRedskapSkada onto KREG_OMGIVNINGS_REDSKAP_SKADA. Each row belongs to exactly
 * one KregOmgivningsData and may point to an AdwRedskapsdetalj, an AdwSkadetyp and an AdwOrsak,
 * each optional. Only the parent-data link cascades on delete; the parameterless constructor uses
 * the dbo schema.
 */
using KREG.Models;
using System.Data.Entity.ModelConfiguration;

namespace KREG.DataLayer.EntityConfigurations
{
    public class KregOmgivningsRedskapSkadaConfiguration : EntityTypeConfiguration<KregOmgivningsRedskapSkada>
    {
        public KregOmgivningsRedskapSkadaConfiguration() : this("dbo")
        {

        }

        public KregOmgivningsRedskapSkadaConfiguration(string schema)
        {
            ToTable("KREG_OMGIVNINGS_REDSKAP_SKADA", schema);

            HasKey(x => x.Id);

            Property(x => x.Id)
                .HasColumnName("ID")
                .HasColumnType("int")
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            Property(x => x.OmgivningsdataId)
                .HasColumnName("Omgivningsdata_ID")
                .HasColumnType("int")
                .IsRequired();

            // IsOptional makes these three key columns nullable; a null key means the matching
            // navigation property stays unset.
            Property(x => x.RedskapsdetaljId)
                .HasColumnName("RedskapDetalj_ID")
                .HasColumnType("int")
                .IsOptional();

            // SkadetypId is stored in column Skade_ID, so the property and column names do not
            // match.
            Property(x => x.SkadetypId)
                .HasColumnName("Skade_ID")
                .HasColumnType("int")
                .IsOptional();

            Property(x => x.OrsakId)
                .HasColumnName("Orsak_ID")
                .HasColumnType("int")
                .IsOptional();

            // Relationships
            HasOptional(a => a.AdwOrsak)
                .WithMany(b => b.KregOmgivningsRedskapSkadas)
                .HasForeignKey(c => c.OrsakId)
                .WillCascadeOnDelete(false);

            HasOptional(a => a.AdwSkadetyp)
                .WithMany(b => b.KregOmgivningsRedskapSkador)
                .HasForeignKey(c => c.SkadetypId)
                .WillCascadeOnDelete(false);

            // None of the three lookup links cascades, so deleting a referenced Adw row never
            // deletes rows of this table.
            HasOptional(a => a.AdwRedskapsdetalj)
                .WithMany(b => b.KregOmgivningsRedskapSkador)
                .HasForeignKey(c => c.RedskapsdetaljId)
                .WillCascadeOnDelete(false);

            // Deleting the parent KregOmgivningsData deletes its rows here as well.
            HasRequired(a => a.KregOmgivningsData)
                .WithMany(b => b.KregOmgivningsRedskapSkador)
                .HasForeignKey(c => c.OmgivningsdataId)
                .WillCascadeOnDelete(true);
        }
    }
}
